/*
 * Opens the API interface through Board on format files named in the registry, then checks what it
 * reports. The checks cover the frame size and a settings change that reloads, saves and announces
 * the format. They also cover a brightness round trip and what an unreadable format file does,
 * both at open and after a good open.
 */
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace TelvaRia.Net.Tests
{
    public class StartTests
    {
        [Fact]
        public void OpensOnTheFormatFileFromTheRegistryAndReportsItsSize()
        {
            using (Board board = new Board("640x480.chp"))
            {
                Assert.Equal(640, board.Idea.InputVideoWidth);
                Assert.Equal(480, board.Idea.InputVideoHeight);
            }
        }

        [Fact]
        public void IdeaSettingsChangeReloadsTheFormatSavesItAndTellsTheForm()
        {
            using (Board board = new Board("640x480.chp"))
            {
                IdeaApiSettings settings = new IdeaApiSettings();
                settings.sVideoFormatFile = Board.Chp("800x600.chp");
                settings.CaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_24;
                settings.sRecordingFilename = "TelvaRia.Net.avi";

                // What the Idea Interface Settings dialog calls on Done.
                board.Device.OnSettingsChanged(settings);

                // The new 800 by 600 format shows in both the input width and the live ROI height.
                Assert.Equal(800, board.Idea.InputVideoWidth);
                Assert.Equal(600, board.Idea.ROILiveCaptureHeight);
                // The path also lands in the registry value Board seeds, which the next open
                // reads.
                Assert.Equal(settings.sVideoFormatFile, Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\Foresight\IDEA\TelvaRia.Net\API_Settings", "VideoFormatFile", null));
                // The form is told through SETTINGS_CHANGED, whose data holds the new format file.
                Assert.Equal(settings.sVideoFormatFile, ((IdeaApiSettings)board.WaitFor(MESSAGE_FROM_IDEA_INTERFACE.SETTINGS_CHANGED)).sVideoFormatFile);
            }
        }

        [Fact]
        public void BrightnessReadsBackWhatWasSet()
        {
            using (Board board = new Board())
            {
                // Set maps through the range that the last Get read from the mode list.
                board.Idea.Get("Brightness", out int brightness);
                // Set must return 0 for the value to be taken.
                Assert.Equal(0, board.Idea.Set("Brightness", 80));
                board.Idea.Get("Brightness", out brightness);
                Assert.Equal(80, brightness);
            }
        }

        [Fact]
        public void UnreadableFormatFileLeavesNoSignal()
        {
            string chp = Path.GetTempFileName();
            File.WriteAllText(chp, "not a format file");
            // Open still succeeds with a bad file, as Board asserts, but the video state reads 0.
            using (Board board = new Board(chp))
            {
                board.Idea.Get("VideoState", out int state);
                Assert.Equal(0, state);
            }
        }

        [Fact]
        public void UnreadableFormatFileKeepsTheEarlierFormatForTheVideo()
        {
            string chp = Path.GetTempFileName();
            File.WriteAllText(chp, "not a format file");
            using (Board board = new Board("640x480.chp"))
            {
                // Loading a bad file after a good one keeps the 640-wide format, and display still
                // delivers frames.
                board.Device.SetVideoFormatFile(chp);
                Assert.Equal(640, board.Idea.InputVideoWidth);
                Assert.True(board.Idea.StartDisplay());
                board.WaitFor(MESSAGE_FROM_IDEA_INTERFACE.DISPLAY_IMAGE);
                board.Idea.StopDisplay();
            }
        }
    }
}

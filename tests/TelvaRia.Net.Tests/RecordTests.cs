/*
 * Drives recording through Board: a test starts a capture and waits on the callback messages Board
 * records. It then stops the capture by call or by forced trigger. Afterwards it checks the frame
 * numbers carried by CAPTURE_IMAGE messages and, where a file is written, the AVI headers. Frames
 * reads board.Messages under the lock OnMessage takes, and AviHeader polls the file until its
 * frame count is written. Two tests touch only Logger and Utils filename creation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace TelvaRia.Net.Tests
{
    public class RecordTests
    {
        static uint[] Frames(Board board)
        {
            lock (board.Messages)
            {
                return board.Messages.Where(m => m.Message == MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_IMAGE).Select(m => ((IdeaImageInfo)m.Data).frameNumber).ToArray();
            }
        }

        /// <summary>
        /// Reads the AVI main header once the file is finished: frame count, width and height.
        /// </summary>
        static int[] AviHeader(string file)
        {
            // Polls up to 100 times at 50 ms each, about five seconds in all, rereading the whole
            // file each time. The total frame count stays zero until the header holds it.
            for (int i = 0; i < 100; i++)
            {
                byte[] head = File.ReadAllBytes(file).Take(72).ToArray();
                // Offsets follow the RIFF layout: 12 bytes of RIFF head, 12 of the hdrl LIST head
                // and 8 of the avih chunk head put the main header at 32. So dwTotalFrames is at
                // 48, and dwWidth and dwHeight are at 64 and 68.
                if (BitConverter.ToInt32(head, 48) > 0)
                {
                    return new[] { BitConverter.ToInt32(head, 48), BitConverter.ToInt32(head, 64), BitConverter.ToInt32(head, 68) };
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException(file);
        }

        [Fact]
        public void RecordWritesTheFramesToAnAviFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "record-immediate.avi");
            List<string> status = new List<string>();
            using (Board board = new Board())
            {
                // What reaches the right-hand status panel, joined as Form1 joins it.
                Logger.StatusDisplayOn = true;
                Logger.UpdateStatusBarInfoPanel = (pane, text) => { lock (status) status.Add(text); };
                try
                {
                    Assert.True(board.Idea.StartCapture(file, CAPTURE_MODE.IMMEDIATE));
                    board.WaitFor(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_START);
                    DisplayTests.Wait(() => Frames(board).Length >= 5);
                    board.Idea.StopCapture();
                    board.WaitFor(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_STOP);
                }
                finally
                {
                    // The logger settings are static, so they are put back even on failure;
                    // otherwise later tests would keep writing into this list.
                    Logger.UpdateStatusBarInfoPanel = null;
                    Logger.StatusDisplayOn = false;
                }
                Assert.DoesNotContain(status, s => s.Contains("Exception"));

                uint[] frames = Frames(board);
                // Frame numbers must be in ascending order and span more than one value; gaps are
                // allowed here.
                Assert.Equal(frames.OrderBy(n => n), frames);
                Assert.True(frames.Last() > frames.First());
                int[] header = AviHeader(file);
                Assert.True(header[0] >= 5);
                Assert.Equal(new[] { 640, 480 }, header.Skip(1));
            }
        }

        [Fact]
        public void LoggedLineShowsWhetherTheStepPassed()
        {
            string log = Path.GetTempFileName();
            Logger.TheInstance.LoggerFilename = log;
            Logger.FileLoggerOn = true;
            try
            {
                // The false argument is what makes the line end in " - FAILED", as the assertion
                // below shows; the null argument adds nothing to the line.
                Logger.TheInstance.OutputString("Record", null, false);
            }
            finally
            {
                Logger.FileLoggerOn = false;
                Logger.TheInstance.Close();
            }
            Assert.Equal(new[] { "Record - FAILED" }, File.ReadAllLines(log));
            File.Delete(log);
        }

        [Fact]
        public void EachRecordingGetsANewFileInTheVideosFolder()
        {
            List<string> names = new List<string>();
            try
            {
                // More recordings of one day than the name's counter used to reach.
                for (int i = 0; i < 25; i++)
                {
                    string name = Utils.CreateRecordingFilename("", "RecordTests");
                    Assert.False(File.Exists(name), name);
                    // Each name is created on disk at once, so the next call has to find a name
                    // that no earlier pass has used. All 25 are deleted in finally, even if an
                    // assertion fails.
                    File.Create(name).Dispose();
                    names.Add(name);
                }
            }
            finally
            {
                names.ForEach(File.Delete);
            }
        }

        [Fact]
        public void RecordInMono16WritesTheRgb32FramesItArrivesAs()
        {
            string file = Path.Combine(Path.GetTempPath(), "record-mono16.avi");
            using (Board board = new Board(settings: key => key.SetValue("CaptureFormat", (int)IDEA_TYPE.IDEA_TYPE_MONO_16)))
            {
                Assert.True(board.Idea.StartCapture(file, CAPTURE_MODE.IMMEDIATE));
                DisplayTests.Wait(() => Frames(board).Length >= 3);
                board.Idea.StopCapture();
                board.WaitFor(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_STOP);
                // Called only to wait until the header's frame count is written, before the bytes
                // are read.
                AviHeader(file);
                // The video stream's BITMAPINFOHEADER follows its "strf" chunk head; biBitCount is at 14.
                byte[] avi = File.ReadAllBytes(file);
                // ASCII decoding yields one character per byte, so the index found in the string
                // is the byte offset in the file. The first "strf" is taken as the video stream's.
                int strf = Encoding.ASCII.GetString(avi).IndexOf("strf");
                Assert.Equal(32, BitConverter.ToInt16(avi, strf + 8 + 14));
            }
        }

        [Fact]
        public void TriggeredRecordWaitsForTheTrigger()
        {
            string file = Path.Combine(Path.GetTempPath(), "record-triggered.avi");
            using (Board board = new Board(settings: key =>
            {
                key.SetValue("CaptureTriggerSelect", 1);
                key.SetValue("CaptureMode", (int)CAPTURE_MODE.TRIGGER_ON_RISING_EDGE);
            }))
            {
                // IMMEDIATE is asked for, yet the registry's rising-edge mode with trigger select
                // 1 makes the capture wait for a trigger.
                Assert.True(board.Idea.StartCapture(file, CAPTURE_MODE.IMMEDIATE));
                board.WaitFor(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_WAIT_TRIGGER);
                // The pause leaves time for any CAPTURE_START or frame to arrive, so their absence
                // shows that the capture is still waiting.
                Thread.Sleep(300);
                Assert.DoesNotContain(board.Messages, m => m.Message == MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_START);
                Assert.Empty(Frames(board));

                // The first forced trigger starts the capture, and the second, after three frames,
                // stops it.
                board.Idea.ForceTrigger();
                board.WaitFor(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_START);
                DisplayTests.Wait(() => Frames(board).Length >= 3);
                board.Idea.ForceTrigger();
                board.WaitFor(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_STOP);
            }
        }

        [Fact]
        public void RunWhileLowRecordTurnsTheTriggerToEndOnTheRisingEdge()
        {
            string file = Path.Combine(Path.GetTempPath(), "record-run-while-low.avi");
            using (Board board = new Board())
            {
                // An explicit mode, while the configured one stays immediate.
                Assert.True(board.Idea.StartCapture(file, CAPTURE_MODE.TRIGGER2_RUN_WHILE_LOW));
                board.WaitFor(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_WAIT_TRIGGER);
                Thread.Sleep(300);
                board.Idea.ForceTrigger();
                board.WaitFor(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_START);
                // Once the capture runs, trigger polarity must read 1, so the second forced
                // trigger is the one that ends it.
                board.Idea.Get("TriggerPolarity", out int polarity, 2);
                Assert.Equal(1, polarity);
                board.Idea.ForceTrigger();
                board.WaitFor(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_STOP);
            }
        }
    }
}

/*
 * Checks stills in two ways. Through Board, it calls Snapshot on the API interface under various
 * registry modes and formats. Through the main form, it hands bitmaps to QueueSnapshot and reads
 * back the four thumbnail boxes and any saved file. Colours are compared by ToArgb because Color
 * equality also compares names, so a named colour never equals one read from a bitmap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TelvaRia.Net.Tests
{
    public class SnapshotTests
    {
        /// <summary>
        /// The stand-in's test frame: red climbs with x and green with y.
        /// </summary>
        internal static void AssertTestFrame(Bitmap still)
        {
            Assert.Equal(new Size(640, 480), still.Size);
            Color origin = still.GetPixel(0, 0);
            // Sums wrap at 256, so an origin red of 250 expects 4 at x = 10.
            Assert.Equal((origin.R + 10) & 255, still.GetPixel(10, 0).R);
            Assert.Equal((origin.G + 10) & 255, still.GetPixel(0, 10).G);
        }

        [Fact]
        public void SnapshotIsImmediateOrWaitsForTheChosenTrigger()
        {
            using (Board board = new Board(settings: key => key.SetValue("SnapshotMode", (int)SNAPSHOT_MODE.TRIGGER_ON_RISING_EDGE)))
            {
                // With no trigger input selected yet, the call returns a bitmap at once, despite
                // the rising-edge mode in the registry.
                AssertTestFrame((Bitmap)board.Idea.Snapshot(SNAPSHOT_MODE.IMMEDIATE, SNAP_DATA_TYPE.BITMAP));

                board.Idea.Set("SnapshotTriggerSelect", 1);
                // Once trigger input 1 is selected, the call returns null, and the still arrives
                // later as the data of a SNAPSHOT_IMAGE message.
                Assert.Null(board.Idea.Snapshot(SNAPSHOT_MODE.IMMEDIATE, SNAP_DATA_TYPE.BITMAP));
                // A trigger from outside comes later than the snap thread's start, which resets the event.
                Thread.Sleep(300);
                board.Idea.ForceTrigger();
                AssertTestFrame((Bitmap)board.WaitFor(MESSAGE_FROM_IDEA_INTERFACE.SNAPSHOT_IMAGE));
            }
        }

        [Fact]
        public void SnapshotOfAWidthWithPaddedBitmapRowsKeepsItsRowsStraight()
        {
            // 641 pixels of RGB 24 are 1923 bytes a row; a bitmap row holds 1924.
            using (Board board = new Board(DisplayTests.UnalignedChp()))
            {
                Bitmap still = (Bitmap)board.Idea.Snapshot(SNAPSHOT_MODE.IMMEDIATE, SNAP_DATA_TYPE.BITMAP);
                Assert.Equal(641, still.Width);
                Color origin = still.GetPixel(0, 0);
                // The last row is checked because misplaced padding would shift it. Red depends
                // only on x, and green at row 479 is the origin plus 479, wrapped; an origin of 0
                // gives 223.
                Assert.Equal((origin.R + 10) & 255, still.GetPixel(10, 479).R);
                Assert.Equal((origin.G + 479) & 255, still.GetPixel(0, 479).G);
            }
        }

        [Fact]
        public void SnapshotInYCbCr16ArrivesAsRgb32()
        {
            using (Board board = new Board(settings: key => key.SetValue("CaptureFormat", (int)IDEA_TYPE.IDEA_TYPE_YCBCR_16)))
            {
                // The YCbCr 16 format must still yield the same pattern of red and green steps.
                AssertTestFrame((Bitmap)board.Idea.Snapshot(SNAPSHOT_MODE.IMMEDIATE, SNAP_DATA_TYPE.BITMAP));
            }
        }

        [Fact]
        public void FiveStillsKeepTheNewestFourAndSaveSnapshotWritesThemToPictures()
        {
            Form1 form = DisplayTests.ShowMainForm();
            Directory.CreateDirectory(form.m_snapFolder);
            string saved = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Pictures", "TelvaRia.Net.Tests.png");
            File.Delete(saved);

            // Done in TelvaRia Settings with Save Snapshot on.
            TelvaRiaSettings settings = new TelvaRiaSettings();
            settings.IdeaInterfaceType = IDEA_INTERFACE_TYPE.API;
            settings.CaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_24;
            settings.bSaveSnapshot = true;
            settings.sSnapshotFilename = "TelvaRia.Net.Tests.png";
            // Calls what Done in TelvaRia Settings calls, so that each still is also saved under
            // this name.
            form.OnSettingsChanged(settings);

            Color[] colors = { Color.Red, Color.Lime, Color.Blue, Color.Yellow, Color.Cyan };
            foreach (Color color in colors)
            {
                Bitmap still = new Bitmap(640, 480, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                Graphics.FromImage(still).Clear(color);
                form.QueueSnapshot(still);
            }

            for (int i = 0; i < 4; i++)
            {
                // Red, the first queued, has been pushed out. Box 0 holds the oldest still kept,
                // Lime, and box 3 the newest, Cyan.
                Assert.Equal(colors[i + 1].ToArgb(), ((Bitmap)form.m_SnapshotPictureBox[i].Image).GetPixel(0, 0).ToArgb());
            }
            using (Bitmap file = new Bitmap(saved))
            {
                Assert.Equal(Color.Cyan.ToArgb(), file.GetPixel(0, 0).ToArgb());
            }
            form.Close();
        }

        [Fact]
        public void AStillAtAWidthOfUnalignedRowsIsShownWhole()
        {
            Form1 form = DisplayTests.ShowMainForm(DisplayTests.UnalignedChp());
            Bitmap still = new Bitmap(641, 480, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics.FromImage(still).Clear(Color.Red);
            form.QueueSnapshot(still);

            // Pixel (640, 479) is the last column of the last row, so a picture cut short by row
            // padding fails here.
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)form.m_SnapshotPictureBox[0].Image).GetPixel(640, 479).ToArgb());
            form.Close();
        }

        [Fact]
        public void SaveFileAsSavesTheThumbnailItWasChosenOn()
        {
            Form1 form = DisplayTests.ShowMainForm();
            // A folder with no images: Mono's file dialog hangs if Save is pressed while it still makes thumbnails.
            form.m_snapFolder = Path.Combine(Path.GetTempPath(), "save-file-as") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(form.m_snapFolder);
            form.m_sSnapshotFilename = "save-file-as.png";
            string saved = Path.Combine(form.m_snapFolder, form.m_sSnapshotFilename);
            File.Delete(saved);
            // A still, then a switch of interface in TelvaRia Settings, which clears the thumbnails.
            form.QueueSnapshot(new Bitmap(640, 480, System.Drawing.Imaging.PixelFormat.Format24bppRgb));
            // The switch to DirectShow is confirmed by the title before the next stills are
            // queued, and those stills then fill from box 0.
            form.OnSettingsChanged(new TelvaRiaSettings { IdeaInterfaceType = IDEA_INTERFACE_TYPE.DIRECT_SHOW });
            DisplayTests.PumpUntil(() => form.Text == "TelvaRia.net - IdeaInterface_DirectShow");
            foreach (Color color in new[] { Color.Red, Color.Lime })
            {
                Bitmap still = new Bitmap(640, 480, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                Graphics.FromImage(still).Clear(color);
                form.QueueSnapshot(still);
            }

            // Right-click on the older thumbnail, "Save File As", and Save in the dialog.
            PictureBox older = form.m_SnapshotPictureBox[0];
            const int WM_CONTEXTMENU = 0x7B;
            // An lParam of -1 marks the WM_CONTEXTMENU as keyboard-invoked, so the menu opens at
            // the control without a mouse position. WndProc is protected, hence the reflection.
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(older, new object[] { Message.Create(older.Handle, WM_CONTEXTMENU, older.Handle, (IntPtr)(-1)) });
            System.Windows.Forms.Timer save = new System.Windows.Forms.Timer { Interval = 300 };
            int dialogs = 0;
            // A Windows Forms timer ticks on the UI thread while the modal save dialog runs its
            // own message loop, so it can press that dialog's buttons: Save the first time, and
            // Cancel for any later dialog.
            save.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    ((Button)(dialogs++ == 0 ? dialog.AcceptButton : dialog.CancelButton)).PerformClick();
                }
            };
            save.Start();
            // The click on the menu strip at (10, 10) is expected to pick Save File As. The call
            // returns only once the dialog it opens has closed, so the timer is stopped after it.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(older.ContextMenuStrip, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
            save.Stop();

            // Exactly one dialog is allowed; a second one, such as a prompt, would have been
            // cancelled and counted.
            Assert.Equal(1, dialogs);

            using (Bitmap file = new Bitmap(saved))
            {
                // Red shows that the file came from the thumbnail that was clicked, not from the
                // newer Lime one.
                Assert.Equal(Color.Red.ToArgb(), file.GetPixel(0, 0).ToArgb());
            }
            form.Close();
        }
    }
}

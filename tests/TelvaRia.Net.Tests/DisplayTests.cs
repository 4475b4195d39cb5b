using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TelvaRia.Net.Tests
{
    public class DisplayTests
    {
        /// <summary>
        /// Pumps the form's messages until the condition holds, for five seconds at most.
        /// </summary>
        internal static void PumpUntil(Func<bool> condition)
        {
            Wait(condition, Application.DoEvents);
        }

        internal static void Wait(Func<bool> condition, Action pump = null)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end)
            {
                (pump ?? (() => Thread.Sleep(20)))();
            }
            Assert.True(condition());
        }

        /// <summary>
        /// Shows the main window as Program does, once the API interface is open on a sample format.
        /// </summary>
        internal static Form1 ShowMainForm(string chp = "640x480.chp")
        {
            new Board(chp).Dispose();
            Form1 form = new Form1();
            Program.myMainForm = form;
            form.Show();
            PumpUntil(() => form.Text == "TelvaRia.net - IdeaInterface_API");
            return form;
        }

        /// <summary>
        /// A format 641 pixels wide, whose rows of 1 or 3 bytes a pixel are no multiple of four bytes.
        /// </summary>
        internal static string UnalignedChp()
        {
            string chp = Path.Combine(Path.GetTempPath(), "641x480.chp");
            File.WriteAllText(chp, File.ReadAllText(Board.Chp("640x480.chp")).Replace("lImageWidth=640", "lImageWidth=641"));
            return chp;
        }

        /// <summary>
        /// Done in Idea Interface Settings with a capture format and, if given, a format file:
        /// SETTINGS_CHANGED restarts the display.
        /// </summary>
        static void DoneInIdeaSettings(Form1 form, IDEA_TYPE format, string chp = null)
        {
            IdeaInterface idea = (IdeaInterface)typeof(Form1).GetField("m_Idea", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            object current = new IdeaApiSettings();
            idea.Get("Settings", ref current);
            IdeaApiSettings settings = (IdeaApiSettings)current;
            settings.sVideoFormatFile = chp ?? settings.sVideoFormatFile;
            settings.CaptureFormat = format;
            ((IdeaDevice_API)idea.Device[1]).OnSettingsChanged(settings);
        }

        [Fact]
        public void PlayShowsTheBoardsFramesInTheFormatChosenInIdeaSettings()
        {
            Form1 form = ShowMainForm();
            PictureBox live = (PictureBox)form.Controls.Find("LivePictureBox", true)[0];

            form.StartDisplay();
            PumpUntil(() => live.Image != null);

            DoneInIdeaSettings(form, IDEA_TYPE.IDEA_TYPE_RGB_32);
            PumpUntil(() => live.Image != null && live.Image.PixelFormat == PixelFormat.Format32bppRgb);

            lock (form.DisplayLocker)
            {
                Bitmap frame = (Bitmap)live.Image;
                Assert.Equal(new Size(640, 480), frame.Size);
                // The stand-in's test frame: red climbs with x and green with y.
                Color origin = frame.GetPixel(0, 0);
                Assert.Equal((origin.R + 10) & 255, frame.GetPixel(10, 0).R);
                Assert.Equal((origin.G + 10) & 255, frame.GetPixel(0, 10).G);
            }
            form.StopDisplay();
            Assert.False(form.m_bDisplaying);
            form.Close();
        }

        [Fact]
        public void StopKeepsTheLastFrameShown()
        {
            Form1 form = ShowMainForm();
            PictureBox live = (PictureBox)form.Controls.Find("LivePictureBox", true)[0];
            form.StartDisplay();
            PumpUntil(() => form.m_StoredBitmap2 != null && live.Image == form.m_StoredBitmap1);
            Image last = live.Image;

            // Frames that arrive while the window is busy are still queued when Stop is clicked.
            Thread.Sleep(300);
            form.StopDisplay();
            Application.DoEvents();
            Assert.Same(last, live.Image);
            form.Close();
        }

        [Fact]
        public void MonoPlayAtAWidthOfUnalignedRowsShowsGreyFrames()
        {
            Form1 form = ShowMainForm();
            PictureBox live = (PictureBox)form.Controls.Find("LivePictureBox", true)[0];
            form.StartDisplay();

            // Mono 8 on a format 641 pixels wide.
            DoneInIdeaSettings(form, IDEA_TYPE.IDEA_TYPE_MONO_8, UnalignedChp());
            PumpUntil(() => live.Image != null && live.Image.PixelFormat == PixelFormat.Format8bppIndexed);

            lock (form.DisplayLocker)
            {
                Bitmap frame = (Bitmap)live.Image;
                Assert.Equal(641, frame.Width);
                // Grey: the mono frame is drawn through a grey ramp palette.
                Assert.All(Enumerable.Range(0, 16).Select(x => frame.GetPixel(x * 40, 100)), c => Assert.True(c.R == c.G && c.G == c.B));
            }
            form.Close();
        }

        [Fact]
        public void ALiveFrameIsShownAsHandedOverThoughTheDriverReusesItsBuffer()
        {
            Form1 form = ShowMainForm();
            PictureBox live = (PictureBox)form.Controls.Find("LivePictureBox", true)[0];
            // Play is on, and the frame, RGB 24 as the form starts in, comes from the test.
            form.m_bDisplaying = true;
            int size = 3 * 640 * 480;
            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.Copy(Enumerable.Repeat((byte)0x40, size).ToArray(), 0, buffer, size);

            // The driver's display thread hands the frame over, and reuses the buffer once the call returns.
            Thread driver = new Thread(() => form.OnIdeaInterfaceMessage(MESSAGE_FROM_IDEA_INTERFACE.DISPLAY_IMAGE, buffer));
            driver.Start();
            driver.Join();
            Marshal.Copy(new byte[size], 0, buffer, size);
            PumpUntil(() => live.Image != null);

            Assert.Equal(0x40, ((Bitmap)live.Image).GetPixel(0, 0).R);
            Marshal.FreeHGlobal(buffer);
            form.Close();
        }
    }
}

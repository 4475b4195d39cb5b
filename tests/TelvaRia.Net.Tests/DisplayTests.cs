using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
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
        internal static Form1 ShowMainForm()
        {
            new Board().Dispose();
            Form1 form = new Form1();
            Program.myMainForm = form;
            form.Show();
            PumpUntil(() => form.Text == "TelvaRia.net - IdeaInterface_API");
            return form;
        }

        [Fact]
        public void PlayShowsTheBoardsFramesInTheFormatChosenInIdeaSettings()
        {
            Form1 form = ShowMainForm();
            PictureBox live = (PictureBox)form.Controls.Find("LivePictureBox", true)[0];
            IdeaInterface idea = (IdeaInterface)typeof(Form1).GetField("m_Idea", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

            form.StartDisplay();
            PumpUntil(() => live.Image != null);

            // Done in Idea Interface Settings with RGB 32: SETTINGS_CHANGED restarts the display.
            object current = new IdeaApiSettings();
            idea.Get("Settings", ref current);
            IdeaApiSettings settings = (IdeaApiSettings)current;
            settings.CaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_32;
            ((IdeaDevice_API)idea.Device[1]).OnSettingsChanged(settings);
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
    }
}

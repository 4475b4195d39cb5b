/*
 * Exercises the DirectShow interface directly, without the registry setup that Board does. Open
 * builds the interface with a callback that appends every message under a lock, checks the 640 by
 * 480 size, and returns it. Each test then snapshots, records or reselects the device, and calls
 * Close itself. Messages copies the recorded kinds under the same lock, so polling it from the
 * test thread never walks the list while a capture thread adds to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace TelvaRia.Net.Tests
{
    public class DirectShowTests
    {
        readonly List<(MESSAGE_FROM_IDEA_INTERFACE Message, object Data)> m_Messages = new List<(MESSAGE_FROM_IDEA_INTERFACE, object)>();

        /// <summary>
        /// Opens the DirectShow interface as Form1 does, recording the messages it sends; the
        /// snapshot that Open takes gives the size.
        /// </summary>
        IdeaInterface_DirectShow Open()
        {
            // Board's static constructor switches file logging off, but these tests never
            // construct a Board, so Open does it.
            Logger.FileLoggerOn = false;
            IdeaInterface_DirectShow idea = new IdeaInterface_DirectShow((m, o) => { lock (m_Messages) m_Messages.Add((m, o)); }, new PictureBox(), null);
            Assert.True(idea.Open());
            Assert.Equal(640, idea.InputVideoWidth);
            Assert.Equal(480, idea.InputVideoHeight);
            return idea;
        }

        MESSAGE_FROM_IDEA_INTERFACE[] Messages()
        {
            lock (m_Messages)
            {
                return m_Messages.Select(m => m.Message).ToArray();
            }
        }

        [Fact]
        public void AllBoardsSelectedReadsTheFirstBoardsProperties()
        {
            IdeaInterface_DirectShow idea = Open();
            // After SelectedDevice is set to 0, the width and video window must still read as they
            // did for the opened device.
            idea.SelectedDevice = 0;
            Assert.Equal(640, idea.InputVideoWidth);
            Assert.NotNull(idea.VideoWindow);
            idea.Close();
        }

        [Fact]
        public void SnapshotIsTheDevicesPicture()
        {
            IdeaInterface_DirectShow idea = Open();
            SnapshotTests.AssertTestFrame((Bitmap)idea.Snapshot(SNAPSHOT_MODE.IMMEDIATE, SNAP_DATA_TYPE.BITMAP));
            idea.Close();
        }

        [Fact]
        public void RawSnapshotPointsAtTheDevicesPixels()
        {
            IdeaInterface_DirectShow idea = Open();
            // RAW mode returns a pointer rather than a bitmap. Offset 32 is the red byte of pixel
            // (10, 0), and offset 19201 is the green byte of pixel (0, 10).
            IntPtr raw = (IntPtr)idea.Snapshot(SNAPSHOT_MODE.IMMEDIATE, SNAP_DATA_TYPE.RAW);
            // The snapshot bitmap's BGR rows of 640 pixels, top row first: red climbs with x, green with y.
            Assert.Equal((Marshal.ReadByte(raw, 2) + 10) & 255, Marshal.ReadByte(raw, 10 * 3 + 2));
            Assert.Equal((Marshal.ReadByte(raw, 1) + 10) & 255, Marshal.ReadByte(raw, 10 * 640 * 3 + 1));
            idea.Close();
        }

        [Fact]
        public void RecordCountsTheGrabbedFramesUntilStopped()
        {
            IdeaInterface_DirectShow idea = Open();
            // Cleared after Open so that the first messages checked are the ones the recording
            // sends.
            m_Messages.Clear();
            Assert.True(idea.StartCapture("directshow.avi", CAPTURE_MODE.IMMEDIATE));
            DisplayTests.Wait(() => Messages().Count(m => m == MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_IMAGE) >= 3);
            Assert.True(idea.StopCapture());
            idea.Close();

            MESSAGE_FROM_IDEA_INTERFACE[] messages = Messages();
            Assert.Equal(new[] { MESSAGE_FROM_IDEA_INTERFACE.FORMAT_CHANGED, MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_START, MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_IMAGE }, messages.Take(3).ToArray());
            Assert.Equal(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_STOP, messages.Last());
            uint[] frames = m_Messages.Where(m => m.Message == MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_IMAGE).Select(m => ((IdeaImageInfo)m.Data).frameNumber).ToArray();
            // Frame numbers must run 1, 2, 3 and so on with no gap or repeat; four grabs, for
            // example, must give 1 to 4.
            Assert.Equal(Enumerable.Range(1, frames.Length).Select(n => (uint)n), frames);
        }
    }
}

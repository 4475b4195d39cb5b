/*
 * Drives video capture cards through a DirectShow filter graph, with one device object per card.
 * The interface object builds the devices; each device's Open picks its card and reads the frame
 * size, and the Start and Stop methods turn the bRecording and bDisplaying flags into a rebuilt
 * graph. A sample grabber callback runs on every frame. That callback reports format changes and
 * recorded frame numbers to the form, and it fills the image that Snapshot waits for through an
 * event. String properties are passed to and from the driver's control interface that Open
 * obtains.
 */
using DirectShow;
using IdeaDS;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace TelvaRia.Net
{
    /// <summary>
    /// Collection of DirectShow devices, built from the base class's device count and array.
    /// </summary>
    public class IdeaInterface_DirectShow : IdeaInterface
    {
        /// <summary>
        /// Fills Device[1] to Device[m_nDeviceCount] and hands each device its 1-based index, so
        /// slot 0 is never set here. If one device's constructor throws, the exception is logged
        /// and the loop ends, which leaves the later slots unset.
        /// </summary>
        public IdeaInterface_DirectShow(
            Form1.IdeaInterfaceCallback OnIdeaInterfaceMessage,
            PictureBox VideoWindow, Object o)
            : base()
        {
            try
            {
                for (int i = 1; i <= m_nDeviceCount; ++i)
                {
                    Device[i] = new IdeaDevice_DirectShow(i, OnIdeaInterfaceMessage, VideoWindow, o);
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
            }
        }
        /// <summary>
        /// Releases nothing itself; each device's graph and pinned snapshot buffer are freed by
        /// that device's Close.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// One capture card. It owns a VideoCaptureGraph whose sample callback is SampleEventHandler,
    /// and it shares m_Image and the snapshot flags with that callback.
    /// </summary>
    class IdeaDevice_DirectShow : IdeaDevice
    {
        IdeaDevice_DirectShow.VideoCaptureGraph m_VideoCaptureGraph;
        Bitmap m_Image;
        /// <summary>
        /// When true, the next sample sends FORMAT_CHANGED, and CAPTURE_START if recording, then
        /// resets the frame counter. Every Start path sets it first.
        /// </summary>
        bool m_bLiveJustStarting;
        /// <summary>
        /// Frames seen since the last start while recording; the first recorded frame is reported
        /// as 1.
        /// </summary>
        uint m_nFrameCount;
        /// <summary>
        /// Set by Snapshot and cleared by the sample callback after it has stored one frame in
        /// m_Image.
        /// </summary>
        bool m_bSnapshotPending;
        /// <summary>
        /// Pins the byte copy whose address Snapshot returns. It is freed before the next copy and
        /// in Close.
        /// </summary>
        GCHandle m_hSnapData;
        /// <summary>
        /// Driver control interface obtained in Open. Get and Set call it, so before Open it is
        /// null and those calls end in their catch blocks with -1.
        /// </summary>
        DirectShow.IIdeaWDM m_IdeaControls;
        /// <summary>
        /// Width parsed from the format block of the capture filter's first pin as a
        /// VideoInfoHeader. It is 0 when the pin or format is missing, and the setter ignores the
        /// value.
        /// </summary>
        public override int InputVideoWidth
        {
            get
            {
                int nWidth = 0;
                DSPin pin = m_VideoCaptureGraph.m_CaptureDevice.Pins[0];
                if (pin != null && pin.Format != null)
                {
                    VideoInfoHeader vi = new VideoInfoHeader();
                    Marshal.PtrToStructure(pin.Format.formatPtr, vi);
                    nWidth = vi.BmiHeader.Width;
                }
                return nWidth;
            }
            set { }
        }
        public override int InputVideoHeight
        {
            get
            {
                int nHeight = 0;
                DSPin pin = m_VideoCaptureGraph.m_CaptureDevice.Pins[0];
                if (pin != null && pin.Format != null)
                {
                    VideoInfoHeader vi = new VideoInfoHeader();
                    Marshal.PtrToStructure(pin.Format.formatPtr, vi);
                    nHeight = vi.BmiHeader.Height;
                }
                return nHeight;
            }
            set { }
        }
        /// <summary>
        /// Reports a signal as present at all times; the setter ignores the value.
        /// </summary>
        public override bool IsVideoDetected
        {
            get { return true; }
            set { }
        }
        /// <summary>
        /// Guards the write of m_Image in the sample callback.
        /// </summary>
        private Object m_cslock = new Object();
        private AutoResetEvent m_evCapture = new AutoResetEvent(false);
        /// <summary>
        /// Signalled by the sample callback once a requested snapshot frame is in m_Image;
        /// GetCurrentImage waits on it.
        /// </summary>
        private AutoResetEvent m_evReady = new AutoResetEvent(false);
        public IdeaDevice_DirectShow(int nDevice, Form1.IdeaInterfaceCallback OnIdeaInterfaceMessage, PictureBox VideoWindow, Object o)
        {
            m_nDevice = nDevice - 1; // device intex is given as 1-saed, but the array is 0-based.
            SendIdeaMessage = OnIdeaInterfaceMessage;
            // The graph is given SampleEventHandler now, but no filters exist until Open selects a
            // card and the graph is started.
            m_VideoCaptureGraph = new VideoCaptureGraph(SampleEventHandler);
            if (m_VideoCaptureGraph == null)
                Logger.TheInstance.OutputString("DirectShow - VideoCaptureGraph Creation failed");

            m_VideoWindow = VideoWindow;

            // The preview window is handed to the graph so that display output can go to this
            // picture box.
            m_VideoCaptureGraph.VideoControl = m_VideoWindow;

            m_IdeaControls = null;
        }
        #region Basic Methods
        /// <summary>
        /// Returns whether a matching card was found at this device's index. The control interface
        /// lookup and the size copies still run when none is found, and any exception there is
        /// logged while result keeps its value.
        /// </summary>
        public override bool Open()
        {
            bool result = false;
            try
            {
                m_VideoCaptureGraph.OnPlaybackStart += new EventHandler(Playback_OnPlaybackStart);
                m_VideoCaptureGraph.OnPlaybackStop += new EventHandler(Playback_OnPlaybackStop);

                // Looks for this object's card among the matching ones. The snapshot inside
                // starts the graph once, which fills m_nVideoWidth and m_nVideoHeight for the
                // copies below.
                result = SelectOurDevice(m_nDevice);

                // Interface identifier passed to QueryInterface on the capture filter; the result
                // is cast to the driver control interface used by Get and Set.
                Guid clsidUnknown = new Guid(0xB34C2BA3, 0x904B, 0x4080, 0xB4, 0xDC, 0xD7, 0x7E, 0xE8, 0x92, 0x0B, 0x81);
                m_IdeaControls = (DirectShow.IIdeaWDM)m_VideoCaptureGraph.m_CaptureDevice.QueryInterface(clsidUnknown);
                // Capture, live region and snapshot region all start at the full frame size read
                // from the pin format.
                m_CaptureWidth = m_VideoCaptureGraph.m_nVideoWidth;
                m_CaptureHeight = m_VideoCaptureGraph.m_nVideoHeight;
                m_ROILiveCaptureWidth = m_VideoCaptureGraph.m_nVideoWidth;
                m_ROILiveCaptureHeight = m_VideoCaptureGraph.m_nVideoHeight;
                m_ROISnapWidth = m_VideoCaptureGraph.m_nVideoWidth;
                m_ROISnapHeight = m_VideoCaptureGraph.m_nVideoHeight;
            }
            catch(System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
            }
            return result;
        }
        /// <summary>
        /// Tears the device down for good: the graph field is left null, so later Start, Stop or
        /// Snapshot calls throw inside their try blocks and return false or null.
        /// </summary>
        public override bool Close()
        {
            try
            {
                if (m_VideoCaptureGraph != null)
                {
                    // Removing a new delegate built from the same method and target unhooks the
                    // one added in Open, because delegates compare by target and method.
                    m_VideoCaptureGraph.OnPlaybackStart -= new EventHandler(Playback_OnPlaybackStart);
                    m_VideoCaptureGraph.OnPlaybackStop -= new EventHandler(Playback_OnPlaybackStop);

                    m_VideoCaptureGraph.m_CaptureGraphBuilder = null;
                    if (m_VideoCaptureGraph.m_CaptureDevice != null)
                    {
                        // The capture filter is disposed here with ReleaseOnDestroy set, while
                        // OnCloseInterfaces only detaches it from the graph; this is the point
                        // where the card is let go.
                        m_VideoCaptureGraph.m_CaptureDevice.ReleaseOnDestroy = true;
                        m_VideoCaptureGraph.m_CaptureDevice.Dispose();
                        m_VideoCaptureGraph.m_CaptureDevice = null;
                    }
                    m_VideoCaptureGraph.Dispose();
                    m_VideoCaptureGraph = null;
                    // Frees the pinned snapshot copy, which invalidates any pointer Snapshot
                    // returned earlier.
                    if (m_hSnapData.IsAllocated)
                        m_hSnapData.Free();
                    Logger.TheInstance.OutputString("DirectShow - VideoCaptureGraph Released", null, true);
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Starts recording to sCaptureFileName; CaptureMode is not read. A running preview is
        /// stopped first so that the graph can be rebuilt with the capture branch.
        /// </summary>
        public override bool StartCapture(String sCaptureFileName, CAPTURE_MODE CaptureMode)
        {
            try
            {
                if(m_VideoCaptureGraph.bDisplaying)
                {
                    m_VideoCaptureGraph.Stop();
                }

                // OnInitInterfaces decides which streams to render from bRecording and
                // bDisplaying, so both flags must hold their new values before Start. With both
                // true the graph gets a preview stream and a capture stream to the AVI file.
                m_VideoCaptureGraph.bRecording = true;
                m_VideoCaptureGraph.m_sOutputFileName = sCaptureFileName;

                // Makes the first recorded sample announce the format and send CAPTURE_START.
                m_bLiveJustStarting = true;

                if (COMHelper.SUCCEEDED(m_VideoCaptureGraph.Start()))
                {
                    return true;
                }
                else
                {
                    // Clears the flag again on failure so that StartDisplay and StopDisplay are
                    // not blocked by a recording that never began.
                    m_VideoCaptureGraph.bRecording = false;
                    Logger.TheInstance.OutputString("DirectShow - m_VideoCaptureGraph.Start()");
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Ends recording and, if display was on before, restarts the graph as preview only.
        /// </summary>
        public override bool StopCapture()
        {
            try
            {
                // Cleared before Stop so that the restart below builds the graph without the file
                // branch, rendering the capture pin into the null renderer instead. The result of
                // that restart is not checked.
                m_VideoCaptureGraph.bRecording = false;
                if (COMHelper.SUCCEEDED(m_VideoCaptureGraph.Stop()))
                {
                    SendIdeaMessage(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_STOP, null);

                    if (m_VideoCaptureGraph.bDisplaying)    // If we snapped a live scene, restore live.
                    {
                        m_VideoCaptureGraph.Start();
                    }
                    return true;
                }
                else
                {
                    Logger.TheInstance.OutputString("DirectShow - m_VideoCaptureGraph.Stop()");
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Refuses with false while recording, because the recording graph already carries the
        /// preview stream and owns the start and stop state.
        /// </summary>
        public override bool StartDisplay()
        {
            try
            {
                if (m_VideoCaptureGraph.bRecording)
                    return false;
                m_VideoCaptureGraph.bDisplaying = true;
                m_bLiveJustStarting = true;

                if (COMHelper.SUCCEEDED(m_VideoCaptureGraph.Start()))
                {
                    return true;
                }
                else
                {
                    m_VideoCaptureGraph.bDisplaying = false;
                    Logger.TheInstance.OutputString("DirectShow - m_VideoCaptureGraph.Start()");
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Also refuses while recording, so stopping the preview cannot stop a recording.
        /// </summary>
        public override bool StopDisplay()
        {
            try
            {
                if (m_VideoCaptureGraph.bRecording)
                    return false;
                m_VideoCaptureGraph.bDisplaying = false;
                if (COMHelper.SUCCEEDED(m_VideoCaptureGraph.Stop()))
                {
                    return true;
                }
                else
                {
                    Logger.TheInstance.OutputString("DirectShow - m_VideoCaptureGraph.Stop()");
                }
            }
            catch(System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Returns the next frame as a Bitmap, or as a pointer to a pinned copy of its pixel rows.
        /// SnapMode is not read.
        /// </summary>
        public override Object Snapshot(SNAPSHOT_MODE SnapMode, SNAP_DATA_TYPE SnapDataType)
        {
            try
            {
                Bitmap bitmap = null;
                // Set before any start or wait, so the very next frame the callback sees is stored
                // in m_Image.
                m_bSnapshotPending = true;
                // A stopped graph is started just for this frame and stopped again. That is how
                // SelectOurDevice learns the frame size during Open.
                if (m_VideoCaptureGraph.IsStopped)
                {
                    m_bLiveJustStarting = true;
                    if (COMHelper.SUCCEEDED(m_VideoCaptureGraph.Start()))
                    {
                        bitmap = GetCurrentImage();
                        m_VideoCaptureGraph.Stop();
                    }
                }
                else
                {
                    bitmap = GetCurrentImage();
                }
                // A null bitmap falls through to return null; that happens when the graph does not
                // start or no frame has ever been stored.
                if (bitmap != null)
                {
                    // The region sizes come from the actual bitmap, so ROISnapWidth and
                    // ROISnapHeight below match the locked area.
                    m_ROISnapWidth = bitmap.Width;
                    m_ROISnapHeight = bitmap.Height;
                    if (SnapDataType == SNAP_DATA_TYPE.BITMAP)
                        return bitmap;
                    Rectangle rect = new Rectangle(0, 0, ROISnapWidth, ROISnapHeight);
                    BitmapData data = bitmap.LockBits(rect, ImageLockMode.ReadOnly, bitmap.PixelFormat);
                    // The stride includes row padding to a multiple of 4 bytes. For example, 641
                    // pixels at 3 bytes each gives 1923 bytes, padded to a stride of 1924, so 480
                    // rows copy 923520 bytes.
                    int ByteCount = data.Stride * data.Height;
                    byte[] pixels = new byte[ByteCount];
                    Marshal.Copy(data.Scan0, pixels, 0, ByteCount);
                    bitmap.UnlockBits(data);
                    // The copy stays pinned, so the pointer returned holds until the next
                    // snapshot or Close frees the handle.
                    if (m_hSnapData.IsAllocated)
                        m_hSnapData.Free();
                    m_hSnapData = GCHandle.Alloc(pixels, GCHandleType.Pinned);
                    return m_hSnapData.AddrOfPinnedObject();
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
                return null;
            }
            return null;
        }
        #endregion

        #region By Camera Type and Brand
        /// <summary>
        /// Opens the capture filter's own property page, owned by FormHandle, only when a card is
        /// selected and the filter reports that it has one; the result is ignored.
        /// </summary>
        public override void ShowConfigDialog(IntPtr FormHandle)
        {
            try
            {
                if (m_VideoCaptureGraph != null)
                { 
                    if (m_VideoCaptureGraph.m_CaptureDevice != null)
                    {
                        if (m_VideoCaptureGraph.m_CaptureDevice.HaveProperties == true)
                        {
                            COMHelper.SUCCEEDED(m_VideoCaptureGraph.m_CaptureDevice.ShowProperties(FormHandle));
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
            }
        }
        /// <summary>
        /// No trigger is issued for this device type.
        /// </summary>
        public override void ForceTrigger()
        {
            return;
        }
        #endregion
         #region Properties
        /// <summary>
        /// Integer properties are not supported here: Value is 0 and the return is 0 for every
        /// name.
        /// </summary>
        public override int Get(String sPropertyName, out int Value, int nParameter1 = 0)
        {
            Value = 0;
            return 0;
        }
        /// <summary>
        /// Reads a string property from the driver into a 200-byte pinned buffer. An unknown name
        /// skips the driver call, so sValue comes back empty with a return of 0.
        /// </summary>
        public override int Get(String sPropertyName, out String sValue)
        {
            int nRetVal = 0;
            int wPropID = 0;
            GCHandle gchcStr = default(GCHandle);
            try
            {
                Byte[] cStr = new Byte[200]; // use char rather than TCHAR here
                gchcStr = GCHandle.Alloc(cStr, GCHandleType.Pinned);
                IntPtr pcStr = gchcStr.AddrOfPinnedObject();

                // Value_Store properties
                if (sPropertyName.Equals("FormatFolder")
                    )
                {
                    // Property numbers the driver expects; both format file names map to the same
                    // number.
                    wPropID = 501;
                }
                else if (sPropertyName.Equals("VideoFormatFile") ||
                            sPropertyName.Equals("FormatFile")
                            )
                {
                    wPropID = 300;
                }

                if (wPropID > 0)
                {
                    // The driver writes up to 200 bytes into the pinned buffer; its return value
                    // is passed back unchanged.
                    nRetVal = m_IdeaControls.Get(wPropID, 200, pcStr);
                }
                gchcStr.Free();
                // The text ends at the first zero byte; a buffer holding 'abc' and then a zero
                // byte yields 'abc', and with no zero byte all 200 bytes are decoded.
                sValue = Encoding.ASCII.GetString(cStr.TakeWhile(x => x != 0).ToArray());
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
                if (gchcStr.IsAllocated)
                    gchcStr.Free();
                sValue = "";
                nRetVal = -1;
            }
            return nRetVal;
        }
        /// <summary>
        /// Integer properties are accepted and ignored, with a return of 0.
        /// </summary>
        public override int Set(String sPropertyName, int Value, int nParameter1 = 0)
        {
            return 0;
        }
        /// <summary>
        /// Sends a string property to the driver as ANSI text. Setting a format file also takes a
        /// snapshot right away, so that the frame and the snapshot region reflect the new format.
        /// </summary>
        public override int Set(String sPropertyName, String sValue)
        {
            int nRetVal = 0;
            int wPropID = 0;
            bool bSnapImage = false;
            IntPtr pcStr = IntPtr.Zero;
            try
            {
                // Allocated before the name check, so it is freed on every path, the exception
                // path too.
                pcStr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(sValue);

                // Value_Store properties
                if (sPropertyName.Equals("FormatFolder")
                    )
                {
                    wPropID = 501;
                }
                else if (sPropertyName.Equals("VideoFormatFile") ||
                            sPropertyName.Equals("FormatFile")
                            )
                {
                    wPropID = 300;
                    // Marks that a snapshot must follow the driver call once a new format file is
                    // in place.
                    bSnapImage = true;
                }

                if (wPropID > 0)
                {
                    // The length passed is the character count of sValue, which excludes any
                    // terminator.
                    nRetVal = m_IdeaControls.Set(wPropID, (int)sValue.Length, pcStr);
                    if (bSnapImage)
                        Snapshot(SNAPSHOT_MODE.IMMEDIATE, SNAP_DATA_TYPE.BITMAP);
                }

                System.Runtime.InteropServices.Marshal.FreeHGlobal(pcStr);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
                System.Runtime.InteropServices.Marshal.FreeHGlobal(pcStr);
                nRetVal = -1;
            }
            return nRetVal;
        }
        #endregion

        /// <summary>
        /// Sample grabber callback, run for every frame that passes the grabber. It re-reads the
        /// size each time, announces the format on the first frame after a start, stores a frame
        /// for a pending snapshot and counts recorded frames.
        /// </summary>
        private void SampleEventHandler(DSSampleGrabberFilter _filter, IntPtr _buffer, int _length)
        {
            try
            {   
                // Bytes per pixel come from the graph's format read in OnInitInterfaces, for
                // example a 24-bit format gives 3, and they decide the reported format and the
                // bitmap layout.
                int numPixelBytesReceived = m_VideoCaptureGraph.m_nVideoBytesPerPixel;
                m_CaptureWidth = m_VideoCaptureGraph.m_nVideoWidth;
                m_CaptureHeight = m_VideoCaptureGraph.m_nVideoHeight;
                if (m_bLiveJustStarting)
                {
                    CaptureFormat = SetCaptureFormatFromPixelSize(numPixelBytesReceived);
                    IdeaImageFormat ImageFormat = default(IdeaImageFormat);
                    ImageFormat.Width = m_CaptureWidth;
                    ImageFormat.Height = m_CaptureHeight;
                    ImageFormat.Format = CaptureFormat;
                    SendIdeaMessage(MESSAGE_FROM_IDEA_INTERFACE.FORMAT_CHANGED, ImageFormat);
                    if(m_VideoCaptureGraph.bRecording)
                        SendIdeaMessage(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_START, null);
                    m_bLiveJustStarting = false;
                    m_nFrameCount = 0;
                }


                // Snapshot handshake: store one frame under the lock, clear the request, then wake
                // the thread waiting in GetCurrentImage.
                if (m_bSnapshotPending)
                {
                    lock (m_cslock)
                    {
                        // The height is passed negated. The buffer is only valid during this
                        // callback, so the bitmap has to be built here.
                        m_Image = CreateBitmapFromBuffer(m_CaptureWidth, 0 - m_CaptureHeight, numPixelBytesReceived, _buffer);
                    }
                    m_bSnapshotPending = false;
                    m_evReady.Set();
                }

                // Record frame count
                if (m_VideoCaptureGraph.bRecording)
                {
                    // pData stays zero, so listeners get only the frame number and not the pixels.
                    m_nFrameCount++;
                    IdeaImageInfo info;
                    info.frameNumber = m_nFrameCount;
                    info.pData = IntPtr.Zero;
                    SendIdeaMessage(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_IMAGE, info);
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
            }
        }
        /// <summary>
        /// Maps bytes per pixel to the reported format and also stores it in CaptureFormat: 3 gives
        /// RGB_24 and 4 gives RGB_32. Every other value, including 1, 2 and 0, falls to MONO_8, so
        /// a 16-bit source (2 bytes) is reported as MONO_8.
        /// </summary>
        public IDEA_TYPE SetCaptureFormatFromPixelSize(int nNumBytesPerPixel)
        {
            switch (nNumBytesPerPixel)
            {
                case 1: // MONO_8
                case 2:
                default:
                    CaptureFormat = IDEA_TYPE.IDEA_TYPE_MONO_8; break;
                case 3:
                    CaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_24; break;
                case 4:
                    CaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_32; break;
            }
            return CaptureFormat;
        }
        /// <summary>
        /// Maps bytes per pixel to a GDI+ layout: 1 gives 8-bit indexed, 4 gives 32-bit RGB, and
        /// every other value, including 2 and 3, gives 24-bit RGB.
        /// </summary>
        PixelFormat GetBitmapPixelFormatFromBytesPerPixel(int nBytesPerPixel)
        {
            PixelFormat pixelFormat = System.Drawing.Imaging.PixelFormat.Undefined;
            if (nBytesPerPixel == 1)
            {
                pixelFormat = PixelFormat.Format8bppIndexed;
            }
            else if (nBytesPerPixel == 4)
            {
                pixelFormat = PixelFormat.Format32bppRgb;
            }
            else
            {
                pixelFormat = PixelFormat.Format24bppRgb;
            }
            return pixelFormat;
        }


        /// <summary>
        /// Selects the BoardIndex-th video capture device (0-based) among those whose device path
        /// contains the vendor string below. For example, the device constructed with index 2 takes
        /// the second matching entry in enumeration order.
        /// </summary>
        private bool SelectOurDevice(int BoardIndex)
        {
            bool bFound = false;
            try
            {
                // Enumerates the system's video capture devices as DirectShow filter entries.
                List<DSDevice> FilterList= new DSVideoCaptureCategory().Objects;
                int idx = 0;
                foreach (DSDevice dsd in FilterList)
                {
                    String sDevicePath = dsd.DevicePath;
                    Guid Guid = dsd.GUID;
                    String Name = dsd.Name;
                    Guid ClassID = dsd.ClassID;
                    IMoniker IMoniker = dsd.Value;
                    if (sDevicePath.Contains("ven_1165")) // ven_1165 - Osprey (or whatever device contains ven_1165, set the card index)
                    {
                        if (idx == BoardIndex)
                        {
                            m_VideoCaptureGraph.m_CaptureDevice = dsd.Filter;
                            // A filter that is not valid is dropped and idx is left unchanged, so
                            // the next matching entry takes this same index.
                            if (m_VideoCaptureGraph.m_CaptureDevice != null && !m_VideoCaptureGraph.m_CaptureDevice.IsValid)
                            {
                                m_VideoCaptureGraph.m_CaptureDevice = null;
                                continue;
                            }
                            //Bind - to get width and height of current frame!
                            Snapshot(SNAPSHOT_MODE.IMMEDIATE, SNAP_DATA_TYPE.BITMAP);
                            bFound = true;
                            break;
                        }
                        // Only matching entries advance the count, so devices from other vendors
                        // do not shift the index.
                        idx++;
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
                bFound = false;
            }
            return bFound;
        }
        /// <summary>
        /// While the graph runs, waits up to 2000 ms for the callback to store a requested frame.
        /// If none arrives, the previous m_Image, possibly from an earlier frame or null, is
        /// returned.
        /// </summary>
        public Bitmap GetCurrentImage()
        {
            if (!m_VideoCaptureGraph.IsStopped)
            {
                m_evReady.WaitOne(2000, false);
                m_evReady.Reset();
            }
            if (m_Image != null)
            {
                return m_Image;
            }
            return null;
        }
        /// <summary>
        /// Hooked to the graph in Open and unhooked in Close; no action is taken on a playback stop
        /// or start.
        /// </summary>
        private void Playback_OnPlaybackStop(object sender, EventArgs e)
        {
        }

        private void Playback_OnPlaybackStart(object sender, EventArgs e)
        {
        }
        #region IdeaDevice_DirectShow.VideoCaptureGraph
        /// <summary>
        /// Filter graph for one card. The device outside sets the capture filter and the flags, and
        /// OnInitInterfaces builds the streams from them.
        /// </summary>
        public class VideoCaptureGraph : DSFilterGraphBase, IdeaDS.IFileDestSupport
        {
            public DSFilter m_CaptureDevice = null;
            public DSSampleGrabberFilter m_SampleGrabber = null;
            bool m_bRecording;
            bool m_bDisplaying;
            public ICaptureGraphBuilder2 m_CaptureGraphBuilder = null;
            private DSSampleGrabberFilter.SampleEventHandler m_SampleEventHandler = null;
            public int m_nVideoWidth = 0;
            public int m_nVideoHeight = 0;
            public int m_nVideoBytesPerPixel = 0;

            /// <summary>
            /// Created by SetOutputFileName only when recording, and released in OnCloseInterfaces.
            /// </summary>
            IBaseFilter m_Muxer = null;
            IFileSinkFilter m_FileSink = null;

            /// <summary>
            /// Used only when not recording, so frames still flow through the sample grabber into a
            /// sink that draws and writes nothing.
            /// </summary>
            DSNullRenderer m_NullRenderer = null;
            /// <summary>
            /// Exposes the base graph's video interface.
            /// </summary>
            public DirectShow.IBasicVideo BasicVideo
            {
                get { return m_BasicVideo; }
            }
            public bool bRecording
            {
                get { return m_bRecording; }
                set { m_bRecording = value; }
            }
            public bool bDisplaying
            {
                get { return m_bDisplaying; }
                set { m_bDisplaying = value; }
            }
            public String OutputFileName
            {
                get { return m_sOutputFileName; }
                set { m_sOutputFileName = value; }
            }
            #region IFileDestSupport Members
            /// <summary>
            /// Save overloads only record the output file name, and each returns NOERROR. Save()
            /// keeps the current name, Save(name) replaces it, and bStart has no effect; the file
            /// is opened when the graph is next built with bRecording set.
            /// </summary>
            public HRESULT Save()
            {
                return Save(true);
            }

            public HRESULT Save(bool bStart)
            {
                return Save(m_sOutputFileName, bStart);
            }

            public HRESULT Save(String sFileName)
            {
                return Save(sFileName, false);
            }

            public HRESULT Save(String sFileName, bool bStart)
            {
                // The current filename will be passed to the sample event handler
                // and used when writing the file.
                m_sOutputFileName = sFileName;

                return COMHelper.NOERROR;
            }
            #endregion
            public String m_sOutputFileName = "";
            /// <summary>
            /// Keeps the callback so that it can be attached to each new sample grabber built in
            /// OnInitInterfaces.
            /// </summary>
            public VideoCaptureGraph(DSSampleGrabberFilter.SampleEventHandler sampleEventHandler)
            {
                m_SampleEventHandler = sampleEventHandler;
            }
            /// <summary>
            /// Builds the graph on each start. It checks the capture filter and its output format,
            /// then adds the filters and renders a preview stream if displaying. The capture stream
            /// goes through the sample grabber, either into the AVI muxer when recording with a
            /// file name or into a null renderer otherwise. Any missing piece returns E_FAIL before
            /// filters are added.
            /// </summary>
            protected override HRESULT OnInitInterfaces()
            {
                System.Console.WriteLine("OnInitInterfaces");
                HRESULT hr = COMHelper.S_OK;
                try
                {
                    m_CaptureGraphBuilder = (DirectShow.ICaptureGraphBuilder2)new DirectShow.CaptureGraphBuilder2();
                    if (m_CaptureGraphBuilder == null)
                    {
                        Logger.TheInstance.OutputString("DirectShow - m_CaptureGraphBuilder Creation failed!");
                        return COMHelper.E_FAIL;
                    }

                    // Validate the capture interface
                    if (m_CaptureDevice == null)
                    {
                        Logger.TheInstance.OutputString("DirectShow - m_CaptureDevice == null!"); 
                        return COMHelper.E_FAIL;
                    }
                    if (m_CaptureDevice.OutputPin == null)
                    {
                        Logger.TheInstance.OutputString("DirectShow - m_CaptureDevice.OutputPin == null!");
                        return COMHelper.E_FAIL;
                    }
                    if (m_CaptureDevice.OutputPin.Format == null)
                    {
                        Logger.TheInstance.OutputString("DirectShow - m_CaptureDevice.OutputPin bad format!");
                        return COMHelper.E_FAIL;
                    }
                    // The capture builder and both filters must be joined to the same graph before
                    // RenderStream can connect their pins.
                    m_CaptureGraphBuilder.SetFiltergraph(m_GraphBuilder);
                    m_CaptureDevice.FilterGraph = m_GraphBuilder;
                    m_SampleGrabber = new DSSampleGrabberFilter();
                    m_SampleGrabber.FilterGraph = m_GraphBuilder;

                    // A new grabber is made on each build, so the handler is attached again here;
                    // OnCloseInterfaces disposes the old grabber.
                    m_SampleGrabber.OnSample += new DSSampleGrabberFilter.SampleEventHandler(m_SampleEventHandler);
                    VideoInfoHeader vi = new VideoInfoHeader();
                    Marshal.PtrToStructure(m_CaptureDevice.OutputPin.Format.formatPtr, vi);
                    m_nVideoWidth = vi.BmiHeader.Width;
                    m_nVideoHeight = vi.BmiHeader.Height;
                    // Integer division of the bit count: 24 gives 3, 32 gives 4, 16 gives 2, and
                    // 12 gives 1.
                    m_nVideoBytesPerPixel = vi.BmiHeader.BitCount/8;
                    
                    // With null intermediate and sink filters, RenderStream connects the preview
                    // pin to a default video renderer.
                    if (bDisplaying)
                    {
                        hr = m_CaptureGraphBuilder.RenderStream(PinCategory.Preview, MediaType.Video, m_CaptureDevice.Value, null, null);
                        hr.Assert();
                    }
                    // When recording without a file name only a log line is written, so the
                    // capture pin is left unconnected and the grabber callback does not fire.
                    if (bRecording)
                    {
                        if (!String.IsNullOrEmpty(m_sOutputFileName))
                        {
                            // The AVI subtype makes the builder add a multiplexer and a file
                            // writer for the given path; both are returned for release at close.
                            hr = m_CaptureGraphBuilder.SetOutputFileName(DirectShow.MediaSubType.Avi, m_sOutputFileName, out m_Muxer, out m_FileSink);
                            if (COMHelper.SUCCEEDED(hr))
                            {
                                // The capture pin feeds the sample grabber and then the muxer, so
                                // every recorded frame also reaches SampleEventHandler.
                                hr = m_CaptureGraphBuilder.RenderStream(PinCategory.Capture, MediaType.Video, m_CaptureDevice.Value, m_SampleGrabber.Value, m_Muxer);
                                hr.Assert();
                            }
                            else
                            {
                                Logger.TheInstance.OutputString("DirectShow - m_CaptureGraphBuilder.RenderStream");
                                hr.Assert();
                            }
                        }
                        else
                        {
                            Logger.TheInstance.OutputString("DirectShow - Recording File null");
                        }
                    }
                    else
                    {
                        // A fresh null renderer is added on each non-recording build and disposed
                        // in OnCloseInterfaces.
                        m_NullRenderer = new DSNullRenderer();
                        m_NullRenderer.FilterGraph = m_GraphBuilder;
                        hr = m_CaptureGraphBuilder.RenderStream(PinCategory.Capture, MediaType.Video, m_CaptureDevice.Value, m_SampleGrabber.Value, m_NullRenderer.Value);
                        if (!COMHelper.SUCCEEDED(hr))
                        {
                            Logger.TheInstance.OutputString("DirectShow - m_SampleGrabber.InputPin.Connect");
                            hr.Assert();
                            Marshal.FinalReleaseComObject(m_CaptureGraphBuilder); m_CaptureGraphBuilder = null;
                            return hr;
                        }
                    }
                    // The builder is only needed while connecting pins. It is released here on
                    // every path that returns normally, and on the failed null renderer path
                    // above; the earlier error returns skip it.
                    Marshal.FinalReleaseComObject(m_CaptureGraphBuilder); m_CaptureGraphBuilder = null;
                    return hr;
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine("Exception caught: {0}", e);
                    Logger.TheInstance.OutputString(e.ToString());
                    return COMHelper.E_FAIL;
                }
            }

            /// <summary>
            /// Undoes OnInitInterfaces: releases the file filters and detaches and disposes the
            /// null renderer and sample grabber. The capture filter is only detached, so the next
            /// start can rebuild around the same card.
            /// </summary>
            protected override HRESULT OnCloseInterfaces()
            {
                System.Console.WriteLine("OnCloseInterfaces");

                try
                {
                    if (m_Muxer != null)
                    {
                        Marshal.FinalReleaseComObject(m_Muxer);
                        m_Muxer = null;
                    }
                    if (m_FileSink != null)
                    {
                        Marshal.FinalReleaseComObject(m_FileSink);
                        m_FileSink = null;
                    }
                    if (m_NullRenderer != null)
                    {
                        m_NullRenderer.FilterGraph = null;
                        m_NullRenderer.Dispose();
                        m_NullRenderer = null;
                    }
                    if (m_SampleGrabber != null)
                    {
                        m_SampleGrabber.FilterGraph = null;
                        // Turns off one-shot mode before disposal.
                        m_SampleGrabber.OneShot = false;
                        m_SampleGrabber.Dispose();
                        m_SampleGrabber = null;
                    }

                    // Detaching from the graph, rather than disposing, keeps m_CaptureDevice
                    // usable for the next build; Close is what disposes it.
                    if (m_CaptureDevice != null && m_CaptureDevice.FilterGraph != null)
                    {
                        m_CaptureDevice.FilterGraph = null;
                    }
                    return COMHelper.S_OK;
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine("Exception caught: {0}", e);
                    Logger.TheInstance.OutputString(e.ToString());
                    return COMHelper.E_FAIL;
                }
            }
        }
        #endregion

    }
}

/*
 * Serves as the base class for a single capture board. IdeaInterface holds instances of it in its
 * Device array and forwards open, capture, display, snapshot, trigger and Get/Set calls to the
 * selected board or to every board. The base versions of these virtual operations report failure,
 * return null or zero, or do nothing. Per-board state (capture size, ROI sizes, capture format,
 * video window and frames to decimate) lives in protected fields behind properties, which
 * IdeaInterface reads and writes for the selected board. GetBytesPerPixel and
 * GetSnapFormatFromCaptureFormat group capture formats into the same 1, 2, 3 and 4 byte classes,
 * and CreateBitmapFromBuffer turns an unpadded frame of that pixel size into a GDI+ Bitmap.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace TelvaRia.Net
{
    /// <summary>
    /// Provides de-generic interface to the capture board that allows you to write device-agnostic capture applications
    /// </summary>
    public class IdeaDevice
    {      
        #region Variables
        protected int m_nDevice;
        /// <summary>
        /// Kept as Int16 but exposed through DeviceType widened to int.
        /// </summary>
        protected Int16 m_nDeviceType;
        protected int m_nMaxPixelFrequency;
        protected bool m_bMonochrome;
        /// <summary>
        /// Backing field of the virtual CaptureFormat property, which SetCaptureFormat writes
        /// through.
        /// </summary>
        protected IDEA_TYPE m_CaptureFormat;
        /// <summary>
        /// Public so that IdeaInterface.Open can copy it into its own m_bCanDoMono after opening.
        /// </summary>
        public bool m_bCanDoMono;
        protected int m_CaptureWidth;
        protected int m_CaptureHeight;
        /// <summary>
        /// The four ROI fields are plain storage; their properties read and write them with no
        /// range checks.
        /// </summary>
        protected int m_ROILiveCaptureWidth;
        protected int m_ROILiveCaptureHeight;
        protected int m_ROISnapWidth;
        protected int m_ROISnapHeight;
        /// <summary>
        /// Starts at 0 and is only changed through FramesToDecimate.
        /// </summary>
        private int m_nFramesToDecimate = 0;
        protected bool m_bRGB = true;
        protected PictureBox m_VideoWindow;
        protected string m_VideoFormatFolder;
        protected string m_CommonFolder;
        protected string m_IdeaFolder;
		protected Form1.IdeaInterfaceCallback SendIdeaMessage;
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Cleans up native DLL resources
        /// <returns>void</returns> 
        /// </summary>
        public void Dispose()
        {
            // Dispatches to the virtual overload, so a subclass's Dispose(bool) override runs;
            // IdeaInterface.Dispose calls this for devices 1 to its device count.
            Dispose(true);
        }

        /// <summary>
        /// Empty in the base class; it holds nothing to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion

        #region Capture related functions

        /// <summary>
        /// Base version reports failure; IdeaInterface.Open returns false as soon as one board's
        /// Open returns false when all boards are selected.
        /// </summary>
        public virtual bool Open()
        {
            return (false);
        }

        public virtual bool Close()
        {
            return (false);
        }

        /// <summary>
        /// Goes through the virtual property rather than the field, so an override of CaptureFormat
        /// also sees the new value.
        /// </summary>
        public virtual void SetCaptureFormat(IDEA_TYPE capFormat)
        {
            // just sets a simple variable in this base class
            CaptureFormat = capFormat;
        }

        /// <summary>
        /// Maps a capture format to its size in the frame buffer, for example RGB565_16 gives 2 and
        /// RGB_32 gives 4; these are the 1 to 4 values CreateBitmapFromBuffer turns into pixel
        /// formats.
        /// </summary>
        public virtual int GetBytesPerPixel(IDEA_TYPE CaptureFormat)
        {
            switch (CaptureFormat)
            {
                case IDEA_TYPE.IDEA_TYPE_MONO_8:
                case IDEA_TYPE.IDEA_TYPE_YONLY_8:
                    return 1;
                case IDEA_TYPE.IDEA_TYPE_YCBCR_16:
                    // Arrives as RGB_32, as MONO_16 and YONLY_16 do.
                    return 4;
                case IDEA_TYPE.IDEA_TYPE_MONO_10:
                case IDEA_TYPE.IDEA_TYPE_RGB555_16:
                case IDEA_TYPE.IDEA_TYPE_RGB565_16:
                case IDEA_TYPE.IDEA_TYPE_BGR555_16:
                    return 2;
                case IDEA_TYPE.IDEA_TYPE_RGB_24:
                    return 3;
                case IDEA_TYPE.IDEA_TYPE_MONO_16:
                case IDEA_TYPE.IDEA_TYPE_YONLY_16:
                case IDEA_TYPE.IDEA_TYPE_RGB_32:
                case IDEA_TYPE.IDEA_TYPE_BGR_32:
                    return 4;
                default:
                    // BGR_24 and unknown formats are treated as 3 bytes per pixel, the same as RGB_24.
                    return 3;
            }
        }

        /// <summary>
        /// Base capture and display start/stop all return false, which IdeaInterface treats as
        /// failure and uses to end its loop over boards.
        /// </summary>
        public virtual bool StartCapture(string sCaptureFileName, CAPTURE_MODE CaptureMode)
        {
            return false;
        }

        public virtual bool StopCapture()
        {
            return false;
        }

        public virtual bool StartDisplay()
        {
            return false;
        }

        public virtual bool StopDisplay()
        {
            return false;
        }

        public virtual void UpdateVideoWindow()
        {
           
        }

        public virtual bool SetVideoFormatFile(string strFormatFile)
        {
            return false;
        }

        public virtual void ShowConfigDialog(IntPtr FormHandle)
        {
            // not supported in this class.  Needs a derived class override
        }

        /// <summary>
        /// Base version has no image and returns null, which IdeaInterface.Snapshot passes back
        /// unchanged.
        /// </summary>
        public virtual object Snapshot(SNAPSHOT_MODE SnapMode, SNAP_DATA_TYPE SnapDataType)
        {
            return null;
        }

        public virtual void ForceTrigger()
        {
        }


        /// <summary>
        /// The base Get overloads clear their outputs (0, an empty string, null) and return 0.
        /// </summary>
        public virtual int Get(string sPropertyName, out int Value, int nParameter1 = 0)
        {
            Value = 0;
            return (0);
        }

        public virtual int Get(string sPropertyName, out string sValue)
        {
            sValue = "";
            return (0);
        }

        public virtual int Get(string sPropertyName, ref object oStructure)
        {
            oStructure = null;
            return (0);
        }

        /// <summary>
        /// The base Set overloads ignore their input and return 0; IdeaInterface's string Set
        /// passes that value back to its caller.
        /// </summary>
        public virtual int Set(string sPropertyName, Int32 nValue, Int32 nParameter1 = 0)
        {
            return (0);
        }

        public virtual int Set(string sPropertyName, string sValue)
        {
            return (0);
        }

        public virtual int Set(string sPropertyName, object oStructure)
        {
            return (0);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter discards its value, so width and height only change through the protected
        /// fields.
        /// </summary>
        public virtual int InputVideoWidth
        {
            get { 
                return m_CaptureWidth; 
            }
            set { }
        }

        public virtual int InputVideoHeight
        {
            get { 
                return m_CaptureHeight; 
            }
            set { }
        }

        /// <summary>
        /// IdeaInterface.VideoWindow reads and writes this on the selected board, or on board 1
        /// when all are selected.
        /// </summary>
        public PictureBox VideoWindow
        {
            get
            {
                return m_VideoWindow;
            }
            set
            {
                m_VideoWindow = value;
            }
        }

        public virtual int ROILiveCaptureWidth
        {
            get
            {
                return m_ROILiveCaptureWidth;
            }
            set
            {
                m_ROILiveCaptureWidth = value;
            }
        }

        public virtual int ROILiveCaptureHeight
        {
            get
            {
                return m_ROILiveCaptureHeight;
            }
            set
            {
                m_ROILiveCaptureHeight = value;
            }
        }

        public virtual int ROISnapWidth
        {
            get
            {
                return m_ROISnapWidth;
            }
            set
            {
                m_ROISnapWidth = value;
            }
        }

        public virtual int ROISnapHeight
        {
            get
            {
                return m_ROISnapHeight;
            }
            set
            {
                m_ROISnapHeight = value;
            }
        }

        public virtual IDEA_TYPE CaptureFormat
        {
            get
            {
                return m_CaptureFormat;
            }
            set
            {
                m_CaptureFormat = value;
            }
        }

        /// <summary>
        /// Always false in the base class; assigning has no effect.
        /// </summary>
        public virtual bool IsVideoDetected
        {
            get
            {
                return false;
            }
            set { }
        }
        
        public int FramesToDecimate
        {
            get
            {
                return m_nFramesToDecimate;
            }
            set
            {
                m_nFramesToDecimate = value;
            }
        }
              
        /// <summary>
        /// Returns video format folder
        /// <returns>Video format folder as specified in the registry</returns>
        /// </summary>
        public string FormatFolder
        {
            get {
                // Read from the registry on every call, with a fixed default path when the key or
                // the value is missing.
                return (string)Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\Common", "CHP_DIR", null) ?? "C:\\Users\\Public\\Documents\\Foresight\\Video Formats";

            }
            set { }
        }

        /// <summary>
        /// Returns common data folder 
        /// <returns>Common folder as specified in IDEA ini file</returns>
        /// </summary>
        public string CommonFolder
        {
            get { 
                return (m_CommonFolder);
            }
            set { }
        }

        /// <summary>
        /// Returns IDEA install folder
        /// <returns>IDEA install folder as specified in IDEA ini file</returns>
        /// </summary>
        public string IdeaFolder
        {
            get { 
                return (m_IdeaFolder); 
            }
            set { }
        }

        public int DeviceType
        {
            get { 
                return m_nDeviceType;
            }
            set { }
        }

        public int MaxPixelFrequency
        {
            get { 
                return m_nMaxPixelFrequency; 
            }
            set { }
        }
        
        public virtual bool SnapshotTriggerOnce
        {
            get { 
                return (false); 
            }
            set { }
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Picks the snapshot format with the same byte size as GetBytesPerPixel, so 1, 2, 3 and 4
        /// bytes become MONO_8, RGB555_16, RGB_24 and RGB_32.
        /// </summary>
        public ushort GetSnapFormatFromCaptureFormat(IDEA_TYPE captureFormat)
        {
            // Every branch below overwrites this starting value.
            ushort snapFormat = (ushort)IDEA_TYPE_SNAP.IDEA_TYPE_SNAP_RGB_24;

            switch (captureFormat)
            {
                case IDEA_TYPE.IDEA_TYPE_MONO_8:
                case IDEA_TYPE.IDEA_TYPE_YONLY_8:
                    snapFormat = (ushort)IDEA_TYPE_SNAP.IDEA_TYPE_SNAP_MONO_8;
                    break;

                // Snapped as the RGB_32 it arrives as, so the snapshot is the size and layout
                // GetBytesPerPixel gives.
                case IDEA_TYPE.IDEA_TYPE_YCBCR_16:
                    snapFormat = (ushort)IDEA_TYPE_SNAP.IDEA_TYPE_SNAP_RGB_32;
                    break;

                case IDEA_TYPE.IDEA_TYPE_RGB_24:
                    snapFormat = (ushort)IDEA_TYPE_SNAP.IDEA_TYPE_SNAP_RGB_24;
                    break;

                case IDEA_TYPE.IDEA_TYPE_MONO_16:
                case IDEA_TYPE.IDEA_TYPE_YONLY_16:
                case IDEA_TYPE.IDEA_TYPE_RGB_32:
                case IDEA_TYPE.IDEA_TYPE_BGR_32:
                    snapFormat = (ushort)IDEA_TYPE_SNAP.IDEA_TYPE_SNAP_RGB_32;
                    break;

                case IDEA_TYPE.IDEA_TYPE_MONO_10:
                case IDEA_TYPE.IDEA_TYPE_RGB555_16:
                case IDEA_TYPE.IDEA_TYPE_RGB565_16:
                case IDEA_TYPE.IDEA_TYPE_BGR555_16:
                    snapFormat = (ushort)IDEA_TYPE_SNAP.IDEA_TYPE_SNAP_RGB555_16;
                    break;

                // BGR_24 and unknown capture formats fall back to RGB_24 snapshots, matching
                // GetBytesPerPixel's default of 3 bytes.
                default:
                    snapFormat = (ushort)IDEA_TYPE_SNAP.IDEA_TYPE_SNAP_RGB_24;
                    break;
            }

            return snapFormat;
        }

        /// <summary>
        /// Create Bitmap version of image buffer
        /// <param name="Width">Width of bitmap</param>
        /// <param name="Height">Height of bitmap</param>
        /// <param name="pData">Pointer to image buffer</param>
        /// <returns>bitmap/null</returns>
        /// </summary>
        public Bitmap CreateBitmapFromBuffer(int Width, int Height, int BytesPerPixel, IntPtr pData)
        {
            // Declared outside the try so that the catch block can return whatever was built.
            Bitmap m_Bitmap = null;
            bool bReVerse = false;

            try
            {
                // A negative height marks a frame stored upside down; it is made positive for
                // sizing, and the bitmap is flipped at the end.
                if (Height < 0)
                {
                    bReVerse = true;
                    Height = -Height;
                }
                // Stays 24bpp for any BytesPerPixel outside 1 to 4, while the byte count below
                // still uses the given value.
                System.Drawing.Imaging.PixelFormat ePixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
                switch (BytesPerPixel)
                {
                    case 1:
                        ePixelFormat = System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
                        break;
                    case 2:
                        ePixelFormat = System.Drawing.Imaging.PixelFormat.Format16bppRgb555;
                        break;
                    case 3:
                        ePixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
                        break;
                    case 4:
                        ePixelFormat = System.Drawing.Imaging.PixelFormat.Format32bppRgb;
                        break;
                }

                // For example, 640 x 480 at 3 bytes gives 921600 bytes, with no row padding in the
                // source.
                Int32 nNumBytes = BytesPerPixel * Width * Math.Abs(Height);
                byte[] m_ImageBuffer = new byte[nNumBytes];
                // The whole frame is first copied from native memory into a managed array, which
                // the row loop then reads.
                System.Runtime.InteropServices.Marshal.Copy(pData, m_ImageBuffer, 0, nNumBytes);

                m_Bitmap = new Bitmap(Width, Height, ePixelFormat);
               
                // If Mono, Create 256 shades of gray palette since .net does not do this on it's own
                if (BytesPerPixel == 1)
                {
                    // The Palette getter returns a copy, so the edited palette only takes effect
                    // once it is assigned back below.
                    System.Drawing.Imaging.ColorPalette GrayPalette = m_Bitmap.Palette;
                    for (int i = 0; i < 256; i++)
                    {
                        GrayPalette.Entries[i] = System.Drawing.Color.FromArgb(255, i, i, i);

                    }
                    m_Bitmap.Palette = GrayPalette;
                }

                Rectangle rect = new Rectangle(0, 0, Width, Height);
                // Locks the whole bitmap for writing in its own pixel format, which gives Scan0
                // and the padded Stride.
                System.Drawing.Imaging.BitmapData bmpData = m_Bitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.WriteOnly, m_Bitmap.PixelFormat);
                // Row by row: the buffer's rows are unpadded, the bitmap's are padded to its stride.
                for (int y = 0; y < Height; y++)
                {
                    // For example, at width 3 and 3 bytes a row is 9 bytes but the stride is 12,
                    // so row 2 is read from offset 18 and written at Scan0 + 24.
                    System.Runtime.InteropServices.Marshal.Copy(m_ImageBuffer, y * Width * BytesPerPixel, bmpData.Scan0 + y * bmpData.Stride, Width * BytesPerPixel);
                }
                // Must be unlocked before RotateFlip, which cannot work on a locked bitmap.
                m_Bitmap.UnlockBits(bmpData);

                if (bReVerse)
                {
                    // Rotate180 followed by FlipX comes to a vertical flip, which undoes the
                    // upside-down row order.
                    m_Bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
                }

                return m_Bitmap;

            }
            catch (System.Exception e)
            {
                // Returns null if the failure came before the Bitmap was built; otherwise returns
                // the bitmap as far as it was filled.
                Console.WriteLine("Exception caught: {0}", e);
                return m_Bitmap;
            }
        }
        #endregion
    }
}

/*
 * Wraps the native IdeaAvi32.dll AVI writer. InitRecording clears any callback, selects the codec
 * named "None" and passes an options structure. OpenRecordingFile, then AddImage for each frame,
 * then CloseRecordingFile write the file. Every import is a static function with no file handle,
 * so the open file is tracked inside the DLL rather than by this object. The two Convert methods
 * copy a BITMAPINFO or BITMAPINFO8 into unmanaged memory to supply the header pointer these calls
 * take.
 */
using System;

using System.Runtime.InteropServices;

namespace TelvaRia.Net
{
     class IdeaWriteAVI
     {
        private const string IdeaAviDll = "IdeaAvi32.dll";

        #region DLL Imports

        /// <summary>
        /// The header pointer comes from one of the Convert methods below; the frame rate is passed
        /// unsigned.
        /// </summary>
        [DllImport("IdeaAvi32.dll")]
        public static extern bool OpenAviFile(string szFileName, IntPtr pBitmapInfo, UInt32 dwFrameRate);

        [DllImport("IdeaAvi32.dll")]
        public static extern void CloseAviFile();

        [DllImport("IdeaAvi32.dll")]
        public static extern bool AddFrame(IntPtr pBitmapInfo, IntPtr pBuffer, Int32 nFrameNum);

        [DllImport("IdeaAvi32.dll")]
        public static extern bool ShowProgress();

        [DllImport("IdeaAvi32.dll")]
        public static extern bool ChooseCodec(string szCurrentCodecName, string szSelectedCodecName, Int32 nNameSize, IntPtr pBitmapInfo);

        [DllImport("IdeaAvi32.dll")]
        public static extern bool ConfigureCodec(string szCodecName);

        [DllImport("IdeaAvi32.dll")]
        public static extern bool CanConfigureCodec(string szCodecName);

        [DllImport("IdeaAvi32.dll")]
        public static extern bool SetCodec(string szCodecName);

        [DllImport("IdeaAvi32.dll")]
        public static extern bool SetOptions(IntPtr pIdeaAVIOptions);

        /// <summary>
        /// Takes a function pointer and a context pointer; InitRecording passes zero for both.
        /// </summary>
        [DllImport("IdeaAvi32.dll")]
        public static extern bool SetCallback(IntPtr pCallback, IntPtr pCallbackContext);  


        #endregion


        #region Functions
        
        public IdeaWriteAVI()
        {
        }

        public bool InitRecording()
        {
            IntPtr pCallback = IntPtr.Zero;
            IntPtr pCallbackContext = IntPtr.Zero;

            // The bool &= does not short-circuit, so SetCodec and SetOptions still run after a
            // failure, and any false call makes the result false.
            bool bResult = SetCallback(pCallback, pCallbackContext);

            bResult &= SetCodec("None");

            // Every field is assigned, as C# requires before the struct value can be marshalled.
            IDEAAVI_OPTIONS IdeaAviOptions;
            IdeaAviOptions.nUsePercentOfAvailable = 80;
            IdeaAviOptions.nDropFramesAtPercentFull = 80;
            IdeaAviOptions.bRateMatch = false;
            IdeaAviOptions.bShowWriteProgress = false;
            IdeaAviOptions.bCaptureAudio = false;

            // Unmanaged copy of the options, freed as soon as SetOptions returns.
            IntPtr pIdeaAviOptions = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDEAAVI_OPTIONS)));
            Marshal.StructureToPtr(IdeaAviOptions, pIdeaAviOptions, false);
            bResult &= SetOptions(pIdeaAviOptions);
            Marshal.FreeHGlobal(pIdeaAviOptions);

            return bResult;
        }

        public bool OpenRecordingFile(String strRecordingFilename, IntPtr pBmpInfo, int nFrameRate)
        {
            // The int is cast unchecked, so a negative rate such as -1 would arrive as 4294967295.
            return OpenAviFile(strRecordingFilename, pBmpInfo, (UInt32)nFrameRate);
        }

        public void CloseRecordingFile()
        {
            CloseAviFile();
        }

        public bool AddImage(IntPtr pBmpInfo, IntPtr pBuffer, int nFrameNum)
        {
            return AddFrame(pBmpInfo, pBuffer, nFrameNum);
        }

        /// <summary>
        /// Allocates with AllocHGlobal and hands the pointer out, so the caller owns it and must
        /// release it with Marshal.FreeHGlobal.
        /// </summary>
        public void ConvertBMPInfoToIntPtr(BITMAPINFO bmpInfo, out IntPtr pBitmapInfo)
        {
            UIntPtr nSize = (UIntPtr)Marshal.SizeOf(typeof(BITMAPINFO));
            pBitmapInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BITMAPINFO)));
            Marshal.StructureToPtr(bmpInfo, pBitmapInfo, false);
        }

        /// <summary>
        /// Same as above for the 8-bit palettised header; the pointer again belongs to the caller.
        /// </summary>
        public void ConvertPalettizedBMPInfoToIntPtr(BITMAPINFO8 bmpInfo, out IntPtr pBitmapInfo)
        {
            UIntPtr nSize = (UIntPtr)Marshal.SizeOf(typeof(BITMAPINFO8));
            pBitmapInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BITMAPINFO8)));
            Marshal.StructureToPtr(bmpInfo, pBitmapInfo, false);
        }
        #endregion
     }
}

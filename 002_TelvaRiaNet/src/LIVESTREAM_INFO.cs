using System;
using System.Linq;

namespace TelvaRia.Net
{
    /// <summary>
    /// Stream setup for eHD_LiveStreamInit and eHD_LiveStreamClose. Field order must match the
    /// native struct, and dwSize must hold its marshalled size.
    /// </summary>
    public struct LIVESTREAM_INFO
    {
        public UInt32       dwSize;                 // size of this struct
        // Supplied buffers... nDecimate2, nDataType, & bDIBTarget
        public IntPtr    pBufferList;         // Buffer server list
        /// <summary>
        /// Must equal the length of pBufferList.
        /// </summary>
        public UInt32       dwNumberOfBuffers;      // Number of entries in the above array

        // IHINFO allocation parameters  (zeroes default to nWidth x nHeight of RSET)
        public int          nDataType;			    // MONO_8, MONO_10, RGB_32_888
        public bool			bDIBTarget;		        // memDC or DIB?


        // Should all be zeroed for the ihHD_Allocate () is to allocate buffers and make after the following call:
        //            hImage = eHP_LiveDisplayInit (bh, iDX, iMode, pRSET, pLiveDisplayInfo);
        //            eHD_LiveDisplayClose (hImage, pLiveDisplayInfo);

        public int          nDecimateXorDestWidth;			// Include every Xth pixel only
        public int          nDecimateYorDestHeight;			// Include every Yth line only
        public int          nDecimateFrames;		// Copy every nth image buffer to the display
        public bool		    bFieldUpdate;			// Odd/Even lines or Progressive (Entire Frame)
        public int          hLUT;					// HDLUT value, if any
        public int			nTop;					// AOI TOP, if any
        public int		    nBottom;				// AOI BOTTOM , if any
        public int		    nLeft;					// AOI LEFT, if any
        public int		    nRight;					// AOI RIGHT, if any
        public int			nMode;					// Okay to change on-the-fly as long as combination
        // Supplied buffers... nDataType, & bDIBTarget
        public IntPtr         pLiveVideoDescriptors;   // plx_hostdesc_list ()
        public IntPtr         pVidHeaders;		    // Alternative is the transfer engine should record image headers, also returning buffer pointer as does phdr_AVI

        public IntPtr		hBufferEvent;           // Signaled when a new buffer should be serviced (waitable)
        public IntPtr		hStartEvent;            // Signaled when the live display thread is STARTED. (waitable)
        public IntPtr		hStopEvent;             // Signaled when the live display thread is STOPPED  (waitable)
        public IntPtr		hErrorEvent;            // Signaled when an error occurs within the live display thread

        // The app updates this using the returned hAVIFrame HANDLE (returned from avi_frame_open ())
        public string pszAVIFileName;                // I.e. "c:\tmp\sample.avi"; if NULL then no AVI recording!
        // Use this to start/stop/pause AVI on-the-fly without fussing with the HANDLE values.

        // This is provided to set the number of bytes the image codec will allowed to buffer up, by default 128MB or so.
        public ulong       qwMemoryBytesForBuffering;        // Should be zeroed if pVidHeaders, hStopEvent, & pszAVIFileName are zeroed.

        public int			nPercentFullToStartDroppingFrames;        // Should be zeroed if pVidHeaders, hStopEvent, & pszAVIFileName are zeroed.

        /// <summary>
        /// Hold a reference to this delegate for as long as streaming runs, or the garbage
        /// collector may free the callback while native code still calls it.
        /// </summary>
        public P_STREAMING_STATUS_CALLBACK pfnStatusCallback;
        public IntPtr		        pStatusCallbackContext;

        public int      	nFrameRate;			    // Make it faster or slower.

        // These are used with start/stop triggering and Nec/Lynx2 image codex passthru.
        public UInt32       dwTriggerStartFrameDelay;
        public UInt32       dwTriggerStopFrameDelay;

        public UInt32       dwGpuType;				// Video card GPU manufacturer? ( nVidia = 0x1,  ATI = 0x2, may additional GPU types added in the future)
        public UInt32		dwGpuRenderType;		// HISTORY:  Pass in HitachiVisMode9, MHDIGPUTexture, etc.

        public bool 	        bUseTexture;			// TRUE: Process pixels with the GPU, FALSE: Process pixels with the CPU
    }
}

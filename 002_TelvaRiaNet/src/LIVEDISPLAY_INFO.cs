using System;

namespace TelvaRia.Net
{
    /// <summary>
    /// Sequential layout mirrors the native struct, so reordering fields changes the binary layout.
    /// Set dwSize to the marshalled size before passing it.
    /// </summary>
    public struct LIVEDISPLAY_INFO
    {
        public UInt32       dwSize;                 // size of this struct
        public IntPtr        pDestination;           // Destination display target (DIB or MemDC surface)
        /// <summary>
        /// For example, 640 pixels at 4 bytes is a pitch of 2560.
        /// </summary>
        public UInt32       dwPitch;                // Usually nWidth * iBPP
        public bool         bFieldUpdate;       // Odd/Even lines or Progressive (Entire Frame)
        /// <summary>
        /// Each of these two fields holds either a decimation step or a destination size, not both.
        /// </summary>
        public Int32        nDecimateX_OR_DestWidth;			// Include every Xth pixel only
        public Int32        nDecimateY_OR_DestHeight;			// Include every Yth line only
        public int          nDecimateFrames;		// Copy every nth image buffer to the display
        public int          hLUT;					// HDLUT value, if any
        public int          nTop;					// AOI TOP, if any
        public int          nBottom;				// AOI BOTTOM , if any
        public int          nLeft;					// AOI LEFT, if any
        public int          nRight;				// AOI RIGHT, if any
        public int          nMode;					// Okay to change on-the-fly as long as combination
        // Supplied buffers... nDecimate2, nDataType, & bDIBTarget
        public IntPtr    pBufferList;         /// Buffer server list: ihLiveStreamAllocate()
        public UInt32       dwNumberOfBuffers;      // Number of entries in the above array

        // IHINFO allocation parameters  (zeroes default to nWidth x nHeight of RSET)
        public int          nDataType;			    // MONO_8, MONO_10, RGB_32_888
        public bool        bDIBTarget;			// memDC or DIB?
        // Should all be zeroed for the ihHD_Allocate () is to allocate buffers and make after the following call:
        //            hImage = eHP_LiveDisplayInit (bh, iDX, iMode, pRSET, pLiveDisplayInfo);
        //            eHD_LiveDisplayClose (hImage, pLiveDisplayInfo);
        public IntPtr        pVidHeaders;		    // Alternative is the transfer engine should record image headers, also returning buffer pointer as does phdr_AVI
        public IntPtr		hBufferEvent;           // Signaled when a new buffer should be serviced (waitable)
        public IntPtr		hStartEvent;            // Signaled when the live display thread is STARTED. (waitable)
        public IntPtr		hStopEvent;             // Signaled when the live display thread is STOPPED  (waitable)
        public IntPtr		hErrorEvent;            // Signaled when an error occurs within the live display thread

        /// <summary>
        /// While native code can call this delegate, keep a managed reference to it. Otherwise the
        /// garbage collector may collect it and leave the callback dangling.
        /// </summary>
        public P_STREAMING_STATUS_CALLBACK pfnStatusCallback;
        public IntPtr		pStatusCallbackContext;

        public int      	nFrameRate;			    // Make it faster or slower.
    };
}

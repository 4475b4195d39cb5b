namespace TelvaRia.Net
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Mirrors a native mode record. Field order, types and the fixed array sizes set the
    /// marshalled layout, so they must match the native definition exactly.
    /// </summary>
    public struct HD_MODE {
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst= 32)]
		public string szModeName;
		public UInt16 hdt;			// HD timing type flags
		public Int16 nPasses;		// Horizontal scan passes hint for YPbPr
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public UInt32[] dwaHFreq;	// horizontal scan frequencies
		[MarshalAs(UnmanagedType.ByValArray, SizeConst= 8)]
		public UInt32[] dwaPFreq;	// pixel frequencies
		[MarshalAs(UnmanagedType.ByValArray, SizeConst= 8)]
		public UInt32[] dwaMinHBPns;
		public Int32 lHTotMin;		// Minimum horizontal total (pixels)
		public Int32 lHTotMax;
		public Int32 lHTotRes;		// Horizontal total resolution (pixels)
		public Int32 lHFP_nSecMin;	// minimum horizontal front porch, nSec
		public Int32 lHFPPixelMin;
		public Int32 lHBl_nSecMin;	// minimum horizontal blank interval, nSec
		public Int32 lHBlPixelMin;
		public Int32 lHBS_nSecMin;	// minimum horizontal back porch, nSec
		public Int32 lHBSPixelMin;
		public Int32 lWidthMax;		// maximum horizontal active pixels
		public Int32 lWidthRes;		// horizontal active pixel resolution.
		public Int32 lPitchMax;		// maximum pitch
		public Int32 lPitchRes;		// pitch resolution (pixels)
		public Int32 lFGCapacity;
		/// <summary>
		/// The top bit selects the unit, so mask bit 31 off before reading the magnitude.
		/// </summary>
		public Int32 lPD_pSec;		// Bit 31 set for 30 nSec units, else ps
		public Int32 lMinPixDetHF;	// MHz
		public Int32 lVideo_mVMin;	// Minimum video level, mV from black to white
		public Int32 lVideo_mVMax;	// Maximum video level, mV from black to white
		public Int32 lBLevelMin;	// Minimum allowable black or pedestal level, mV
		public Int32 lBLevelMax;	// Maxiumum allowable black or pedestal level, mV
		public Int32 lBPAdjustment;	// Back porch adjustment, pSec
		public Int32 lSBPAdjustment;// Secondary back porch adjustment, pSec
		public Int32 lSyncDelayDeltaCS;	// total sync to comp sync source out delay difference
		public Int32 lSyncDelayDeltaSS;	// total sync to sample sync source out delay difference
	};
	/// <summary>
	/// The strings are native char arrays: 32 chars for each name and each of the 12 mode names, 128
	/// for the help file.
	/// </summary>
	public struct HD_CameraInfo {
			[MarshalAs (UnmanagedType.ByValTStr, SizeConst = 32)]
			private string szCameraName;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst = 32)]
			private char[] aszCameraMode1;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst = 32)]
			private char[] aszCameraMode2;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=32)]
			private char[] aszCameraMode3;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=32)]
			private char[] aszCameraMode4;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=32)]
			private char[] aszCameraMode5;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=32)]
			private char[] aszCameraMode6;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=32)]
			private char[] aszCameraMode7;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=32)]
			private char[] aszCameraMode8;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=32)]
			private char[] aszCameraMode9;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=32)]
			private char[] aszCameraMode10;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=32)]
			private char[] aszCameraMode11;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=32)]
			private char[] aszCameraMode12;
			[MarshalAs (UnmanagedType.ByValTStr, SizeConst=32)]
			private string szCurrentMode;
			private Int32 nNumModes;
			private Int32 nExposureType;
			private UInt16 wExposureFields;
			private Int32 nIntegrationType;
			private Int32 nSyncType;
			[MarshalAs (UnmanagedType.ByValTStr, SizeConst=128)]
			private string szCameraHelpFile;
	};
	public struct HD_CableInfo {
			private Int32 iPin;
			private Int32 iUsage;
			[MarshalAs (UnmanagedType.ByValTStr, SizeConst=32)]
			private string szFunction;
			/// <summary>
			/// Pointer to the next cable entry, so entries form a native linked list that is walked
			/// through unmanaged memory.
			/// </summary>
			private IntPtr pNext;
	};
	/// <summary>
	/// Offsets are fixed by hand for 32-bit layout: IntPtr fields take 4 bytes here. Under a 64-bit
	/// process, pointers become 8 bytes and overlap the following fields.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct HD_LIVEVIDEO {
		[StructLayout(LayoutKind.Explicit)]
		public struct DMA
		{
			/// <summary>
			/// Offsets in the nested structs are given as if they started at offset 16 of the
			/// enclosing struct. These nested types are not placed as fields, so the region from 16
			/// to 51 is only reserved by the offsets of nLft and later.
			/// </summary>
			[FieldOffset(16)]
			private IntPtr pDest;
			[FieldOffset(20)]
			private Int32 nMode;
			[FieldOffset(24)]
			private Int32 nPitch;
			[FieldOffset(28)]
			private Int32 nFlags;
			[FieldOffset(32)]
			private IntPtr pHdr;
			[FieldOffset(48)]
			private Int32 hLUT;
		}
		[StructLayout(LayoutKind.Explicit)]
		public struct VPE {
			[FieldOffset(16)]
			private Int32 nType;
			[FieldOffset(20)]
			private Int32 mSyncPol;
		}
		/// <summary>
		/// The trailing comments give each byte offset; the whole struct spans 68 bytes.
		/// </summary>
		[FieldOffset(0)]
		private IntPtr ih;
		// 4
		[FieldOffset(4)]
		private Int32 nCycle;
		// 8
		[FieldOffset(8)]
		private Int32 nPhase;
		// 12
		[FieldOffset(12)]
		private Int32 nDest;
		// 16
		// DMA struct,	// 36
		// VPE struct,	// 12
		[FieldOffset(52)]
		private Int32 nLft;
		// 56
		[FieldOffset(56)]
		private Int32 nTop;
		[FieldOffset(60)]
		private Int32 nRgt;
		[FieldOffset(64)]
		private Int32 nBot;
		// 68
	};
	public struct HDVID_HEADER {
			public UInt32 dwFrameN;
			public IntPtr pBuffer;
			public UInt32 dwBufferN;
			public IntPtr pReserved;
	};
	public struct HD_MODELIST {
			public Int16 nSize;
			public UInt16 wRev;
			public Int16 nModes;
			public Int16 nModeSize;
			/// <summary>
			/// Fixed capacity of 39 modes. nModes gives how many are filled in.
			/// </summary>
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=39)]
			public HD_MODE[] hm;
	};
	/// <summary>
	/// Pack = 1 removes padding, so cID and cResv are each marshalled as a single byte, and
	/// multi-byte fields may be unaligned.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct HD_sBoard {
			public Int16 nType;
			public UInt16 wID;
			public UInt16 wIO;
			public char cID;
			public char cResv;
			[MarshalAs (UnmanagedType.ByValTStr, SizeConst = 8)]
			public string szSerial;
			public Int16 bh;
			public Int16 bClaim;
			public UInt32 dwFeatures;
	};
	public struct HD_sReport {
			public UInt32 e;
			public UInt16 wRev;
			public Int16 nBoardCount;
			public Int16 nBrdList;
			public UInt16 w32BitDriver;
			public UInt32 dwFragDMA;
			public UInt32 dwFragHisto;
			/// <summary>
			/// Room for 15 boards. nBoardCount says how many entries are valid.
			/// </summary>
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=15)]
			public HD_sBoard[] bra;
			public Int32 pad1;
	};

	/// <summary>
	/// For some reason, the definition for <code>BITMAPINFO</code> is missing from the .NET Framework even
	/// though it is in the most recent Windows SDK.  The defintion below is taken directly from the API documentation.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct BITMAPINFO 
	{
		/// <summary>
		/// The header of the allocated buffer containing the image.
		/// </summary>
		public BITMAPINFOHEADER bmiHeader;

		/// <summary>
		/// The color image.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=1)]
		public RGBQUAD[] bmiColors;
	}

	/// <summary>
	/// For some reason, the definition for <code>BITMAPINFO</code> is missing from the .NET Framework even
	/// though it is in the most recent Windows SDK.  The defintion below is taken directly from the API documentation.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct BITMAPINFO8
	{
		/// <summary>
		/// The header of the allocated buffer containing the image.
		/// </summary>
		public BITMAPINFOHEADER bmiHeader;

		/// <summary>
		/// The color image.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=256)]
		public RGBQUAD[] bmiColors;
	}

	/// <summary>
	/// AVI_OPTIONS defines the settings used when creating an AVI file.
	/// </summary>
	public struct IDEAAVI_OPTIONS
	{
		/// <summary>
		/// The percentage of available memory to be used when capturing the AVI file.
		/// </summary>
		public Int32 nUsePercentOfAvailable;	

		/// <summary>
		/// The percentage of buffer full at which the nth frame will be dropped.
		/// </summary>
		public Int32 nDropFramesAtPercentFull;	

		/// <summary>
		/// Determine whether or not to time-stamp the video.
		/// </summary>
		public bool bRateMatch;	

		/// <summary>
		/// Determine whether or not to include a progress bar as video is written.
		/// </summary>
		public bool bShowWriteProgress;			

		/// <summary>
		/// Determine whether or not to capture audio from the sound card's microphone jack.
		/// </summary>
		public bool bCaptureAudio;
	}

}

using System;
using System.Runtime.InteropServices;

namespace TelvaRia.Net
{
    /// <summary>
    /// Pack = 1 with no padding. Each bool is marshalled as a 4-byte BOOL.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)] 
    public struct SIGNAL_INFO
    {
	  /// <summary>
	  /// Set this to Marshal.SizeOf(typeof(SIGNAL_INFO)) before the call.
	  /// </summary>
	  public UInt32 dwInfoSize;		// Must be supplied by the caller upon entry
	  public UInt32 dwMode;			// Mode to be programmed into camera(s)

	  public UInt32 dwStatus;		// Error value if !0 
	  public UInt32 dwChannel;		// Video input channel
	  public bool	bChannelValid;	// Do a reset if TRUE

	  public bool	bSyncValid;		// Pixel Clock may then be valid if TRUE
	  public bool	bDigital;		// Digital input
	  public bool 	bInterlaced;	// Else Progressive
	  public bool	bPositiveHSync;	// Positive horiz sync transitions
	  public bool  bPositiveVSync;	// Positive vert sync transitions
	  public UInt32	dwSyncChannel;	// Input source for sync processing
	  public UInt32	dwMaxLines;		// Always valid : may replace mode table someday

	  /// <summary>
	  /// For example, 31469 means 31.469 kHz.
	  /// </summary>
	  public UInt32	dwHFreq;		// * 1e-3 for kHz Frequency
	  public UInt32	dwVFreq;		// * (1e-3 * Idea_Sqrt (dwHFreq)) for Hz
	  /// <summary>
	  /// For example, 25175000 means 25.175 MHz.
	  /// </summary>
	  public UInt32	dwPFreq;		// * 1e-6 for MHz

	  public UInt32	dwHTotal;		// Total pixel clocks per horiz line
	  public UInt32	dwVTotal;		// Total lines per vertical frame - (For skipping mode)
	  public UInt32	dwWidth;		// Active pixels per horiz line
	  public UInt32	dwHeight;		// Active lines per vertical frame
  };


}

using System;
using System.Linq;

namespace TelvaRia.Net
{
    /// <summary>
    /// Internal C# representation of the important "SNAP_CONTROL" parameters returned
    /// from the Idea API DLL about frame buffer status. Only used with a snapshot mode capture.
    /// </summary>
    public struct SNAP_CONTROL
    {
        /// <summary>
        /// Set stSize to the marshalled struct size before eHD_SnapToBuffer. hCompleteEvent is an
        /// auto-reset event, and 0 means no event.
        /// </summary>
        public uint stSize;		//  We MUST fill this in!	
        public IntPtr pRecvBuf;		//Buffer offset in bytes to server, filled in if nonzero hMem is the client cached buffer.
        public UInt16 wFormat;		//Format of data received, select appropriate flags in the .H file.
        public IntPtr hCompleteEvent;	//HANDLE of Event to signal when done (auto-reset) Event is not valid IFF 0
        /// <summary>
        /// When both decimation fields are zero, the input geometry is used.
        /// </summary>
        public int nDecimateXOrDestWidth;		//Overwride the decimation (If both zero, input is used)
        public int nDecimateYOrDestHeight;		//Overwride the decimation (If both zero, input is used)
        public int hLUT;		        //Overwride the lookup (HDLUT value)
        public int nTrigger;		    //Wait for trigger event 
        public int nTrigType;		    //Trigger type
        /// <summary>
        /// Written by the API on completion. Read it only after the event is signalled.
        /// </summary>
        public UInt16 eRetCode;		//Completion status
        public IntPtr pAOIRect;		//offset/zoom! pRECT ONLY!
    }
}

using System;

namespace TelvaRia.Net
{
    /// <summary>
    /// Values at or below 16 are read as milliseconds and larger values as microseconds. For
    /// example, 16 ms gives 1000 / 16 = 62.5, which is where the stated maximum of 62 frames per
    /// second comes from.
    /// </summary>
    public struct LiveVideoParameters
    {
        public UInt32 dwMaxX;
        public UInt32 dwMaxY;
        public UInt32 dwPitch;
        public bool bInterlaced;		// Odd/Even lines or Every?

        // dwFrameRate < 16 is in ms (theoretical max is 62 frames per seconds), allocates at most 4 buffers
        // dwFrameRate > 16 is in microseconds (sleep wait implementation), allocates at least 4 buffers
        
        public UInt32 dwFrameRate_ms;
        public bool bForceDisplayUpdate;
    }
}

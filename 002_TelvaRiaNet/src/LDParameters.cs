/*
 * A plain struct with default sequential layout, so passing it copies every field, and each bool
 * marshals as a 4-byte BOOL.
 */
using System;

namespace TelvaRia.Net
{
    public struct LDParameters
    {
        public IntPtr hWnd;
        public IntPtr ih;
        public IntPtr bh;
        public IntPtr prset;
        public bool bDecimation;
        public bool bScaleLiveVideo;
        public UInt32 ColorKey;
        public int nDecimateFrames;
        public bool bForceDisplayUpdate;
        public int nRenderer;
    }
}

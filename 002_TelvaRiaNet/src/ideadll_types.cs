/*
 * Declares value types, enums and a delegate whose layouts and integer codes suit exchange with
 * unmanaged code. Several structs pin each field's byte position with FieldOffset, or use
 * Sequential with Pack = 1 to remove padding, so their size and field positions are fixed by the
 * code. lRegisters and lRegistersType list the same 48 four-byte fields in the same order, one
 * with explicit offsets and one packed sequentially, so both span 192 bytes and give each field
 * the same offset. The enums are plain integer codes.
 */
using System;

namespace TelvaRia.Net
{
    /// <summary>
    /// With no StructLayout attribute this struct gets the default sequential layout with natural
    /// alignment, so padding can sit before the 64-bit counters, unlike the Pack = 1 structs below.
    /// Its fields have no access modifier and are therefore private.
    /// </summary>
    public struct STREAMING_STATUS
    {
        int nState;
        uint dwTotalFrames;
        uint dwDroppedFrames;
        uint dwFramesPerSecond;
        uint dwTotalMilliseconds;
        UInt64 qwTotalBytes;
        UInt64 qwBytesPerSecond;
        IntPtr pBufferToRelease;
    }

    /// <summary>
    /// An index and a value side by side in 8 bytes: lIndex occupies bytes 0 to 3 and lValue bytes
    /// 4 to 7.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct SettingWithIndex
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public Int32 lIndex;
        [System.Runtime.InteropServices.FieldOffset(4)]
        public Int32 lValue;
    }

    /// <summary>
    /// Handler signature that takes an IdeaApiSettings instance as its only argument.
    /// </summary>
    public delegate void SettingsChangedCallback(IdeaApiSettings NewSettings);

    /// <summary>
    /// The codes follow a bit pattern: 0x4 is set in every trigger mode, 0x2 separates the
    /// run-while modes from the edge modes, 0x1 picks rising or high over falling or low, and 0x10
    /// marks the TRIGGER2 variants. For example, TRIGGER2_RUN_WHILE_HIGH is 0x10 | 0x4 | 0x2 | 0x1
    /// = 0x17. DEFAULT has none of these bits set.
    /// </summary>
    public enum TRIGGER_MODE
    {
        DEFAULT = 0x0,
        TRIGGER_ON_FALLING_EDGE = 0x4,
        TRIGGER_ON_RISING_EDGE = 0x5,
        TRIGGER_RUN_WHILE_LOW = 0x6,
        TRIGGER_RUN_WHILE_HIGH = 0x7,
        TRIGGER2 = 0x10,
        TRIGGER2_ON_FALLING_EDGE = 0x14,
        TRIGGER2_ON_RISING_EDGE = 0x15,
        TRIGGER2_RUN_WHILE_LOW = 0x16,
        TRIGGER2_RUN_WHILE_HIGH = 0x17
    }

    /// <summary>
    /// Three states numbered 0 to 2. NONE is 0, so a zero-initialized field of this type reads as
    /// NONE.
    /// </summary>
    public enum TRIGGER_STATE
    {
        NONE = 0,
        WAITING_FOR_TRIGGER_TO_START = 1,
        WAITING_FOR_TRIGGER_TO_STOP = 2
    }

    /// <summary>
    /// These values differ from TRIGGER_MODE; they equal only the low bit of TRIGGER_MODE's edge
    /// codes (0x4 and 0x5), so the two enums cannot be cast into each other directly.
    /// </summary>
    public enum TRIGGER_TYPE
    {
        TRIGGER_ON_FALLING_EDGE = 0,
        TRIGGER_ON_RISING_EDGE = 1
    }

    /// <summary>
    /// Because Pack = 1 is set, pRSet starts at offset 1, directly after the byte, with no padding.
    /// The struct is 5 bytes in a 32-bit process and 9 bytes in a 64-bit process.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct UpdateVideoSetting
    {
        public byte Value;
        public IntPtr pRSet;
    }

    /// <summary>
    /// lValue takes bytes 0 to 3 and bytes 4 to 7 stay unused, so pRSet starts on an 8-byte
    /// boundary. The struct is 16 bytes in a 64-bit process.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct UpdateVideoSettingLong
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public Int32 lValue;
        [System.Runtime.InteropServices.FieldOffset(8)]
        public IntPtr pRSet;
    }

    /// <summary>
    /// Every field is private and placed 4 bytes after the previous one, from offset 0 to offset
    /// 188, so the struct spans 192 bytes. Code outside the struct can reach these values only
    /// through the raw memory.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct lRegisters
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        private Int32 lVideoChannel;
        [System.Runtime.InteropServices.FieldOffset(4)]
        private Int32 lSyncChannel;
        [System.Runtime.InteropServices.FieldOffset(8)]
        private Int32 lFinePhase;
        [System.Runtime.InteropServices.FieldOffset(12)]
        private Int32 lClampPosition;
        [System.Runtime.InteropServices.FieldOffset(16)]
        private Int32 lClampDuration;
        [System.Runtime.InteropServices.FieldOffset(20)]
        private Int32 lVerticalTotal;
        [System.Runtime.InteropServices.FieldOffset(24)]
        private Int32 lFrameTime_ms;
        [System.Runtime.InteropServices.FieldOffset(28)]
        private Int32 lInterlaced;
        [System.Runtime.InteropServices.FieldOffset(32)]
        private Int32 lVerticalSyncType;
        [System.Runtime.InteropServices.FieldOffset(36)]
        private Int32 lVerticalBackPorch;
        [System.Runtime.InteropServices.FieldOffset(40)]
        private Int32 lImageHeight;
        [System.Runtime.InteropServices.FieldOffset(44)]
        private Int32 lCableType;
        [System.Runtime.InteropServices.FieldOffset(48)]
        private Int32 lDigitalChannel;
        [System.Runtime.InteropServices.FieldOffset(52)]
        private Int32 lHorizontalFrequency;
        [System.Runtime.InteropServices.FieldOffset(56)]
        private Int32 lHorizontalTotal;
        [System.Runtime.InteropServices.FieldOffset(60)]
        private Int32 lHorizontalBackSync;
        [System.Runtime.InteropServices.FieldOffset(64)]
        private Int32 lImageWidth;
        [System.Runtime.InteropServices.FieldOffset(68)]
        private Int32 lHorizontalSyncWidth_ns;
        [System.Runtime.InteropServices.FieldOffset(72)]
        private Int32 lHorizontalBackPorch;
        [System.Runtime.InteropServices.FieldOffset(76)]
        private Int32 lSaturation;
        [System.Runtime.InteropServices.FieldOffset(80)]
        private Int32 lGain;
        [System.Runtime.InteropServices.FieldOffset(84)]
        private Int32 lBlackLevel;
        [System.Runtime.InteropServices.FieldOffset(88)]
        private Int32 lBlackReference;
        [System.Runtime.InteropServices.FieldOffset(92)]
        private Int32 lWhiteReference;
        [System.Runtime.InteropServices.FieldOffset(96)]
        private Int32 lFlags;
        /// <summary>
        /// The offsets increase by 4 with no gaps; a field inserted here must shift every later
        /// offset by 4 to keep the layout contiguous.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(100)]
        private Int32 lPixelSetValue;
        [System.Runtime.InteropServices.FieldOffset(104)]
        private Int32 lZoomDown;
        [System.Runtime.InteropServices.FieldOffset(108)]
        private Int32 lSDTVMode;
        [System.Runtime.InteropServices.FieldOffset(112)]
        private Int32 lBlankingFilter;
        [System.Runtime.InteropServices.FieldOffset(116)]
        private Int32 lPitch;
        [System.Runtime.InteropServices.FieldOffset(120)]
        private Int32 lPassMode;
        [System.Runtime.InteropServices.FieldOffset(124)]
        private Int32 lDualPassDelay;
        [System.Runtime.InteropServices.FieldOffset(128)]
        private Int32 lPhase2;
        [System.Runtime.InteropServices.FieldOffset(132)]
        private Int32 lPhase;
        [System.Runtime.InteropServices.FieldOffset(136)]
        private Int32 lVideoAttributes;
        [System.Runtime.InteropServices.FieldOffset(140)]
        private Int32 lControl;
        [System.Runtime.InteropServices.FieldOffset(144)]
        private Int32 lPixelMode;
        [System.Runtime.InteropServices.FieldOffset(148)]
        private Int32 lHorizontalStart;
        [System.Runtime.InteropServices.FieldOffset(152)]
        private Int32 lVerticalStart;
        [System.Runtime.InteropServices.FieldOffset(156)]
        private Int32 lCameraControl;
        [System.Runtime.InteropServices.FieldOffset(160)]
        private Int32 lReferenceProgram;
        [System.Runtime.InteropServices.FieldOffset(164)]
        private Int32 lReferenceDeviceType;
        [System.Runtime.InteropServices.FieldOffset(168)]
        private Int32 lReferenceBoardSerial;
        [System.Runtime.InteropServices.FieldOffset(172)]
        private Int32 lHue;
        [System.Runtime.InteropServices.FieldOffset(176)]
        private Int32 lReferencePLL;
        [System.Runtime.InteropServices.FieldOffset(180)]
        private Int32 lSyncFilter;
        [System.Runtime.InteropServices.FieldOffset(184)]
        private Int32 lPixelFrequency;
        /// <summary>
        /// This is the 48th field: 47 × 4 = 188, so the struct ends at byte 192.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(188)]
        private Int32 lVerticalFrequency;
    }
    /// <summary>
    /// Public counterpart of lRegisters with the same field order. Every field is Int32, so
    /// sequential layout already gives the offsets 0, 4, 8 and so on, and Pack = 1 changes nothing.
    /// Both layouts therefore match field for field, as long as the two lists stay in the same
    /// order.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct lRegistersType
    {
        public Int32 lVideoChannel;
        public Int32 lSyncChannel;
        public Int32 lFinePhase;
        public Int32 lClampPosition;
        public Int32 lClampDuration;
        public Int32 lVerticalTotal;
        public Int32 lFrameTime_ms;
        public Int32 lInterlaced;
        public Int32 lVerticalSyncType;
        public Int32 lVerticalBackPorch;
        public Int32 lImageHeight;
        public Int32 lCableType;
        public Int32 lDigitalChannel;
        public Int32 lHorizontalFrequency;
        public Int32 lHorizontalTotal;
        public Int32 lHorizontalBackSync;
        public Int32 lImageWidth;
        public Int32 lHorizontalSyncWidth_ns;
        public Int32 lHorizontalBackPorch;
        public Int32 lSaturation;
        public Int32 lGain;
        public Int32 lBlackLevel;
        public Int32 lBlackReference;
        public Int32 lWhiteReference;
        public Int32 lFlags;
        public Int32 lPixelSetValue;
        public Int32 lZoomDown;
        public Int32 lSDTVMode;
        public Int32 lBlankingFilter;
        public Int32 lPitch;
        public Int32 lPassMode;
        public Int32 lDualPassDelay;
        public Int32 lPhase2;
        public Int32 lPhase;
        public Int32 lVideoAttributes;
        public Int32 lControl;
        public Int32 lPixelMode;
        public Int32 lHorizontalStart;
        public Int32 lVerticalStart;
        public Int32 lCameraControl;
        public Int32 lReferenceProgram;
        public Int32 lReferenceDeviceType;
        public Int32 lReferenceBoardSerial;
        public Int32 lHue;
        public Int32 lReferencePLL;
        public Int32 lSyncFilter;
        public Int32 lPixelFrequency;
        /// <summary>
        /// The 48th field at offset 188; the struct is 192 bytes, the same size as lRegisters.
        /// </summary>
        public Int32 lVerticalFrequency;
    }
}

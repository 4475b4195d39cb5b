/*
 * Collects the constants and native entry points the rest of the assembly uses to drive the
 * capture hardware and its live display. Most constant groups are bit flags meant to be ORed into
 * one ushort or uint control word, while the command codes, LUT selectors and mode numbers are
 * single values picked one at a time. The extern methods fall into two sets: those bound to
 * IdeaApiDll, and those bound to IdeaDisplayDll, which are all declared Cdecl. Every structure
 * argument is a raw IntPtr, so callers lay out the unmanaged memory themselves and keep it valid
 * across the call.
 */
using System.Runtime.InteropServices;
using System;

namespace TelvaRia.Net
{
    internal static class IDEA_DEFS
    {
        /// <summary>
        /// Only a folder name with no parent path; the trailing comment places it under My Videos,
        /// the shell folder that CSIDL_MYVIDEO identifies.
        /// </summary>
        public const string AVIRecFolder = "AVIRecordings";         // Within My Videos
        public const string AVIBaseFileName = "AVI_RECORD_";        // Default movie file name
        /// <summary>
        /// AVIExt carries its leading dot, so it is appended as is, e.g. AVIBaseFileName + "001" +
        /// AVIExt gives AVI_RECORD_001.avi.
        /// </summary>
        public const string AVIExt = ".avi";                        // AVI file format
       
        //==================================
        // Recr Flags
        //==================================
        public const uint STREAMING_FRAME_NOTIFY = 0x00000001;
        /// <summary>
        /// The STREAMING_ values are separate bits that combine by OR: FRAME_NOTIFY |
        /// TERMINATION_NOTIFY is 0x00000003, and adding CONTINUOUS gives 0x00000803.
        /// </summary>
        public const uint STREAMING_TERMINATION_NOTIFY = 0x00000002;
        public const uint STREAMING_CONTINUOUS = 0x00000800;
        /// <summary>
        /// BI_RGB is the Windows bitmap-header compression value for uncompressed pixels; being
        /// zero, ORing it into one of these flag words changes nothing.
        /// </summary>
        public const uint BI_RGB = 0;

        //==================================
        // OEM Hook parameters
        //==================================
        public const ushort CSIDL_MYVIDEO = 14;

        //==================================
        // HPMemManager Flags
        //==================================
        public const ushort HDAL_DEFRAG = 0x0000;
        /// <summary>
        /// HDAL_DEFRAG is zero, so it is simply the state in which the bit kept by HDAL_DEFRAG_MASK
        /// is clear; test (flags &amp; HDAL_DEFRAG_MASK) rather than comparing the whole word with
        /// HDAL_DEFRAG, which fails as soon as any other bit is set.
        /// </summary>
        public const ushort HDAL_DEFRAG_STOP = 0x0001;
        public const ushort HDAL_DEFRAG_MASK = 0x0001;
        /// <summary>
        /// The _OFF names are zero as well and only mean "bit clear"; a combined word such as
        /// HDAL_DEFRAG_STOP | HDAL_SYNCHR_ON | HDAL_DISABLE_ROTATE is 0x0013.
        /// </summary>
        public const ushort HDAL_SYNCHR_OFF = 0x0000;
        public const ushort HDAL_SYNCHR_ON = 0x0002;
        public const ushort HDAL_DISABLE_ROTATE = 0x0010;

        //==================================
        // HDSET_... Controls
        //==================================
        public const ushort HDSET_SYNCHR_OFF = 0x0000;
        /// <summary>
        /// These reuse the HDAL sync values 0x0000 and 0x0002, so the sync bit sits at the same
        /// position in both control words.
        /// </summary>
        public const ushort HDSET_SYNCHR_ON = 0x0002;
        public const ushort HDSET_SET_ALWAYS = 0x0004;


        //==================================
        // eHP_ConfigDialog Flags
        //==================================
        public const ushort CONFIG_DIALOG_OFF = 0x0000;
        /// <summary>
        /// The low byte holds the ON and WIZARD bits, and the 0x0100 to 0x1000 NO_ bits are
        /// independent flags ORed on top, e.g. CONFIG_DIALOG_ON | CONFIG_DIALOG_NO_DICOM is 0x0801.
        /// </summary>
        public const ushort CONFIG_DIALOG_ON = 0x0001;
        public const ushort CONFIG_DIALOG_WIZARD = 0x0002;
        public const ushort CONFIG_DIALOG_NO_LIVE = 0x0100;
        public const ushort CONFIG_DIALOG_NO_SNAPS = 0x0200;
        public const ushort CONFIG_DIALOG_NO_STREAMING = 0x0400;
        public const ushort CONFIG_DIALOG_NO_DICOM = 0x0800;
        public const ushort CONFIG_DIALOG_NO_NAMES = 0x1000;

        //==================================
        // Snap/half-frame commands
        //==================================
        public const ushort HPCMD_IDLE = 0;
        /// <summary>
        /// Commands 0 to 7 are single consecutive values, not bits; each CONT_ or ALT_ command sits
        /// 4 above its plain counterpart (IDLE 0 and ALT_IDLE 4, SET 1 and CONT_SET 5).
        /// </summary>
        public const ushort HPCMD_SET = 1;
        public const ushort HPCMD_GRAB = 2;
        public const ushort HPCMD_XFER = 3;
        public const ushort HPCMD_ALT_IDLE = 4;
        public const ushort HPCMD_CONT_SET = 5;
        public const ushort HPCMD_CONT_GRAB = 6;
        public const ushort HPCMD_CONT_XFER = 7;
        /// <summary>
        /// The trigger-bound grab commands step by 4 (10, 14, 18, 22) instead of continuing the 0
        /// to 7 run.
        /// </summary>
        public const ushort HPCMD_GRAB_ON_CT4R = 10;
        /// <summary>
        /// It equals HPCMD_GRAB_ON_CT4R, so both names send the same command, and a switch over
        /// these values can use only one of them as a case label.
        /// </summary>
        public const ushort HPCMD_GRAB_ON_TRIG = 10;         // New name legacy name is fine too
        public const ushort HPCMD_GRAB_ON_CT4F = 14;
        public const ushort HPCMD_GRAB_TO_CT4R = 18;
        public const ushort HPCMD_GRAB_TO_CT4F = 22;

        //==================================
        // FSCAPS_... board caps flags
        //==================================
        public const uint FSCAPS_YUV_CAPTURE = 0x00000001;
        /// <summary>
        /// Each FSCAPS_ constant owns exactly one of the 32 bits, from 0x00000001 up to 0x80000000,
        /// so any set of capabilities fits in one uint; test one with (caps &amp; FSCAPS_X) != 0.
        /// </summary>
        public const uint FSCAPS_2PPC_FREQ = 0x00000002;
        public const uint FSCAPS_USES_AD9884 = 0x00000004;
        public const uint FSCAPS_USES_AD9887 = 0x00000008;
        public const uint FSCAPS_USES_AD9888 = 0x00000010;
        public const uint FSCAPS_USES_KS0127 = 0x00000020;
        public const uint FSCAPS_USES_ADV7441 = 0x00000040;
        public const uint FSCAPS_DIGITAL_INPUT = 0x00000080;
        public const uint FSCAPS_TRIGGER_POLARITY = 0x00000100;
        public const uint FSCAPS_IMONO = 0x00000200;
        public const uint FSCAPS_ONBOARD_YCBCR_CONV = 0x00000400;
        public const uint FSCAPS_SWAP_RGB = 0x00000800;
        public const uint FSCAPS_RGB_PIXEL = 0x00001000;
        public const uint FSCAPS_USES_LUT = 0x00002000;
        public const uint FSCAPS_CLOCK_SKEW = 0x00004000;
        public const uint FSCAPS_COMPUTED_GAIN = 0x00008000;
        public const uint FSCAPS_RGB_I2C = 0x00010000;
        public const uint FSCAPS_SINGLE_BUFFER_SIZE = 0x00020000;
        public const uint FSCAPS_RGB_WITH_MONO = 0x00040000;
        public const uint FSCAPS_DECIMATE_STREAM_X = 0x00080000;
        public const uint FSCAPS_VESA_SCAN = 0x00100000;
        public const uint FSCAPS_PLX_DESCRIPTORS = 0x00200000;
        public const uint FSCAPS_USES_I152X = 0x00400000;
        public const uint FSCAPS_10BIT_MONO = 0x00800000;
        public const uint FSCAPS_NO_CONTINUOUS_GRAB = 0x01000000;
        public const uint FSCAPS_STREAM_MONO_OR_YCBCR = 0x02000000;
        public const uint FSCAPS_NO_SYNC_FILTER = 0x04000000;
        public const uint FSCAPS_PIXEL_YUV = 0x08000000;
        public const uint FSCAPS_STREAM_MONO_ONLY = 0x10000000;
        public const uint FSCAPS_FINE_PHASE = 0x20000000;
        public const uint FSCAPS_USES_ADV7401 = 0x40000000;
        /// <summary>
        /// This is the top bit, which fits only because the group is uint; a caps word holding it
        /// turns negative if cast to int.
        /// </summary>
        public const uint FSCAPS_DVI_FRAME = 0x80000000;

        //==================================
        // HDLUT structure values
        //==================================
        public const uint HDLUT_BASE = 256;
        /// <summary>
        /// HDLUT_BYPASS is 0 and lies inside the reserved 0..255 range, while HDLUT_BASE and
        /// HDLUT_NEUTRAL share 256; INVERTED and APPBASE continue at 257 and 258.
        /// </summary>
        public const uint HDLUT_BYPASS = 0;
        public const uint HDLUT_NEUTRAL = 256;
        public const uint HDLUT_INVERTED = 257;
        public const uint HDLUT_APPBASE = 258; //  wControl values 0..255 reserved

        //==================================
        // HDXFR_ ... "Image transfer" control values  (i.e. the prphifc.ih argument)
        //==================================
        public const ushort HDXFR_PIXEL_8 = 1;	    // 1 old name, new name to follow
        /// <summary>
        /// HDXFR_PIXEL_8 and HDXFR_PIXEL_10 hold the same codes as MONO_8 (1) and MONO_10 (0)
        /// below; code 0 is also HDXFR_FGMEM_RETAIN and YCBCR422_16, so a value read back cannot be
        /// mapped to a single name.
        /// </summary>
        public const ushort HDXFR_PIXEL_10 = 0;	    // 0 old name, new name to follow
        public const ushort HDXFR_PIXEL_YUV = 0x0002;	    // Legacy frame grabs: Y-mono on Mono cameras
        public const ushort HDXFR_PIXEL_RGB = 0x0004;       // Legacy(ih=4 and RSETs NOT rgb111)

        public const ushort HDXFR_FGMEM_RETAIN = 0;	    // (ih=0)Leave PCI on-board memory as is

        // prphifc.ih values & helper constants
        public const ushort HDXFR_PIXEL_MONO_8 = 1;
        /// <summary>
        /// YONLY_8 shares code 1 with MONO_8, so the native side receives the same value for both.
        /// </summary>
        public const ushort HDXFR_PIXEL_YONLY_8 = 1;       // Tri-state PCI output to save power (e.g iSeries)
        public const ushort HDXFR_PIXEL_MONO_10 = 0;
        public const ushort HDXFR_PIXEL_YCBCR422_16 = 0;    // Default selection (no need to specify)
        public const ushort HDXFR_PIXEL_YUVGRAY_16 = 0x0002;
        /// <summary>
        /// The pixel codes run from 0 to 0x000F, so each one fits the low nibble kept by
        /// HDXFR_PIXEL_MASK, and the bits above that nibble stay free for the mode flags.
        /// </summary>
        public const ushort HDXFR_PIXEL_RGB555_16 = 0x0003;
        public const ushort HDXFR_PIXEL_RGB888_32 = 0x0004;
        public const ushort HDXFR_PIXEL_RGB888_24 = 0x0005;
        public const ushort HDXFR_PIXEL_RGB565_16 = 0x0006;

        // RGB color channel modes
        public const ushort HDXFR_PIXEL_RED_8 = 0x0008;
        public const ushort HDXFR_PIXEL_GREEN_8 = 0x0009;
        public const ushort HDXFR_PIXEL_BLUE_8 = 0x000A;

        // YCbCr upgrades to 4:4:4
        public const ushort HDXFR_PIXEL_YCBCR444_32 = 0x000B;
        public const ushort HDXFR_PIXEL_YCBCR444_24 = 0x000C;

        // pRSET->... Not used! (but now reserved) HDIR series uses pRSET->wRGBFormat bit HDRGB_BGR)
        public const ushort HDXFR_PIXEL_BGR888_24 = 0x000D;
        public const ushort HDXFR_PIXEL_BGR888_32 = 0x000E;
        public const ushort HDXFR_PIXEL_BGR555_16 = 0x000F;

        // Masks for the ih input to HiDefXfr
        public const ushort HDXFR_PIXEL_MASK = 0x000F; // DON'T ADD or use these new names:  HDXFR_PIXEL_YUVGRAY_8 or HDXFR_PIXEL_YUVGRAY_10

        public const ushort HDXFR_YMODE_DIB = 0x0100;
        /// <summary>
        /// The Y skip count lives in bits 4 to 7. Write it as (n &lt;&lt; HDXFR_YMODE_SKIP_SHIFT)
        /// &amp; HDXFR_YMODE_SKIP and read it as (ih &amp; HDXFR_YMODE_SKIP) &gt;&gt;
        /// HDXFR_YMODE_SKIP_SHIFT, so n runs from 0 to 15. For example, HDXFR_PIXEL_RGB888_32 | (2
        /// &lt;&lt; 4) | HDXFR_YMODE_DIB is 0x0124, which gives pixel code 4 after the mask and
        /// skip 2 after the shift.
        /// </summary>
        public const ushort HDXFR_YMODE_SKIP = 0x00F0;
        public const ushort HDXFR_YMODE_SKIP_SHIFT = 4;

        /// <summary>
        /// ODD and EVEN are two separate bits (0x1000 and 0x2000), not one two-value field.
        /// </summary>
        public const ushort HDXFR_YMODE_DI_ODD = 0x1000;
        public const ushort HDXFR_YMODE_DI_EVEN = 0x2000;

        public const ushort HDXFR_XMODE_SKIP = 0x0200;

        public const ushort HDXFR_SCALE = 0x4000;

        public const ushort HDXFR_NO_DMA = 0x8000;   // Do a a PIO programming instead of multi-MB DMA.

        /// <summary>
        /// These are plain 1/0 switches, kept apart from the CONFIG_DIALOG_ flag word.
        /// </summary>
        public const ushort AxShowConfigDialog = 1;
        public const ushort AxHideConfigDialog = 0;

        //==================================
        // HiDef API live modes
        //==================================
        public const int MODE_HDIRGBI64_170 = 14;
        /// <summary>
        /// The MODE_ numbers run from 14 to 38 without gaps; MODE_HIDEF_N and MODES_HDP both equal
        /// 39, followed by MODES_HD4 at 40 and MODES_HIDEF_N at 41.
        /// </summary>
        public const int MODE_HDACCUSTREAM50 = 15;
        public const int MODE_HDACCUSTREAM75 = 16;
        public const int MODE_HDACCUSTREAMVDR = 17;
        public const int MODE_HDACCUSTREAM205A = 18;
        public const int MODE_HDACCUSTREAM50A = 19;
        public const int MODE_HDACCUSTREAM75A = 20;
        public const int MODE_HDACCUSTREAM170PLUS = 21;
        public const int MODE_HDACCUSTREAM75PLUS = 22;
        public const int MODE_HDACCUSTREAM50PLUS = 23;
        public const int MODE_HDACCUSTREAMEXPRESS_170 = 24;
        public const int MODE_HDACCUSTREAMEXPRESS_50 = 25;
        public const int MODE_HDACCUSTREAMEXPRESS_75 = 26;
        public const int MODE_HDACCUSTREAMEXPRESSHD = 27;
        public const int MODE_HDACCUSTREAMEXPRESSHD50 = 28;
        public const int MODE_HDACCUSTREAMEXPRESSHD75 = 29;
        public const int MODE_HDACCUSTREAMEXPRESSHDC = 30;
        public const int MODE_HDACCUSTREAMEXPRESSHDC50 = 31;
        public const int MODE_HDACCUSTREAMEXPRESSHDC75 = 32;
        public const int MODE_HDACCUSTREAMEXPRESS1000 = 33;
        public const int MODE_HDACCUSTREAMEXPRESS1000_75 = 34;
        public const int MODE_HDACCUSTREAMEXPRESS1000_SDI = 35;
        public const int MODE_HDACCUSTREAMEXPRESS2000 = 36;
        public const int MODE_HDACCUSTREAMEXPRESS2000_75 = 37;
        public const int MODE_HDACCUSTREAMEXPRESS2000_SDI = 38;
        /// <summary>
        /// It has the same value as MODES_HDP, so a comparison against either name also matches the
        /// other.
        /// </summary>
        public const int MODE_HIDEF_N = 39;
        public const int MODES_HDP = 39;
        public const int MODES_HD4 = 40;
        public const int MODES_HIDEF_N = 41;


        /// <summary>
        /// This numbering does not keep a fixed offset from the MODE_ list: 170 is 14 there and 27
        /// here, 50 is 15 and 29, and 205A is 18 and 28, so convert between the two by name, not by
        /// arithmetic. From 50A onward (19 and 32) the gap stays 13, up to 2000_SDI (38 and 51).
        /// </summary>
        public const int HIDEF_ACCUSTREAM_170 = 27;
        public const int HIDEF_ACCUSTREAM_205A = 28;
        public const int HIDEF_ACCUSTREAM_50 = 29;
        public const int HIDEF_ACCUSTREAM_75 = 30;
        public const int HIDEF_ACCUSTREAM_VDR = 31;
        public const int HIDEF_ACCUSTREAM_50A = 32;
        public const int HIDEF_ACCUSTREAM_75A = 33;
        public const int HIDEF_ACCUSTREAM_170_PLUS = 34;
        public const int HIDEF_ACCUSTREAM_75_PLUS = 35;
        public const int HIDEF_ACCUSTREAM_50_PLUS = 36;
        public const int HIDEF_ACCUSTREAM_EXPRESS_170 = 37;
        public const int HIDEF_ACCUSTREAM_EXPRESS_50 = 38;
        public const int HIDEF_ACCUSTREAM_EXPRESS_75 = 39;
        public const int HIDEF_ACCUSTREAM_EXPRESS_HD = 40;
        public const int HIDEF_ACCUSTREAM_EXPRESS_HD50 = 41;
        public const int HIDEF_ACCUSTREAM_EXPRESS_HD75 = 42;
        public const int HIDEF_ACCUSTREAM_EXPRESS_HDC = 43;
        public const int HIDEF_ACCUSTREAM_EXPRESS_HDC50 = 44;
        public const int HIDEF_ACCUSTREAM_EXPRESS_HDC75 = 45;
        public const int HIDEF_ACCUSTREAM_EXPRESS_1000 = 46;
        public const int HIDEF_ACCUSTREAM_EXPRESS_1000_75 = 47;
        public const int HIDEF_ACCUSTREAM_EXPRESS_1000_SDI = 48;
        public const int HIDEF_ACCUSTREAM_EXPRESS_2000 = 49;
        public const int HIDEF_ACCUSTREAM_EXPRESS_2000_75 = 50;
        public const int HIDEF_ACCUSTREAM_EXPRESS_2000_SDI = 51;

        /// <summary>
        /// It is int-backed, like the nMode parameter of eHD_LiveDisplayMode.
        /// </summary>
        internal enum LiveDisplayParams
        {
            Deactivate = 0,
            Activate = 1,
        }

        /// <summary>
        /// It is backed by short, so unlike LiveDisplayParams it takes 2 bytes when marshaled or
        /// cast.
        /// </summary>
        internal enum LiveVideoParams : short
        {
            Deactivate = 0,
            Activate = 1
        }

        /// <summary>
        /// The levels rise from SILENT 0 to INFO 4, so a check such as level &gt;=
        /// VERBOSITY_WARNINGS takes in both WARNINGS and INFO.
        /// </summary>
        internal enum Verbosity
        {
            VERBOSITY_SILENT = 0,
            VERBOSITY_DIALOGS = 1,
            VERBOSITY_ERRORS = 2,
            VERBOSITY_WARNINGS = 3,
            VERBOSITY_INFO = 4,
        };

        /// <summary>
        /// These are bare file names, so Windows finds the DLLs through its normal search order at
        /// the first call to one of their imports; a missing DLL surfaces then as
        /// DllNotFoundException, not when the class loads.
        /// </summary>
        private const string IdeaApiDll = "hdpw32.dll";
        private const string IdeaDisplayDll = "LiveDisplay32.dll";

        /// <summary>
        /// Imports without a CallingConvention use the platform default, which is StdCall on 32-bit
        /// Windows; the Cdecl ones must keep that setting, since on x86 a mismatch leaves the stack
        /// unbalanced.
        /// </summary>
        [DllImport(IdeaApiDll)]
        public static extern short nHP_Report(ushort wChecks, short nRptSize, IntPtr phrpt);

        /// <summary>
        /// pszControl is a string with no CharSet, so it is marshaled as an ANSI char*, and nSize
        /// is UIntPtr, so it is pointer-sized in both 32- and 64-bit processes.
        /// </summary>
        [DllImport(IdeaApiDll)]
        public static extern short eHP_GetControlValue(short bh, string pszControl, UIntPtr nSize, IntPtr pOutput);

        [DllImport(IdeaApiDll)]
        public static extern short eHP_SetControlValue(short bh, string pszControl, UIntPtr nSize, IntPtr pInput);

        [DllImport(IdeaApiDll)]
        public static extern short bhHP_Claim(ushort wIOAddr, int dw4KMem);

        /// <summary>
        /// bStrict is a C# bool without MarshalAs, so it is marshaled as a 4-byte Win32 BOOL, and
        /// the same holds for bOneShot in eHP_EnableTriggerEvent.
        /// </summary>
        [DllImport(IdeaApiDll)]
        public static extern ushort eHP_RSET_FRead(short bh, string pszCHP, IntPtr prset, bool bStrict);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_RSET_Set(IntPtr ih, IntPtr prset, ushort wControl);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_RSET_Get(IntPtr ih, IntPtr prset);

        [DllImport(IdeaApiDll)]
        public static extern short bHP_CSyncDetect(short bh);

        [DllImport(IdeaApiDll)]
        public static extern short HP_UnClaim(short bh);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHP_EnableTriggerEvent(short bh, IntPtr hEvent, bool bOneShot);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHP_DisableTriggerEvent(short bh, IntPtr hEvent);

        /// <summary>
        /// The stream and display info pointers are raw IntPtr, so the marshaler copies nothing;
        /// the caller copies a struct into unmanaged memory and reads back any fields the native
        /// side filled in.
        /// </summary>
        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_LiveStreamInit(IntPtr hImage, IntPtr pLiveStreamInfo);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_LiveStreamMode(IntPtr hImage, int nMode);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_LiveStreamClose(IntPtr hImage, IntPtr pLiveStreamInfo);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_GetStreamBuffer(IntPtr hImage, IntPtr pBufferHeader);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_ReleaseStreamBuffer(IntPtr hImage, IntPtr pBufferHeader);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_LiveDisplayInit(IntPtr hImage, IntPtr pLiveDisplayInfo);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_LiveDisplayMode(IntPtr hImage, int nMode);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_LiveDisplayClose(IntPtr hImage, IntPtr pLiveDisplayInfo);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_GetDisplayBuffer(IntPtr hImage, IntPtr pBufferHeader);

        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_ReleaseDisplayBuffer(IntPtr hImage, IntPtr pBufferHeader);

        /// <summary>
        /// Together with pHD_ModeList, these are the only IdeaApiDll imports declared Cdecl.
        /// </summary>
        [DllImport(IdeaApiDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern ushort eHD_SnapToBuffer(IntPtr hImage, IntPtr pSnapControl);
        
        [DllImport(IdeaApiDll)]
        public static extern ushort eHD_DeallocateAll(Int16 bh);

        [DllImport(IdeaApiDll)]
        public static extern IntPtr ihHD_Allocate(Int16 bh, UInt16 wCtrl, IntPtr prset);

        /// <summary>
        /// The marshaler neither copies nor frees a returned IntPtr, so the list must be read
        /// through Marshal calls.
        /// </summary>
        [DllImport(IdeaApiDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pHD_ModeList();

        /// <summary>
        /// The display imports return int status values, unlike the ushort returns of most
        /// IdeaApiDll calls.
        /// </summary>
        [DllImport(IdeaDisplayDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LDStartLiveDisplay(IntPtr pLDParameters);

        [DllImport(IdeaDisplayDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LDStopLiveDisplay(IntPtr hWnd);

        [DllImport(IdeaDisplayDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LDSetScrollPos(IntPtr hWnd, int nHorz, int nVert);

        [DllImport(IdeaDisplayDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LDGetDisplayRect(IntPtr hWnd, IntPtr pRect);

        [DllImport(IdeaDisplayDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LDReStartDisplay(IntPtr pLDParameters);

        [DllImport(IdeaDisplayDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LDGetDefaultRenderer();
    }
}

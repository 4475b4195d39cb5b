using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace TelvaRia.Net
{
    /// <summary>
    /// Pack = 1 removes all padding, so every field size must match the native RSET byte for byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)] 
    public struct RSET
    {

        /// <summary>
        /// ByValArray fields must be assigned arrays of exactly SizeConst elements before
        /// marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte [] byaRegSpecd;				/* bITransform, bPolarity, bETransform, bGTransform, bXModeTarget via RSET structure */

        public lRegistersType lRegisters;  // 12 Int32 values

		// This info comes from the camera or lens (All care should be taken to preserve this
		// layout for future community expansion.
         [MarshalAs(UnmanagedType.SysInt)]
         public IntPtr pCableInfo;
         [MarshalAs(UnmanagedType.SysInt)]
         public IntPtr pCameraInfo;
         [MarshalAs(UnmanagedType.SysInt)]
         public IntPtr pMVState;
    


		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] KS0127Regs; // 64 bytes

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public byte[] AD9884Regs; // 14 bytes

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public byte[] AD9888Regs; // 26 bytes

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] AD9887Regs; // 40 bytes

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] ADV7401Regs; // 256 bytes

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] ADV7441Regs; // 256 bytes

        /// <summary>
        /// Marshalled inline as 260 ANSI characters including the terminator, so at most 259
        /// characters of path survive.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szCHPFile; // 260 bytes MAX_PATH

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szEDIDFile; // MAX_PATH bytes - not used with this structure
    };

}

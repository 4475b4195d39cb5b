/*
 * Sequential layout keeps the fields in Win32 order, 40 bytes in all, the value biSize must hold.
 */
using System.Runtime.InteropServices;

namespace TelvaRia.Net
{
    /// <summary>
    /// The Win32 bitmap header that starts BITMAPINFO and BITMAPINFO8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BITMAPINFOHEADER
    {
        public uint biSize;
        public int biWidth;
        /// <summary>
        /// Positive for a bottom-up bitmap, negative for a top-down one.
        /// </summary>
        public int biHeight;
        public ushort biPlanes;
        public ushort biBitCount;
        public uint biCompression;
        public uint biSizeImage;
        public int biXPelsPerMeter;
        public int biYPelsPerMeter;
        public uint biClrUsed;
        public uint biClrImportant;
    }
}

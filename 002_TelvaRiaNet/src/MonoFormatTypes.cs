namespace TelvaRia.Net
{
    /// <summary>
    /// Enumerations used for power USB-10bit Monochrome cameras
    /// </summary>
    internal enum MonoFormatTypes : int
    {
        /// <summary>
        /// Implicitly 0 and 1, with 8-bit and 16-bit pixels respectively.
        /// </summary>
        FormatGray_8,
        FormatGrayYuy2_16
    };
}

namespace TelvaRia.Net
{
    /// <summary>
    /// Image data formats supported by the IdeaApi DLL
    /// </summary>
    public enum IDEA_TYPE
    {
        /// <summary>
        /// Size buffers by bytes per pixel and width. For example, a 640-wide frame needs 640 bytes
        /// per row in MONO_8, 1280 in MONO_10 and 2560 in RGB_32.
        /// </summary>
        IDEA_TYPE_MONO_8    = 0, // Grayscale with 1 byte per pixel, bit mapped directly into 8-bit palette color space
        IDEA_TYPE_MONO_10   = 1, // Grayscale with 1 unsigned short per pixel, corrisponding to 10-bits of camera pixel information. Bit mapped directly, without shift, into 32-bit palette color space.
        /// <summary>
        /// MONO_16, YONLY_16 and YCBCR_16 arrive as RGB_32, so allocate 4 bytes per pixel for them.
        /// </summary>
        IDEA_TYPE_MONO_16   = 2, // Not supported, will convert to IDEA_TYPE_RGB_32 as noted below
        IDEA_TYPE_YONLY_8   = 3, // YCbCr stream where only the Y channel is analyzed, with 1 byte per pixel, bit mapped directly into 8-bit palette color space
        IDEA_TYPE_YONLY_16  = 4, // Not supported, will convert to IDEA_TYPE_RGB_32 as noted below
        IDEA_TYPE_YCBCR_16  = 5, // Not supported, will convert to IDEA_TYPE_RGB_32 as noted below
        IDEA_TYPE_RGB_32    = 6, // Color RGB with four bytes per pixel
        IDEA_TYPE_RGB555_16 = 7, // Color RGB with 555 bit pattern in two bytes per pixel
        IDEA_TYPE_RGB565_16 = 8, // Color RGB with 565 bit pattern in two bytes per pixel
        IDEA_TYPE_RGB_24    = 9, // Color RGB with three bytes per pixel
        IDEA_TYPE_BGR_24    = 10,// Color BGR with three bytes per pixel
        IDEA_TYPE_BGR555_16 = 11,// Color BGR with 555 bit pattern in two bytes per pixel
        IDEA_TYPE_BGR_32    =12// Color BGR with four bytes per pixel
    };
}

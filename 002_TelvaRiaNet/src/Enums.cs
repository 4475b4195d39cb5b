/*
 * Declares the pixel-type, capture-mode and color-format enumerations and a settings-change
 * delegate; each value is set explicitly, so any conversion to or from integers depends on these
 * exact numbers.
 */
namespace TelvaRia.Net
{
    internal enum AxPixelType
    {
        PT_MONO_GRAY_8 = 0,
        PT_MONO_GRAY_10 = 1,
        PT_MONO_RGB3CH = 2,
        PT_COLOR_YCBCR_YONLY = 3,
        PT_COLOR_YCBCR = 4,
        PT_COLOR_RGB32 = 5,
        PT_COLOR_RGB24 = 6,
        PT_COLOR_RGB16_565 = 7,
        PT_COLOR_RGB16_555 = 8,
        PT_COLOR_8_WEBSAFE_PALETTE = 9,
        PT_YPBPR_YONLY = 10,
        PT_YPBPR_YCBCR = 11,
        PT_YPBPR_RGB32 = 12,
        PT_YPBPR_RGB24 = 13,
        PT_YPBPR_RGB16_565 = 14,
        PT_YPBPR_RGB16_555 = 15,
        PT_YPBPR_8_WEBSAFE_PALETTE = 16,
        /// <summary>
        /// Equals the number of members above it (0 through 16), so it acts as a count rather than
        /// a pixel type.
        /// </summary>
        PT_NUM_PIXEL_TYPES = 17,
    }

    public enum CAPTURE_MODE
    {
        DEFAULT = 0,
        IMMEDIATE = 1,
        TRIGGER_ON_FALLING_EDGE = 4,
        TRIGGER_ON_RISING_EDGE = 5,
        TRIGGER_RUN_WHILE_LOW = 6,
        TRIGGER_RUN_WHILE_HIGH = 7,
        /// <summary>
        /// Masks the low four bits, so TRIGGER_ON_RISING_EDGE (5) and TRIGGER2_ON_RISING_EDGE (21 =
        /// 16 + 5) both give the edge value 5.
        /// </summary>
        TRIGGER_MODE_MASK = 15,
        TRIGGER2 = 16,
        TRIGGER2_ON_FALLING_EDGE = 20,
        TRIGGER2_ON_RISING_EDGE = 21,
        TRIGGER2_RUN_WHILE_LOW = 22,
        TRIGGER2_RUN_WHILE_HIGH = 23,
        MESSAGE_ON_COMPLETION = 128,
        CANCEL = 255,
    }

    internal enum ColorFormatTypes
    {
        FormatYOnly_8 = 0,
        FormatYUY2_16 = 1,
        FormatRGB555_16 = 2,
        FormatRGB888_24 = 3,
        FormatRGB888_32 = 4,
        FormatRGB888_Gray_On_Red = 5,
        FormatRGB888_Gray_On_Green = 6,
        FormatRGB888_Gray_On_Blue = 7,
    }

    public delegate void DemoSettingsChangedCallback(TelvaRiaSettings NewSettings);
}

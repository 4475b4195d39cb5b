/*
 * Four bytes in blue, green, red, reserved order, matching the Windows palette-entry layout.
 */
namespace TelvaRia.Net
{
    public struct RGBQUAD
    {
        public byte	rgbBlue;
        public byte rgbGreen;
        public byte rgbRed;
        public byte rgbReserved;
    }
}

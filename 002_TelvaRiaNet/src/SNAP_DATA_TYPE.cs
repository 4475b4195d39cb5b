namespace TelvaRia.Net
{
    /// <summary>
    /// RAW is byte-wide like MONO_8, and BITMAP is 4 bytes per pixel like RGB_32.
    /// </summary>
    public enum SNAP_DATA_TYPE : int
    {
        RAW = 0, // Unprocessed- whatever was captured... (equivalent of IDEA_TYPE_MONO_8 bytes wide)
        BITMAP = 1 // Processed image buffer pointer (equivalent of IDEA_TYPE_RGB_32) 
    }
}

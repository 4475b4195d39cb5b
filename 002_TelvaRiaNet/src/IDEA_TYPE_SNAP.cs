namespace TelvaRia.Net
{
    /// <summary>
    /// Snapshot transfer formats written into SNAP_CONTROL.wFormat (the HDXFR_PIXEL_ values)
    /// </summary>
    public enum IDEA_TYPE_SNAP
    {
        IDEA_TYPE_SNAP_YCBCR_16  = 0,
        IDEA_TYPE_SNAP_MONO_8    = 1,
        IDEA_TYPE_SNAP_RGB555_16 = 3,
        IDEA_TYPE_SNAP_RGB_32    = 4,
        IDEA_TYPE_SNAP_RGB_24    = 5
    };
}

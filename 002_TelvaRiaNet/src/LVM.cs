namespace TelvaRia.Net
{
    /// <summary>
    /// Live modes for eHD_LiveStreamMode and eHD_LiveDisplayMode. SUSPEND and RESTART are valid
    /// only after RUN.
    /// </summary>
    internal enum LVM : int
    {
        LVM_PAUSE = 0,  // ihLiveStreamAllocate() or ihLiveDisplayAllocate()
        LVM_RUN = 1,  // bhLiveDisplay or LiveDisplayControl
        LVM_SNAP = 2,
        LVM_STOP = 3,
        LVM_TRIGGER_RUN = 4,
        LVM_TRIGGER_STOP = 5,
        LVM_TRIGGER_RUN_STOP = 6,
        LVM_SUSPEND = 7,  // presumes LVM_RUN was previously sent
        LVM_RESTART = 8,  // presumes LVM_RUN was previously sent
        /// <summary>
        /// Has the same value as SNAPSHOT_MODE.TRIGGER2 (16).
        /// </summary>
        LVM_TRIGGER2 = 16
    }
}

namespace TelvaRia.Net
{
    /// <summary>
    /// Types of interface capable with this control.
    /// </summary>
    public enum IDEA_INTERFACE_TYPE : int
    {
        /// <summary>
        /// No interface has been selected.
        /// </summary>
        NONE = 0,
        /// <summary>
        /// Idea API hdpw32.dll interface (fastest).
        /// </summary>
        API = 1,
        /// <summary>
        /// Idea API hdpw32.dll add-on interface (not fully implemented).
        /// </summary>
        API_DLL = 4,
        /// <summary>
        /// Idea ActiveX object (compatible with Native (VC++) controls).
        /// </summary>
        ACTIVEX = 2,
        /// <summary>
        /// Native DirectShow (not implemented yet).
        /// </summary>
        DIRECT_SHOW = 3,
    }
}

namespace TelvaRia.Net
{
    /// <summary>
    /// A list of message that the parent GUI may get when communicating with the Idea-422-xx
    /// capture interface. 
    /// </summary>
    public enum MESSAGE_FROM_IDEA_INTERFACE
    {
        /// <summary>
        /// Codes are grouped in decades: capture 0 to 4, display 10 to 13, snapshot 20 to 23,
        /// settings 30 to 31. Adding a member inside a group shifts the implicit values after it.
        /// </summary>
        CAPTURE_WAIT_TRIGGER = 0,
        CAPTURE_START,
        CAPTURE_STOP,
        CAPTURE_IMAGE,
        CAPTURE_ERROR,
        DISPLAY_START = 10, 
        DISPLAY_STOP,
        DISPLAY_IMAGE,
        DISPLAY_ERROR,
        SNAPSHOT_WAIT_TRIGGER = 20,
        SNAPSHOT_IMAGE,
        SNAPSHOT_ERROR,
        SNAPSHOT_CANCELLED,
        SETTINGS_CHANGED = 30,
        FORMAT_CHANGED
    };
}

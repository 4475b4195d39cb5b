/*
 * Numbers the info events from 0 to 15 in order; IDEA_INFO_END takes 16 implicitly, so it can
 * bound loops or arrays over the events as long as new members are added before it.
 */
namespace TelvaRia.Net
{
    enum IDEA_INFO_EVENT : int
    {
        IDEA_INFO_NONE = 0,
        IDEA_INFO_ERROR = 1,
        IDEA_INFO_WARNING = 2,
        IDEA_INFO_CONNECTION = 3,
        IDEA_INFO_SYNC = 4,
        IDEA_INFO_LOCK = 5,
        IDEA_INFO_DROPPED_FRAMES = 6,
        IDEA_INFO_TRIGGER_START = 7,
        IDEA_INFO_TRIGGER_STOP = 8,
        IDEA_INFO_VESA_SCAN_READY = 9,
        IDEA_INFO_VESA_SCAN_START = 10,
        IDEA_INFO_VESA_SCAN_DONE = 11,
        IDEA_INFO_DIALOG_ACTION = 12,
        IDEA_INFO_LIVE_DISPLAY_START = 13,
        IDEA_INFO_LIVE_DISPLAY_STOP = 14,
        IDEA_INFO_LIVE_DISPLAY_SURFACE_GONE = 15,
        IDEA_INFO_END
    }
}

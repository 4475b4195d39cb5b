using System.Linq;

namespace TelvaRia.Net
{
    /// <summary>
    /// The low 4 bits (TRIGGER_MODE_MASK) select the edge, and bit 4 adds TRIGGER2. For example, 20
    /// = 16 | 4 means TRIGGER2 on a falling edge.
    /// </summary>
    public enum SNAPSHOT_MODE : int
    {
        DEFAULT = 0,  // Same as immediate.
        IMMEDIATE = 1,  // Capture starts immediately after hEvent is signalled and image buffer allocation has been done.

        // The capture will start only after the input sync signal or front jumper to the PCI bracket is  triggered.
        TRIGGER_ON_FALLING_EDGE = 4, // Capture starts in response to a CT4F.
        TRIGGER_ON_RISING_EDGE = 8, // Capture starts in response to a CT4R.
        TRIGGER_MODE_MASK = 0x0000000f,

        // In the continuous mode of grabbing operation it is necessary that
        // trigger signal is asserted before the grabbing of next frame
        TRIGGER2 = 16, // Capture starts in response to any new frame received above.  Immediately following capture is an idle.

        TRIGGER2_ON_FALLING_EDGE = 20, // Capture starts in response to any new frame received below after CT4F arrives.  Immediately following capture is an idle.
        TRIGGER2_ON_RISING_EDGE = 24,   // Capture starts in response to any new frame received below after CT4R arrives.  Immediately following capture is an idle.

        // Setting this in conjuction with one of the above will allow the DLL to send the message WM_IDEA_...API_DONE to hWnd
        // whenever hHPCEvent is occurs. This eliminates the requirement to poll (using eHP_GetSnapStatus).
        MESSAGE_ON_COMPLETION = 128,

        // May be signalled from another thread to break the current snapshot wait; eHP_GetSnapStatus () will complete immediately...
        CANCEL = 255
    }
}

/*
 * Declares the handler signatures for the control's events. Each "32" variant takes the same
 * arguments as its plain twin, with Status or MessageCode widened from short to int.
 */
namespace IDEACTLSLib
{
	public delegate void _DIdeaFGEvents_OnNotificationMessageEventHandler(short MessageCode, int MessageParameter);
	public delegate void _DIdeaFGEvents_OnSnapEventHandler(short Status);
	public delegate void _DIdeaFGEvents_OnStreamingTerminationEventHandler(short Status, int NumberFrames);
	public delegate void _DIdeaFGEvents_OnSequenceTerminationEventHandler(short Status, int NumberFrames);
	/// <summary>
	/// Both frame-ready handlers pass only a frame number and have no "32" variant.
	/// </summary>
	public delegate void _DIdeaFGEvents_OnFrameReadyEventHandler(int FrameNumber);
	public delegate void _DIdeaFGEvents_OnH264StreamingTerminationEventHandler(short Status, int NumberFrames);
	public delegate void _DIdeaFGEvents_OnH264FrameReadyEventHandler(int FrameNumber);
	public delegate void _DIdeaFGEvents_OnNotificationMessage32EventHandler(int MessageCode, int MessageParameter);
	public delegate void _DIdeaFGEvents_OnSnap32EventHandler(int Status);
	public delegate void _DIdeaFGEvents_OnStreamingTermination32EventHandler(int Status, int NumberFrames);
	public delegate void _DIdeaFGEvents_OnSequenceTermination32EventHandler(int Status, int NumberFrames);
	public delegate void _DIdeaFGEvents_OnH264StreamingTermination32EventHandler(int Status, int NumberFrames);

	/// <summary>
	/// The display interface's only handler, which takes no arguments.
	/// </summary>
	public delegate void _DIdeaDisplayEvents_OnPaintDisplayEventHandler();
}

/*
 * Declares the .NET event views of the control's two COM source interfaces. Each attribute pairs a
 * source interface with its own provider class, and the example's Provider helper finds that class
 * by reflection from the attribute alone.
 */
namespace IDEACTLSLib
{
	using System.Runtime.InteropServices;


	/// <summary>
	/// Adding or removing a handler on these events of the control goes through the provider
	/// named in ComEventInterface.
	/// </summary>
	[ComEventInterface(typeof(_DIdeaFGEvents), typeof(_DIdeaFGEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _DIdeaFGEvents_Event
	{
		event _DIdeaFGEvents_OnNotificationMessageEventHandler OnNotificationMessage;
		/// <summary>
		/// OnSnap and OnSnap32 are separate events: the tests show an OnSnap call reaches only
		/// OnSnap handlers, never OnSnap32 ones.
		/// </summary>
		event _DIdeaFGEvents_OnSnapEventHandler OnSnap;
		event _DIdeaFGEvents_OnStreamingTerminationEventHandler OnStreamingTermination;
		event _DIdeaFGEvents_OnSequenceTerminationEventHandler OnSequenceTermination;
		event _DIdeaFGEvents_OnFrameReadyEventHandler OnFrameReady;
		event _DIdeaFGEvents_OnH264StreamingTerminationEventHandler OnH264StreamingTermination;
		event _DIdeaFGEvents_OnH264FrameReadyEventHandler OnH264FrameReady;
		event _DIdeaFGEvents_OnNotificationMessage32EventHandler OnNotificationMessage32;
		event _DIdeaFGEvents_OnSnap32EventHandler OnSnap32;
		event _DIdeaFGEvents_OnStreamingTermination32EventHandler OnStreamingTermination32;
		event _DIdeaFGEvents_OnSequenceTermination32EventHandler OnSequenceTermination32;
		event _DIdeaFGEvents_OnH264StreamingTermination32EventHandler OnH264StreamingTermination32;
	}

	/// <summary>
	/// The display interface has its own provider, so its handlers are advised on a different
	/// connection point from the frame-grabber ones.
	/// </summary>
	[ComEventInterface(typeof(_DIdeaDisplayEvents), typeof(_DIdeaDisplayEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _DIdeaDisplayEvents_Event
	{
		event _DIdeaDisplayEvents_OnPaintDisplayEventHandler OnPaintDisplay;
	}
}

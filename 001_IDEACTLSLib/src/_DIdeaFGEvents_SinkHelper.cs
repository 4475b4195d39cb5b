/*
 * Receives the events of _DIdeaFGEvents and forwards each one to its own delegate field, one field
 * per event. Because the class interface is set to None, COM reaches the object only through
 * _DIdeaFGEvents. An event whose delegate is null is dropped, and the call returns normally.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;


namespace IDEACTLSLib {
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed partial class _DIdeaFGEvents_SinkHelper : _DIdeaFGEvents {
		/// <summary>
		/// The message code and parameter pass to the delegate unchanged. With no delegate
		/// assigned, the call returns without effect and raises no error to the source.
		/// </summary>
		public void OnNotificationMessage(short a, int b) {
			if (m_OnNotificationMessageDelegate != null) {
				m_OnNotificationMessageDelegate.Invoke(a, b);
				return;
			}
		}

		public void OnSnap(short a) {
			if (m_OnSnapDelegate != null) {
				m_OnSnapDelegate.Invoke(a);
				return;
			}
		}

		public void OnStreamingTermination(short a, int b) {
			if (m_OnStreamingTerminationDelegate != null) {
				m_OnStreamingTerminationDelegate.Invoke(a, b);
				return;
			}
		}

		public void OnSequenceTermination(short a, int b) {
			if (m_OnSequenceTerminationDelegate != null) {
				m_OnSequenceTerminationDelegate.Invoke(a, b);
				return;
			}
		}

		/// <summary>
		/// Only the frame number is forwarded. OnH264FrameReady has its own delegate, so a handler
		/// set here is not called for H264 frames.
		/// </summary>
		public void OnFrameReady(int a) {
			if (m_OnFrameReadyDelegate != null) {
				m_OnFrameReadyDelegate.Invoke(a);
				return;
			}
		}

		public void OnH264StreamingTermination(short a, int b) {
			if (m_OnH264StreamingTerminationDelegate != null) {
				m_OnH264StreamingTerminationDelegate.Invoke(a, b);
				return;
			}
		}

		public void OnH264FrameReady(int a) {
			if (m_OnH264FrameReadyDelegate != null) {
				m_OnH264FrameReadyDelegate.Invoke(a);
				return;
			}
		}

		/// <summary>
		/// The 32-bit methods use delegates separate from the short ones. A handler set for
		/// OnNotificationMessage is therefore not called when OnNotificationMessage32 arrives.
		/// </summary>
		public void OnNotificationMessage32(int a, int b) {
			if (m_OnNotificationMessage32Delegate != null) {
				m_OnNotificationMessage32Delegate.Invoke(a, b);
				return;
			}
		}

		public void OnSnap32(int a) {
			if (m_OnSnap32Delegate != null) {
				m_OnSnap32Delegate.Invoke(a);
				return;
			}
		}

		public void OnStreamingTermination32(int a, int b) {
			if (m_OnStreamingTermination32Delegate != null) {
				m_OnStreamingTermination32Delegate.Invoke(a, b);
				return;
			}
		}

		public void OnSequenceTermination32(int a, int b) {
			if (m_OnSequenceTermination32Delegate != null) {
				m_OnSequenceTermination32Delegate.Invoke(a, b);
				return;
			}
		}

		public void OnH264StreamingTermination32(int a, int b) {
			if (m_OnH264StreamingTermination32Delegate != null) {
				m_OnH264StreamingTermination32Delegate.Invoke(a, b);
				return;
			}
		}

		/// <summary>
		/// The constructor is internal, so only this assembly can create a sink. It starts with
		/// m_dwCookie at 0 and every delegate null, so the sink ignores all twelve events until
		/// handlers are assigned.
		/// </summary>
		internal _DIdeaFGEvents_SinkHelper() {
			this.m_dwCookie = 0;
			this.m_OnNotificationMessageDelegate = null;
			this.m_OnSnapDelegate = null;
			this.m_OnStreamingTerminationDelegate = null;
			this.m_OnSequenceTerminationDelegate = null;
			this.m_OnFrameReadyDelegate = null;
			this.m_OnH264StreamingTerminationDelegate = null;
			this.m_OnH264FrameReadyDelegate = null;
			this.m_OnNotificationMessage32Delegate = null;
			this.m_OnSnap32Delegate = null;
			this.m_OnStreamingTermination32Delegate = null;
			this.m_OnSequenceTermination32Delegate = null;
			this.m_OnH264StreamingTermination32Delegate = null;
		}
	}
}

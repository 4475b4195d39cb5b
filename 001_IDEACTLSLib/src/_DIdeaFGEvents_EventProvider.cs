/*
 * Exposes twelve COM events of the source as add and remove pairs that all drive the same shared
 * machinery. An add connects on first use via Init, creates one sink helper per subscription,
 * advises it, and stores the cookie and the delegate in the sink's field for that event. A remove
 * scans the shared list for the first sink whose field for that event equals the delegate and
 * unadvises it. If the list held only that sink, the remove also tears down the connection.
 * Because one list serves all twelve events, the connection stays open while any subscription of
 * any kind remains. A lock on the provider guards every change.
 */
namespace IDEACTLSLib
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;


	#region _DIdeaFGEvents_EventProvider
	internal sealed partial class _DIdeaFGEvents_EventProvider : IDisposable
	{
		/// <summary>
		/// Reached only from an add method, inside its lock, while m_ConnectionPoint is null; it
		/// replaces any old list with a new empty one.
		/// </summary>
		private void Init()
		{
			IConnectionPoint pPoint = null;
			Guid id;
			// The bytes become the Guid passed to FindConnectionPoint, so changing any byte
			// changes which connection point is requested.
			byte[] g = new byte[16];
			g[0] = 68;
			g[1] = 117;
			g[2] = 100;
			g[3] = 37;
			g[4] = 213;
			g[5] = 55;
			g[6] = 213;
			g[7] = 17;
			g[8] = 191;
			g[9] = 155;
			g[10] = 0;
			g[11] = 80;
			g[12] = 186;
			g[13] = 211;
			g[14] = 98;
			g[15] = 215;
			id = new Guid(g);

			((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref id, out pPoint);
			m_ConnectionPoint = (IConnectionPoint)pPoint;
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Each call advises a new sink, even for a delegate that was already added, so adding one
		/// handler twice gives two sinks, two cookies and two entries in the list.
		/// </summary>
		public void add_OnNotificationMessage(_DIdeaFGEvents_OnNotificationMessageEventHandler d)
		{
			_DIdeaFGEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				// m_ConnectionPoint is null both before the first add and after the last remove,
				// so this path also reconnects after a full teardown.
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaFGEvents_SinkHelper();
				iCookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnNotificationMessageDelegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// Removes at most one sink, the first one found; if d was never added, or the list is null
		/// because nothing is subscribed, the call does nothing.
		/// </summary>
		public void remove_OnNotificationMessage(_DIdeaFGEvents_OnNotificationMessageEventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							// The null check skips sinks created for other events, whose field for
							// this event was never set here.
							if (eventSinkHelper.m_OnNotificationMessageDelegate != null
								&& eventSinkHelper.m_OnNotificationMessageDelegate.Equals(d))
							{
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								if (cEventSinkHelpers <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
				}
			}
		}

		/// <summary>
		/// The new sink gets only m_OnSnapDelegate set by this method, and its cookie from Advise
		/// is kept for the matching remove.
		/// </summary>
		public void add_OnSnap(_DIdeaFGEvents_OnSnapEventHandler d)
		{
			_DIdeaFGEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaFGEvents_SinkHelper();
				iCookie = 0;
				// If Advise throws, the sink is neither stamped with a cookie nor listed, while a
				// connection point that Init fetched just before stays cached for later adds.
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnSnapDelegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// Example: with sinks [OnSnap A, OnFrameReady B], removing A finds it at index 0 with a
		/// count of 2, so the connection point stays; removing B afterwards sees a count of 1 and
		/// releases it.
		/// </summary>
		public void remove_OnSnap(_DIdeaFGEvents_OnSnapEventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							if (eventSinkHelper.m_OnSnapDelegate != null
								&& eventSinkHelper.m_OnSnapDelegate.Equals(d))
							{
								// The loop breaks right after RemoveAt, so the indices shifted by
								// the removal are never read.
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								if (cEventSinkHelpers <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
				}
			}
		}

		/// <summary>
		/// The lock is held across Init, Advise and Add, so two threads adding at once cannot both
		/// run Init or interleave their list updates.
		/// </summary>
		public void add_OnStreamingTermination(_DIdeaFGEvents_OnStreamingTerminationEventHandler d)
		{
			_DIdeaFGEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaFGEvents_SinkHelper();
				iCookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnStreamingTerminationDelegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// Matching uses Delegate.Equals, so a separately created delegate with the same target and
		/// method matches a stored one.
		/// </summary>
		public void remove_OnStreamingTermination(_DIdeaFGEvents_OnStreamingTerminationEventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							if (eventSinkHelper.m_OnStreamingTerminationDelegate != null
								&& eventSinkHelper.m_OnStreamingTerminationDelegate.Equals(d))
							{
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								// The connection point and the list are cleared together: a null
								// list makes later removes return early, and a null connection
								// point makes the next add call Init.
								if (cEventSinkHelpers <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
				}
			}
		}

		/// <summary>
		/// The cookie is copied into the sink right after Advise, so the matching remove can pass
		/// it to Unadvise.
		/// </summary>
		public void add_OnSequenceTermination(_DIdeaFGEvents_OnSequenceTerminationEventHandler d)
		{
			_DIdeaFGEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaFGEvents_SinkHelper();
				iCookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnSequenceTerminationDelegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// Example of a miss: with three sinks and no match, the loop visits indices 0, 1 and 2,
		/// stops when the index reaches 3, and changes nothing.
		/// </summary>
		public void remove_OnSequenceTermination(_DIdeaFGEvents_OnSequenceTerminationEventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							if (eventSinkHelper.m_OnSequenceTerminationDelegate != null
								&& eventSinkHelper.m_OnSequenceTerminationDelegate.Equals(d))
							{
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								if (cEventSinkHelpers <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
				}
			}
		}

		/// <summary>
		/// Sinks are appended, so they stay in subscription order and a remove finds the oldest
		/// matching one first.
		/// </summary>
		public void add_OnFrameReady(_DIdeaFGEvents_OnFrameReadyEventHandler d)
		{
			_DIdeaFGEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaFGEvents_SinkHelper();
				iCookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnFrameReadyDelegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// The count is read once before the loop and both bounds the scan and decides teardown;
		/// the lock keeps the list from changing during the scan.
		/// </summary>
		public void remove_OnFrameReady(_DIdeaFGEvents_OnFrameReadyEventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							if (eventSinkHelper.m_OnFrameReadyDelegate != null
								&& eventSinkHelper.m_OnFrameReadyDelegate.Equals(d))
							{
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								if (cEventSinkHelpers <= 1)
								{
									// ReleaseComObject drops the runtime wrapper's reference to
									// the connection point once its last sink has been unadvised.
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
				}
			}
		}

		/// <summary>
		/// This event shares the one connection point with the other eleven events; no separate
		/// connection is opened for it.
		/// </summary>
		public void add_OnH264StreamingTermination(_DIdeaFGEvents_OnH264StreamingTerminationEventHandler d)
		{
			_DIdeaFGEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaFGEvents_SinkHelper();
				iCookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnH264StreamingTerminationDelegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// Only the H264 streaming-termination field is compared, so a sink added for another event
		/// is never removed here, even if it holds an equal delegate.
		/// </summary>
		public void remove_OnH264StreamingTermination(_DIdeaFGEvents_OnH264StreamingTerminationEventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							if (eventSinkHelper.m_OnH264StreamingTerminationDelegate != null
								&& eventSinkHelper.m_OnH264StreamingTerminationDelegate.Equals(d))
							{
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								// Teardown counts the sinks of every event, so a remaining
								// subscription of another kind keeps the connection point alive.
								if (cEventSinkHelpers <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
				}
			}
		}

		/// <summary>
		/// Init runs here only when no sink of any event is active; otherwise the cached connection
		/// point is reused.
		/// </summary>
		public void add_OnH264FrameReady(_DIdeaFGEvents_OnH264FrameReadyEventHandler d)
		{
			_DIdeaFGEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaFGEvents_SinkHelper();
				iCookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnH264FrameReadyDelegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// Example: after adding A twice the list is [H264FrameReady A, H264FrameReady A]; one
		/// remove takes index 0 and leaves one sink still holding A.
		/// </summary>
		public void remove_OnH264FrameReady(_DIdeaFGEvents_OnH264FrameReadyEventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							if (eventSinkHelper.m_OnH264FrameReadyDelegate != null
								&& eventSinkHelper.m_OnH264FrameReadyDelegate.Equals(d))
							{
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								// Unadvise uses the cookie stored by the add that created this
								// sink, which tells the COM source exactly which sink to drop.
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								if (cEventSinkHelpers <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
				}
			}
		}

		/// <summary>
		/// This sink carries only m_OnNotificationMessage32Delegate, a field separate from the one
		/// used by the non-32 notification event.
		/// </summary>
		public void add_OnNotificationMessage32(_DIdeaFGEvents_OnNotificationMessage32EventHandler d)
		{
			_DIdeaFGEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaFGEvents_SinkHelper();
				iCookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnNotificationMessage32Delegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// A remove before any add finds m_aEventSinkHelpers null and returns without touching the
		/// connection point.
		/// </summary>
		public void remove_OnNotificationMessage32(_DIdeaFGEvents_OnNotificationMessage32EventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							if (eventSinkHelper.m_OnNotificationMessage32Delegate != null
								&& eventSinkHelper.m_OnNotificationMessage32Delegate.Equals(d))
							{
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								// With a single sink in the list, cEventSinkHelpers is 1 here, and
								// that sink has just been removed.
								if (cEventSinkHelpers <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
				}
			}
		}

		/// <summary>
		/// Adding a null delegate still advises and lists a sink; no remove can ever match that
		/// sink, because removes skip null fields.
		/// </summary>
		public void add_OnSnap32(_DIdeaFGEvents_OnSnap32EventHandler d)
		{
			_DIdeaFGEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaFGEvents_SinkHelper();
				iCookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnSnap32Delegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// The scan starts at index 0 and stops at the first match, so after adding A and then B,
		/// removing B leaves A's sink at index 0.
		/// </summary>
		public void remove_OnSnap32(_DIdeaFGEvents_OnSnap32EventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							if (eventSinkHelper.m_OnSnap32Delegate != null
								&& eventSinkHelper.m_OnSnap32Delegate.Equals(d))
							{
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								if (cEventSinkHelpers <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
				}
			}
		}

		/// <summary>
		/// The lock object is the provider itself, the same object every remove method locks on.
		/// </summary>
		public void add_OnStreamingTermination32(_DIdeaFGEvents_OnStreamingTermination32EventHandler d)
		{
			_DIdeaFGEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaFGEvents_SinkHelper();
				iCookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnStreamingTermination32Delegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// If Unadvise throws, the sink is already out of the list, and the lock is released as the
		/// exception leaves the method.
		/// </summary>
		public void remove_OnStreamingTermination32(_DIdeaFGEvents_OnStreamingTermination32EventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							if (eventSinkHelper.m_OnStreamingTermination32Delegate != null
								&& eventSinkHelper.m_OnStreamingTermination32Delegate.Equals(d))
							{
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								if (cEventSinkHelpers <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
				}
			}
		}

		/// <summary>
		/// When this method returns, the sink is both advised on the COM source and held in the
		/// list, which is what a later remove relies on.
		/// </summary>
		public void add_OnSequenceTermination32(_DIdeaFGEvents_OnSequenceTermination32EventHandler d)
		{
			_DIdeaFGEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaFGEvents_SinkHelper();
				iCookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnSequenceTermination32Delegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// Only this event's field is compared; the do-while form is safe because the enclosing
		/// check guarantees at least one entry.
		/// </summary>
		public void remove_OnSequenceTermination32(_DIdeaFGEvents_OnSequenceTermination32EventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							if (eventSinkHelper.m_OnSequenceTermination32Delegate != null
								&& eventSinkHelper.m_OnSequenceTermination32Delegate.Equals(d))
							{
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								if (cEventSinkHelpers <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
				}
			}
		}

		/// <summary>
		/// Like every add here it may call Init, which needs the weakly referenced source to still
		/// be alive.
		/// </summary>
		public void add_OnH264StreamingTermination32(_DIdeaFGEvents_OnH264StreamingTermination32EventHandler d)
		{
			_DIdeaFGEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaFGEvents_SinkHelper();
				iCookie = 0;
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnH264StreamingTermination32Delegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// After a full teardown, a second remove of the same delegate returns early because the
		/// list is null.
		/// </summary>
		public void remove_OnH264StreamingTermination32(_DIdeaFGEvents_OnH264StreamingTermination32EventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							if (eventSinkHelper.m_OnH264StreamingTermination32Delegate != null
								&& eventSinkHelper.m_OnH264StreamingTermination32Delegate.Equals(d))
							{
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								if (cEventSinkHelpers <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
				}
			}
		}

		/// <summary>
		/// objSource is cast to IConnectionPointContainer right away, so a source lacking that
		/// interface fails at construction rather than at the first add.
		/// </summary>
		public _DIdeaFGEvents_EventProvider(object objSource)
		{
			m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)objSource);
		}

		/// <summary>
		/// Runs the Finalize cleanup now and suppresses the finalizer, so that cleanup does not run
		/// a second time.
		/// </summary>
		public void Dispose()
		{
			Finalize();
			GC.SuppressFinalize(this);
		}
	}
	#endregion
}

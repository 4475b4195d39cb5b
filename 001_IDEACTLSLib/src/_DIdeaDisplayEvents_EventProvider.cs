/*
 * Bridges .NET delegates to a COM connection point for paint-display events. Each
 * add_OnPaintDisplay call connects on first use through Init, creates a fresh sink helper, advises
 * it, and keeps it with its cookie in a shared list. remove_OnPaintDisplay finds the first sink
 * holding an equal delegate and unadvises it. If that was the last sink, it releases the
 * connection point and clears both fields, so the next add connects again. Every change to the
 * list and the connection point happens under a lock on the provider itself.
 */
namespace IDEACTLSLib
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;


	#region _DIdeaDisplayEvents_EventProvider
	internal sealed partial class _DIdeaDisplayEvents_EventProvider : IDisposable
	{
		private void Init()
		{
			IConnectionPoint pPoint = null;
			Guid id;
			byte[] g = new byte[16];
			g[0] = 72;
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

		public void add_OnPaintDisplay(_DIdeaDisplayEvents_OnPaintDisplayEventHandler d)
		{
			_DIdeaDisplayEvents_SinkHelper eventSinkHelper;
			Int32 iCookie;

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				eventSinkHelper = new _DIdeaDisplayEvents_SinkHelper();
				iCookie = 0;
				// Advise hands the sink to the COM source and returns the cookie that Unadvise
				// needs later; if Advise throws, the sink is never listed.
				m_ConnectionPoint.Advise(eventSinkHelper, out iCookie);
				eventSinkHelper.m_dwCookie = iCookie;
				eventSinkHelper.m_OnPaintDisplayDelegate = d;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		/// <summary>
		/// Removes at most one sink; an unknown delegate or a null list leaves everything
		/// unchanged.
		/// </summary>
		public void remove_OnPaintDisplay(_DIdeaDisplayEvents_OnPaintDisplayEventHandler d)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaDisplayEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaDisplayEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							if (eventSinkHelper.m_OnPaintDisplayDelegate != null
								&& eventSinkHelper.m_OnPaintDisplayDelegate.Equals(d))
							{
								m_aEventSinkHelpers.RemoveAt(iEventSinkHelper);
								m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
								// The count was read before RemoveAt, so a value of 1 means the
								// list has just become empty.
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
		/// Only a weak reference is kept, so this provider does not keep the source alive.
		/// </summary>
		public _DIdeaDisplayEvents_EventProvider(object objSource)
		{
			m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)objSource);
		}

		public void Dispose()
		{
			Finalize();
			GC.SuppressFinalize(this);
		}
	}
	#endregion
}

namespace IDEACTLSLib
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;


	internal sealed partial class _DIdeaFGEvents_EventProvider
	{
		private WeakReference m_wkConnectionPointContainer;
		private IConnectionPoint m_ConnectionPoint;
		private ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Unadvises every listed helper and releases the connection point. Not an override of
		/// object.Finalize (C# allows that only as a destructor, which Dispose could not call), so
		/// only Dispose runs it.
		/// </summary>
		public void Finalize()
		{
			lock (this)
			{
				if (m_ConnectionPoint != null)
				{
					int cEventSinkHelpers = m_aEventSinkHelpers.Count;
					int iEventSinkHelper = 0;
					_DIdeaFGEvents_SinkHelper eventSinkHelper;
					if (0 < cEventSinkHelpers)
					{
						do
						{
							eventSinkHelper = (_DIdeaFGEvents_SinkHelper)m_aEventSinkHelpers[iEventSinkHelper];
							m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
							iEventSinkHelper++;
						} while (iEventSinkHelper < cEventSinkHelpers);
					}
					Marshal.ReleaseComObject(m_ConnectionPoint);
				}
			}
		}
	}
}

/*
 * Holds a COM source through a weak reference and, in Init, looks up that source's connection
 * point for one fixed interface id and creates an empty list for the sink helpers that will be
 * advised on it.
 */
namespace IDEACTLSLib
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;


	#region _DIdeaBoardInfoEvents_EventProvider
	internal sealed partial class _DIdeaBoardInfoEvents_EventProvider : IDisposable
	{
		private void Init()
		{
			IConnectionPoint pPoint = null;
			Guid id;
			// The 16 bytes go to the Guid byte-array constructor, and the resulting id names the
			// connection point requested from FindConnectionPoint.
			byte[] g = new byte[16];
			g[0] = 76;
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

		public _DIdeaBoardInfoEvents_EventProvider(object objSource)
		{
			m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)objSource);
		}

		/// <summary>
		/// Calls Finalize directly, then tells the garbage collector not to finalize this object
		/// again.
		/// </summary>
		public void Dispose()
		{
			Finalize();
			GC.SuppressFinalize(this);
		}
	}
	#endregion
}

// Plays the ActiveX control's part with a connection-point source of its own, attaches handlers
// through the event providers as the runtime does for the _Event interfaces, and fires events.
namespace IDEACTLSLib.Example
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;


	/// <summary>
	/// The control: one connection point per event interface, found by the interface's id.
	/// </summary>
	class Control : IConnectionPointContainer
	{
		public Dictionary<Guid, Point> Points = new Dictionary<Guid, Point>();

		public Control()
		{
			Points[typeof(_DIdeaFGEvents).GUID] = new Point();
			Points[typeof(_DIdeaDisplayEvents).GUID] = new Point();
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { ppCP = Points[riid]; }
		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }
	}

	[ComImport, Guid("6F1D3A52-0C4B-4E8B-9D4A-3B1E2C7A9F10")]
	class PointClass
	{
	}

	/// <summary>
	/// A connection point that is a COM object to the runtime, as the control's is, so the providers'
	/// Marshal.ReleaseComObject accepts it.
	/// </summary>
	class Point : PointClass, IConnectionPoint
	{
		static Point()
		{
			ExtensibleClassFactory.RegisterObjectCreationCallback(Stubs.ComObject.Create);
		}

		public Dictionary<int, object> Sinks { get; } = new Dictionary<int, object>();
		int m_LastCookie;

		public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = ++m_LastCookie; Sinks[pdwCookie] = pUnkSink; }
		public void Unadvise(int dwCookie) { Sinks.Remove(dwCookie); }
		public void GetConnectionInterface(out Guid pIID) { throw new NotImplementedException(); }
		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotImplementedException(); }
		public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }
	}

	static class Program
	{
		/// <summary>
		/// As the runtime does for an event of a ComEventInterface: the provider named there is
		/// created with the source object, and the event's add_/remove_ method is called on it.
		/// </summary>
		static object Provider(Type eventInterface, object source)
		{
			Type t = ((ComEventInterfaceAttribute)Attribute.GetCustomAttribute(eventInterface, typeof(ComEventInterfaceAttribute))).EventProvider;
			return Activator.CreateInstance(t, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { source }, null);
		}

		static void Call(object provider, string method, Delegate d)
		{
			provider.GetType().GetMethod(method).Invoke(provider, new object[] { d });
		}

		static void Fire(Control control)
		{
			foreach (_DIdeaFGEvents sink in control.Points[typeof(_DIdeaFGEvents).GUID].Sinks.Values)
			{
				sink.OnSnap(1);
				sink.OnSnap32(2);
				sink.OnFrameReady(7);
			}
			foreach (_DIdeaDisplayEvents sink in control.Points[typeof(_DIdeaDisplayEvents).GUID].Sinks.Values)
			{
				sink.OnPaintDisplay();
			}
		}

		static void Main()
		{
			Control control = new Control();
			object fg = Provider(typeof(_DIdeaFGEvents_Event), control);
			object display = Provider(typeof(_DIdeaDisplayEvents_Event), control);

			_DIdeaFGEvents_OnSnapEventHandler onSnap = status => Console.WriteLine("OnSnap: status " + status);
			Call(fg, "add_OnSnap", onSnap);
			_DIdeaFGEvents_OnSnap32EventHandler onSnap32 = status => Console.WriteLine("OnSnap32: status " + status);
			Call(fg, "add_OnSnap32", onSnap32);
			_DIdeaFGEvents_OnFrameReadyEventHandler onFrameReady = frame => Console.WriteLine("OnFrameReady: frame " + frame);
			Call(fg, "add_OnFrameReady", onFrameReady);
			Call(display, "add_OnPaintDisplay", (_DIdeaDisplayEvents_OnPaintDisplayEventHandler)(() => Console.WriteLine("OnPaintDisplay")));
			Console.WriteLine("Firing OnSnap(1), OnSnap32(2), OnFrameReady(7), OnPaintDisplay:");
			Fire(control);

			Call(fg, "remove_OnSnap", onSnap);
			Console.WriteLine("Removed the OnSnap handler; " + control.Points[typeof(_DIdeaFGEvents).GUID].Sinks.Count + " frame-grabber sinks left. Firing again:");
			Fire(control);

			Call(fg, "remove_OnSnap32", onSnap32);
			Call(fg, "remove_OnFrameReady", onFrameReady);
			Console.WriteLine("Removed the other frame-grabber handlers (the last removal released the connection point); " + control.Points[typeof(_DIdeaFGEvents).GUID].Sinks.Count + " frame-grabber sinks left.");
			((IDisposable)display).Dispose();
			Console.WriteLine("Disposed of the display provider, which held the OnPaintDisplay handler; " + control.Points[typeof(_DIdeaDisplayEvents).GUID].Sinks.Count + " display sinks left. Firing again:");
			Fire(control);
		}
	}
}

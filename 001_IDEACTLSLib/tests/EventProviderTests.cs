namespace IDEACTLSLib.Tests
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices.ComTypes;
	using Xunit;


	/// <summary>
	/// Test double of the control's connection point: records advised sinks and unadvised cookies.
	/// </summary>
	class FakeConnectionPoint : IConnectionPointContainer, IConnectionPoint
	{
		public Dictionary<int, object> Sinks = new Dictionary<int, object>();
		public List<int> Unadvised = new List<int>();
		int m_LastCookie;

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { ppCP = this; }
		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }
		public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = ++m_LastCookie; Sinks[pdwCookie] = pUnkSink; }
		public void Unadvise(int dwCookie) { Sinks.Remove(dwCookie); Unadvised.Add(dwCookie); }
		public void GetConnectionInterface(out Guid pIID) { throw new NotImplementedException(); }
		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotImplementedException(); }
		public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }

		public void Fire(Action<_DIdeaFGEvents> e)
		{
			foreach (_DIdeaFGEvents sink in new List<object>(Sinks.Values))
			{
				e(sink);
			}
		}
	}

	public class EventProviderTests
	{
		[Fact]
		public void EventReachesOnlyTheHandlerOfItsKindAndVariant()
		{
			FakeConnectionPoint point = new FakeConnectionPoint();
			_DIdeaFGEvents_EventProvider provider = new _DIdeaFGEvents_EventProvider(point);
			List<string> got = new List<string>();
			provider.add_OnSnap(s => got.Add("OnSnap " + s));
			provider.add_OnSnap32(s => got.Add("OnSnap32 " + s));
			provider.add_OnFrameReady(n => got.Add("OnFrameReady " + n));

			point.Fire(sink => sink.OnSnap(1));
			point.Fire(sink => sink.OnSnap32(2));

			Assert.Equal(new[] { "OnSnap 1", "OnSnap32 2" }, got);
		}

		[Fact]
		public void RemoveUnadvisesOneHelperPerCallAndIgnoresUnknownHandlers()
		{
			FakeConnectionPoint point = new FakeConnectionPoint();
			_DIdeaFGEvents_EventProvider provider = new _DIdeaFGEvents_EventProvider(point);
			int snaps = 0;
			_DIdeaFGEvents_OnSnapEventHandler onSnap = s => snaps++;
			// Keeps one helper listed, so no remove releases the connection point.
			provider.add_OnFrameReady(n => { });
			provider.add_OnSnap(onSnap);
			provider.add_OnSnap(onSnap);

			provider.remove_OnSnap(s => { });
			Assert.Empty(point.Unadvised);

			provider.remove_OnSnap(onSnap);
			point.Fire(sink => sink.OnSnap(1));
			Assert.Equal(new[] { 2 }, point.Unadvised);
			Assert.Equal(1, snaps);

			provider.remove_OnSnap(onSnap);
			point.Fire(sink => sink.OnSnap(1));
			Assert.Equal(new[] { 2, 3 }, point.Unadvised);
			Assert.Equal(1, snaps);
		}
	}
}

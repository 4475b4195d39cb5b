/*
 * Checks _DIdeaFGEvents_EventProvider against a fake control whose single connection point records
 * its sinks and unadvised cookies. Handlers are added through the provider, and events are fired
 * straight at the advised sinks. The tests then assert which handlers ran, which cookies were
 * unadvised and how often the point was looked up. Cookies count up from 1 in Advise order, so
 * each expected cookie list follows from how many helpers the test advised.
 */
namespace IDEACTLSLib.Tests
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using Xunit;


	/// <summary>
	/// Base of the fake point: with the creation callback registered in the derived class's static
	/// constructor, the runtime takes its unknown from Stubs.ComObject.Create instead of creating a
	/// COM class by this Guid.
	/// </summary>
	[ComImport, Guid("0B7E4C1D-2F3A-4D5B-8C6E-7F8091A2B3C4")]
	class FakeConnectionPointClass
	{
	}

	/// <summary>
	/// Test double of the control: hands out its one connection point and counts the lookups.
	/// </summary>
	class FakeControl : IConnectionPointContainer
	{
		public readonly FakeConnectionPoint Point = new FakeConnectionPoint();
		/// <summary>
		/// Counts FindConnectionPoint calls; the release test expects 2 after a re-add, so the
		/// provider looks the point up again.
		/// </summary>
		public int Found;

		/// <summary>
		/// Gives the same point for any riid, so every event interface id finds it.
		/// </summary>
		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { Found++; ppCP = Point; }
		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }
	}

	/// <summary>
	/// Test double of the control's connection point, a COM object to the runtime as the real one is:
	/// records advised sinks and unadvised cookies.
	/// </summary>
	class FakeConnectionPoint : FakeConnectionPointClass, IConnectionPoint
	{
		static FakeConnectionPoint()
		{
			ExtensibleClassFactory.RegisterObjectCreationCallback(Stubs.ComObject.Create);
		}

		public Dictionary<int, object> Sinks { get; } = new Dictionary<int, object>();
		public List<int> Unadvised { get; } = new List<int>();
		/// <summary>
		/// Cookies go 1, 2, 3 and are never reused, so the unadvise lists the tests expect are
		/// fixed.
		/// </summary>
		int m_LastCookie;

		public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = ++m_LastCookie; Sinks[pdwCookie] = pUnkSink; }
		/// <summary>
		/// An unknown cookie is still recorded, and Dictionary.Remove just returns false for it.
		/// </summary>
		public void Unadvise(int dwCookie) { Sinks.Remove(dwCookie); Unadvised.Add(dwCookie); }
		public void GetConnectionInterface(out Guid pIID) { throw new NotImplementedException(); }
		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotImplementedException(); }
		public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }

		public void Fire(Action<_DIdeaFGEvents> e)
		{
			// Copies the sinks first, so a handler that unadvises during firing does not change
			// the dictionary being enumerated; each sink must cast to _DIdeaFGEvents.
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
			FakeControl control = new FakeControl();
			FakeConnectionPoint point = control.Point;
			_DIdeaFGEvents_EventProvider provider = new _DIdeaFGEvents_EventProvider(control);
			List<string> got = new List<string>();
			// Three helpers are advised, with cookies 1, 2 and 3.
			provider.add_OnSnap(s => got.Add("OnSnap " + s));
			provider.add_OnSnap32(s => got.Add("OnSnap32 " + s));
			provider.add_OnFrameReady(n => got.Add("OnFrameReady " + n));

			point.Fire(sink => sink.OnSnap(1));
			point.Fire(sink => sink.OnSnap32(2));

			// Neither call reaches the OnFrameReady handler, and OnSnap32(2) does not reach the
			// OnSnap one.
			Assert.Equal(new[] { "OnSnap 1", "OnSnap32 2" }, got);
		}

		[Fact]
		public void RemoveUnadvisesOneHelperPerCallAndIgnoresUnknownHandlers()
		{
			FakeControl control = new FakeControl();
			FakeConnectionPoint point = control.Point;
			_DIdeaFGEvents_EventProvider provider = new _DIdeaFGEvents_EventProvider(control);
			int snaps = 0;
			_DIdeaFGEvents_OnSnapEventHandler onSnap = s => snaps++;
			// Keeps one helper listed, so no remove releases the connection point.
			provider.add_OnFrameReady(n => { });
			// The same delegate added twice advises two helpers, with cookies 2 and 3;
			// OnFrameReady took 1.
			provider.add_OnSnap(onSnap);
			provider.add_OnSnap(onSnap);

			// A delegate that was never added matches no helper, so nothing is unadvised.
			provider.remove_OnSnap(s => { });
			Assert.Empty(point.Unadvised);

			// One remove takes one helper, cookie 2, so the firing that follows still runs the
			// other and snaps becomes 1.
			provider.remove_OnSnap(onSnap);
			point.Fire(sink => sink.OnSnap(1));
			Assert.Equal(new[] { 2 }, point.Unadvised);
			Assert.Equal(1, snaps);

			// The second remove unadvises cookie 3; no OnSnap handler is left, so snaps stays 1.
			provider.remove_OnSnap(onSnap);
			point.Fire(sink => sink.OnSnap(1));
			Assert.Equal(new[] { 2, 3 }, point.Unadvised);
			Assert.Equal(1, snaps);
		}

		[Fact]
		public void RemovingTheLastHandlerReleasesTheConnectionPointAndALaterAddFindsItAgain()
		{
			FakeControl control = new FakeControl();
			FakeConnectionPoint point = control.Point;
			_DIdeaFGEvents_EventProvider provider = new _DIdeaFGEvents_EventProvider(control);
			_DIdeaFGEvents_OnSnapEventHandler onSnap = s => { };
			provider.add_OnSnap(onSnap);

			provider.remove_OnSnap(onSnap);
			// The only helper's cookie, 1, is unadvised before the point is released.
			Assert.Equal(new[] { 1 }, point.Unadvised);
			// The provider's release took the only reference.
			Assert.Equal(-1, Marshal.ReleaseComObject(point));

			// The re-add looks the point up again (Found 2) and advises one new helper, the only
			// sink left.
			provider.add_OnSnap(onSnap);
			Assert.Equal(2, control.Found);
			Assert.Single(point.Sinks);
		}

		[Fact]
		public void DisposeUnadvisesEverySink()
		{
			FakeControl control = new FakeControl();
			FakeConnectionPoint point = control.Point;
			_DIdeaFGEvents_EventProvider provider = new _DIdeaFGEvents_EventProvider(control);
			provider.add_OnSnap(s => { });
			provider.add_OnFrameReady(n => { });

			// Dispose unadvises the helpers in the order they were added, cookies 1 then 2,
			// leaving no sinks.
			provider.Dispose();
			Assert.Equal(new[] { 1, 2 }, point.Unadvised);
			Assert.Empty(point.Sinks);
		}
	}
}

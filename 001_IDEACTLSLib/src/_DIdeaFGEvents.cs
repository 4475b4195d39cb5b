/*
 * Declares the callbacks a COM event source raises, as a dispatch-only interface. Each call
 * arrives through IDispatch and is matched to a method by its DispId, not by its name or position.
 * There are two sets of events: DispIds 1 to 7 take short codes and statuses, and DispIds 8 to 12
 * take int ones. A sink implementing this interface must supply all twelve members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;


namespace IDEACTLSLib {
   /// <summary>
   /// The GUID identifies this outgoing interface to the COM source. InterfaceIsIDispatch means
   /// calls come only by dispatch, so the order of the members carries no meaning for callers.
   /// </summary>
   [ComImport]
   [Guid("25647544-37D5-11D5-BF9B-0050BAD362D7")]
   [TypeLibType(TypeLibTypeFlags.FDispatchable)]
   [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
   public interface _DIdeaFGEvents {
      /// <summary>
      /// PreserveSig and InternalCall leave each signature exactly as declared. The void return
      /// sends no result back to the source.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(1)]
      void OnNotificationMessage(short MessageCode, int MessageParameter);
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(2)]
      void OnSnap(short Status);
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(3)]
      void OnStreamingTermination(short Status, int NumberFrames);
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(4)]
      void OnSequenceTermination(short Status, int NumberFrames);
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(5)]
      void OnFrameReady(int FrameNumber);
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(6)]
      void OnH264StreamingTermination(short Status, int NumberFrames);
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(7)]
      void OnH264FrameReady(int FrameNumber);
      /// <summary>
      /// The int variants repeat the events of DispIds 1, 2, 3, 4 and 6 with 32-bit codes. They are
      /// separate dispatch members, so the source may raise either form.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(8)]
      void OnNotificationMessage32(int MessageCode, int MessageParameter);
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(9)]
      void OnSnap32(int Status);
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(10)]
      void OnStreamingTermination32(int Status, int NumberFrames);
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(11)]
      void OnSequenceTermination32(int Status, int NumberFrames);
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(12)]
      void OnH264StreamingTermination32(int Status, int NumberFrames);
   }
}

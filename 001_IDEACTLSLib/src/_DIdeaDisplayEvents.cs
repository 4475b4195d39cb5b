using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace IDEACTLSLib {
   /// <summary>
   /// The display events' source interface; its Guid is the id _DIdeaDisplayEvents_EventProvider
   /// looks up.
   /// </summary>
   [ComImport]
   [Guid("25647548-37D5-11D5-BF9B-0050BAD362D7")]
   [TypeLibType(TypeLibTypeFlags.FDispatchable)]
   [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
   public interface _DIdeaDisplayEvents {
      [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
      [DispId(1)]
      void OnPaintDisplay();
   }
}

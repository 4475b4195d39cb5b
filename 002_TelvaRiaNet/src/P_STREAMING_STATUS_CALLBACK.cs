/*
 * Defines a Cdecl callback type for native code; keep delegate instances referenced for as long as
 * native code holds them.
 */
using System;
using System.Runtime.InteropServices;

namespace TelvaRia.Net
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void P_STREAMING_STATUS_CALLBACK(IntPtr pContext, IntPtr pStatus);
}

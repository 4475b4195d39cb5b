// Stand-in for what a COM class factory hands the runtime: a minimal IUnknown for each new object. A class
// derived from a [ComImport] class that registers Create with ExtensibleClassFactory in its static
// constructor is then a COM object to the runtime (Marshal.IsComObject, (Final)ReleaseComObject), as the
// real one is, while its own managed methods do the work.
namespace Stubs
{
    using System;
    using System.Runtime.InteropServices;

    internal static class ComObject
    {
        delegate int QueryInterfaceMethod(IntPtr self, ref Guid riid, out IntPtr ppv);
        delegate int RefCountMethod(IntPtr self);

        // Kept in static fields, so the function pointers stay valid.
        static readonly QueryInterfaceMethod s_QueryInterface = QueryInterface;
        static readonly RefCountMethod s_AddRef = AddRef;
        static readonly RefCountMethod s_Release = Release;
        static readonly IntPtr s_Vtable = CreateVtable();

        static IntPtr CreateVtable()
        {
            IntPtr vtable = Marshal.AllocHGlobal(3 * IntPtr.Size);
            Marshal.WriteIntPtr(vtable, 0, Marshal.GetFunctionPointerForDelegate(s_QueryInterface));
            Marshal.WriteIntPtr(vtable, IntPtr.Size, Marshal.GetFunctionPointerForDelegate(s_AddRef));
            Marshal.WriteIntPtr(vtable, 2 * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(s_Release));
            return vtable;
        }

        /// <summary>
        /// The object creation callback: a block whose first word points to the vtable and whose
        /// second holds the reference count.
        /// </summary>
        public static IntPtr Create(IntPtr aggregator)
        {
            IntPtr unknown = Marshal.AllocHGlobal(2 * IntPtr.Size);
            Marshal.WriteIntPtr(unknown, 0, s_Vtable);
            Marshal.WriteIntPtr(unknown, IntPtr.Size, (IntPtr)1);
            return unknown;
        }

        static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");

        static int QueryInterface(IntPtr self, ref Guid riid, out IntPtr ppv)
        {
            if (riid == IID_IUnknown)
            {
                AddRef(self);
                ppv = self;
                return 0;
            }
            ppv = IntPtr.Zero;
            return unchecked((int)0x80004002); // E_NOINTERFACE
        }

        static int AddRef(IntPtr self)
        {
            int count = (int)Marshal.ReadIntPtr(self, IntPtr.Size) + 1;
            Marshal.WriteIntPtr(self, IntPtr.Size, (IntPtr)count);
            return count;
        }

        static int Release(IntPtr self)
        {
            int count = (int)Marshal.ReadIntPtr(self, IntPtr.Size) - 1;
            Marshal.WriteIntPtr(self, IntPtr.Size, (IntPtr)count);
            if (count == 0)
                Marshal.FreeHGlobal(self);
            return count;
        }
    }
}

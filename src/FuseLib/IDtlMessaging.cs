using System;
using System.Runtime.InteropServices;

namespace FuseLib
{
    /// <summary>
    /// Shape of the native messaging interface, matched to the COM interface by its Guid; members
    /// must keep their order and signatures. Built into the stand-in interop assembly (stubs/), which
    /// plays the interop assembly itself, so it is no embedded [TypeIdentifier] copy there.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("9D043A81-4467-4DFB-B3DF-6F98C985E9F0")]
    public interface IDtlMessaging
    {
        /// <summary>
        /// The connection is passed as a raw IUnknown pointer.
        /// </summary>
        void SetDtlConnection([MarshalAs(UnmanagedType.IUnknown), In] object pIUnknown);
    }
}

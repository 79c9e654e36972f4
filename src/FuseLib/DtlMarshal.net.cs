using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace FuseLib
{
    #region Remapping DTL Constants
    /// <summary>
    /// Presence state of a product on a connection.
    /// </summary>
    public enum EnumDtlProductPresenceState
    {
        /// <summary>
        /// The numbers must match the native DTL values, since these states come back through COM
        /// interop.
        /// </summary>
        eDtlProductStateUnknown = 0,
        eDtlProductStateNotPresent = 1,
        eDtlProductStatePresent = 2,
    };
    
    
    #endregion
    #region Delegates
    /// <summary>
    /// Event delegate: 
    /// OnConnectionAdded callback function signature.
    /// </summary>
    /// <param name="pIDtlConnectionIdentifier">A connection identifier.</param>
    public delegate void _IConnectionServicesEvents_OnConnectionAddedEventHandler([MarshalAs(UnmanagedType.Interface)]
        DtlConnectionIdentifier pIDtlConnectionIdentifier);

    /// <summary>
    /// Event delegate: 
    /// OnConnectionModified callback function signature.
    /// </summary>
    /// <param name="pIDtlConnectionIdentifier">A connection identifier.</param>
    public delegate void _IConnectionServicesEvents_OnConnectionModifiedEventHandler([MarshalAs(UnmanagedType.Interface)]
        DtlConnectionIdentifier pIDtlConnectionIdentifier);

    /// <summary>
    /// Event delegate: 
    /// OnOnConnectionOrderChanged callback function signature.
    /// </summary>
    public delegate void _IConnectionServicesEvents_OnConnectionOrderChangedEventHandler();

    /// <summary>
    /// Event delegate: 
    /// OnConnectionRemoved callback function signature.
    /// </summary>
    /// <param name="pIDtlConnectionIdentifier">A connection identifier.</param>
    public delegate void _IConnectionServicesEvents_OnConnectionRemovedEventHandler([MarshalAs(UnmanagedType.Interface)]
        DtlConnectionIdentifier pIDtlConnectionIdentifier);

    /// <summary>
    /// Event delegate: 
    /// OnProductPresenceChanged callback function signature.
    /// </summary>
    /// <param name="pIDtlConnectionIdentifier">A connection identifier.</param>
    /// <param name="eDtlProductPresenceState">Product's presence.</param>
    public delegate void _IProductPresenceEvents_OnProductPresenceChangedEventHandler([MarshalAs(UnmanagedType.Interface)]
        DtlConnectionIdentifier pIDtlConnectionIdentifier,
        EnumDtlProductPresenceState eDtlProductPresenceState);
    #endregion

    /// <summary>
    /// This interface is the wrapper for DTL Fuse API to be compatible with .Net interop.  
    /// </summary>
    [ComImport,
    Guid("DE8FF541-1B87-467D-A56F-B303B4FC7B5B"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDtlConnection
    {
        // Summary:
        //   Prepares the connection for activation.
        //
        // Parameters:
        //   pIDtlConnectionId:
        //     A pointer to a connection identifier interface that can be used to read
        //     configuration information from the medium. Refer to IDtlConnectionIdentifier.
        void Attach([In, MarshalAs(UnmanagedType.Interface)] DtlConnectionIdentifier pIDtlConnectionIdentifier);
        //
        // Summary:
        //   Deactivates the connection and releases its resources.
        void Detach();
        //
        // Summary:
        //   Activates the connection.
        void ConnectToMedia();
        //
        // Summary:
        //   Deactivates the connection.
        void DisconnectFromMedia();
        //
        // Summary:
        //   Gets the connection's configuration data.
        //
        // Returns:
        //   The connection's string representation.
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetConfiguration();
    }
}

// Stand-in for the FUSE driver's FuseLoader COM class (FuseLib interop). It hands out the
// objects below, which all reach the one simulated phone of stubs/Phone.
namespace FuseLib
{
    /// <summary>
    /// Creates the FUSE service objects.
    /// </summary>
    public class FuseLoader
    {
        /// <summary>
        /// Creates the list of connections and its events.
        /// </summary>
        public IConnectionServices CreateConnectionServices()
        {
            return new ConnectionServices();
        }

        /// <summary>
        /// Creates product presence and identification.
        /// </summary>
        public Detection CreateDetection()
        {
            return new Detection();
        }

        /// <summary>
        /// Creates a messaging object; bind it to a connection with SetDtlConnection.
        /// </summary>
        public DtlMessaging CreateDtlMessaging()
        {
            return new DtlMessaging();
        }
    }
}

using FuseLib;

namespace Nokia.Murzim.Connectivity.FuseAdaptation
{
    /// <summary>
    /// A Murzim connection over a FUSE connection; Initialize must run before
    /// <see cref="GetDtlMessaging"/> returns anything but null.
    /// </summary>
    public interface IMurzimFuseConnection : IMurzimConnection, IInitializable, IReleasable
    {
        /// <summary>
        /// Call before Initialize so that loader is used instead of a new one; a loader passed here
        /// is never released by this wrapper.
        /// </summary>
        /// <param name="fuseLoader">The loader to use.</param>
        void SetFuseLoader(FuseLoader fuseLoader);

        /// <summary>
        /// Gives the messaging object bound to the connection.
        /// </summary>
        /// <returns>The messaging object.</returns>
        IDtlMessaging GetDtlMessaging();
    }
}

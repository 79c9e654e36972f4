namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Interface that accesses the Subblocks member of the structure.
    /// </summary>
    public interface ISubblockContainer
    {
        /// <summary>
        /// Gets an interface for accessing the subblocks of the structure without knowing the
        /// type of the subblocks collection.
        /// </summary>
        /// <value>Generic Subblocks interface.</value>
        ISubblocks Subblocks { get; }
    }
}

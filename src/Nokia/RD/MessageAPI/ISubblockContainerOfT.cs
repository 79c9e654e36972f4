namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Template interface for accessing the subblocks within a structure.
    /// </summary>
    /// <typeparam name="T">
    /// Type of the subblocks.  This has to be derived from ISubblocks and have a default constructor.
    /// </typeparam>
    internal interface ISubblockContainer<T> where T : ISubblocks, new()
    {
        /// <summary>
        /// Gets the subblocks collection.
        /// </summary>
        /// <value>Subblocks collection of type specified by the template argument.</value>
        T Subblocks { get; }
    }
}

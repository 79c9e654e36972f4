namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Interface for getting the string representation of an object.
    /// </summary>
    public interface IResourceString
    {
        /// <summary>
        /// Gets the string representation of an object.
        /// </summary>
        /// <value>
        /// The string representation of an object.  This may be customized to show
        /// particular binary values in a more human readable form, or to add a little extra
        /// description information to distinguish similar structures.
        /// </value>
        string ResourceString { get; }
    }
}

namespace Nokia.Chi
{
    /// <summary>
    /// An object that needs a second step after its factory before it can be used.
    /// </summary>
    public interface IInitializable
    {
        /// <summary>
        /// Prepares the object for use; a second call does nothing.
        /// </summary>
        void Initialize();
    }
}

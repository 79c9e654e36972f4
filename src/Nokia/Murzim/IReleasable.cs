namespace Nokia.Murzim
{
    /// <summary>
    /// An object whose resources are given back by an explicit call.
    /// </summary>
    public interface IReleasable
    {
        /// <summary>
        /// Releases the object's resources; the object is not used afterwards.
        /// </summary>
        void Release();
    }
}

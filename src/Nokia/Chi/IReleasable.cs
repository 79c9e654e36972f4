namespace Nokia.Chi
{
    /// <summary>
    /// An object whose holder tells it when it is no longer used.
    /// </summary>
    public interface IReleasable
    {
        /// <summary>
        /// Gives back one hold on the object; the last one frees its resources.
        /// </summary>
        void Release();
    }
}

namespace Nokia.Murzim
{
    /// <summary>
    /// An object that must be initialized before it is used.
    /// </summary>
    public interface IInitializable
    {
        /// <summary>
        /// Initializes the object; repeated calls on an initialized object do nothing.
        /// </summary>
        void Initialize();
    }
}

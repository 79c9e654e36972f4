namespace Nokia.CareSuite.PlugIns
{
    /// <summary>
    /// A plug-in view that the host activates when it shows it and deactivates when it removes it.
    /// </summary>
    public interface IActivatable
    {
        /// <summary>
        /// Activates the view.
        /// </summary>
        void Activate();

        /// <summary>
        /// Deactivates the view.
        /// </summary>
        void Deactivate();
    }
}

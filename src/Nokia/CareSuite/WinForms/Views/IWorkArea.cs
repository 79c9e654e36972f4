namespace Nokia.CareSuite.WinForms.Views
{
    /// <summary>
    /// An area that holds views of its own and shows, hides, enables and disables them by name.
    /// </summary>
    public interface IWorkArea
    {
        /// <summary>
        /// Shows the view with the given name. Returns false if the area has no such view.
        /// </summary>
        bool ShowView(string name);

        /// <summary>
        /// Hides the view with the given name. Returns false if the area has no such view.
        /// </summary>
        bool HideView(string name);

        /// <summary>
        /// Enables the view with the given name. Returns false if the area has no such view.
        /// </summary>
        bool EnableView(string name);

        /// <summary>
        /// Disables the view with the given name. Returns false if the area has no such view.
        /// </summary>
        bool DisableView(string name);
    }
}

namespace Nokia.CareSuite.WinForms.Views
{
    /// <summary>
    /// A view hosted by the work bench; found by its name.
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// Gets the name of the view.
        /// </summary>
        string Name { get; }
    }
}

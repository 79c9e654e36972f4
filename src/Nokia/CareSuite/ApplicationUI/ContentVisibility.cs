namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// How a Content should be visible.
    /// </summary>
    public enum ContentVisibility
    {
        /// <summary>
        /// Always visible.
        /// </summary>
        Visible,
        /// <summary>
        /// Always hidden.
        /// </summary>
        Hidden,
        /// <summary>
        /// Auto hidden.
        /// </summary>
        Auto
    }
}

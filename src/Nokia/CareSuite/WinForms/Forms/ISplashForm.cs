namespace Nokia.CareSuite.WinForms.Forms
{
    /// <summary>
    /// A splash form that shows the progress of the start.
    /// </summary>
    public interface ISplashForm
    {
        /// <summary>
        /// Shows a progress message.
        /// </summary>
        /// <param name="message">The message.</param>
        void SetMessage(string message);
    }
}

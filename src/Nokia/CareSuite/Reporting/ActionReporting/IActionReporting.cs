namespace Nokia.CareSuite.Reporting.ActionReporting
{
    /// <summary>
    /// Records what the user's actions did.
    /// </summary>
    public interface IActionReporting
    {
        /// <summary>
        /// Records one action's result.
        /// </summary>
        /// <param name="featureName">The feature that ran the action.</param>
        /// <param name="message">What happened.</param>
        /// <param name="succeeded">Whether the action succeeded.</param>
        void ReportAction(string featureName, string message, bool succeeded);
    }
}

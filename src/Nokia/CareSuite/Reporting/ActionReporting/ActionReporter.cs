using Nokia.CareSuite.Framework.Diagnostics;

namespace Nokia.CareSuite.Reporting.ActionReporting
{
    /// <summary>
    /// Writes each reported action to the trace of this type.
    /// </summary>
    public sealed class ActionReporter : IActionReporting
    {
        /// <inheritdoc />
        public void ReportAction(string featureName, string message, bool succeeded)
        {
            CareSuiteTracer<ActionReporter>.WriteInformation("{0}: {1} ({2})", featureName, message, succeeded ? "succeeded" : "failed");
        }
    }
}

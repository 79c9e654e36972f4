using System;
using Nokia.CareSuite.Framework.Diagnostics;
using Nokia.CareSuite.Framework.Service;

namespace Nokia.CareSuite.Framework
{
    /// <summary>
    /// Receives the exceptions that parts of the application catch but cannot handle.
    /// </summary>
    public class ExceptionService : ServiceBase
    {
        /// <summary>
        /// Reports an exception caught by the given source.
        /// </summary>
        /// <param name="source">The name of the part that caught the exception.</param>
        /// <param name="exception">The exception.</param>
        public void ReportException(string source, Exception exception)
        {
            CareSuiteTracer<ExceptionService>.WriteError(exception, "Exception reported by {0}.", source);
        }
    }
}

using System;
using System.Diagnostics;

namespace Nokia.CareSuite.Diagnostics
{
    /// <summary>
    /// Writes the plug-ins' traces of the type T to a trace source named after that type.
    /// </summary>
    /// <typeparam name="T">The type that traces.</typeparam>
    public static class Tracer<T>
    {
        private static readonly TraceSource Source = new TraceSource(typeof(T).FullName, SourceLevels.All);

        /// <summary>
        /// Writes an error trace of the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public static void WriteError(Exception exception)
        {
            Source.TraceEvent(TraceEventType.Error, 0, exception.ToString());
        }

        /// <summary>
        /// Writes a warning trace of the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public static void WriteWarning(Exception exception)
        {
            Source.TraceEvent(TraceEventType.Warning, 0, exception.ToString());
        }
    }
}

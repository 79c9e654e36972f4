using System;
using System.Diagnostics;

namespace Nokia.Murzim.Diagnostics
{
    /// <summary>
    /// Writes traces of the type T to a trace source named after that type.
    /// </summary>
    /// <typeparam name="T">The type whose traces are written.</typeparam>
    public static class Tracer<T>
    {
        private static readonly TraceSource Source = new TraceSource(typeof(T).FullName, SourceLevels.All);

        /// <summary>
        /// Writes an informational trace.
        /// </summary>
        /// <param name="message">The text to trace.</param>
        public static void WriteInformation(string message)
        {
            Source.TraceEvent(TraceEventType.Information, 0, message);
        }

        /// <summary>
        /// Writes a warning trace.
        /// </summary>
        /// <param name="message">The text to trace.</param>
        public static void WriteWarning(string message)
        {
            Source.TraceEvent(TraceEventType.Warning, 0, message);
        }

        /// <summary>
        /// Writes an error trace.
        /// </summary>
        /// <param name="message">The text to trace.</param>
        public static void WriteError(string message)
        {
            Source.TraceEvent(TraceEventType.Error, 0, message);
        }

        /// <summary>
        /// Writes an error trace with the exception that caused it.
        /// </summary>
        /// <param name="exception">The exception that caused the error.</param>
        /// <param name="message">The text to trace.</param>
        public static void WriteError(Exception exception, string message)
        {
            Source.TraceEvent(TraceEventType.Error, 0, message + Environment.NewLine + exception);
        }
    }
}

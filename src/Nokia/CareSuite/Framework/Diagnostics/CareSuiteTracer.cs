using System;
using System.Diagnostics;
using System.Globalization;

namespace Nokia.CareSuite.Framework.Diagnostics
{
    /// <summary>
    /// Writes traces of the type T to a trace source named after that type.
    /// </summary>
    public static class CareSuiteTracer<T>
    {
        private static readonly TraceSource Source = new TraceSource(typeof(T).FullName, SourceLevels.All);

        /// <summary>
        /// Writes an informational trace.
        /// </summary>
        public static void WriteInformation(string format, params object[] args)
        {
            Source.TraceEvent(TraceEventType.Information, 0, Format(format, args));
        }

        /// <summary>
        /// Writes an error trace with the exception that caused it.
        /// </summary>
        public static void WriteError(Exception exception, string format, params object[] args)
        {
            Source.TraceEvent(TraceEventType.Error, 0, Format(format, args) + Environment.NewLine + exception);
        }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
        }
    }
}

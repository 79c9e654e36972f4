/*
 * A trace source that registers itself with the TraceManager singleton when constructed, which
 * sets its level to All and attaches the shared listener. Its helpers fix the event type and id.
 * Verbose, error and warning use id 0, while route info is Verbose with id 10. The single-argument
 * overloads pass the text as a message, so it is not parsed as a format string.
 */
namespace Nokia.Marvin.Utilities
{
    using System.Diagnostics;

    public class MarvinTraceSource : TraceSource
    {
        public MarvinTraceSource(string source) : base(source)
        {
            TraceManager.Instance.TraceSources.Add(this);
        }

        public void TraceVerbose(string format, params object[] args)
        {
            this.TraceEvent(TraceEventType.Verbose, 0, format, args);
        }

        public void TraceVerbose(string format)
        {
            this.TraceEvent(TraceEventType.Verbose, 0, format);
        }

        public void TraceError(string format, params object[] args)
        {
            this.TraceEvent(TraceEventType.Error, 0, format, args);
        }

        public void TraceError(string format)
        {
            this.TraceEvent(TraceEventType.Error, 0, format);
        }

        public void TraceWarning(string format, params object[] args)
        {
            this.TraceEvent(TraceEventType.Warning, 0, format, args);
        }

        public void TraceWarning(string format)
        {
            this.TraceEvent(TraceEventType.Warning, 0, format);
        }

        public void TraceRouteInfo(string format, params object[] args)
        {
            this.TraceEvent(TraceEventType.Verbose, 10, format, args);
        }

        public void TraceRouteInfo(string format)
        {
            this.TraceEvent(TraceEventType.Verbose, 10, format);
        }
    }
}

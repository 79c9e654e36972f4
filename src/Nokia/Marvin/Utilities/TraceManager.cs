/*
 * Holds one shared trace listener and the collection of registered trace sources, and switches
 * forwarding for all of them. Adding a source to the collection sets its level to All and attaches
 * the listener when tracing is already enabled. EnableTracing creates the listener on first use
 * and attaches it to sources that lack it, or detaches it, and then records the flag. This covers
 * sources created both before and after the call.
 */
namespace Nokia.Marvin.Utilities
{
    using System.Diagnostics;

    public class TraceManager
    {
        /// <summary>
        /// Created by the static initializer, so every caller of Instance shares this one object.
        /// </summary>
        private static TraceManager instance = new TraceManager();
        private TraceManager()
        {
            this.TraceSources = new TraceSourceCollection();

            // TracingEnabled is a static auto-property, so unless it was set earlier it is false
            // here. In that case no listener is created here, and EnableTracing creates it.
            if (TracingEnabled)
            {
                EventTraceListener listener = new EventTraceListener();
                listener.TraceOutputOptions = TraceOptions.DateTime | TraceOptions.Timestamp | TraceOptions.ThreadId;
                 
                Listener = listener;
                TracingEnabled = true;
            }
        }

        public TraceListener Listener { get; set; }

        public TraceSourceCollection TraceSources { get; private set;  }

        public static TraceManager Instance
        {
            get
            {
                return instance;
            }
        }

        public void EnableTracing()
        {
            EnableTracing(true);
        }

        /// <summary>
        /// Turning tracing off and on again reuses the same Listener object; it is only detached,
        /// never disposed or replaced.
        /// </summary>
        public void EnableTracing(bool enable)
        {
            if (enable)
            {
                if (Listener == null)
                {
                    Listener = new EventTraceListener { TraceOutputOptions = TraceOptions.DateTime | TraceOptions.Timestamp | TraceOptions.ThreadId };
                }

                foreach (TraceSource source in TraceSources)
                {
                    if (!source.Listeners.Contains(Listener))
                        source.Listeners.Add(Listener);
                }
            }
            else
            {
                foreach (TraceSource source in TraceSources)
                {
                    if (source.Listeners.Contains(Listener))
                        source.Listeners.Remove(Listener);
                }
            }
            TracingEnabled = enable;
        }

        /// <summary>
        /// Sets the required Switch debug level and Listener for TraceSource
        /// </summary>
        /// <param name="item">TraceSource to be initialized</param>
        internal void SetListener(TraceSource item)
        {
            // The level is set to All whether or not tracing is on, so once the listener is
            // attached, every event type reaches it.
            item.Switch.Level = SourceLevels.All;
            // There is no Contains check here, so inserting the same source twice attaches the
            // listener twice.
            if (TracingEnabled)
                item.Listeners.Add(Listener);
        }

        /// <summary>
        /// Static and shared across the process. Setting it directly attaches or detaches no
        /// listeners; only EnableTracing does that.
        /// </summary>
        public static bool TracingEnabled
        {
            get;
            set;
        }
    }
}

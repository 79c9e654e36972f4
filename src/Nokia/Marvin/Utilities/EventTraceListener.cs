/*
 * Forwards trace events from System.Diagnostics to a separate trace service process over a WCF
 * named-pipe channel. The constructor checks that the process is running and then creates the
 * channel. If it is not running, it shows an error dialog and switches this listener off. Every
 * TraceEvent, TraceData and TraceTransfer overload ends in the formatted TraceEvent overload. That
 * overload stores the source and message text in instance fields, which CreateTraceItem reads
 * right after to build a TraceItem, shaped by TraceOutputOptions, for sending. Dispose closes the
 * channel.
 */
namespace Nokia.Marvin.Utilities
{
    using Nokia.Marvin.Utilities.EventTracer;
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Xml;
    using System.ServiceModel;
    using System.Windows.Forms;

    public class EventTraceListener : TraceListener, IDisposable
    {

        public EventTraceListener()
            : this("")
        {
        }

        /// <summary>
        /// The default constructor passes an empty name. Connecting happens during construction, so
        /// creating a listener can pop up the error dialog.
        /// </summary>
        public EventTraceListener(string traceName)
            :base()
        {
            Name = traceName;
            ConnectToEventTraceService();
        }

        /// <summary>
        /// Starts true and is only ever set to false, in ConnectToEventTraceService. Once false,
        /// every TraceEvent call returns at once.
        /// </summary>
        private bool tracingEnabled = true;

        private void ConnectToEventTraceService()
        {
            // Only the process name is checked here. Creating the channel does not contact the
            // service, so an unreachable pipe shows up as an exception at send time, which
            // TraceEvent catches.
            Process[] processes = Process.GetProcessesByName("EventTraceService");

            //Checks if EventTraceService is running.
            if (processes.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("EventTraceService is not running.\r\nTracing is switched off!\r\nTo enable tracing start the 'Event Trace Service from the Windows Control Panel and restart the application." ,"Marvin Trace Listener", MessageBoxButtons.OK, MessageBoxIcon.Error);

                tracingEnabled = false;
            }
            else
            {
                // The pipe name appears twice: the base URI plus the name, then a slash, then the
                // name again.
                var endpointAddress = new EndpointAddress(string.Format("{0}/{1}", NamedPipeTraceService.BaseURI + "MarvinTracePipe", "MarvinTracePipe"));
                // The channel is never opened explicitly; WCF opens it on the first SendTraceItem.
                // When the process is missing, traceService stays null, and the false
                // tracingEnabled keeps it from being used.
                traceService = ChannelFactory<ITraceService>.CreateChannel(new NetNamedPipeBinding(), endpointAddress);
            }
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
        {
            // An empty message goes through the chain like any other text.
            TraceEvent(eventCache, source, eventType, id, "");
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // A null args makes the formatted overload use the message verbatim, so braces in
            // plain text are not read as format items.
            TraceEvent(eventCache, source, eventType, id, message, null);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            if (tracingEnabled == false)
                return;

            TraceItem traceItem = null;

            messageSource = source;

            // A params call with no arguments gives an empty array, not null, so string.Format
            // still runs and literal braces must be doubled. A bad format string throws here,
            // outside the try.
            if(args == null)
                traceMessage = format;
            else
                traceMessage = string.Format(CultureInfo.InvariantCulture, format, args);


            
            // CreateTraceItem reads the messageSource and traceMessage fields set just above, so
            // these steps must stay in this order.
            traceItem = CreateTraceItem(eventCache, eventType, id);               
            try
            {
                // If this send throws, the catch block reconnects and sends once more. A second
                // failure drops the event, so tracing never fails the caller.
                traceService.SendTraceItem(traceItem);
            }
            catch (Exception)
            {
                // Tries one more time to connect.
                ConnectToEventTraceService();

                // The reconnect attempt switches tracing off when the process is gone; the item is
                // then dropped.
                if (tracingEnabled == false)
                    return;

                try
                {
                    traceService.SendTraceItem(traceItem);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// With the DateTime | Timestamp | ThreadId options that TraceManager sets, the item gets
        /// TimeStamp and ThreadId but no Callstack or ProcessId.
        /// </summary>
        private TraceItem CreateTraceItem(TraceEventCache eventCache, TraceEventType eventType, int id)
        {
            TraceItem traceItem = new TraceItem();

            traceItem.Source = messageSource;
            traceItem.Id = id;
            traceItem.Message = traceMessage;
            // These four fields are filled before the options check, so the item carries them
            // even when no output options are set.
            traceItem.Serverity = eventType;

            if (TraceOutputOptions == System.Diagnostics.TraceOptions.None)
                return traceItem;


            if ((TraceOutputOptions & TraceOptions.Callstack) == TraceOptions.Callstack)
                traceItem.Callstack = eventCache.Callstack;
            // Either flag yields the same value: eventCache.DateTime converted to local time,
            // stored as ticks. Timestamp does not use eventCache.Timestamp.
            if ((TraceOutputOptions & TraceOptions.DateTime) == TraceOptions.DateTime ||
                (TraceOutputOptions & TraceOptions.Timestamp) == TraceOptions.Timestamp)
                traceItem.TimeStamp = eventCache.DateTime.ToLocalTime().Ticks;

            if ((TraceOutputOptions & TraceOptions.ProcessId) == TraceOptions.ProcessId)
                traceItem.ProcessId = eventCache.ProcessId;
            if ((TraceOutputOptions & TraceOptions.ThreadId) == TraceOptions.ThreadId)
                traceItem.ThreadId = eventCache.ThreadId;

            return traceItem;
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // Passes null args so the object's text is sent verbatim; a null data throws.
            TraceEvent(eventCache, source, eventType, id, data.ToString(), null);
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
        {
            string messageText = "";
            // Elements are joined with no separator, so { "a", 1 } becomes "a1". A null element
            // throws.
            for (int i = 0; i < data.Length; i++)
            {
                messageText += data[i].ToString();
            }
            TraceEvent(eventCache, source, eventType, id, messageText, null);
        }

        public override void TraceTransfer(TraceEventCache eventCache, string source, int id, string message, Guid relatedActivityId)
        {
            // For example, message "step" becomes "step : " followed by the GUID text, then goes
            // through the message overload.
            traceMessage = message + " : " + relatedActivityId.ToString();
            TraceEvent(eventCache, source, TraceEventType.Transfer, id, traceMessage);
        }

        protected override string[] GetSupportedAttributes()
        {
            // Naming these attributes lets a configuration file set them on this listener without
            // the base class rejecting them.
            return new string[] { "destination", "port" };
        }

        private string TruncateMessage(string Message)
        {
            XmlDocument x = new XmlDocument();
            x.LoadXml(Message);
            XmlElement traceinfo = x.DocumentElement;
            XmlNode textNode = traceinfo.SelectSingleNode("//Message");
            XmlNode itemNode = textNode.FirstChild;
            if (itemNode.Value.Length > 512)
            {
                itemNode.Value = itemNode.Value.Remove(513) + " {Truncated}";
            }

            XmlNode callstackNode = traceinfo.SelectSingleNode("//Callstack");
            XmlNode stackNode = callstackNode.FirstChild;
            if (stackNode.Value.Trim().Length > 0)
            {
                stackNode.Value = "Removed Callstack because socket size limit reached";
            }

            return traceinfo.OuterXml;


        }


        private void LogEvent(string msg, string stack)
        {
            EventLog.WriteEntry("PortWriterTraceListener", msg + "\n\n" + stack, EventLogEntryType.Error, 10001);
        }


        /// <summary>
        /// The disposed flag makes later calls do nothing. Because the finally block sets it,
        /// disposal counts as done even if closing the channel throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                    if (disposing)
                    {
                        if (traceService != null)
                            (traceService as ICommunicationObject).Close();
                        traceService = null;
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                    disposed = true;    
                }
            }  
        }

        public override void Write(string message)
        {
            throw new NotImplementedException();
        }

        public override void WriteLine(string message)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Null when the service process was not found at construction, or after Dispose.
        /// </summary>
        private ITraceService traceService;
        private bool disposed;

        /// <summary>
        /// Carry the current event's source and text from TraceEvent into CreateTraceItem.
        /// </summary>
        private string messageSource;
        private string traceMessage;
    }
}

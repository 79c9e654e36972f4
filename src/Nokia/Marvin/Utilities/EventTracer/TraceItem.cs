/*
 * Gives the data-contract shape that ITraceService.SendTraceItem sends one way; all eight
 * properties are data members, so each is serialized with the item.
 */
namespace Nokia.Marvin.Utilities.EventTracer
{
    using System.Diagnostics;
    using System.Runtime.Serialization;

    /// <summary>
    /// One trace event as it is sent to the EventTraceService.
    /// </summary>
    [DataContract]
    public class TraceItem
    {
        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Takes the System.Diagnostics TraceEventType levels, such as Error, Warning or
        /// Information.
        /// </summary>
        [DataMember]
        public TraceEventType Serverity { get; set; }

        [DataMember]
        public string Callstack { get; set; }

        [DataMember]
        public long TimeStamp { get; set; }

        [DataMember]
        public int ProcessId { get; set; }

        [DataMember]
        public string ThreadId { get; set; }
    }
}

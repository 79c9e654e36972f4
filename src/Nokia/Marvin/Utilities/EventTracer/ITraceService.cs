namespace Nokia.Marvin.Utilities.EventTracer
{
    using System.ServiceModel;

    /// <summary>
    /// The contract of the EventTraceService that receives trace items.
    /// </summary>
    [ServiceContract]
    public interface ITraceService
    {
        [OperationContract(IsOneWay = true)]
        void SendTraceItem(TraceItem traceItem);
    }
}

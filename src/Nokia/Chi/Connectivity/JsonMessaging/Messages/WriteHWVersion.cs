/*
 * Builds a WriteHWVersion JSON-RPC request whose parameters object carries the given hardware
 * version string and a message version of 0.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;

    /// <summary>
    /// Write HW version code 
    /// </summary>
    public class WriteHwVersionMessage : JsonRpcRequest
    {
        public WriteHwVersionMessage(string hwid)
            : base()
        {
            Method = "WriteHWVersion";
            Parameters = new WriteHwVersionParameters(hwid);
        }
    }

    /// <summary>
    /// HW version code 
    /// </summary>
    internal class WriteHwVersionParameters
    {
        public WriteHwVersionParameters(string hwid)
        {
            HWVersion = hwid;
        }

        public string HWVersion { get; set; }

        public int MessageVersion
        {
            get
            {
                // Fixed at 0, the same message version that every parameters class in these
                // message files returns.
                return 0;
            }
        }
    }
}

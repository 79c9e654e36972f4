using System;

namespace Nokia.Chi.Product.DeviceStartup
{
    /// <summary>
    /// enum for Device modes
    /// </summary>
    public enum DeviceMode : int
    {
        PowerOff = 0,
        Normal = 1,
        Test = 4,
        Local = 5,
        /// <summary>
        /// Value 6 is a special code from the test side, not a state the handset itself enters.
        /// </summary>
        TestServerShutDown = 6 //STG special code
    }

    /// <summary>
    /// Structure for read_device_state return status
    /// </summary>
    public struct DeviceState
    {
        public DeviceMode CurrentState;
        /// <summary>
        /// The field name is kept as spelled because it is public and used by callers.
        /// </summary>
        public DeviceMode TarvetState;
    }

    /// <summary>
    /// Structure for DeviceReady return status
    /// </summary>
    public struct DeviceStatus
    {
        public DeviceMode DeviceMode;
        /// <summary>
        /// DeviceReady never sets this field, so it stays 0.
        /// </summary>
        public int ConnectionStatus;
        /// <summary>
        /// Null when the PSN read fails.
        /// </summary>
        public string Psn;
        public string TestServerVersion;
        public DateTime ReleaseDate;
        public string TestServerVersionComment;
    }

    /// <summary>
    /// Interface for ChiDeviceStartup.
    /// </summary>
    public interface IChiDeviceStartup : IInitializable, IReleasable
    {
        /// <summary>
        /// ConfigureTimeout: Property to set a timeout for CHI DeviceStartup operations.
        /// </summary>
        TimeSpan ConfigureTimeout { get; set;}

        /// <summary>
        /// ReadDeviceState: Sends MTC_STATE_QUERY_REQ and returns the device state
        /// </summary>
        /// <returns>DeviceState structure</returns>
        DeviceState ReadDeviceState();

        /// <summary>
        /// DeviceReady: Device ready and device version according to timeout.
        /// Includes current status readout
        /// </summary>
        /// <param name="timeOut">timeout value in secs: Resensitive to seconds, unit test can set tenths of seconds.</param>
        DeviceStatus DeviceReady(TimeSpan timeOut);
    }
}

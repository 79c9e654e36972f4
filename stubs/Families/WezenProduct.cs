// Stand-in for the Wezen product library (Nokia.Wezen.Product and its Information, CdmaInformation
// and OperatingMode components) and for the Windows Phone 7 definitions (operating modes): reads
// the simulated phone's profile values through the connection. Only the members the project calls.
namespace Nokia.Wezen.Product
{
    using System;
    using Nokia.Wezen.Connectivity;
    using Stubs.Phone;

    /// <summary>
    /// Thrown when a product component cannot read a value from the product.
    /// </summary>
    [Serializable]
    public class WezenProductException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WezenProductException"/> class.
        /// </summary>
        public WezenProductException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Base of the product components: reads named values of the phone behind the connection.
    /// </summary>
    public abstract class WezenComponent
    {
        private readonly IWezenConnection connection;

        /// <summary>
        /// Initializes a new instance of the <see cref="WezenComponent"/> class.
        /// </summary>
        protected WezenComponent(IWezenConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            this.connection = connection;
        }

        /// <summary>
        /// Reads one value; fails when the phone is gone or does not hold the value.
        /// </summary>
        protected string Read(string name)
        {
            if (!SimulatedPhoneAccess.IsConnected(this.connection.ConnectionId, "Wezen"))
            {
                throw new WezenProductException("No Wezen product on connection " + this.connection.ConnectionId + ".");
            }

            string value = SimulatedPhoneAccess.GetValue(name);
            if (value == null)
            {
                throw new WezenProductException("The product did not answer the " + name + " query.");
            }

            return value;
        }
    }
}

namespace Nokia.Wezen.Product.Information
{
    using Nokia.Wezen.Connectivity;
    using Stubs.Phone;

    /// <summary>
    /// Product information of a Wezen product.
    /// </summary>
    public interface IWezenInformation
    {
        string TypeDesignator { get; }

        string ProductCode { get; }

        string ModuleCode { get; }

        string BasicProductCode { get; }

        string SoftwareVersion { get; }

        string HardwareVersion { get; }

        string Imei { get; }

        string Psn { get; }

        string SerialNumber { get; }

        string ModelName { get; }

        string PublicId { get; }

        string BluetoothId { get; }

        string WlanMacAddress { get; }

        string Imsi { get; }

        /// <summary>
        /// Gets the life timer in minutes.
        /// </summary>
        int LifeTimer { get; }

        /// <summary>
        /// Gets the uptime timer in minutes.
        /// </summary>
        int UptimeTimer { get; }
    }

    /// <summary>
    /// Reads the product information of the phone behind a connection.
    /// </summary>
    public sealed class WezenInformation : Nokia.Wezen.Product.WezenComponent, IWezenInformation
    {
        private WezenInformation(IWezenConnection connection)
            : base(connection)
        {
        }

        public string TypeDesignator { get { return this.Read(PhoneValues.TypeDesignator); } }

        public string ProductCode { get { return this.Read(PhoneValues.ProductCode); } }

        public string ModuleCode { get { return this.Read(PhoneValues.ModuleCode); } }

        public string BasicProductCode { get { return this.Read(PhoneValues.BasicProductCode); } }

        public string SoftwareVersion { get { return this.Read(PhoneValues.SwVersion); } }

        public string HardwareVersion { get { return this.Read(PhoneValues.HwVersion); } }

        public string Imei { get { return this.Read(PhoneValues.Imei); } }

        public string Psn { get { return this.Read(PhoneValues.Psn); } }

        public string SerialNumber { get { return this.Read("SerialNumber"); } }

        public string ModelName { get { return this.Read("ModelName"); } }

        public string PublicId { get { return this.Read("PublicId"); } }

        public string BluetoothId { get { return this.Read("BluetoothId"); } }

        public string WlanMacAddress { get { return this.Read("WlanMacAddress"); } }

        public string Imsi { get { return this.Read("Imsi"); } }

        public int LifeTimer { get { return int.Parse(this.Read("LifeTimer"), System.Globalization.CultureInfo.InvariantCulture); } }

        public int UptimeTimer { get { return int.Parse(this.Read("UptimeTimer"), System.Globalization.CultureInfo.InvariantCulture); } }

        /// <summary>
        /// Creates the component for a connection.
        /// </summary>
        public static IWezenInformation CreateInstance(IWezenConnection connection)
        {
            return new WezenInformation(connection);
        }
    }
}

namespace Nokia.Wezen.Product.CdmaInformation
{
    using System.Globalization;
    using Nokia.Wezen.Connectivity;

    /// <summary>
    /// CDMA information of a Wezen product.
    /// </summary>
    public interface IWezenCdmaInformation
    {
        /// <summary>
        /// Gets the ESN as 8 hexadecimal digits.
        /// </summary>
        string Esn { get; }

        /// <summary>
        /// Gets the MEID as 14 hexadecimal digits.
        /// </summary>
        string Meid { get; }

        string Min { get; }

        string PrlVersion { get; }

        int NumberOfNams { get; }

        int NumberOfMins { get; }
    }

    /// <summary>
    /// Reads the CDMA information of the phone behind a connection.
    /// </summary>
    public sealed class WezenCdmaInformation : Nokia.Wezen.Product.WezenComponent, IWezenCdmaInformation
    {
        private WezenCdmaInformation(IWezenConnection connection)
            : base(connection)
        {
        }

        public string Esn { get { return this.Read("Esn"); } }

        public string Meid { get { return this.Read("Meid"); } }

        public string Min { get { return this.Read("Min"); } }

        public string PrlVersion { get { return this.Read("PrlVersion"); } }

        public int NumberOfNams { get { return int.Parse(this.Read("NumberOfNams"), CultureInfo.InvariantCulture); } }

        public int NumberOfMins { get { return int.Parse(this.Read("NumberOfMins"), CultureInfo.InvariantCulture); } }

        /// <summary>
        /// Creates the component for a connection.
        /// </summary>
        public static IWezenCdmaInformation CreateInstance(IWezenConnection connection)
        {
            return new WezenCdmaInformation(connection);
        }
    }
}

namespace Nokia.Wezen.Product.OperatingMode
{
    using System;
    using Nokia.Wezen.Connectivity;
    using Nokia.WindowsPhone7.Definitions.OperatingMode;
    using Stubs.Phone;

    /// <summary>
    /// Reads the operating mode of a Wezen product.
    /// </summary>
    public interface IWezenMode
    {
        void Initialize();

        WindowsPhone7ProductOperatingMode GetMode();

        void Release();
    }

    /// <summary>
    /// Reads the operating mode of the phone behind a connection.
    /// </summary>
    public sealed class WezenMode : Nokia.Wezen.Product.WezenComponent, IWezenMode
    {
        private bool initialized;

        private WezenMode(IWezenConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Creates the component for a connection.
        /// </summary>
        public static IWezenMode CreateInstance(IWezenConnection connection)
        {
            return new WezenMode(connection);
        }

        public void Initialize()
        {
            this.initialized = true;
        }

        /// <summary>
        /// Reads the mode; a mode name the definitions do not know gives Unknown.
        /// </summary>
        public WindowsPhone7ProductOperatingMode GetMode()
        {
            if (!this.initialized)
            {
                throw new InvalidOperationException("The component is not initialized.");
            }

            WindowsPhone7ProductOperatingMode mode;
            return Enum.TryParse(this.Read(PhoneValues.DeviceState), true, out mode) ? mode : WindowsPhone7ProductOperatingMode.Unknown;
        }

        public void Release()
        {
            this.initialized = false;
        }
    }
}

namespace Nokia.WindowsPhone7.Definitions.OperatingMode
{
    /// <summary>
    /// Stand-in for the Windows Phone 7 definitions: the operating modes of a product.
    /// </summary>
    public enum WindowsPhone7ProductOperatingMode
    {
        Unknown,
        Normal,
        Local,
        Test,
    }
}

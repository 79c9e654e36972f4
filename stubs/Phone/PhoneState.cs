// Part of the simulated phone (stand-in for a real phone): the values it answers from.
using System;
using System.Collections.Generic;

namespace Stubs.Phone
{
    /// <summary>
    /// Names of the profile values the servers read and write.
    /// </summary>
    public static class PhoneValues
    {
        /// <summary>Type designator (product type), e.g. RM-1045.</summary>
        public const string TypeDesignator = "TypeDesignator";

        /// <summary>Product code (7 characters).</summary>
        public const string ProductCode = "ProductCode";

        /// <summary>Module code (7 characters).</summary>
        public const string ModuleCode = "ModuleCode";

        /// <summary>Basic product code (7 characters).</summary>
        public const string BasicProductCode = "BasicProductCode";

        /// <summary>Product serial number (9 characters).</summary>
        public const string Psn = "Psn";

        /// <summary>IMEI (serial number).</summary>
        public const string Imei = "Imei";

        /// <summary>Hardware version (HWID, 4 characters).</summary>
        public const string HwVersion = "HwVersion";

        /// <summary>Software version.</summary>
        public const string SwVersion = "SwVersion";

        /// <summary>Modem software version.</summary>
        public const string ModemSwVersion = "ModemSwVersion";

        /// <summary>ENO software version.</summary>
        public const string EnoswVersion = "EnoswVersion";

        /// <summary>Test server version, a.b.c.</summary>
        public const string TestServerVersion = "TestServerVersion";

        /// <summary>Test server release date, yyyy-MM-dd.</summary>
        public const string TestServerDate = "TestServerDate";

        /// <summary>Test server version comment.</summary>
        public const string TestServerComment = "TestServerComment";

        /// <summary>Current device mode: PowerOff, Normal, Test or Local.</summary>
        public const string DeviceState = "DeviceState";

        /// <summary>Device mode being changed to; the same as DeviceState when settled.</summary>
        public const string TargetState = "TargetState";
    }

    /// <summary>
    /// Named text values of the phone; a value that is not there is not served.
    /// </summary>
    public sealed class PhoneState
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Gets a value, null if the phone has none.
        /// </summary>
        public string Get(string name)
        {
            string value;
            return this.values.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>
        /// Sets a value.
        /// </summary>
        public void Set(string name, string value)
        {
            this.values[name] = value;
        }
    }
}

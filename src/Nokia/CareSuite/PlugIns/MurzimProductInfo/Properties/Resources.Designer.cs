namespace Nokia.CareSuite.PlugIns.MurzimProductInfo.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings and images.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// Gets the cached ResourceManager instance used by this class.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Nokia.CareSuite.PlugIns.MurzimProductInfo.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Gets or sets the culture the lookups use.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets a localized string similar to Product Info.
        /// </summary>
        internal static string Feature_DisplayName
        {
            get { return ResourceManager.GetString("Feature_DisplayName", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Reading failed.
        /// </summary>
        internal static string ReadingFailed
        {
            get { return ResourceManager.GetString("ReadingFailed", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to &lt;ERROR&gt;.
        /// </summary>
        internal static string ErrorValue
        {
            get { return ResourceManager.GetString("ErrorValue", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Type designator.
        /// </summary>
        internal static string TypeDesignator
        {
            get { return ResourceManager.GetString("TypeDesignator", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Product Code.
        /// </summary>
        internal static string ProductCode
        {
            get { return ResourceManager.GetString("ProductCode", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Module Code.
        /// </summary>
        internal static string ModuleCode
        {
            get { return ResourceManager.GetString("ModuleCode", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Basic Product Code.
        /// </summary>
        internal static string BasicProductCode
        {
            get { return ResourceManager.GetString("BasicProductCode", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to PSN number.
        /// </summary>
        internal static string PSNNumber
        {
            get { return ResourceManager.GetString("PSNNumber", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to IMEI.
        /// </summary>
        internal static string Imei
        {
            get { return ResourceManager.GetString("Imei", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Hardware version.
        /// </summary>
        internal static string HardwareVersion
        {
            get { return ResourceManager.GetString("HardwareVersion", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to SW version.
        /// </summary>
        internal static string SoftwareVersion
        {
            get { return ResourceManager.GetString("SoftwareVersion", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to SW version status.
        /// </summary>
        internal static string SoftwareStatus
        {
            get { return ResourceManager.GetString("SoftwareStatus", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to SW UP TO DATE.
        /// </summary>
        internal static string SoftwareStatus_UpToDate
        {
            get { return ResourceManager.GetString("SoftwareStatus_UpToDate", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to SW OUT OF DATE.
        /// </summary>
        internal static string SoftwareStatus_OutOfDate
        {
            get { return ResourceManager.GetString("SoftwareStatus_OutOfDate", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to SW NOT UPGRADEABLE.
        /// </summary>
        internal static string SoftwareStatus_NotUpgradeable
        {
            get { return ResourceManager.GetString("SoftwareStatus_NotUpgradeable", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to SW NOT AVAILABLE.
        /// </summary>
        internal static string SoftwareStatus_NotAvailable
        {
            get { return ResourceManager.GetString("SoftwareStatus_NotAvailable", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to ENO SW version.
        /// </summary>
        internal static string EnoSwVersion
        {
            get { return ResourceManager.GetString("EnoSwVersion", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Modem SW version.
        /// </summary>
        internal static string ModemSoftwareVersion
        {
            get { return ResourceManager.GetString("ModemSoftwareVersion", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Basic transceiver code.
        /// </summary>
        internal static string BasicTransceiverCode
        {
            get { return ResourceManager.GetString("BasicTransceiverCode", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Life timer.
        /// </summary>
        internal static string LifeTimer
        {
            get { return ResourceManager.GetString("LifeTimer", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Reading Basic Product Info Completed..
        /// </summary>
        internal static string ReadingBasicInfoCompletedMessage
        {
            get { return ResourceManager.GetString("ReadingBasicInfoCompletedMessage", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Reading Extended Product Info Completed..
        /// </summary>
        internal static string ReadingExtendedInfoCompletedMessage
        {
            get { return ResourceManager.GetString("ReadingExtendedInfoCompletedMessage", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Reading Life Timer Info Completed..
        /// </summary>
        internal static string ReadingLifeTimerInfoCompletedMessage
        {
            get { return ResourceManager.GetString("ReadingLifeTimerInfoCompletedMessage", Culture); }
        }

        /// <summary>
        /// Gets the WarningIcon image.
        /// </summary>
        internal static System.Drawing.Bitmap WarningIcon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("WarningIcon", Culture); }
        }

        /// <summary>
        /// Gets the Feature_Icon image.
        /// </summary>
        internal static System.Drawing.Bitmap Feature_Icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Feature_Icon", Culture); }
        }
    }
}

namespace Nokia.CareSuite.PlugIns.MurzimProductMode.Properties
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
                    resourceMan = new ResourceManager("Nokia.CareSuite.PlugIns.MurzimProductMode.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Gets or sets the culture the lookups use.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets a localized string similar to Product Mode.
        /// </summary>
        internal static string Feature_DisplayName
        {
            get { return ResourceManager.GetString("Feature_DisplayName", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Normal.
        /// </summary>
        internal static string ProductMode_Normal
        {
            get { return ResourceManager.GetString("ProductMode_Normal", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Test.
        /// </summary>
        internal static string ProductMode_Test
        {
            get { return ResourceManager.GetString("ProductMode_Test", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Power off.
        /// </summary>
        internal static string ProductMode_PowerOff
        {
            get { return ResourceManager.GetString("ProductMode_PowerOff", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to UEFI.
        /// </summary>
        internal static string ProductMode_Uefi
        {
            get { return ResourceManager.GetString("ProductMode_Uefi", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Changing the product mode....
        /// </summary>
        internal static string ModeChangeInProgress
        {
            get { return ResourceManager.GetString("ModeChangeInProgress", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Changing the product mode failed..
        /// </summary>
        internal static string ModeChangeFailed
        {
            get { return ResourceManager.GetString("ModeChangeFailed", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to Reading the product mode failed..
        /// </summary>
        internal static string ModeRetrievalFailed
        {
            get { return ResourceManager.GetString("ModeRetrievalFailed", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to The phone refused the change to {0} mode (status {1})..
        /// </summary>
        internal static string ModeChangeRefused
        {
            get { return ResourceManager.GetString("ModeChangeRefused", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to The phone did not reach {0} mode in time..
        /// </summary>
        internal static string ModeChangeTimeout
        {
            get { return ResourceManager.GetString("ModeChangeTimeout", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to An undefined mode cannot be set..
        /// </summary>
        internal static string ModeUndefinedCannotBeSet
        {
            get { return ResourceManager.GetString("ModeUndefinedCannotBeSet", Culture); }
        }

        /// <summary>
        /// Gets a localized string similar to The phone is not ready for a mode change..
        /// </summary>
        internal static string ProductNotReady
        {
            get { return ResourceManager.GetString("ProductNotReady", Culture); }
        }

        /// <summary>
        /// Gets the RefreshButton image.
        /// </summary>
        internal static System.Drawing.Bitmap RefreshButton
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("RefreshButton", Culture); }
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

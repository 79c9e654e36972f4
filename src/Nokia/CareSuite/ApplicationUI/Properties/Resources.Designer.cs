namespace Nokia.CareSuite.ApplicationUI.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Nokia.CareSuite.ApplicationUI.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to Standard.
        /// </summary>
        internal static string ServiceLayerType
        {
            get { return ResourceManager.GetString("ServiceLayerType", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product Support Tool.
        /// </summary>
        internal static string ProductSupportToolName
        {
            get { return ResourceManager.GetString("ProductSupportToolName", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The view name must not be null or empty..
        /// </summary>
        internal static string ArgumentException_GetViewByName
        {
            get { return ResourceManager.GetString("ArgumentException_GetViewByName", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The application core must not be null..
        /// </summary>
        internal static string ArgumentNullException_ApplicationCore
        {
            get { return ResourceManager.GetString("ArgumentNullException_ApplicationCore", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to scan plug-ins..
        /// </summary>
        internal static string PlugInScanException
        {
            get { return ResourceManager.GetString("PlugInScanException", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The plug-in scan met errors: {0}.
        /// </summary>
        internal static string PlugInScanException_ScanError
        {
            get { return ResourceManager.GetString("PlugInScanException_ScanError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unexpected error.
        /// </summary>
        internal static string ThreadExceptionHandlerDialogTitle
        {
            get { return ResourceManager.GetString("ThreadExceptionHandlerDialogTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to An unexpected error occurred in {0}: {1}.
        /// </summary>
        internal static string ThreadExceptionHandlerDialogMessage
        {
            get { return ResourceManager.GetString("ThreadExceptionHandlerDialogMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The properties of {0} must be changed before the application has started being created.
        /// </summary>
        internal static string InvalidOperationException_Message_PropertiesOfSingleApplicationInstanceModuleShouldBeChangeBeforeApplicationHasStartedBeingCreated
        {
            get { return ResourceManager.GetString("InvalidOperationException_Message_PropertiesOfSingleApplicationInstanceModuleShouldBeChangeBeforeApplicationHasStartedBeingCreated", resourceCulture); }
        }
    }
}

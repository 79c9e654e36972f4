namespace Nokia.CareSuite.PlugIns.WezenProductInfo.Properties
{
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Nokia.CareSuite.PlugIns.WezenProductInfo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;ERROR&gt;.
        /// </summary>
        internal static string ErrorValue {
            get {
                return ResourceManager.GetString("ErrorValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SW version status.
        /// </summary>
        internal static string SoftwareStatus {
            get {
                return ResourceManager.GetString("SoftwareStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SW NOT AVAILABLE.
        /// </summary>
        internal static string SoftwareStatus_NotAvailable {
            get {
                return ResourceManager.GetString("SoftwareStatus_NotAvailable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SW NOT UPGRADEABLE.
        /// </summary>
        internal static string SoftwareStatus_NotUpgradeable {
            get {
                return ResourceManager.GetString("SoftwareStatus_NotUpgradeable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SW OUT OF DATE.
        /// </summary>
        internal static string SoftwareStatus_OutOfDate {
            get {
                return ResourceManager.GetString("SoftwareStatus_OutOfDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SW UP TO DATE.
        /// </summary>
        internal static string SoftwareStatus_UpToDate {
            get {
                return ResourceManager.GetString("SoftwareStatus_UpToDate", resourceCulture);
            }
        }
    }
}

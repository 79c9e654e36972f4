using System;
using System.ComponentModel.Composition.Hosting;
using System.Text.RegularExpressions;
using Nokia.CareSuite.ApplicationUI;
using Nokia.CareSuite.Framework.Service;
using Nokia.CareSuite.PlugIns.Policy;
using Nokia.CareSuite.PlugIns.PolicyForInternal;
using Nokia.CareSuite.PlugIns.ProductSoftwareStatus;
using Nokia.CareSuite.Preferences;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.Reporting.ActionReporting;
using Nokia.Chi.Product.DeviceStartup.Fuse;
using Nokia.Murzim.Connectivity.FuseAdaptation;

namespace Nokia.CareSuite.ServiceTool
{
    /// <summary>
    /// Offers the services the plug-in views ask for and connects the phone that is plugged in:
    /// finds it on any port, creates the product adaptations of its family and shows the views
    /// made for that family.
    /// </summary>
    public static class ProductConnector
    {
        /// <summary>
        /// The port number that matches the phone on any USB port.
        /// </summary>
        private const int AnyPort = 65535;

        /// <summary>
        /// Adds the services handed to the plug-in views: preferences, action reporting, the
        /// software status, and the policies composed with MEF from the exports of the program's
        /// parts.
        /// </summary>
        /// <param name="services">The application's services.</param>
        public static void AddPlugInServices(ServiceManager services)
        {
            services.AddService(new UserPreferences());
            services.AddService(new ActionReporter());
            services.AddService(new SoftwareStatusService());
            var container = new CompositionContainer(new AssemblyCatalog(typeof(DisplayPolicy).Assembly));
            services.AddService(container.GetExportedValue<IDisplayPolicy>());
        }

        /// <summary>
        /// Connects the phone that is plugged in and shows the views of its family; with no phone
        /// plugged in the window shows no views.
        /// </summary>
        /// <param name="mainframe">The main window.</param>
        /// <param name="services">The application's services.</param>
        /// <returns>The phone's family, or null when no phone is plugged in.</returns>
        public static string ConnectProduct(Mainframe mainframe, ServiceManager services)
        {
            IChiDeviceStartup startup = ChiDeviceStartup.CreateInstance();
            startup.Initialize();
            ConnectionInfo found = startup.GetExistingConnection(AnyPort, ConnectionIdEnum.ISI);
            if (found.Identifier == null)
            {
                return null;
            }

            DeviceConnections connections = startup.WaitDeviceReady(found.PortID, ConnectionIdEnum.ISI, TimeSpan.FromSeconds(5));
            Match family = Regex.Match(connections.dtlConnectionIsi.GetConfiguration(), @"FAMILY:(\w+)");
            if (!family.Success)
            {
                return null;
            }

            if (family.Groups[1].Value == "Murzim" && connections.dtlConnectionJson != null)
            {
                IMurzimFuseConnection murzimConnection = MurzimFuseConnection.CreateInstance(connections.dtlConnectionJson);
                murzimConnection.Initialize();
                var product = new MurzimProduct(murzimConnection, connections.ChiIsiConnection);
                services.AddService(product.Ncsd);
                services.AddService(product.Label);
                services.AddService(product.Uefi);
                services.AddService(product.ChiTest);
            }

            mainframe.ShowFeatureViews(family.Groups[1].Value);
            return family.Groups[1].Value;
        }
    }
}

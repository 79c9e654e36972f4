using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using FuseLib;
using Nokia.CareSuite.Framework.Service;
using Nokia.CareSuite.PlugIns.Policy;
using Nokia.CareSuite.PlugIns.PolicyForInternal;
using Nokia.CareSuite.PlugIns.ProductInformation;
using Nokia.CareSuite.PlugIns.ProductSoftwareStatus;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.ProductModeManagement;
using Nokia.CareSuite.Reporting.ActionReporting;
using Nokia.Chi.Connectivity.FuseAdaptation;
using Nokia.Chi.Product.DeviceStartup.Fuse;
using Nokia.Murzim.Connectivity.FuseAdaptation;
using Nokia.Wezen.Product;
using Nokia.Wezen.Product.Information;

namespace Nokia.CareSuite.ServiceTool
{
    /// <summary>
    /// Finds the phone on the FUSE connections and offers the program the objects its family's
    /// views are created with: each family's own library is asked whether it knows the product.
    /// </summary>
    public static class ConnectedProduct
    {
        /// <summary>
        /// The port number that matches a phone on any USB port.
        /// </summary>
        private const int AnyPort = 65535;

        /// <summary>
        /// Adds the services the views share besides the program's preferences: action reporting,
        /// the software status, and the display policy composed with MEF from the exports of the program's
        /// parts.
        /// </summary>
        /// <param name="services">The application's services.</param>
        public static void AddViewServices(ServiceManager services)
        {
            services.AddService(new ActionReporter());
            services.AddService(new SoftwareStatusService());
            var container = new CompositionContainer(new AssemblyCatalog(typeof(DisplayPolicy).Assembly));
            services.AddService(container.GetExportedValue<IDisplayPolicy>());
        }

        /// <summary>
        /// Adds the services the views share and the adaptations of the connected phone's family.
        /// </summary>
        /// <param name="services">The application's services.</param>
        /// <returns>The family ("Murzim", "Wezen" or "Papi"), or null when no phone of these is connected.</returns>
        public static string Register(ServiceManager services)
        {
            AddViewServices(services);
            if (RegisterMurzim(services))
            {
                return "Murzim";
            }

            IConnectionServices connectionServices = new ConnectionServices();
            ProductPresence presence = new Detection().ProductPresence;
            ConnectionIdentifiers connections = connectionServices.ConnectionIdentifiers;
            for (int i = 1; i <= connections.Count; i++)
            {
                string connectionId = connections[i].Guid;
                if (presence.ReadProductPresence(connections[i]) != EnumDtlProductPresenceState.eDtlProductStatePresent)
                {
                    continue;
                }

                var papi = new PapiAdaptation(connectionId);
                if (IsPapiProduct(papi))
                {
                    var composition = new ProductInformationComposition("Papi", papi);
                    services.AddService(papi);
                    services.AddService(new PapiProductModeManager(papi));
                    services.AddService(composition.Reader);
                    services.AddService(composition.Comparer);
                    services.AddService(composition.Normalizer);
                    var policies = new CompositionContainer(new AssemblyCatalog(typeof(SoftwareUpdatePolicy).Assembly));
                    policies.ComposeExportedValue<IProductInformation>(composition);
                    services.AddService(policies.GetExportedValue<ISoftwareUpdatePolicy>());
                    return "Papi";
                }

                var wezen = new WezenAdaptation(connectionId);
                if (IsWezenProduct(wezen))
                {
                    services.AddService(wezen);
                    return "Wezen";
                }
            }

            return null;
        }

        /// <summary>
        /// Opens the ISI and JSON links of the phone on any port; when the links say the phone is
        /// a Murzim one, adds its adaptations (<see cref="MurzimProduct"/>), else closes them.
        /// </summary>
        private static bool RegisterMurzim(ServiceManager services)
        {
            IChiDeviceStartup startup = ChiDeviceStartup.CreateInstance();
            startup.Initialize();
            ConnectionInfo found = startup.GetExistingConnection(AnyPort, ConnectionIdEnum.ISI);
            if (found.Identifier == null)
            {
                return false;
            }

            DeviceConnections connections = startup.WaitDeviceReady(found.PortID, ConnectionIdEnum.ISI, TimeSpan.FromSeconds(5));
            if (connections.dtlConnectionJson == null || Regex.Match(connections.dtlConnectionIsi.GetConfiguration(), @"FAMILY:(\w+)").Groups[1].Value != "Murzim")
            {
                ((IChiFuseConnection)connections.ChiIsiConnection).Release();
                if (connections.ChiJsonConnection != null)
                {
                    ((IChiFuseConnection)connections.ChiJsonConnection).Release();
                }

                return false;
            }

            IMurzimFuseConnection murzimConnection = MurzimFuseConnection.CreateInstance(connections.dtlConnectionJson);
            murzimConnection.Initialize();
            var product = new MurzimProduct(murzimConnection, connections.ChiIsiConnection);
            services.AddService(product.Ncsd);
            services.AddService(product.Label);
            services.AddService(product.Uefi);
            services.AddService(product.ChiTest);
            return true;
        }

        private static bool IsPapiProduct(IPapi papi)
        {
            try
            {
                return papi.GetProduct().ProductInformation != null;
            }
            catch (COMException)
            {
                return false;
            }
        }

        private static bool IsWezenProduct(IWezen wezen)
        {
            try
            {
                return WezenInformation.CreateInstance(wezen.GetConnection()).TypeDesignator != null;
            }
            catch (WezenProductException)
            {
                return false;
            }
        }
    }
}

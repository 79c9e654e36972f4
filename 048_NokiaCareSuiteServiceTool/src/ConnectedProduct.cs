using System;
using System.Runtime.InteropServices;
using FuseLib;
using Nokia.CareSuite.Framework.Service;
using Nokia.CareSuite.PlugIns.PolicyForInternal;
using Nokia.CareSuite.PlugIns.ProductInformation;
using Nokia.CareSuite.PlugIns.ProductSoftwareStatus;
using Nokia.CareSuite.Preferences;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.ProductModeManagement;
using Nokia.CareSuite.Reporting.ActionReporting;
using Nokia.Wezen.Product;
using Nokia.Wezen.Product.Information;

namespace Nokia.CareSuite.ServiceTool
{
    /// <summary>
    /// Finds the phone on the FUSE connections and offers the program the objects its family's
    /// views are created with: each family's own library is asked whether it knows the product.
    /// </summary>
    internal static class ConnectedProduct
    {
        /// <summary>
        /// Adds the services the views share and the adaptations of the connected phone's family.
        /// </summary>
        /// <param name="services">The application's services.</param>
        /// <returns>The family ("Wezen" or "Papi"), or null when no phone of these is connected.</returns>
        public static string Register(ServiceManager services)
        {
            services.AddService(new UserPreferences());
            services.AddService(new ActionReporter());
            services.AddService(new SoftwareStatusService());
            services.AddService(new DisplayPolicy());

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

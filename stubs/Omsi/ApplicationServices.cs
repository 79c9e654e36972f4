// Stand-in for the NAS application services (Nokia.ApplicationService.Services). The OMSI
// service finds support modules in a local folder named by the environment variable
// SERVICETOOL_OMSI_MODULES: one sub-folder per type designator (e.g. RM-123), each file in it
// a support module. The main service hands out a free TCP port of this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Nokia.ApplicationService.Services
{
    /// <summary>
    /// The OMSI service: endpoints and support modules.
    /// </summary>
    public interface IOmsiService
    {
        /// <summary>Prepares the service; needed before anything else.</summary>
        void Initialize();

        /// <summary>Returns the module endpoint.</summary>
        string ModuleEndpoint();

        /// <summary>Returns the extended endpoint.</summary>
        string ExtendedEndpoint();

        /// <summary>Returns the support modules of a type designator.</summary>
        ICollection<string> LoadModule(string typeDesignator);
    }

    /// <summary>
    /// The main service: port handshake.
    /// </summary>
    public interface IMainService
    {
        /// <summary>Returns a free port.</summary>
        string NextFreePort();
    }

    /// <summary>
    /// The application service: activates its services.
    /// </summary>
    public class ApplicationServiceMain
    {
        /// <summary>
        /// Returns a new instance of a service.
        /// </summary>
        public static T ServiceActivator<T>()
        {
            if (typeof(T) == typeof(IOmsiService))
            {
                return (T)(object)new OmsiService();
            }

            if (typeof(T) == typeof(IMainService))
            {
                return (T)(object)new MainService();
            }

            throw new NotSupportedException("No service " + typeof(T).Name + ".");
        }

        private class OmsiService : IOmsiService
        {
            public const string ModulesVariable = "SERVICETOOL_OMSI_MODULES";

            private string modulesFolder;

            public void Initialize()
            {
                this.modulesFolder = Environment.GetEnvironmentVariable(ModulesVariable);
                if (string.IsNullOrEmpty(this.modulesFolder))
                {
                    throw new InvalidOperationException(ModulesVariable + " names no support module folder.");
                }
            }

            public string ModuleEndpoint()
            {
                this.ThrowIfNotInitialized();
                return "Module";
            }

            public string ExtendedEndpoint()
            {
                this.ThrowIfNotInitialized();
                return "Extended";
            }

            public ICollection<string> LoadModule(string typeDesignator)
            {
                this.ThrowIfNotInitialized();
                string folder = Path.Combine(this.modulesFolder, typeDesignator);
                if (!Directory.Exists(folder))
                {
                    return new List<string>();
                }

                return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal).ToList();
            }

            private void ThrowIfNotInitialized()
            {
                if (this.modulesFolder == null)
                {
                    throw new InvalidOperationException("The OMSI service is not initialized.");
                }
            }
        }

        private class MainService : IMainService
        {
            public string NextFreePort()
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                return port.ToString();
            }
        }
    }
}

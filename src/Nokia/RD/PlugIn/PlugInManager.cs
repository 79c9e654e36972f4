using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Nokia.RD.PlugIn.Attributes;

namespace Nokia.RD.PlugIn
{
    /// <summary>
    /// Finds the [PlugIn] classes in the assemblies of the scan path, resolves the assemblies
    /// they reference from the search paths, and creates plug-ins with constructor arguments
    /// taken from a service provider.
    /// </summary>
    public class PlugInManager
    {
        private readonly List<Type> plugInTypes = new List<Type>();
        private bool resolving;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlugInManager"/> class.
        /// </summary>
        public PlugInManager()
        {
            this.PlugInScanPath = ".";
            this.PlugInSearchPaths = new Collection<string>();
            this.PlugIns = new PlugInCollection();
            this.ScanErrorInfo = String.Empty;
        }

        /// <summary>
        /// Gets or sets the folder scanned for plug-ins; a relative path is taken from the
        /// application's folder.
        /// </summary>
        public string PlugInScanPath { get; set; }

        /// <summary>
        /// Gets the folders searched for assemblies that plug-ins reference.
        /// </summary>
        public Collection<string> PlugInSearchPaths { get; private set; }

        /// <summary>
        /// Gets the plug-in instances that exist already.
        /// </summary>
        public PlugInCollection PlugIns { get; private set; }

        /// <summary>
        /// Gets the plug-in classes found by the last scan.
        /// </summary>
        public ReadOnlyCollection<Type> PlugInTypes
        {
            get { return this.plugInTypes.AsReadOnly(); }
        }

        /// <summary>
        /// Gets a value indicating whether the last scan met an error.
        /// </summary>
        public bool ScanError { get; private set; }

        /// <summary>
        /// Gets what went wrong in the last scan.
        /// </summary>
        public string ScanErrorInfo { get; private set; }

        /// <summary>
        /// Scans the assemblies (.dll and .exe) of the scan path for [PlugIn] classes. A missing
        /// folder or an assembly whose types cannot be loaded sets <see cref="ScanError"/>.
        /// </summary>
        public void Scan()
        {
            this.plugInTypes.Clear();
            this.ScanError = false;
            var errors = new StringBuilder();
            if (!this.resolving)
            {
                AppDomain.CurrentDomain.AssemblyResolve += this.HandleAssemblyResolve;
                this.resolving = true;
            }

            string scanPath = FullPath(this.PlugInScanPath);
            if (!Directory.Exists(scanPath))
            {
                errors.AppendLine("Scan path not found: " + scanPath);
            }
            else
            {
                IEnumerable<string> files = Directory.GetFiles(scanPath, "*.dll").Concat(Directory.GetFiles(scanPath, "*.exe"));
                foreach (string file in files.OrderBy(name => name, StringComparer.Ordinal))
                {
                    this.ScanAssembly(file, errors);
                }
            }

            this.ScanErrorInfo = errors.ToString().TrimEnd();
            this.ScanError = this.ScanErrorInfo.Length > 0;
        }

        /// <summary>
        /// Creates a plug-in. The constructor with the most parameters that the provider can all
        /// give is used.
        /// </summary>
        /// <param name="plugInType">The plug-in class.</param>
        /// <param name="provider">Gives the constructor arguments by their types.</param>
        /// <returns>The plug-in, or null if the provider cannot give the arguments of any
        /// constructor.</returns>
        public object CreatePlugIn(Type plugInType, IServiceProvider provider)
        {
            foreach (ConstructorInfo constructor in plugInType.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                ParameterInfo[] parameters = constructor.GetParameters();
                var arguments = new object[parameters.Length];
                int given = 0;
                while (given < parameters.Length
                       && (arguments[given] = provider.GetService(parameters[given].ParameterType)) != null)
                {
                    given++;
                }

                if (given == parameters.Length)
                {
                    return constructor.Invoke(arguments);
                }
            }

            return null;
        }

        private static string FullPath(string path)
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
        }

        private void ScanAssembly(string file, StringBuilder errors)
        {
            AssemblyName name;
            try
            {
                name = AssemblyName.GetAssemblyName(file);
            }
            catch (BadImageFormatException)
            {
                // A native library, not an assembly: it holds no plug-ins.
                return;
            }

            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(loaded => loaded.FullName == name.FullName)
                                ?? Assembly.LoadFrom(file);
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                errors.AppendLine(file + ": " + String.Join("; ", ex.LoaderExceptions.Select(e => e.Message).Distinct()));
                types = ex.Types.Where(type => type != null).ToArray();
            }

            foreach (Type type in types)
            {
                if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(PlugInAttribute), false)
                    && this.PlugIns.IsScanned(type) && !this.plugInTypes.Contains(type))
                {
                    this.plugInTypes.Add(type);
                }
            }
        }

        private Assembly HandleAssemblyResolve(object sender, ResolveEventArgs args)
        {
            string fileName = new AssemblyName(args.Name).Name;
            foreach (string folder in this.PlugInSearchPaths)
            {
                foreach (string extension in new[] { ".dll", ".exe" })
                {
                    string path = Path.Combine(FullPath(folder), fileName + extension);
                    if (File.Exists(path))
                    {
                        return Assembly.LoadFrom(path);
                    }
                }
            }

            return null;
        }
    }
}

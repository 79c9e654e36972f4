using System;
using System.Collections.Generic;

namespace Nokia.CareSuite.Framework.Service
{
    /// <summary>
    /// Holds the services and objects the application offers; a part asks for one by type.
    /// </summary>
    public class ServiceManager : IServiceProvider
    {
        private readonly List<object> services = new List<object>();

        /// <summary>
        /// Adds a service or object. Later lookups find it by any type it is or implements.
        /// </summary>
        /// <param name="service">The service.</param>
        public void AddService(object service)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }

            this.services.Add(service);
        }

        /// <summary>
        /// Gets the first service added that is of the type T, or null if there is none.
        /// </summary>
        public T GetService<T>() where T : class
        {
            return (T)this.GetService(typeof(T));
        }

        /// <summary>
        /// Gets the first service added that is of the given type, or null if there is none.
        /// </summary>
        /// <param name="serviceType">The type asked for.</param>
        public object GetService(Type serviceType)
        {
            return this.services.Find(serviceType.IsInstanceOfType);
        }
    }
}

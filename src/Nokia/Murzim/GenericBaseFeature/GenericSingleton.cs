using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Connectivity.JsonMessaging;
using Nokia.Murzim.Diagnostics;

namespace Nokia.Murzim.GenericBaseFeature
{
    /// <summary>
    /// Base of the Murzim library classes that exist once per connection. <see cref="CreateInstance{TImpl}"/>
    /// gives every caller of one class and connection the same instance and counts the callers;
    /// each caller releases once, and the last release frees the instance's resources.
    /// </summary>
    /// <typeparam name="T">The interface the class is used through.</typeparam>
    public abstract class GenericSingleton<T> : IInitializable, IReleasable where T : class
    {
        #region Static members

        /// <summary>
        /// The instances, keyed by class name and connection id.
        /// </summary>
        private static readonly Dictionary<string, GenericSingleton<T>> Instances = new Dictionary<string, GenericSingleton<T>>();

        private static readonly object InstancesLock = new object();

        #endregion

        #region Private fields

        private readonly string instanceKey;

        private int referenceCount;

        private IMurzimMessaging murzimMessaging;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the instance for the connection.
        /// </summary>
        /// <param name="murzimConnection">The connection to use.</param>
        protected GenericSingleton(IMurzimConnection murzimConnection)
        {
            if (murzimConnection == null)
            {
                throw new ArgumentNullException("murzimConnection");
            }

            this.MurzimConnection = murzimConnection;
            this.instanceKey = InstanceKey(this.GetType(), murzimConnection);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the connection this instance uses.
        /// </summary>
        protected IMurzimConnection MurzimConnection { get; private set; }

        /// <summary>
        /// Gets whether <see cref="Initialize"/> has run.
        /// </summary>
        protected bool Initialized { get; private set; }

        /// <summary>
        /// Gets whether the last holder has released the instance.
        /// </summary>
        protected bool Released { get; private set; }

        /// <summary>
        /// Gets whether the release now under way is the last holder's, so the derived class may
        /// free what it holds.
        /// </summary>
        protected bool CanReleaseInheritedInstance
        {
            get
            {
                lock (InstancesLock)
                {
                    return this.referenceCount <= 1;
                }
            }
        }

        /// <summary>
        /// Gets the JSON-RPC messaging of the connection, created and initialized on first use and
        /// released with the last release of this instance.
        /// </summary>
        protected IMurzimMessaging MurzimMessagingInstance
        {
            get
            {
                this.CheckReadyForUse();
                if (this.murzimMessaging == null)
                {
                    IMurzimMessaging messaging = MurzimMessaging.CreateInstance(this.MurzimConnection);
                    messaging.Initialize();
                    this.murzimMessaging = messaging;
                }

                return this.murzimMessaging;
            }
        }

        #endregion

        #region Instance handling

        /// <summary>
        /// Gives the instance of the class for the connection, creating it through the class's
        /// protected constructor the first time. Each call must be matched by one release.
        /// </summary>
        /// <typeparam name="TImpl">The class to create.</typeparam>
        /// <param name="murzimConnection">The connection to use.</param>
        /// <returns>The shared instance.</returns>
        protected static T CreateInstance<TImpl>(IMurzimConnection murzimConnection) where TImpl : GenericSingleton<T>, T
        {
            if (murzimConnection == null)
            {
                throw new ArgumentNullException("murzimConnection");
            }

            if (!Monitor.TryEnter(InstancesLock, 5000))
            {
                Tracer<GenericSingleton<T>>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                string key = InstanceKey(typeof(TImpl), murzimConnection);
                GenericSingleton<T> instance;
                if (!Instances.TryGetValue(key, out instance))
                {
                    instance = (GenericSingleton<T>)Activator.CreateInstance(
                        typeof(TImpl),
                        BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
                        null,
                        new object[] { murzimConnection },
                        null);
                    Instances[key] = instance;
                }

                instance.referenceCount += 1;
                return (T)(object)instance;
            }
            finally
            {
                Monitor.Exit(InstancesLock);
            }
        }

        private static string InstanceKey(Type type, IMurzimConnection murzimConnection)
        {
            return type.FullName + "|" + murzimConnection.GetConnectionId();
        }

        #endregion

        #region IInitializable

        /// <summary>
        /// Marks the instance initialized.
        /// </summary>
        public virtual void Initialize()
        {
            if (this.Released)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            this.Initialized = true;
        }

        /// <summary>
        /// Throws when the instance is released or not initialized.
        /// </summary>
        protected void CheckReadyForUse()
        {
            if (this.Released)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            if (!this.Initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }
        }

        #endregion

        #region IReleasable

        /// <summary>
        /// Gives back one holder's reference; the last one frees the resources.
        /// </summary>
        public void Release()
        {
            this.Release(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gives back one holder's reference. Derived classes free their own resources first, when
        /// <see cref="CanReleaseInheritedInstance"/> is true, and then call this.
        /// </summary>
        /// <param name="releasingResources">True when called by <see cref="Release()"/>.</param>
        protected virtual void Release(bool releasingResources)
        {
            if (this.Released)
            {
                return;
            }

            if (!Monitor.TryEnter(InstancesLock, 5000))
            {
                Tracer<GenericSingleton<T>>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                this.referenceCount -= 1;
                if (this.referenceCount > 0)
                {
                    return;
                }

                Instances.Remove(this.instanceKey);
            }
            finally
            {
                Monitor.Exit(InstancesLock);
            }

            if (releasingResources && this.murzimMessaging != null)
            {
                this.murzimMessaging.Release();
                this.murzimMessaging = null;
            }

            this.Released = true;
        }

        #endregion
    }
}

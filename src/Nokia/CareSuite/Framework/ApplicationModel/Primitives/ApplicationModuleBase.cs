using System;
using System.Reflection;

namespace Nokia.CareSuite.Framework.ApplicationModel.Primitives
{
    /// <summary>
    /// Base of an application module. A module handles an application event by a public method
    /// named Application_ and the event's name, which the base wires when the module is added.
    /// </summary>
    public abstract class ApplicationModuleBase
    {
        /// <summary>
        /// Gets the application the module belongs to.
        /// </summary>
        public Application Application { get; private set; }

        /// <summary>
        /// Initializes the module with its application.
        /// </summary>
        /// <param name="application">The application.</param>
        public void Initialize(Application application)
        {
            this.Application = application;
            this.InitializeCore(application);
        }

        /// <summary>
        /// Wires the module's Application_EventName methods to the application's events.
        /// </summary>
        /// <param name="application">The application.</param>
        protected virtual void InitializeCore(Application application)
        {
            foreach (EventInfo applicationEvent in application.GetType().GetEvents())
            {
                MethodInfo handler = this.GetType().GetMethod("Application_" + applicationEvent.Name,
                                                              BindingFlags.Public | BindingFlags.Instance);
                if (handler != null)
                {
                    applicationEvent.AddEventHandler(application,
                                                     Delegate.CreateDelegate(applicationEvent.EventHandlerType, this, handler));
                }
            }
        }
    }
}

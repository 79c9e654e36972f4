using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Nokia.CareSuite.ApplicationUI.Properties;
using Nokia.CareSuite.Framework;
using Nokia.CareSuite.Framework.Diagnostics;
using Nokia.CareSuite.Framework.Model;
using Nokia.CareSuite.WinForms.Views;
using Control = System.Windows.Forms.Control;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// This is the main frame controller.
    /// </summary>
    public class MainframeController : IWorkBenchController
    {
        #region Fields (3)

        /// <summary>
        /// Views are kept in insertion order, and every lookup and the fallback search in the
        /// enable, disable, show and hide methods walk them in that order.
        /// </summary>
        readonly List<IView> hostedViews = new List<IView>();
        /// <summary>
        /// Serializes setting IsBusy together with raising BusyStateChanged, so handlers run while
        /// the lock is held.
        /// </summary>
        readonly object lockObject = new Object();
        bool isBusy;

        #endregion

        #region Events and Delegates (1)

        /// <summary>
        /// Occurs when [busy state changed].
        /// </summary>
        public event EventHandler<EventArgs> BusyStateChanged;

        #endregion

        #region Properties (4)

        /// <summary>
        /// Gets the hosted views.
        /// </summary>
        /// <value>The hosted views.</value>
        public ReadOnlyCollection<IView> HostedViews
        {
            // Callers get a read-only wrapper over the live list, so later adds and removes show
            // through it but it cannot be changed from outside.
            get { return hostedViews.AsReadOnly(); }
        }

        /// <summary>
        /// Gets the application core.
        /// </summary>
        /// <value>The application core.</value>
        public ApplicationCore ApplicationCore { get; protected set; }

        /// <summary>
        /// Gets or sets the exception service.
        /// </summary>
        /// <value>The exception service.</value>
        public ExceptionService ExceptionService { get; protected set; }

        /// <summary>
        /// This property is set to 'true' if the mainframe is working on a 
        /// long running task that the user cannot interrupts.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            protected set
            {
                lock (lockObject)
                {
                    // The flag is stored before handlers run, so a handler reading IsBusy sees the
                    // new value. The event is raised on every set, even when the value has not
                    // changed.
                    isBusy = value;

                    // A failing handler must not escape the setter. It is reported instead, and
                    // any handlers after the failing one are skipped.
                    try
                    {
                        var handler = BusyStateChanged;
                        if (handler != null)
                        {
                            handler(this, EventArgs.Empty);
                        }
                    }
                    catch (Exception ex)
                    {
                        // ExceptionService stays null until Initialize(ApplicationCore) runs, so
                        // errors raised before that go to the tracer.
                        if (ExceptionService != null)
                        {
                            ExceptionService.ReportException(GetType().FullName, ex);
                        }
                        else
                        {
                            CareSuiteTracer<MainframeController>.WriteError(ex,
                                                                      "An error occurred while attempting to raise BusyStateChanged event. ");
                        }
                    }
                }
            }
        }

        #endregion

        #region Methods (9)

        // Public Methods (9) 

        /// <summary>
        /// Adds the hosted view.
        /// </summary>
        /// <param name="view">The view.</param>
        public void AddHostedView(IView view)
        {
            // Null and already-hosted views are ignored, so adding the same view twice leaves one
            // entry.
            if ((view != null) && !hostedViews.Contains(view))
            {
                hostedViews.Add(view);
            }
        }

        /// <summary>
        /// Disables the view.
        /// </summary>
        /// <param name="name">The name.</param>
        public void DisableView(string name)
        {
            // A hosted view that is itself a Control is disabled directly. Otherwise the name is
            // passed to each IWorkArea until one reports that it handled it. An empty name throws
            // from GetViewByName.
            IView viewToDisable = GetViewByName(name);
            if
                (viewToDisable is Control)
            {
                (viewToDisable as Control).Enabled = false;
            }
            else
            {
                foreach (IView view in hostedViews)
                {
                    if (view is IWorkArea)
                    {
                        // Stops at the first work area that returns true, so only one nested view
                        // with this name is affected.
                        bool found = (view as IWorkArea).DisableView(name);
                        if (found)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Enables the view.
        /// </summary>
        /// <param name="name">The name.</param>
        public void EnableView(string name)
        {
            IView viewToEnable = GetViewByName(name);
            if (viewToEnable is Control)
            {
                (viewToEnable as Control).Enabled = true;
            }
            else
            {
                foreach (IView view in hostedViews)
                {
                    if ((view is IWorkArea) && ((view as IWorkArea).EnableView(name)))
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="Nokia.CareSuite.WinForms.Views.IView"/> with the given name.
        /// </summary>
        /// <param name="name">The name of the view.</param>
        /// <returns>A view with the given name.</returns>
        public IView GetViewByName(string name)
        {
            // Null or empty names are rejected here, which makes the same check apply to the
            // enable, disable, show and hide methods.
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException(Resources.ArgumentException_GetViewByName, "name");
            }

            foreach (IView view in hostedViews)
            {
                // Views with no name are skipped. The match is an ordinal, case-sensitive
                // comparison, and the first match in insertion order wins.
                if ((!String.IsNullOrEmpty(view.Name)) && (view.Name.Equals(name)))
                {
                    return view;
                }
            }

            // Null means no directly hosted view has this name. Callers then fall back to
            // searching the work areas.
            return null;
        }

        /// <summary>
        /// Hides the view.
        /// </summary>
        /// <param name="name">The name.</param>
        public void HideView(string name)
        {
            IView viewToHide = GetViewByName(name);
            if (viewToHide is Control)
            {
                (viewToHide as Control).Visible = false;
            }
            else
            {
                foreach (IView view in hostedViews)
                {
                    if ((view is IWorkArea) && ((view as IWorkArea).HideView(name)))
                        break;
                }
            }
        }

        /// <summary>
        /// Initializes the view controller.
        /// </summary>
        public virtual void Initialize()
        {
            // ignore
        }

        /// <summary>
        /// Initializes the view controller.
        /// </summary>
        public virtual void Initialize(ApplicationCore applicationCore)
        {
            if (applicationCore == null)
            {
                throw new ArgumentNullException("applicationCore", Resources.ArgumentNullException_ApplicationCore);
            }

            // Copy property values for quick access.
            ApplicationCore = applicationCore;
            // Cached here so the IsBusy setter can report handler failures. It may be null if the
            // service is not registered.
            ExceptionService = ApplicationCore.ServiceManager.GetService<ExceptionService>();

            // Add application extension point service
            var service = new ApplicationExtensionPointService();
            // The extension point service is registered before it is started, so it can already be
            // found through the service manager while it starts.
            ApplicationCore.ServiceManager.AddService(service);
            service.StartService();
        }

        /// <summary>
        /// Removes the hosted view.
        /// </summary>
        /// <param name="view">The view.</param>
        public void RemoveHostedView(IView view)
        {
            // Removing a null view or one that is not hosted does nothing.
            if ((view != null) && (hostedViews.Contains(view)))
            {
                hostedViews.Remove(view);
            }
        }

        /// <summary>
        /// Shows the view.
        /// </summary>
        /// <param name="name">The name.</param>
        public void ShowView(string name)
        {
            IView viewToShow = GetViewByName(name);
            if
                (viewToShow is Control)
            {
                (viewToShow as Control).Visible = true;
            }
            else
            {
                foreach (IView view in hostedViews)
                {
                    if ((view is IWorkArea) && ((view as IWorkArea).ShowView(name)))
                        break;
                }
            }
        }
        #endregion
    }
}

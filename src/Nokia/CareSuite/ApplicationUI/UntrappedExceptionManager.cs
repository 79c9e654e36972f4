using System;
using System.Threading;
using System.Windows.Forms;
using Nokia.CareSuite.Framework.Diagnostics;
using Nokia.CareSuite.Framework.SystemInformationProvider;
using Nokia.CareSuite.WinForms.Forms;
using Nokia.CareSuite.ApplicationUI.Properties;

namespace Nokia.CareSuite.ApplicationUI
{
    /// <summary>
    /// Untrapped exceptions manager.
    /// </summary>
    /// <remarks>
    /// Use its Instance() getter for retrieving the singleton.
    /// </remarks>
    public sealed class UntrappedExceptionManager
    {
        #region Fields (2)

        /// <summary>
        /// This lazy singleton has no locking, so creating it from two threads at once could
        /// produce two instances.
        /// </summary>
        private static UntrappedExceptionManager SingleInstance;
        /// <summary>
        /// Stays null until SetSystemInformationController is called, and without it no system info
        /// file is written.
        /// </summary>
        private SystemInformationController systemInformationController;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="UntrappedExceptionManager"/> class.
        /// </summary>
        public UntrappedExceptionManager()
        {
        }

        #endregion Constructors

        #region Methods (4)

        // Public Methods (4) 

        /// <summary>
        /// Gets the instance of UntrappedExceptionManager.
        /// </summary>
        /// <returns>The instance of UntrappedExceptionManager.</returns>
        public static UntrappedExceptionManager Instance()
        {
            if (SingleInstance == null)
                SingleInstance = new UntrappedExceptionManager();

            return SingleInstance;
        }

        /// <summary>
        /// Exception Handler for AppDomain events (the event is raised from all application threads).
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.UnhandledExceptionEventArgs"/> instance containing the event data.</param>
        public void AppDomainExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            string threadName = String.Empty;
            try
            {
                try
                {
                    // Write a system info file.
                    if (systemInformationController != null)
                        systemInformationController.CreateSystemInfoFileUrgently();
                }
                catch (Exception ex)
                {
                    CareSuiteTracer<UntrappedExceptionManager>.WriteError(ex,
                                                                    "Unable to write system info file after appdomain exception.");
                }

                // Handles only Exception objects. Other thrown objects skip the dialog but still
                // exit the application.
                if (e != null)
                {
                    var ex = e.ExceptionObject as Exception;
                    if (ex != null)
                    {
                        // Assumes sender is not null. A null sender throws here, and the outer
                        // catch logs that.
                        string message = String.Format(Resources.ThreadExceptionHandlerDialogMessage,
                                                       sender.GetType().FullName,ex.Message);

                        var exceptionDialog = new ExceptionDialog(Resources.ThreadExceptionHandlerDialogTitle,
                                             message, ex);

                        // The dialog gets the active form as its owner when there is one, so it
                        // stays on top of it.
                        Form actForm = Form.ActiveForm;
                        if (actForm != null)
                        {
                            exceptionDialog.ShowDialog(actForm);
                        }
                        else
                        {
                            exceptionDialog.ShowDialog();
                        }
                    }
                }

                // Exit application.
                Application.Exit();

                // We need to abort exception thread to exit application
                // since Terminate flag in event argument is always false.
                threadName = Thread.CurrentThread.Name;
                // Abort raises ThreadAbortException here, which the catch below logs under the
                // thread name recorded just before.
                Thread.CurrentThread.Abort();
            }
            catch (Exception ex)
            {
                CareSuiteTracer<UntrappedExceptionManager>.WriteError(ex,
                    "Current thread '{0}' aborted after unhandled exception in domain exception handler.", threadName);
            }
        }


        /// <summary>
        /// Set this class's system info provider.
        /// </summary>
        /// <param name="systemInformationController">The system information controller.</param>
        public void SetSystemInformationController(SystemInformationController systemInformationController)
        {
            // A later call replaces any controller that was set earlier.
            this.systemInformationController = systemInformationController;
        }

        /// <summary>
        /// Exception Handler for thread events (the event is raised only for application's main thread).
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Threading.ThreadExceptionEventArgs"/> instance containing the event data.</param>
        public void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                try
                {
                    // Write a system info file.
                    if (systemInformationController != null)
                        systemInformationController.CreateSystemInfoFileUrgently();
                }
                catch (Exception ex)
                {
                    CareSuiteTracer<UntrappedExceptionManager>.WriteError(ex,
                                                                    "Unable to write system info file after thread exception.");
                }

                // Unlike the AppDomain handler, this one does not check e or the exception for
                // null.
                string message = String.Format(Resources.ThreadExceptionHandlerDialogMessage, sender.GetType().FullName,
                                               e.Exception.Message);

                var exceptionDialog = new ExceptionDialog(Resources.ThreadExceptionHandlerDialogTitle,
                                             message, e.Exception);

                CareSuiteTracer<UntrappedExceptionManager>.WriteError(e.Exception, "Showing exception from '{0}': {1}.",
                                                                sender.GetType().FullName, message);

                // Form.ActiveForm may be null, and in that case the dialog is shown without an
                // owner.
                exceptionDialog.ShowDialog(Form.ActiveForm);

                // Exit application.
                Application.Exit();
            }
            catch (Exception ex)
            {
                CareSuiteTracer<UntrappedExceptionManager>.WriteError(ex,
                                                                "An error occurred while attempting to show an exception.");
            }
        }

        #endregion Methods
    }
}

using System;
using System.Windows.Forms;
using Application = Nokia.CareSuite.Framework.ApplicationModel.Primitives.Application;

namespace Nokia.CareSuite.WinForms.ApplicationModel
{
    /// <summary>
    /// An application that runs a Windows Forms message loop on an application context.
    /// </summary>
    public class WindowsFormsApplication : Application
    {
        /// <summary>
        /// Occurs when the application has its context, before the message loop starts.
        /// </summary>
        public event EventHandler ContextAcquired;

        /// <summary>
        /// Gets the application context; null before <see cref="Run"/>.
        /// </summary>
        public ApplicationContext Context { get; private set; }

        /// <summary>
        /// Takes the context, raises <see cref="ContextAcquired"/> and runs the message loop
        /// until the context's main form closes.
        /// </summary>
        /// <param name="context">The application context.</param>
        public void Run(ApplicationContext context)
        {
            this.Context = context;
            EventHandler handler = this.ContextAcquired;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }

            System.Windows.Forms.Application.Run(context);
        }
    }
}

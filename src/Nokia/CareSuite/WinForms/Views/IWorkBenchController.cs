using System;

namespace Nokia.CareSuite.WinForms.Views
{
    /// <summary>
    /// Controls the views of the application's main window.
    /// </summary>
    public interface IWorkBenchController
    {
        /// <summary>
        /// Occurs when the busy state changes.
        /// </summary>
        event EventHandler<EventArgs> BusyStateChanged;

        /// <summary>
        /// Gets a value indicating whether the work bench runs a task the user cannot interrupt.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Adds a hosted view.
        /// </summary>
        void AddHostedView(IView view);

        /// <summary>
        /// Removes a hosted view.
        /// </summary>
        void RemoveHostedView(IView view);

        /// <summary>
        /// Gets the hosted view with the given name, or null.
        /// </summary>
        IView GetViewByName(string name);

        /// <summary>
        /// Shows a view by name.
        /// </summary>
        void ShowView(string name);

        /// <summary>
        /// Hides a view by name.
        /// </summary>
        void HideView(string name);

        /// <summary>
        /// Enables a view by name.
        /// </summary>
        void EnableView(string name);

        /// <summary>
        /// Disables a view by name.
        /// </summary>
        void DisableView(string name);
    }
}

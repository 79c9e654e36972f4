using System.Diagnostics;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace Nokia.CareSuite.PlugIns.WezenProductMode.Controls
{
    /// <summary>
    /// Provides a specialized combo box that ignores mouse wheel scroll events.
    /// </summary>
    internal class ProductModeSelectionComboBox : ComboBox
    {
        private const int WM_MOUSEWHEEL = 0x020A;

        /// <summary>
        /// When the mouse wheel event is detected, drops the message.
        /// </summary>
        [DebuggerStepThrough]
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification="Required as per windows forms usage.")]
        protected override void WndProc(ref Message m)
        {
            // Dropping the wheel message stops scrolling over the list from changing the shown
            // mode; all other messages go to the base combo box.
            if (m.Msg == WM_MOUSEWHEEL)
            {
                return;
            }
            base.WndProc(ref m);
        }
    }
}

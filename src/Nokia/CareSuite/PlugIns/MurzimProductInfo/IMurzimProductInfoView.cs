/*
 * Declares the activatable view for product info. It covers the enabled state, warning dialogs and
 * the auto-read checkbox. For each of the basic, extended and lifetime sections it can show or
 * hide a spinner, add rows, clear rows, fit the height and toggle a warning column. Each row
 * carries a name, a value, an exception and a foreground color.
 */
using System.Drawing;
using Nokia.CareSuite.Reporting.ActionReporting;

namespace Nokia.CareSuite.PlugIns.MurzimProductInfo
{
    internal interface IMurzimProductInfoView : IActivatable
    {
        void SetEnabled(bool enabled);

        void ShowWarningDialog(System.Exception error);

        void SetReadInfoAutomaticallyCheckBoxChacked(bool readProductInfoAutomatically);

        // Methods for basic info
        void ExpandBasicInfoSection();

        /// <summary>
        /// Only the basic section declares an expand method here; the extended and lifetime
        /// sections can only be collapsed.
        /// </summary>
        void CollapseBasicInfoSection();

        void ShowBasicInfoSpinningControl();

        void HideBasicInfoSpinningControl();

        void AddBasicProductInfoRow(string name, string value, System.Exception error, System.Drawing.Color foreColor);

        /// <summary>
        /// Only the basic section declares row updates; the other sections can only add or clear
        /// rows.
        /// </summary>
        void UpdateBasicProductInfoRow(string name, string value, System.Exception error, Color foreColor);

        void ClearBasicInfo();

        void FitBasicProductInfoHeight();

        void SetBasicWarningColumnVisible(bool visible);

        // Methods for extended info
        void CollapseExtendedInfoSection();

        void ShowExtendedInfoSpinningControl();

        void HideExtendedInfoSpinningControl();

        void AddExtendedProductInfoRow(string name, string value, System.Exception error, System.Drawing.Color foreColor);

        void ClearExtendedInfo();

        void FitExtendedProductInfoHeight();

        // Methods for life timer info
        void CollapseLifeTimerInfoSection();

        void ShowLifeTimerInfoSpinningControl();

        void HideLifeTimerInfoSpinningControl();

        void AddLifeTimerProductInfoRow(string name, string value, System.Exception error, System.Drawing.Color foreColor);

        void ClearLifeTimerInfo();

        void SetLifeTimerWarningColumnVisible(bool visible);

        void FitLifeTimerProductInfoHeight();

        // Methods for extended info
        void SetExtendedWarningColumnVisible(bool visible);
    }
}

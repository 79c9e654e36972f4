/*
 * Declares the display operations for four product information sections: basic, extended, life
 * timer and CDMA. Each section can show and hide a spinning control, clear its rows, add rows, fit
 * its height, collapse, and toggle a warning column. Only the basic section can also expand and
 * update an existing row. A row takes a name, a value, an optional exception and a foreground
 * color. With no access modifier, the interface is internal to its assembly.
 */
using System;
using Nokia.CareSuite.PlugIns;
using System.Drawing;

namespace Nokia.CareSuite.PlugIns.WezenCdmaProductInfo
{
    interface IWezenCdmaProductInfoView : IActivatable
    {
        void SetEnabled(bool enabled);

        void ShowWarningDialog(Exception error);

        void SetReadInfoAutomaticallyCheckBoxChacked(bool readProductInfoAutomatically);

        void ExpandBasicInfoSection();

        void CollapseBasicInfoSection();

        void ShowBasicInfoSpinningControl();

        void HideBasicInfoSpinningControl();

        /// <summary>
        /// AddBasicProductInfoRow and UpdateBasicProductInfoRow share one signature, and Update
        /// exists for no other section, so the basic section alone can change a row in place.
        /// </summary>
        void AddBasicProductInfoRow(string name, string value, Exception error, Color foreColor);

        void UpdateBasicProductInfoRow(string name, string value, Exception error, Color foreColor);

        void ClearBasicInfo();

        void FitBasicProductInfoHeight();

        void SetBasicWarningColumnVisible(bool visible);

        void FitExtendedProductInfoHeight();

        void CollapseExtendedInfoSection();

        void ShowExtendedInfoSpinningControl();

        void HideExtendedInfoSpinningControl();

        void AddExtendedProductInfoRow(string name, string value, Exception error, Color foreColor);

        void ClearExtendedInfo();

        void SetExtendedWarningColumnVisible(bool visible);

        void FitLifeTimerProductInfoHeight();

        void CollapseLifeTimerInfoSection();

        void ShowLifeTimerInfoSpinningControl();

        void HideLifeTimerInfoSpinningControl();

        void AddLifeTimerProductInfoRow(string name, string value, Exception error, Color foreColor);

        void ClearLifeTimerInfo();

        void SetLifeTimerWarningColumnVisible(bool visible);

        void ClearCdmaInfo();

        void SetCdmaWarningColumnVisible(bool visible);

        void ShowCdmaInfoSpinningControl();

        void FitCdmaProductInfoHeight();

        void AddCdmaProductInfoRow(string infoName,
                                  string infoValue,
                                  Exception error,
                                  Color infoValueForegroundColor);

        void CollapseCdmaInfoSection();

        void HideCdmaInfoSpinningControl();
    }
}

/*
 * Shows product information in four collapsible sections (basic, life time, CDMA and extended),
 * each holding a read-only grid whose columns are a warning icon, a name and a value. The control
 * builds a model from the injected services and hands itself and the model to a presenter. User
 * actions such as expanding a section, toggling the auto-read check box or clicking a warning icon
 * are forwarded to that presenter. The presenter calls back into the public methods to clear and
 * add rows, show spinners and resize sections, and each of those methods first moves itself onto
 * the control's UI thread. A shared context menu copies or selects rows in whichever grid was last
 * right-clicked.
 */
using System.Collections.Generic;
using Nokia.RD.PlugIn.Attributes;
using Nokia.CareSuite.ProductAdaptation;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Nokia.CareSuite.PlugIns.Policy;
using Nokia.CareSuite.PlugIns.ProductSoftwareStatus;
using Nokia.CareSuite.Preferences;
using Nokia.CareSuite.Reporting.ActionReporting;
using Nokia.CareSuite.UI.Controls;
using Nokia.CareSuite.UI.Controls.Buttons;
using Nokia.CareSuite.UI.Controls.Plugin;
using Nokia.CareSuite.UI.Controls.WarningDialog;

namespace Nokia.CareSuite.PlugIns.WezenCdmaProductInfo
{
    [Feature("Product Info",
        typeof(Properties.Resources),
        "Feature_DisplayName",
        "Feature_Icon")]
    [FeatureImplementation("Wezen")]
    [PlugIn]
    public partial class WezenCdmaProductInfoView : UserControl, IWezenCdmaProductInfoView, IActivatable
    {
        #region Constants

        /// <summary>
        /// Cell indices into each grid's rows. They follow the order in which InitializeComponent
        /// adds the columns to every grid: warning image first, then name, then value.
        /// </summary>
        private const int WarningColumnNumber = 0;
        private const int KeyColumnNumber = 1;
        private const int ValueColumnNumber = 2;

        #endregion

        #region Fields

        /// <summary>
        /// Created once in the constructor and never replaced, so every handler and interface
        /// method talks to the same presenter.
        /// </summary>
        private WezenCdmaProductInfoPresenter presenter;
        /// <summary>
        /// The grid that was last right-clicked, recorded by ShowContextMenu so the Copy and Select
        /// all items act on that grid. It stays null until the first right-click.
        /// </summary>
        private DataGridView selectedGrid = null;

        #endregion

        #region Constructors

        [CLSCompliant(false)]
        public WezenCdmaProductInfoView(IWezen wezen,
            IPreferences preferences,
            IActionReporting reporting,
            IProductSoftwareStatus productSoftwareStatus,
            IDisplayPolicy displayPolicy)
        {
            // Must run first, because it creates every control and column the following lines
            // configure.
            InitializeComponent();

            // Assigns the check box adapter before any user interaction, so the check box uses it
            // from the start.
            autoReadCheckBox.Adapter = CareSuiteCheckBoxAdapter.Instance;

            // An image column draws a placeholder image for cells whose value is null. Clearing
            // NullValue makes rows without an error show an empty warning cell instead. This
            // replaces the "null" NullValue that InitializeComponent gave the basic column.
            BasicWarningColumn.DefaultCellStyle.NullValue = null;
            ExtendedWarningColumn.DefaultCellStyle.NullValue = null;
            LifeTimerWarningColumn.DefaultCellStyle.NullValue = null;
            cdmaWarningColumn.DefaultCellStyle.NullValue = null;

            // The model receives all injected services; the view keeps only the presenter, which
            // owns the model from here on.
            var model = new WezenCdmaProductInfoModel(wezen, preferences, reporting, productSoftwareStatus, displayPolicy);
            presenter = new WezenCdmaProductInfoPresenter(this, model);

            // Sets every section to the enabled style at start; SetEnabled later changes only the
            // header styles.
            basicInfoSection.SectionStyle = HeaderSectionStyle.Enabled;
            extendedInfoSection.SectionStyle = HeaderSectionStyle.Enabled;
            lifeTimerInfoSection.SectionStyle = HeaderSectionStyle.Enabled;
            cdmaInfoSection.SectionStyle = HeaderSectionStyle.Enabled;

            // Subscribe to events from the sections
            basicInfoSection.ExpandedChanged += HandleBasicInfoSectionExpandedChanged;
            // The handlers are attached after the presenter exists, so any expand event that
            // reaches them already has a presenter to call.
            extendedInfoSection.ExpandedChanged += HandleExtendedInfoSectionExpandedChanged;
            lifeTimerInfoSection.ExpandedChanged += HandleLifeTimerInfoSectionExpandedChanged;
            cdmaInfoSection.ExpandedChanged += HandleCdmaSectionExpandedChanged;
        }

        #endregion

        #region IActivatable

        /// <summary>
        /// Both IActivatable members pass straight through to the presenter. The control holds no
        /// activation state of its own.
        /// </summary>
        void IActivatable.Activate()
        {
            presenter.Activate();
        }

        void IActivatable.Deactivate()
        {
            presenter.Deactivate();
        }

        #endregion

        #region IWezenProductInfoView

        /// <summary>
        /// Like every public member of the view interface, this checks InvokeRequired and, off the
        /// UI thread, re-calls itself through Invoke. Invoke blocks until the UI thread has run the
        /// call, so the caller sees the change done when it returns.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => SetEnabled(enabled)));
                return;
            }

            // One style is applied to all four section headers, so sections are enabled or
            // disabled together.
            HeaderSectionStyle style = enabled ? HeaderSectionStyle.Enabled : HeaderSectionStyle.Disabled;

            basicInfoSection.Header.Style = style;
            extendedInfoSection.Header.Style = style;
            cdmaInfoSection.Header.Style = style;
            lifeTimerInfoSection.Header.Style = style;
        }

        public void ShowWarningDialog(Exception error)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => ShowWarningDialog(error)));
                return;
            }

            // The dialog shows the exception's message under the reading-failed caption with a
            // single OK button. The using block disposes it once ShowDialog returns.
            using (WarningDialog dialog = new WarningDialog(error.Message, Properties.Resources.ReadingFailed, MessageBoxButtons.OK))
            {
                dialog.ShowDialog();
            }
        }

        public void SetReadInfoAutomaticallyCheckBoxChacked(bool readProductInfoAutomatically)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => SetReadInfoAutomaticallyCheckBoxChacked(readProductInfoAutomatically)));
                return;
            }

            // Setting Checked raises CheckedChanged whenever the value actually changes, which
            // runs HandleAutoReadCheckBoxCheckedChanged and reports the same value back to the
            // presenter.
            autoReadCheckBox.Checked = readProductInfoAutomatically;
        }

        #endregion

        #region IBasicSection

        public void ExpandBasicInfoSection()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ExpandBasicInfoSection));
                return;
            }

            // Ignore expand event handler, otherwise cause stack overflow
            basicInfoSection.ExpandedChanged -= HandleBasicInfoSectionExpandedChanged;
            // The handler is attached again straight after, so later expands by the user still
            // reach presenter.OnBasicSectionExpanded.
            basicInfoSection.IsExpanded = true;
            basicInfoSection.ExpandedChanged += HandleBasicInfoSectionExpandedChanged;
        }

        public void CollapseBasicInfoSection()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(CollapseBasicInfoSection));
                return;
            }

            // Needs no detach: HandleBasicInfoSectionExpandedChanged acts only when IsExpanded is
            // true, so a collapse never calls the presenter.
            basicInfoSection.IsExpanded = false;
        }

        public void ShowBasicInfoSpinningControl()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ShowBasicInfoSpinningControl));
                return;
            }

            // IsBusy is the section's spinner flag; the Show and Hide methods for each section
            // only flip it.
            basicInfoSection.IsBusy = true;
        }

        public void HideBasicInfoSpinningControl()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(HideBasicInfoSpinningControl));
                return;
            }

            basicInfoSection.IsBusy = false;
        }

        public void SetBasicWarningColumnVisible(bool visible)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => SetBasicWarningColumnVisible(visible)));
                return;
            }

            BasicWarningColumn.Visible = visible;
        }

        public void AddBasicProductInfoRow(string name, string value, Exception error, Color foreColor)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => AddBasicProductInfoRow(name, value, error, foreColor)));
                return;
            }

            // Building the row with CreateCells gives it one cell per grid column, so the column
            // index constants address the right cells before the row joins the grid.
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(gridViewBasic);
            row.Cells[KeyColumnNumber].Value = name;
            row.Cells[ValueColumnNumber].Value = value;
            row.Cells[ValueColumnNumber].Style.ForeColor = foreColor;
            // The exception, or null, rides on the warning cell's Tag. HandleWarningGridCellClick
            // reads it back from there when that cell is clicked.
            row.Cells[WarningColumnNumber].Tag = error;
            if (error != null)
            {
                // Without an error the cell value stays null, which the constructor's NullValue
                // change renders as blank.
                row.Cells[WarningColumnNumber].Value = Properties.Resources.WarningIcon;
            }
            // The section grows by the new row's height as each row is added.
            // FitBasicProductInfoHeight can later reset the height to a computed total.
            basicInfoSection.Height += row.Height;
            gridViewBasic.Rows.Add(row);
        }

        public void UpdateBasicProductInfoRow(string name, string value, Exception error, Color foreColor)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => UpdateBasicProductInfoRow(name, value, error, foreColor)));
                return;
            }

            // Rows are matched by comparing the name cell's text with name. Every row whose name
            // matches is updated; if none matches, nothing changes.
            foreach (DataGridViewRow row in gridViewBasic.Rows)
            {
                if (row.Cells[KeyColumnNumber].Value.ToString() == name)
                {
                    row.Cells[ValueColumnNumber].Value = value;
                    row.Cells[ValueColumnNumber].Style.ForeColor = foreColor;
                    row.Cells[WarningColumnNumber].Tag = error;
                    // Unlike the add path, this also writes null when there is no error, which
                    // removes an icon left over from an earlier failed read.
                    row.Cells[WarningColumnNumber].Value = error != null ? Properties.Resources.WarningIcon : null;
                }
            }
        }

        public void ClearBasicInfo()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ClearBasicInfo));
                return;
            }

            // Only the rows are removed; the section keeps its current height until a Fit method
            // or a further add changes it.
            gridViewBasic.Rows.Clear();
        }

        public void FitBasicProductInfoHeight()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(FitBasicProductInfoHeight));
                return;
            }

            // The first row's height is multiplied by the row count, and 26 is added for the
            // section header, whose designer height is 26. For example, 4 rows of 22 pixels give 4
            // * 22 + 26 = 114. An empty grid gives a fixed 100.
            basicInfoSection.Height = gridViewBasic.RowCount > 0 ? gridViewBasic.RowCount * gridViewBasic.Rows[0].Height + 26 : 100;
        }

        #endregion

        #region IExtendedSection

        public void CollapseExtendedInfoSection()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(CollapseExtendedInfoSection));
                return;
            }

            // Collapsing raises ExpandedChanged, but HandleExtendedInfoSectionExpandedChanged
            // ignores collapses, so no presenter call follows.
            extendedInfoSection.IsExpanded = false;
        }

        public void ShowExtendedInfoSpinningControl()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ShowExtendedInfoSpinningControl));
                return;
            }

            extendedInfoSection.IsBusy = true;
        }

        public void HideExtendedInfoSpinningControl()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(HideExtendedInfoSpinningControl));
                return;
            }

            extendedInfoSection.IsBusy = false;
        }

        public void AddExtendedProductInfoRow(string name, string value, Exception error, Color foreColor)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => AddExtendedProductInfoRow(name, value, error, foreColor)));
                return;
            }

            // Same steps as AddBasicProductInfoRow, but for the extended grid and section.
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(gridViewExtended);
            row.Cells[KeyColumnNumber].Value = name;
            row.Cells[ValueColumnNumber].Value = value;
            row.Cells[ValueColumnNumber].Style.ForeColor = foreColor;
            row.Cells[WarningColumnNumber].Tag = error;
            if (error != null)
            {
                row.Cells[WarningColumnNumber].Value = Properties.Resources.WarningIcon;
            }
            // Height grows before the row is added, just as in the basic section.
            extendedInfoSection.Height += row.Height;
            gridViewExtended.Rows.Add(row);
        }

        public void ClearExtendedInfo()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ClearExtendedInfo));
                return;
            }

            gridViewExtended.Rows.Clear();
        }

        public void SetExtendedWarningColumnVisible(bool visible)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => SetExtendedWarningColumnVisible(visible)));
                return;
            }

            ExtendedWarningColumn.Visible = visible;
        }

        public void FitExtendedProductInfoHeight()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(FitExtendedProductInfoHeight));
                return;
            }

            // Same rule as the basic section: 3 rows of 22 pixels give 3 * 22 + 26 = 92, and no
            // rows give 100.
            extendedInfoSection.Height = gridViewExtended.RowCount > 0 ? gridViewExtended.RowCount * gridViewExtended.Rows[0].Height + 26 : 100;
        }

        #endregion

        #region ILifeTimerSection

        public void CollapseLifeTimerInfoSection()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(CollapseLifeTimerInfoSection));
                return;
            }

            lifeTimerInfoSection.IsExpanded = false;
        }

        public void ShowLifeTimerInfoSpinningControl()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ShowLifeTimerInfoSpinningControl));
                return;
            }

            lifeTimerInfoSection.IsBusy = true;
        }

        public void HideLifeTimerInfoSpinningControl()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(HideLifeTimerInfoSpinningControl));
                return;
            }

            lifeTimerInfoSection.IsBusy = false;
        }

        public void AddLifeTimerProductInfoRow(string name, string value, Exception error, Color foreColor)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => AddLifeTimerProductInfoRow(name, value, error, foreColor)));
                return;
            }

            // Same steps as AddBasicProductInfoRow, but for the life time grid and section.
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(gridViewLifeTimer);
            row.Cells[KeyColumnNumber].Value = name;
            row.Cells[ValueColumnNumber].Value = value;
            row.Cells[ValueColumnNumber].Style.ForeColor = foreColor;
            row.Cells[WarningColumnNumber].Tag = error;
            if (error != null)
            {
                row.Cells[WarningColumnNumber].Value = Properties.Resources.WarningIcon;
            }
            lifeTimerInfoSection.Height += row.Height;
            gridViewLifeTimer.Rows.Add(row);
        }

        public void ClearLifeTimerInfo()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ClearLifeTimerInfo));
                return;
            }

            gridViewLifeTimer.Rows.Clear();
        }

        public void SetLifeTimerWarningColumnVisible(bool visible)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => SetLifeTimerWarningColumnVisible(visible)));
                return;
            }

            LifeTimerWarningColumn.Visible = visible;
        }

        public void FitLifeTimerProductInfoHeight()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(FitLifeTimerProductInfoHeight));
                return;
            }

            // Computed the same way as FitBasicProductInfoHeight: row count times the first row's
            // height, plus 26, or 100 when the grid is empty.
            lifeTimerInfoSection.Height = gridViewLifeTimer.RowCount > 0 ? gridViewLifeTimer.RowCount * gridViewLifeTimer.Rows[0].Height + 26 : 100;
        }

        #endregion

        #region ICdmaInfoSection

        public void ClearCdmaInfo()
        {
            if (InvokeRequired)
            {
                // Re-enters through the view interface on the UI thread, which reaches this same
                // public method.
                Invoke(new MethodInvoker(() => ((IWezenCdmaProductInfoView)this).ClearCdmaInfo()));
                return;
            }
            cdmaGridView.Rows.Clear();
        }

        public void SetCdmaWarningColumnVisible(bool visible)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => SetCdmaWarningColumnVisible(visible)));
                return;
            }

            cdmaWarningColumn.Visible = visible;
        }

        public void ShowCdmaInfoSpinningControl()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ShowCdmaInfoSpinningControl));
                return;
            }

            cdmaInfoSection.IsBusy = true;
        }

        public void FitCdmaProductInfoHeight()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(FitCdmaProductInfoHeight));
                return;
            }

            // Starts at 100, the height used for an empty grid, and is replaced only when rows
            // exist.
            int height = 100;
            if (cdmaGridView.RowCount > 0)
            {
                height = 0;
                // Unlike the other sections, each row's own height is summed, so rows made taller
                // by wrapped values are counted at their real height. For example, rows of 22, 35
                // and 22 pixels give 79 + 26 = 105.
                foreach (DataGridViewRow row in cdmaGridView.Rows)
                {
                    height += row.Height;
                }

                height += 26;
            }

            cdmaInfoSection.Height = height;
        }

        public void AddCdmaProductInfoRow(string name, string value, Exception error, Color foreColor)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => AddCdmaProductInfoRow(name, value, error, foreColor)));
                return;
            }

            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(cdmaGridView);
            row.Cells[KeyColumnNumber].Value = name;
            row.Cells[ValueColumnNumber].Value = value;
            row.Cells[ValueColumnNumber].Style.ForeColor = foreColor;
            row.Cells[WarningColumnNumber].Tag = error;
            // Writes the icon or null in both cases, which gives the same result as the other add
            // methods for a new row.
            row.Cells[WarningColumnNumber].Value = error != null ? Properties.Resources.WarningIcon : null;
            // The section grows by each added row's height, matching the other sections.
            cdmaInfoSection.Height += row.Height;
            cdmaGridView.Rows.Add(row);
        }

        public void CollapseCdmaInfoSection()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(CollapseCdmaInfoSection));
                return;
            }

            cdmaInfoSection.IsExpanded = false;
        }

        public void HideCdmaInfoSpinningControl()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(HideCdmaInfoSpinningControl));
                return;
            }

            cdmaInfoSection.IsBusy = false;
        }

        #endregion

        #region Event Handling

        #region gridView

        /// <summary>
        /// The four grid click handlers differ only in the grid they pass, so each menu action
        /// applies to the grid that was clicked.
        /// </summary>
        private void HandleDataGridViewBasicClick(object sender, MouseEventArgs e)
        {
            ShowContextMenu(gridViewBasic, e);
        }

        private void HandleDataGridViewExtendedClick(object sender, MouseEventArgs e)
        {
            ShowContextMenu(gridViewExtended, e);
        }

        private void HandleDataGridViewLifeTimerClick(object sender, MouseEventArgs e)
        {
            ShowContextMenu(gridViewLifeTimer, e);
        }

        private void HandleDataGridViewCdmaClick(object sender, MouseEventArgs e)
        {
            ShowContextMenu(cdmaGridView, e);
        }

        #endregion

        #region Section expanded

        private void HandleBasicInfoSectionExpandedChanged(object sender, ExpandedChangedEventArgs e)
        {
            // Only an expand reaches the presenter; collapses, including the ones made by Collapse
            // methods, are ignored.
            if (e.IsExpanded)
            {
                presenter.OnBasicSectionExpanded();
            }
        }

        private void HandleExtendedInfoSectionExpandedChanged(object sender, ExpandedChangedEventArgs e)
        {
            if (e.IsExpanded)
            {
                // Brought to the front before the presenter is told, so the expanded extended
                // section draws above its docked siblings.
                extendedInfoSection.BringToFront();
                presenter.OnExtendedSectionExpanded();
            }
        }

        private void HandleLifeTimerInfoSectionExpandedChanged(object sender, ExpandedChangedEventArgs e)
        {
            if (e.IsExpanded)
            {
                presenter.OnLifeTimerSectionExpanded();
            }
        }

        private void HandleCdmaSectionExpandedChanged(object sender, ExpandedChangedEventArgs e)
        {
            if (e.IsExpanded)
            {
                presenter.OnCdmaSectionExpanded();
            }
        }

        #endregion

        private void HandleAutoReadCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // Sends the check box's current state whether the user or
            // SetReadInfoAutomaticallyCheckBoxChacked changed it.
            presenter.OnReadInfoAutomaticallyCheckBoxCheckedChanged(autoReadCheckBox.Checked);
        }

        private void ShowContextMenu(DataGridView dataGridView, MouseEventArgs e)
        {
            // Only right-clicks open the menu; left-clicks are left to the grid's own selection
            // handling.
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hit = dataGridView.HitTest(e.X, e.Y);
                // A right-click on a cell also selects that row, because the grid selects full
                // rows. A click on empty grid space opens the menu without changing the selection.
                if (hit.Type == DataGridViewHitTestType.Cell)
                {
                    dataGridView.Rows[hit.RowIndex].Selected = true;
                }

                contextMenuStrip.Show(dataGridView, e.Location);
                // Records the grid after the menu opens, so the menu items operate on the grid
                // that was right-clicked.
                selectedGrid = dataGridView;
            }
        }

        private void SelectAllToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Marks every row of the recorded grid as selected without reading or copying any
            // values.
            foreach (DataGridViewRow row in selectedGrid.Rows)
            {
                row.Selected = true;
            }
        }

        private void CopyToolStripMenuItemClick(object sender, EventArgs e)
        {
            // With nothing selected the method returns before building any text, so the clipboard
            // is left unchanged.
            if (selectedGrid.SelectedRows.Count <= 0)
            {
                return;
            }

            Dictionary<string, string> rows = new Dictionary<string, string>();

            // Walks SelectedRows from its last index down to 0 and keys each entry by the name
            // cell's text.
            for (int i = selectedGrid.SelectedRows.Count - 1; i >= 0; i--)
            {
                DataGridViewRow row = selectedGrid.SelectedRows[i];
                rows.Add((string)row.Cells[KeyColumnNumber].Value, (string)row.Cells[ValueColumnNumber].Value);
            }

            StringBuilder data = new StringBuilder(500);

            foreach (KeyValuePair<string, string> row in rows)
            {
                // Each entry becomes one line of name, tab, value. For example, the pairs (A, 1)
                // and (B, 2) produce "A\t1", a newline, then "B\t2".
                data.AppendFormat("{0}\t{1}{2}", row.Key, row.Value, Environment.NewLine);
            }

            // Removes the newline after the last line, so the copied text ends with the last
            // value.
            data.Remove(data.Length - Environment.NewLine.Length, Environment.NewLine.Length);
            presenter.CopyToClipboard(data);
        }

        private void HandleWarningGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            // RowIndex is -1 for header clicks, and only the warning column at index 0 is handled.
            // Clicks on rows without an error still pass a null exception to the presenter.
            if (grid != null && e.ColumnIndex == WarningColumnNumber && e.RowIndex >= 0)
            {
                presenter.OnWarningCellClicked((Exception)grid[e.ColumnIndex, e.RowIndex].Tag);
            }
        }

        #endregion Event Handling
    }
}

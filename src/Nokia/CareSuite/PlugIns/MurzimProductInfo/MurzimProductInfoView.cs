/*
 * Shows product information in three collapsible sections, basic, extended and life timer, each
 * holding a read-only grid of warning icon, name and value, under a check box for automatic
 * reading. The constructor builds a model and a presenter and hands this control to it. The
 * presenter then fills, clears and sizes the grids through the public methods, each of which first
 * moves itself onto the UI thread. User actions go the other way: expanding a section, toggling
 * the check box, clicking a warning icon and copying rows each call a presenter method. One
 * context menu serves all three grids, and selectedGrid records which grid it acts on.
 */
namespace Nokia.CareSuite.PlugIns.MurzimProductInfo
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using Nokia.CareSuite.PlugIns.Policy;
    using Nokia.CareSuite.PlugIns.ProductSoftwareStatus;
    using Nokia.CareSuite.Preferences;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.CareSuite.Reporting.ActionReporting;
    using Nokia.CareSuite.UI.Controls;
    using Nokia.CareSuite.UI.Controls.Buttons;
    using Nokia.RD.PlugIn.Attributes;

    /// <summary>
    /// MurzimProductInfoView.
    /// </summary>
    [PlugIn]
    [Feature("Product Info", typeof(Properties.Resources), "Feature_DisplayName", "Feature_Icon")]
    [FeatureImplementation("Murzim")]
    public class MurzimProductInfoView : UserControl, IMurzimProductInfoView, IActivatable
    {
        /// <summary>
        /// These indices follow the column order in each grid's Columns.AddRange. Reordering the
        /// columns there breaks every row access in this class.
        /// </summary>
        private const int WarningColumnNumber = 0;
        private const int KeyColumnNumber = 1;
        private const int ValueColumnNumber = 2;
        /// <summary>
        /// Created once in the constructor and never replaced. Every user event handler below calls
        /// into it, so none of them may run before the constructor has assigned it.
        /// </summary>
        private readonly MurzimProductInfoPresenter presenter;
        /// <summary>
        /// Set by ShowContextMenu on each right-click and read by the Copy and Select all handlers.
        /// It starts out null and keeps pointing at the last right-clicked grid until another one
        /// is right-clicked.
        /// </summary>
        private DataGridView selectedGrid;
        /// <summary>
        /// Owns the context menu strip and the two components built with it in InitializeComponent.
        /// Dispose releases it, and them with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private Nokia.CareSuite.UI.Controls.Plugin.Section basicInfoSection;
        private System.Windows.Forms.DataGridView gridViewBasic;
        private Nokia.CareSuite.UI.Controls.CareSuitePanel autoReadPanel;
        private Nokia.CareSuite.UI.Controls.CareSuiteCheckBox autoReadCheckBox;
        /// <summary>
        /// Image column at index 0 of the basic grid. It is created hidden, and only
        /// SetBasicWarningColumnVisible shows it.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn BasicWarningColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn NameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValueColumn;
        private Nokia.CareSuite.UI.Controls.Buttons.CollapseButton SectionHeader;
        private Nokia.CareSuite.UI.Controls.Plugin.Section lifeTimerInfoSection;
        private System.Windows.Forms.DataGridView gridViewLifeTimer;
        /// <summary>
        /// Image column at index 0 of the life timer grid, created hidden like the basic one and
        /// shown only through SetLifeTimerWarningColumnVisible.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn LifeTimerWarningColumn;
        /// <summary>
        /// Name and value columns of the life timer grid, at indices 1 and 2, matching
        /// KeyColumnNumber and ValueColumnNumber.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Nokia.CareSuite.UI.Controls.Plugin.SectionContent InternalPanel;
        private Nokia.CareSuite.UI.Controls.Plugin.Section extendedInfoSection;
        private System.Windows.Forms.DataGridView gridViewExtended;
        /// <summary>
        /// Image column at index 0 of the extended grid, created hidden and shown only through
        /// SetExtendedWarningColumnVisible.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn ExtendedWarningColumn;
        /// <summary>
        /// Name and value columns of the extended grid, at indices 1 and 2, matching
        /// KeyColumnNumber and ValueColumnNumber.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimProductInfoView"/> class.
        /// </summary>
        /// <param name="murzimNcsd">Murzim ncsd</param>
        /// <param name="murzimLabel">The MurzimLabel</param>
        /// <param name="preferences">Preferences instance</param>
        /// <param name="reporting">Reporting instance</param>
        /// <param name="productSoftwareStatus">productSoftwareStatus instance</param>
        /// <param name="displayPolicy">displayPolicy instance</param>
        [CLSCompliant(false)]
        public MurzimProductInfoView(IMurzimNcsd murzimNcsd, IMurzimLabel murzimLabel, IPreferences preferences, IActionReporting reporting, IProductSoftwareStatus productSoftwareStatus, IDisplayPolicy displayPolicy)
        {
            // Creates every control and wires the grid, menu and check box events. The section
            // ExpandedChanged handlers are attached only further down.
            this.InitializeComponent();
            this.autoReadCheckBox.Adapter = CareSuiteCheckBoxAdapter.Instance;
            // Image columns draw a placeholder image for null cells by default. Clearing NullValue
            // leaves rows without an error blank in the warning column, because only failed rows
            // ever get a Value.
            this.BasicWarningColumn.DefaultCellStyle.NullValue = null;
            this.ExtendedWarningColumn.DefaultCellStyle.NullValue = null;
            this.LifeTimerWarningColumn.DefaultCellStyle.NullValue = null;

            // The presenter is built only after InitializeComponent, because every view method it
            // may call touches controls that must already exist.
            var model = new MurzimProductInfoModel(murzimNcsd, murzimLabel, preferences, reporting, productSoftwareStatus, displayPolicy);
            // The presenter gets this view and the model. From here on it drives the view through
            // the public methods, and the handlers forward user actions to it.
            this.presenter = new MurzimProductInfoPresenter(this, model);

            this.basicInfoSection.SectionStyle = HeaderSectionStyle.SectionHeaderWhiteBackLightDarkText;
            this.extendedInfoSection.SectionStyle = HeaderSectionStyle.SectionHeaderWhiteBackLightDarkText;
            this.lifeTimerInfoSection.SectionStyle = HeaderSectionStyle.SectionHeaderWhiteBackLightDarkText;

            // These handlers are attached only after InitializeComponent has set IsExpanded on
            // each section, so those setup assignments never reach the presenter.
            this.basicInfoSection.ExpandedChanged += this.HandleBasicInfoSectionExpandedChanged;
            this.extendedInfoSection.ExpandedChanged += this.HandleExtendedInfoSectionExpandedChanged;
            this.lifeTimerInfoSection.ExpandedChanged += this.HandleLifeTimerInfoSectionExpandedChanged;
            // Nothing in this class sets the life timer section visible again, so its rows are
            // added to a hidden section.
            this.lifeTimerInfoSection.Visible = false;
        }

        /// <inheritdoc />
        void IActivatable.Activate()
        {
            // Explicit interface implementation: activation can only be reached through
            // IActivatable, and it does nothing here beyond passing the call to the presenter.
            this.presenter.Activate();
        }

        /// <inheritdoc />
        void IActivatable.Deactivate()
        {
            // Forwards deactivation to the presenter. The view keeps its rows and settings.
            this.presenter.Deactivate();
        }

        /// <summary>
        /// Enable the control.
        /// </summary>
        /// <param name="enabled">Enabled or not</param>
        public void SetEnabled(bool enabled)
        {
            // Every public view method is called from worker threads. It re-runs itself on the UI
            // thread through Invoke, which blocks the caller until the control has been updated.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.SetEnabled(enabled)));
                return;
            }

            // All three headers switch style together. The sections themselves stay enabled; only
            // the header look changes.
            HeaderSectionStyle border = enabled ? HeaderSectionStyle.SectionHeaderWhiteBackLightDarkText : HeaderSectionStyle.Disabled;
            // The hidden life timer header is restyled too, so all three stay in step whether or
            // not the section is shown.
            this.basicInfoSection.Header.Style = border;
            this.extendedInfoSection.Header.Style = border;
            this.lifeTimerInfoSection.Header.Style = border;
        }

        /// <summary>
        /// Shows the warning dialog
        /// </summary>
        /// <param name="error">Exception in warning</param>
        public void ShowWarningDialog(System.Exception error)
        {
            // Before the control's window handle exists, InvokeRequired is false, so a call made
            // from a worker thread at that point runs directly on that thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.ShowWarningDialog(error)));
                return;
            }

            // error must not be null, because its Message is read. The dialog is modal and is
            // disposed after it closes.
            using (var dialog = new Nokia.CareSuite.UI.Controls.WarningDialog.WarningDialog(error.Message, Properties.Resources.ReadingFailed, MessageBoxButtons.OK))
            {
                // ShowDialog blocks the UI thread until the user closes the dialog. Because the
                // worker reached this point through Invoke, it also waits until then.
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Sets read info automatically check box chacked.
        /// </summary>
        /// <param name="readProductInfoAutomatically">readProductInfoAutomatically setting</param>
        public void SetReadInfoAutomaticallyCheckBoxChacked(bool readProductInfoAutomatically)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.SetReadInfoAutomaticallyCheckBoxChacked(readProductInfoAutomatically)));
                return;
            }

            // When the value differs, this assignment runs HandleAutoReadCheckBoxCheckedChanged
            // synchronously, still inside the Invoke. The presenter callback therefore finishes
            // before the calling thread resumes.
            this.autoReadCheckBox.Checked = readProductInfoAutomatically;
        }

        /// <summary>
        /// Expands the basic product info control.
        /// </summary>
        public void ExpandBasicInfoSection()
        {
            if (this.InvokeRequired)
            {
                // No arguments are needed, so the method group is passed to MethodInvoker directly
                // instead of a lambda.
                this.Invoke(new MethodInvoker(this.ExpandBasicInfoSection));
                return;
            }

            // The handler is detached while expanding, so expanding from code does not call
            // presenter.OnBasicSectionExpanded. Only a user expanding the section reaches the
            // presenter. Collapsing needs no such guard, because the handler ignores collapse
            // events.
            this.basicInfoSection.ExpandedChanged -= this.HandleBasicInfoSectionExpandedChanged;
            this.basicInfoSection.IsExpanded = true;
            // Reattached right away so a later expansion by the user is reported again. The -=
            // then += pair leaves exactly one subscription in place.
            this.basicInfoSection.ExpandedChanged += this.HandleBasicInfoSectionExpandedChanged;
        }

        /// <summary>
        /// Collapses the basic product info control.
        /// </summary>
        public void CollapseBasicInfoSection()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.CollapseBasicInfoSection));
                return;
            }

            // Setting IsExpanded from code raises ExpandedChanged, but the handler does nothing on
            // collapse, so no guard is needed here.
            this.basicInfoSection.IsExpanded = false;
        }

        /// <summary>
        /// Shows the spinning control.
        /// </summary>
        public void ShowBasicInfoSpinningControl()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.ShowBasicInfoSpinningControl));
                return;
            }

            // A plain flag: one HideBasicInfoSpinningControl clears it no matter how many Show
            // calls came before.
            this.basicInfoSection.IsBusy = true;
        }

        /// <summary>
        /// Hides the spinning control.
        /// </summary>
        public void HideBasicInfoSpinningControl()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.HideBasicInfoSpinningControl));
                return;
            }

            this.basicInfoSection.IsBusy = false;
        }

        /// <summary>
        /// Sets basic warning column visible / invisble.
        /// </summary>
        /// <param name="visible">Visible or not</param>
        public void SetBasicWarningColumnVisible(bool visible)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.SetBasicWarningColumnVisible(visible)));
                return;
            }

            // Rows always keep their exception in Tag and their icon in Value. This only decides
            // whether the column, and therefore the icon and its click, is on screen.
            this.BasicWarningColumn.Visible = visible;
        }

        /// <summary>
        /// Adds a row to the grid
        /// </summary>
        /// <param name="name">First column text</param>
        /// <param name="value">Second column text</param>
        /// <param name="error">Warning</param>
        /// <param name="foreColor">Text Color</param>
        public void AddBasicProductInfoRow(string name, string value, System.Exception error, System.Drawing.Color foreColor)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.AddBasicProductInfoRow(name, value, error, foreColor)));
                return;
            }

            // The row is built detached and only joins the grid at Rows.Add, so its cells can be
            // filled without the grid redrawing between steps.
            var row = new DataGridViewRow();
            // CreateCells builds cells matching the grid's column order: warning, name, value.
            // That order is what the column-number constants index.
            row.CreateCells(this.gridViewBasic);
            row.Cells[KeyColumnNumber].Value = name;
            row.Cells[ValueColumnNumber].Value = value;
            // Only the value cell takes the caller's color. The name cell keeps the black text of
            // its column style.
            row.Cells[ValueColumnNumber].Style.ForeColor = foreColor;
            // The exception is kept in the warning cell's Tag so HandleWarningGridCellClick can
            // hand it to the presenter when the icon is clicked. For rows without an error the Tag
            // is null.
            row.Cells[WarningColumnNumber].Tag = error;
            if (error != null)
            {
                // Without an error Value stays null, which the cleared NullValue draws as an empty
                // cell.
                row.Cells[WarningColumnNumber].Value = Properties.Resources.WarningIcon;
            }

            // The section grows by each row as it arrives so rows stay visible while reading.
            // FitBasicProductInfoHeight later replaces this running total with an exact one.
            this.basicInfoSection.Height += row.Height;
            // row.Height is read before Add, while the row is still detached. With AllCells row
            // autosizing, the row's final height can differ, which the Fit method later corrects.
            this.gridViewBasic.Rows.Add(row);
        }

        /// <summary>
        /// Updates a row to the grid
        /// </summary>
        /// <param name="name">First column text</param>
        /// <param name="value">Second column text</param>
        /// <param name="error">Warning</param>
        /// <param name="foreColor">Text Color</param>
        public void UpdateBasicProductInfoRow(string name, string value, System.Exception error, System.Drawing.Color foreColor)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.UpdateBasicProductInfoRow(name, value, error, foreColor)));
                return;
            }

            // When no row has that name, nothing changes and no row is added. The section height
            // is not touched either way.
            foreach (DataGridViewRow row in this.gridViewBasic.Rows)
            {
                // Rows are matched by their Name text, and every row with that name is updated.
                // Each row's Name cell must hold a value, since ToString is called on it.
                if (row.Cells[KeyColumnNumber].Value.ToString() == name)
                {
                    row.Cells[ValueColumnNumber].Value = value;
                    row.Cells[ValueColumnNumber].Style.ForeColor = foreColor;
                    row.Cells[WarningColumnNumber].Tag = error;
                    // Unlike the Add methods, this also resets Value to null when the error is
                    // gone, so a row that recovers loses its icon.
                    row.Cells[WarningColumnNumber].Value = error != null ? Properties.Resources.WarningIcon : null;
                }
            }
        }

        /// <summary>
        /// Clear the basic information from the grid.
        /// </summary>
        public void ClearBasicInfo()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.ClearBasicInfo()));
                return;
            }

            // Rows are removed but the section height is not reset. The matching Fit method has to
            // be called afterwards to shrink it.
            this.gridViewBasic.Rows.Clear();
        }

        /// <summary>
        /// Resize basicproductInfo control at runtime
        /// </summary>
        public void FitBasicProductInfoHeight()
        {
            // Call this after a batch of Add or Clear calls. Until then the section height is
            // whatever the running total or the previous fit left.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.FitBasicProductInfoHeight()));
                return;
            }

            // Height is the summed row heights plus 26 for the section header, or 100 when the
            // grid is empty. For example, three rows of 22 give 66 + 26 = 92. This overwrites the
            // running total kept by AddBasicProductInfoRow.
            this.basicInfoSection.Height = this.gridViewBasic.RowCount > 0 ? this.CalculateHeight(this.gridViewBasic) + 26 : 100;
        }

        /// <summary>
        /// Collapses the extended product info control.
        /// </summary>
        public void CollapseExtendedInfoSection()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.CollapseExtendedInfoSection));
                return;
            }

            // Collapsing from code raises ExpandedChanged too, and the extended handler ignores it
            // just like the basic one does.
            this.extendedInfoSection.IsExpanded = false;
        }

        /// <summary>
        /// Shows the extended info spinning control.
        /// </summary>
        public void ShowExtendedInfoSpinningControl()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.ShowExtendedInfoSpinningControl));
                return;
            }

            // Like the basic spinner, a single Hide call clears it.
            this.extendedInfoSection.IsBusy = true;
        }

        /// <summary>
        /// Hides the extended info spinning control.
        /// </summary>
        public void HideExtendedInfoSpinningControl()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.HideExtendedInfoSpinningControl));
                return;
            }

            this.extendedInfoSection.IsBusy = false;
        }

        /// <summary>
        /// Adds a extended product info row.
        /// </summary>
        /// <param name="name">Property name.</param>
        /// <param name="value">Property value.</param>
        /// <param name="error">The exception thrown while executing the operation. Can be null.</param>
        /// <param name="foreColor">Foreground color of the text.</param>
        public void AddExtendedProductInfoRow(string name, string value, System.Exception error, System.Drawing.Color foreColor)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.AddExtendedProductInfoRow(name, value, error, foreColor)));
                return;
            }

            var row = new DataGridViewRow();
            // Cells follow the extended grid's columns: warning, name, value, the same layout the
            // column-number constants assume.
            row.CreateCells(this.gridViewExtended);
            row.Cells[KeyColumnNumber].Value = name;
            row.Cells[ValueColumnNumber].Value = value;
            row.Cells[ValueColumnNumber].Style.ForeColor = foreColor;
            // Values longer than 25 characters get a double-height row of 44 instead of 22, since
            // the value cell wraps. A 30-character value gives 44 and a 10-character value gives
            // 22. value must not be null here, because Length is read.
            row.Height = value.Length > 25 ? 44 : 22;
            // The exception waits in Tag for HandleWarningGridCellClick. It is null when the
            // property was read without error.
            row.Cells[WarningColumnNumber].Tag = error;
            if (error != null)
            {
                row.Cells[WarningColumnNumber].Value = Properties.Resources.WarningIcon;
            }

            // Grows the section by the 22 or 44 just set on the row, so ten short values add 220
            // before any fit.
            this.extendedInfoSection.Height += row.Height;
            // The extended grid has no scroll bars, so a row only shows if the section is tall
            // enough, which the running total above and FitExtendedProductInfoHeight provide.
            this.gridViewExtended.Rows.Add(row);
        }

        /// <summary>
        /// Clears the grid of extended info.
        /// </summary>
        public void ClearExtendedInfo()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.ClearExtendedInfo()));
                return;
            }

            // As with the basic grid, the section keeps its height until
            // FitExtendedProductInfoHeight runs.
            this.gridViewExtended.Rows.Clear();
        }

        /// <summary>
        /// Sets the extended warning column visible.
        /// </summary>
        /// <param name="visible">Visible of the warning column.</param>
        public void SetExtendedWarningColumnVisible(bool visible)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.SetExtendedWarningColumnVisible(visible)));
                return;
            }

            // Only affects display. The icons and exceptions stay on the rows while the column is
            // hidden.
            this.ExtendedWarningColumn.Visible = visible;
        }

        /// <summary>
        /// Fits the extended product info height.
        /// </summary>
        public void FitExtendedProductInfoHeight()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.FitExtendedProductInfoHeight()));
                return;
            }

            // Same rule as the basic section. If rows of 22 and 44 keep those heights, the section
            // becomes 66 + 26 = 92, and an empty grid gives 100.
            this.extendedInfoSection.Height = this.gridViewExtended.RowCount > 0 ? this.CalculateHeight(this.gridViewExtended) + 26 : 100;
        }

        /// <summary>
        /// Collapses the life timer info control.
        /// </summary>
        public void CollapseLifeTimerInfoSection()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.CollapseLifeTimerInfoSection));
                return;
            }

            // The life timer handler also ignores collapse events, so this never reaches the
            // presenter.
            this.lifeTimerInfoSection.IsExpanded = false;
        }

        /// <summary>
        /// Shows the life timer info spinning control.
        /// </summary>
        public void ShowLifeTimerInfoSpinningControl()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.ShowLifeTimerInfoSpinningControl));
                return;
            }

            // Sets the busy flag of the hidden life timer section. A single Hide call clears it.
            this.lifeTimerInfoSection.IsBusy = true;
        }

        /// <summary>
        /// Hides the life timer info spinning control.
        /// </summary>
        public void HideLifeTimerInfoSpinningControl()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.HideLifeTimerInfoSpinningControl));
                return;
            }

            this.lifeTimerInfoSection.IsBusy = false;
        }

        /// <summary>
        /// Adds a lifeTimer product info row.
        /// </summary>
        /// <param name="name">Property name.</param>
        /// <param name="value">Property value.</param>
        /// <param name="error">The exception thrown while executing the operation. Can be null.</param>
        /// <param name="foreColor">Foreground color of the text.</param>
        public void AddLifeTimerProductInfoRow(string name, string value, System.Exception error, System.Drawing.Color foreColor)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.AddLifeTimerProductInfoRow(name, value, error, foreColor)));
                return;
            }

            var row = new DataGridViewRow();
            // Cells follow the life timer grid's columns: warning, name, value.
            row.CreateCells(this.gridViewLifeTimer);
            row.Cells[KeyColumnNumber].Value = name;
            row.Cells[ValueColumnNumber].Value = value;
            row.Cells[ValueColumnNumber].Style.ForeColor = foreColor;
            // Stored so a click on the icon can give the exception to the presenter. It is null
            // for rows read without error.
            row.Cells[WarningColumnNumber].Tag = error;
            if (error != null)
            {
                row.Cells[WarningColumnNumber].Value = Properties.Resources.WarningIcon;
            }

            // Rows keep their default height here, unlike the extended grid, so the running total
            // uses whatever height the detached row reports.
            this.lifeTimerInfoSection.Height += row.Height;
            this.gridViewLifeTimer.Rows.Add(row);
        }

        /// <summary>
        /// Clears the grid of lifeTimer info.
        /// </summary>
        public void ClearLifeTimerInfo()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.ClearLifeTimerInfo()));
                return;
            }

            // Section height stays until FitLifeTimerProductInfoHeight runs.
            this.gridViewLifeTimer.Rows.Clear();
        }

        /// <summary>
        /// Sets the lifeTimer warning column visible.
        /// </summary>
        /// <param name="visible">Visible of the warning column.</param>
        public void SetLifeTimerWarningColumnVisible(bool visible)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.SetLifeTimerWarningColumnVisible(visible)));
                return;
            }

            // Display only. The exceptions stay in the rows' Tags either way.
            this.LifeTimerWarningColumn.Visible = visible;
        }

        /// <summary>
        /// Fits the lifeTimer product info height.
        /// </summary>
        public void FitLifeTimerProductInfoHeight()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.FitLifeTimerProductInfoHeight()));
                return;
            }

            // Same formula as the other sections. Since this grid has no scroll bars either, the
            // section must cover every row for all of them to show.
            this.lifeTimerInfoSection.Height = this.gridViewLifeTimer.RowCount > 0 ? this.CalculateHeight(this.gridViewLifeTimer) + 26 : 100;
        }

        /// <summary>
        /// Calculates the height of a grid
        /// </summary>
        /// <param name="grid">The grid whose rows are measured</param>
        /// <returns>The height of the rows contained in the grid </returns>
        private int CalculateHeight(DataGridView grid)
        {
            // An empty grid sums to 0, but the Fit methods check RowCount first and use 100
            // instead.
            return grid.Rows.Cast<DataGridViewRow>().Sum(row => row.Height);
        }

        /// <summary>
        /// Each grid has its own MouseClick handler, so ShowContextMenu gets the grid directly
        /// instead of casting sender.
        /// </summary>
        private void HandleDataGridViewBasicClick(object sender, MouseEventArgs e)
        {
            this.ShowContextMenu(this.gridViewBasic, e);
        }

        private void HandleDataGridViewExtendedClick(object sender, MouseEventArgs e)
        {
            this.ShowContextMenu(this.gridViewExtended, e);
        }

        private void HandleDataGridViewLifeTimerClick(object sender, MouseEventArgs e)
        {
            this.ShowContextMenu(this.gridViewLifeTimer, e);
        }

        private void HandleBasicInfoSectionExpandedChanged(object sender, Nokia.CareSuite.UI.Controls.Buttons.ExpandedChangedEventArgs e)
        {
            // Collapse events are ignored; only expanding asks the presenter to act.
            if (e.IsExpanded)
            {
                // Reached only when the user expands the section, because ExpandBasicInfoSection
                // detaches this handler while it expands from code.
                this.presenter.OnBasicSectionExpanded();
            }
        }

        private void HandleExtendedInfoSectionExpandedChanged(object sender, Nokia.CareSuite.UI.Controls.Buttons.ExpandedChangedEventArgs e)
        {
            if (e.IsExpanded)
            {
                // With every section docked Top, the frontmost control is docked last.
                // BringToFront keeps the extended section below the others when it opens.
                this.extendedInfoSection.BringToFront();
                this.presenter.OnExtendedSectionExpanded();
            }
        }

        private void HandleLifeTimerInfoSectionExpandedChanged(object sender, Nokia.CareSuite.UI.Controls.Buttons.ExpandedChangedEventArgs e)
        {
            if (e.IsExpanded)
            {
                // Only a user expansion gets here, since no method in this class expands the life
                // timer section.
                this.presenter.OnLifeTimerSectionExpanded();
            }
        }

        /// <summary>
        /// The handler is wired in InitializeComponent, before the constructor builds the
        /// presenter. Setting Checked anywhere before the presenter is assigned would therefore
        /// reach a null presenter.
        /// </summary>
        private void HandleAutoReadCheckBoxCheckedChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged also fires when SetReadInfoAutomaticallyCheckBoxChacked changes
            // Checked from code. The presenter therefore also hears about values it pushed itself,
            // whenever they differ from the current state.
            this.presenter.OnReadInfoAutomaticallyCheckBoxCheckedChanged(this.autoReadCheckBox.Checked);
        }

        /// <summary>
        /// Shows the context menu strip
        /// </summary>
        /// <param name="dataGridView">DataGridView</param>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        private void ShowContextMenu(DataGridView dataGridView, MouseEventArgs e)
        {
            // Left clicks are ignored here, but the same click still raises CellClick, which
            // HandleWarningGridCellClick handles on its own.
            if (e.Button == MouseButtons.Right)
            {
                // MouseClick coordinates are relative to the grid, which is what HitTest expects.
                DataGridView.HitTestInfo info = dataGridView.HitTest(e.X, e.Y);
                // A right-click on the empty area below the rows still opens the menu, but leaves
                // the selection as it is.
                if (info.Type == DataGridViewHitTestType.Cell)
                {
                    // Selecting the clicked row does not clear other selected rows. Copy then
                    // takes the earlier selection plus this row.
                    dataGridView.Rows[info.RowIndex].Selected = true;
                }

                // Show returns without waiting for a choice, so selectedGrid is set before any
                // menu item can be clicked.
                this.contextMenuStrip.Show(dataGridView, e.Location);
                // Copy and Select all act on whichever grid was right-clicked last, not on the
                // grid that has focus.
                this.selectedGrid = dataGridView;
            }
        }

        private void SelectAllToolStripMenuItemClick(object sender, System.EventArgs e)
        {
            // Selects every row of the last right-clicked grid. The selection then feeds Copy.
            foreach (DataGridViewRow row in this.selectedGrid.Rows)
            {
                // With FullRowSelect every cell of each row becomes selected. Nothing is copied
                // until Copy is chosen.
                row.Selected = true;
            }
        }

        private void CopyToolStripMenuItemClick(object sender, System.EventArgs e)
        {
            // With nothing selected, nothing is built and the clipboard is left unchanged.
            if (this.selectedGrid.SelectedRows.Count <= 0)
            {
                return;
            }

            // Maps each selected row's name to its value. It is enumerated below to build the
            // text.
            var stringsToCopy = new System.Collections.Generic.Dictionary<string, string>();
            // SelectedRows lists the most recently selected row first, so walking it backwards
            // visits rows in the order they were selected.
            for (int i = this.selectedGrid.SelectedRows.Count - 1; i >= 0; i--)
            {
                // Each entry of SelectedRows is a whole row, because every grid uses
                // FullRowSelect.
                DataGridViewRow row = this.selectedGrid.SelectedRows[i];
                // Keys are the Name cells, so two selected rows with the same name make Add throw
                // ArgumentException, and a null name throws ArgumentNullException. Both cells are
                // cast to string, which holds because the Add methods only store strings there.
                stringsToCopy.Add((string)row.Cells[KeyColumnNumber].Value, (string)row.Cells[ValueColumnNumber].Value);
            }

            // 500 is only the starting capacity. The builder grows if the rows need more.
            var copiedString = new System.Text.StringBuilder(500);
            foreach (var pair in stringsToCopy)
            {
                // Each row becomes the name, a tab, the value and a newline, so the text pastes
                // into two spreadsheet columns.
                copiedString.AppendFormat("{0}\t{1}{2}", pair.Key, pair.Value, System.Environment.NewLine);
            }

            // Drops the trailing newline after the last row. The count check above guarantees at
            // least one line was appended, so the length never goes negative. For two rows "A" =
            // "1" and "B" = "2" the result is "A\t1\r\nB\t2".
            copiedString.Remove(copiedString.Length - System.Environment.NewLine.Length, System.Environment.NewLine.Length);
            // The presenter receives the builder rather than a string and does the clipboard work
            // itself.
            this.presenter.CopyToClipboard(copiedString);
        }

        private void HandleWarningGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // All three grids share this handler, so the clicked grid comes from sender.
            DataGridView grid = sender as DataGridView;
            // RowIndex is -1 for header clicks, and column 0 is the warning column in every grid.
            // A hidden warning column cannot be clicked, so nothing reaches the presenter then.
            if (grid != null && e.ColumnIndex == WarningColumnNumber && e.RowIndex >= 0)
            {
                // Only clicks in the warning column reach the presenter. The Tag may be null when
                // the row had no error.
                this.presenter.OnWarningCellClicked(grid[e.ColumnIndex, e.RowIndex].Tag as System.Exception);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                // Releases the context menu strip and the components created with this container.
                this.components.Dispose();
            }

            // The base class disposes the child controls, which include the three sections, their
            // grids and the check box panel.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three sections with identical grid layouts and the check box panel, with
        /// layout suspended until the end. Dock Top stacks from the last-added control, so the
        /// Controls.Add order near the end puts the check box panel on top, then the basic, life
        /// timer and extended sections. The extended and life timer grids have no scroll bars, so
        /// their sections must be sized to fit all rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.basicInfoSection = new Nokia.CareSuite.UI.Controls.Plugin.Section();
            this.gridViewBasic = new System.Windows.Forms.DataGridView();
            this.BasicWarningColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.autoReadPanel = new Nokia.CareSuite.UI.Controls.CareSuitePanel();
            this.autoReadCheckBox = new Nokia.CareSuite.UI.Controls.CareSuiteCheckBox();
            this.InternalPanel = new Nokia.CareSuite.UI.Controls.Plugin.SectionContent(this.components);
            this.SectionHeader = new Nokia.CareSuite.UI.Controls.Buttons.CollapseButton(this.components);
            this.lifeTimerInfoSection = new Nokia.CareSuite.UI.Controls.Plugin.Section();
            this.gridViewLifeTimer = new System.Windows.Forms.DataGridView();
            this.LifeTimerWarningColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.extendedInfoSection = new Nokia.CareSuite.UI.Controls.Plugin.Section();
            this.gridViewExtended = new System.Windows.Forms.DataGridView();
            this.ExtendedWarningColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip.SuspendLayout();
            this.basicInfoSection.InternalPanel.SuspendLayout();
            this.basicInfoSection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.gridViewBasic).BeginInit();
            this.autoReadPanel.SuspendLayout();
            this.lifeTimerInfoSection.InternalPanel.SuspendLayout();
            this.lifeTimerInfoSection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.gridViewLifeTimer).BeginInit();
            this.extendedInfoSection.InternalPanel.SuspendLayout();
            this.extendedInfoSection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.gridViewExtended).BeginInit();
            this.SuspendLayout();

            // contextMenuStrip
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.copyToolStripMenuItem, this.selectAllToolStripMenuItem });
            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Size = new System.Drawing.Size(163, 48);

            // copyToolStripMenuItem
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItemClick);

            // selectAllToolStripMenuItem
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A;
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.selectAllToolStripMenuItem.Text = "Select all";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.SelectAllToolStripMenuItemClick);

            // basicInfoSection
            this.basicInfoSection.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.basicInfoSection.BackColor = System.Drawing.Color.Transparent;
            this.basicInfoSection.Dock = System.Windows.Forms.DockStyle.Top;
            this.basicInfoSection.Header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.basicInfoSection.Header.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.basicInfoSection.Header.DialogResult = System.Windows.Forms.DialogResult.No;
            this.basicInfoSection.Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.basicInfoSection.Header.Enabled = true;
            this.basicInfoSection.Header.Font = new System.Drawing.Font("Nokia Standard Multiscript", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.basicInfoSection.Header.ForeColor = System.Drawing.Color.Black;
            this.basicInfoSection.Header.Height = 26;
            this.basicInfoSection.Header.Image = null;
            this.basicInfoSection.Header.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.basicInfoSection.Header.IsExpanded = false;
            this.basicInfoSection.Header.LineColor = System.Drawing.Color.Black;
            this.basicInfoSection.Header.Location = new System.Drawing.Point(0, 0);
            this.basicInfoSection.Header.Margin = new System.Windows.Forms.Padding(0);
            this.basicInfoSection.Header.Name = "SectionHeader";
            this.basicInfoSection.Header.Size = new System.Drawing.Size(212, 26);
            this.basicInfoSection.Header.Style = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.SectionHeaderWhiteBackLightDarkText;
            this.basicInfoSection.Header.TabIndex = 0;
            this.basicInfoSection.Header.Text = "Basic info";
            this.basicInfoSection.Header.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.basicInfoSection.Header.UseVisualStyleBackColor = false;
            this.basicInfoSection.InternalPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.basicInfoSection.InternalPanel.BackColor = System.Drawing.Color.Transparent;
            this.basicInfoSection.InternalPanel.Controls.Add(this.gridViewBasic);
            this.basicInfoSection.InternalPanel.Margin = new System.Windows.Forms.Padding(0);
            this.basicInfoSection.InternalPanel.Name = "InternalPanel";
            this.basicInfoSection.InternalPanel.Size = new System.Drawing.Size(294, 0);
            this.basicInfoSection.IsBusy = false;
            this.basicInfoSection.IsExpanded = false;
            this.basicInfoSection.Location = new System.Drawing.Point(0, 27);
            this.basicInfoSection.Name = "basicInfoSection";
            this.basicInfoSection.SectionStyle = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.SectionHeaderWhiteBackLightDarkText;
            this.basicInfoSection.Size = new System.Drawing.Size(212, 25);
            this.basicInfoSection.TabIndex = 11;

            // gridViewBasic
            this.gridViewBasic.AllowUserToAddRows = false;
            this.gridViewBasic.AllowUserToDeleteRows = false;
            this.gridViewBasic.AllowUserToResizeColumns = false;
            this.gridViewBasic.AllowUserToResizeRows = false;
            this.gridViewBasic.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.gridViewBasic.BackgroundColor = System.Drawing.Color.White;
            this.gridViewBasic.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridViewBasic.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gridViewBasic.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridViewBasic.ColumnHeadersVisible = false;
            this.gridViewBasic.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.BasicWarningColumn, this.NameColumn, this.ValueColumn });
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridViewBasic.DefaultCellStyle = dataGridViewCellStyle1;
            this.gridViewBasic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridViewBasic.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.gridViewBasic.GridColor = System.Drawing.Color.White;
            this.gridViewBasic.Location = new System.Drawing.Point(0, 0);
            this.gridViewBasic.Name = "gridViewBasic";
            this.gridViewBasic.ReadOnly = true;
            this.gridViewBasic.RowHeadersVisible = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.gridViewBasic.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gridViewBasic.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridViewBasic.Size = new System.Drawing.Size(212, 0);
            this.gridViewBasic.TabIndex = 6;
            this.gridViewBasic.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.HandleWarningGridCellClick);
            this.gridViewBasic.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleDataGridViewBasicClick);

            // BasicWarningColumn
            this.BasicWarningColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = "null";
            this.BasicWarningColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.BasicWarningColumn.HeaderText = "Warning";
            this.BasicWarningColumn.Name = "BasicWarningColumn";
            this.BasicWarningColumn.ReadOnly = true;
            this.BasicWarningColumn.Visible = false;
            this.BasicWarningColumn.Width = 30;

            // NameColumn
            this.NameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.NameColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.NameColumn.HeaderText = "Name";
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.ReadOnly = true;
            this.NameColumn.Width = 120;

            // ValueColumn
            this.ValueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ValueColumn.HeaderText = "Value";
            this.ValueColumn.Name = "ValueColumn";
            this.ValueColumn.ReadOnly = true;

            // autoReadPanel
            this.autoReadPanel.BackColor = System.Drawing.Color.White;
            this.autoReadPanel.Controls.Add(this.autoReadCheckBox);
            this.autoReadPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.autoReadPanel.Location = new System.Drawing.Point(0, 0);
            this.autoReadPanel.Name = "autoReadPanel";
            this.autoReadPanel.Size = new System.Drawing.Size(212, 27);
            this.autoReadPanel.TabIndex = 12;

            // autoReadCheckBox
            this.autoReadCheckBox.AutoSize = true;
            this.autoReadCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.autoReadCheckBox.Location = new System.Drawing.Point(3, 5);
            this.autoReadCheckBox.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.autoReadCheckBox.Name = "autoReadCheckBox";
            this.autoReadCheckBox.Size = new System.Drawing.Size(198, 17);
            this.autoReadCheckBox.TabIndex = 3;
            this.autoReadCheckBox.Text = "Read basic information automatically";
            this.autoReadCheckBox.UseVisualStyleBackColor = false;
            this.autoReadCheckBox.CheckedChanged += new System.EventHandler(this.HandleAutoReadCheckBoxCheckedChanged);

            // InternalPanel
            this.InternalPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.InternalPanel.BackColor = System.Drawing.Color.Transparent;
            this.InternalPanel.Margin = new System.Windows.Forms.Padding(0);
            this.InternalPanel.Name = "InternalPanel";
            this.InternalPanel.Size = new System.Drawing.Size(200, 100);

            // SectionHeader
            this.SectionHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.SectionHeader.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.SectionHeader.DialogResult = System.Windows.Forms.DialogResult.No;
            this.SectionHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.SectionHeader.Font = new System.Drawing.Font("Nokia Standard Multiscript", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SectionHeader.ForeColor = System.Drawing.Color.Black;
            this.SectionHeader.Height = 26;
            this.SectionHeader.Image = null;
            this.SectionHeader.IsExpanded = false;
            this.SectionHeader.LineColor = System.Drawing.Color.Black;
            this.SectionHeader.Location = new System.Drawing.Point(0, 0);
            this.SectionHeader.Margin = new System.Windows.Forms.Padding(0);
            this.SectionHeader.Name = "SectionHeader";
            this.SectionHeader.Size = new System.Drawing.Size(75, 26);
            this.SectionHeader.Style = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.Disabled;
            this.SectionHeader.TabIndex = 0;
            this.SectionHeader.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.SectionHeader.UseVisualStyleBackColor = false;

            // lifeTimerInfoSection
            this.lifeTimerInfoSection.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.lifeTimerInfoSection.BackColor = System.Drawing.Color.Transparent;
            this.lifeTimerInfoSection.Dock = System.Windows.Forms.DockStyle.Top;
            this.lifeTimerInfoSection.Header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lifeTimerInfoSection.Header.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.lifeTimerInfoSection.Header.DialogResult = System.Windows.Forms.DialogResult.No;
            this.lifeTimerInfoSection.Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.lifeTimerInfoSection.Header.Enabled = true;
            this.lifeTimerInfoSection.Header.Font = new System.Drawing.Font("Nokia Standard Multiscript", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lifeTimerInfoSection.Header.ForeColor = System.Drawing.Color.Black;
            this.lifeTimerInfoSection.Header.Height = 26;
            this.lifeTimerInfoSection.Header.Image = null;
            this.lifeTimerInfoSection.Header.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lifeTimerInfoSection.Header.IsExpanded = false;
            this.lifeTimerInfoSection.Header.LineColor = System.Drawing.Color.Black;
            this.lifeTimerInfoSection.Header.Location = new System.Drawing.Point(0, 0);
            this.lifeTimerInfoSection.Header.Margin = new System.Windows.Forms.Padding(0);
            this.lifeTimerInfoSection.Header.Name = "SectionHeader";
            this.lifeTimerInfoSection.Header.Size = new System.Drawing.Size(212, 26);
            this.lifeTimerInfoSection.Header.Style = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.SectionHeaderWhiteBackLightDarkText;
            this.lifeTimerInfoSection.Header.TabIndex = 0;
            this.lifeTimerInfoSection.Header.Text = "Life Time Info";
            this.lifeTimerInfoSection.Header.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lifeTimerInfoSection.Header.UseVisualStyleBackColor = false;
            this.lifeTimerInfoSection.InternalPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lifeTimerInfoSection.InternalPanel.BackColor = System.Drawing.Color.Transparent;
            this.lifeTimerInfoSection.InternalPanel.Controls.Add(this.gridViewLifeTimer);
            this.lifeTimerInfoSection.InternalPanel.Margin = new System.Windows.Forms.Padding(0);
            this.lifeTimerInfoSection.InternalPanel.Name = "InternalPanel";
            this.lifeTimerInfoSection.InternalPanel.Size = new System.Drawing.Size(294, 0);
            this.lifeTimerInfoSection.IsBusy = false;
            this.lifeTimerInfoSection.IsExpanded = false;
            this.lifeTimerInfoSection.Location = new System.Drawing.Point(0, 52);
            this.lifeTimerInfoSection.Name = "lifeTimerInfoSection";
            this.lifeTimerInfoSection.SectionStyle = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.SectionHeaderWhiteBackLightDarkText;
            this.lifeTimerInfoSection.Size = new System.Drawing.Size(212, 26);
            this.lifeTimerInfoSection.TabIndex = 14;

            // gridViewLifeTimer
            this.gridViewLifeTimer.AllowUserToAddRows = false;
            this.gridViewLifeTimer.AllowUserToDeleteRows = false;
            this.gridViewLifeTimer.AllowUserToResizeColumns = false;
            this.gridViewLifeTimer.AllowUserToResizeRows = false;
            this.gridViewLifeTimer.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.gridViewLifeTimer.BackgroundColor = System.Drawing.Color.White;
            this.gridViewLifeTimer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridViewLifeTimer.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gridViewLifeTimer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridViewLifeTimer.ColumnHeadersVisible = false;
            this.gridViewLifeTimer.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.LifeTimerWarningColumn, this.dataGridViewTextBoxColumn1, this.dataGridViewTextBoxColumn2 });
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridViewLifeTimer.DefaultCellStyle = dataGridViewCellStyle5;
            this.gridViewLifeTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridViewLifeTimer.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.gridViewLifeTimer.GridColor = System.Drawing.Color.White;
            this.gridViewLifeTimer.Location = new System.Drawing.Point(0, 0);
            this.gridViewLifeTimer.Name = "gridViewLifeTimer";
            this.gridViewLifeTimer.ReadOnly = true;
            this.gridViewLifeTimer.RowHeadersVisible = false;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Black;
            this.gridViewLifeTimer.RowsDefaultCellStyle = dataGridViewCellStyle6;
            this.gridViewLifeTimer.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridViewLifeTimer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridViewLifeTimer.Size = new System.Drawing.Size(295, 0);
            this.gridViewLifeTimer.TabIndex = 6;
            this.gridViewLifeTimer.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.HandleWarningGridCellClick);
            this.gridViewLifeTimer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleDataGridViewLifeTimerClick);

            // LifeTimerWarningColumn
            this.LifeTimerWarningColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.LifeTimerWarningColumn.HeaderText = "Warning";
            this.LifeTimerWarningColumn.Name = "LifeTimerWarningColumn";
            this.LifeTimerWarningColumn.ReadOnly = true;
            this.LifeTimerWarningColumn.Visible = false;
            this.LifeTimerWarningColumn.Width = 30;

            // dataGridViewTextBoxColumn1
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewTextBoxColumn1.HeaderText = "Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 120;

            // dataGridViewTextBoxColumn2
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewTextBoxColumn2.HeaderText = "Value";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;

            // extendedInfoSection
            this.extendedInfoSection.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.extendedInfoSection.BackColor = System.Drawing.Color.Transparent;
            this.extendedInfoSection.Dock = System.Windows.Forms.DockStyle.Top;
            this.extendedInfoSection.Header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.extendedInfoSection.Header.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.extendedInfoSection.Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.extendedInfoSection.Header.Enabled = true;
            this.extendedInfoSection.Header.Font = new System.Drawing.Font("Nokia Standard Multiscript", 11.25F);
            this.extendedInfoSection.Header.Height = 26;
            this.extendedInfoSection.Header.Image = null;
            this.extendedInfoSection.Header.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.extendedInfoSection.Header.IsExpanded = false;
            this.extendedInfoSection.Header.LineColor = System.Drawing.Color.FromArgb(50, 0, 0, 0);
            this.extendedInfoSection.Header.Location = new System.Drawing.Point(0, 0);
            this.extendedInfoSection.Header.Margin = new System.Windows.Forms.Padding(0);
            this.extendedInfoSection.Header.Name = "SectionHeader";
            this.extendedInfoSection.Header.Size = new System.Drawing.Size(212, 26);
            this.extendedInfoSection.Header.Style = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.SectionHeaderWhiteBackLightDarkText;
            this.extendedInfoSection.Header.TabIndex = 0;
            this.extendedInfoSection.Header.Text = "Extended Info";
            this.extendedInfoSection.Header.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.extendedInfoSection.Header.UseVisualStyleBackColor = false;
            this.extendedInfoSection.InternalPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.extendedInfoSection.InternalPanel.BackColor = System.Drawing.Color.Transparent;
            this.extendedInfoSection.InternalPanel.Controls.Add(this.gridViewExtended);
            this.extendedInfoSection.InternalPanel.Margin = new System.Windows.Forms.Padding(0);
            this.extendedInfoSection.InternalPanel.Name = "InternalPanel";
            this.extendedInfoSection.InternalPanel.Size = new System.Drawing.Size(294, 0);
            this.extendedInfoSection.IsBusy = false;
            this.extendedInfoSection.IsExpanded = false;
            this.extendedInfoSection.Location = new System.Drawing.Point(0, 78);
            this.extendedInfoSection.Name = "extendedInfoSection";
            this.extendedInfoSection.SectionStyle = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.SectionHeaderWhiteBackLightDarkText;
            this.extendedInfoSection.Size = new System.Drawing.Size(212, 26);
            this.extendedInfoSection.TabIndex = 16;

            // gridViewExtended
            this.gridViewExtended.AllowUserToAddRows = false;
            this.gridViewExtended.AllowUserToDeleteRows = false;
            this.gridViewExtended.AllowUserToResizeColumns = false;
            this.gridViewExtended.AllowUserToResizeRows = false;
            this.gridViewExtended.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.gridViewExtended.BackgroundColor = System.Drawing.Color.White;
            this.gridViewExtended.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridViewExtended.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gridViewExtended.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridViewExtended.ColumnHeadersVisible = false;
            this.gridViewExtended.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.ExtendedWarningColumn, this.dataGridViewTextBoxColumn5, this.dataGridViewTextBoxColumn6 });
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridViewExtended.DefaultCellStyle = dataGridViewCellStyle9;
            this.gridViewExtended.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridViewExtended.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.gridViewExtended.GridColor = System.Drawing.Color.White;
            this.gridViewExtended.Location = new System.Drawing.Point(0, 0);
            this.gridViewExtended.Name = "gridViewExtended";
            this.gridViewExtended.ReadOnly = true;
            this.gridViewExtended.RowHeadersVisible = false;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.Color.Black;
            this.gridViewExtended.RowsDefaultCellStyle = dataGridViewCellStyle10;
            this.gridViewExtended.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gridViewExtended.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridViewExtended.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridViewExtended.Size = new System.Drawing.Size(295, 0);
            this.gridViewExtended.TabIndex = 6;
            this.gridViewExtended.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.HandleWarningGridCellClick);
            this.gridViewExtended.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleDataGridViewExtendedClick);

            // ExtendedWarningColumn
            this.ExtendedWarningColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ExtendedWarningColumn.HeaderText = "Warning";
            this.ExtendedWarningColumn.Name = "ExtendedWarningColumn";
            this.ExtendedWarningColumn.ReadOnly = true;
            this.ExtendedWarningColumn.Visible = false;
            this.ExtendedWarningColumn.Width = 30;

            // dataGridViewTextBoxColumn5
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewTextBoxColumn5.HeaderText = "Name";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 120;

            // dataGridViewTextBoxColumn6
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridViewTextBoxColumn6.HeaderText = "Value";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;

            // MurzimProductInfoView
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedInfoSection);
            this.Controls.Add(this.lifeTimerInfoSection);
            this.Controls.Add(this.basicInfoSection);
            this.Controls.Add(this.autoReadPanel);
            this.Name = "MurzimProductInfoView";
            this.Size = new System.Drawing.Size(212, 400);
            this.contextMenuStrip.ResumeLayout(false);
            this.basicInfoSection.InternalPanel.ResumeLayout(false);
            this.basicInfoSection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.gridViewBasic).EndInit();
            this.autoReadPanel.ResumeLayout(false);
            this.autoReadPanel.PerformLayout();
            this.lifeTimerInfoSection.InternalPanel.ResumeLayout(false);
            this.lifeTimerInfoSection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.gridViewLifeTimer).EndInit();
            this.extendedInfoSection.InternalPanel.ResumeLayout(false);
            this.extendedInfoSection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.gridViewExtended).EndInit();
            this.ResumeLayout(false);
        }
    }
}

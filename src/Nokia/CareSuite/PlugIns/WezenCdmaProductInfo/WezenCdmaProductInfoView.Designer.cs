namespace Nokia.CareSuite.PlugIns.WezenCdmaProductInfo
{
    partial class WezenCdmaProductInfoView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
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
            this.lifeTimerInfoSection = new Nokia.CareSuite.UI.Controls.Plugin.Section();
            this.gridViewLifeTimer = new System.Windows.Forms.DataGridView();
            this.LifeTimerWarningColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InternalPanel = new Nokia.CareSuite.UI.Controls.Plugin.SectionContent(this.components);
            this.SectionHeader = new Nokia.CareSuite.UI.Controls.Buttons.CollapseButton(this.components);
            this.gridViewExtended = new System.Windows.Forms.DataGridView();
            this.ExtendedWarningColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.extendedInfoSection = new Nokia.CareSuite.UI.Controls.Plugin.Section();
            this.cdmaInfoSection = new Nokia.CareSuite.UI.Controls.Plugin.Section();
            this.cdmaGridView = new System.Windows.Forms.DataGridView();
            this.cdmaWarningColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip.SuspendLayout();
            this.basicInfoSection.InternalPanel.SuspendLayout();
            this.basicInfoSection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBasic)).BeginInit();
            this.autoReadPanel.SuspendLayout();
            this.lifeTimerInfoSection.InternalPanel.SuspendLayout();
            this.lifeTimerInfoSection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewLifeTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewExtended)).BeginInit();
            this.extendedInfoSection.InternalPanel.SuspendLayout();
            this.extendedInfoSection.SuspendLayout();
            this.cdmaInfoSection.InternalPanel.SuspendLayout();
            this.cdmaInfoSection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cdmaGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.selectAllToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Size = new System.Drawing.Size(163, 48);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItemClick);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.selectAllToolStripMenuItem.Text = "Select all";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.SelectAllToolStripMenuItemClick);
            // 
            // basicInfoSection
            // 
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
            this.basicInfoSection.Header.Size = new System.Drawing.Size(295, 26);
            this.basicInfoSection.Header.Style = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.Enabled;
            this.basicInfoSection.Header.TabIndex = 0;
            this.basicInfoSection.Header.Text = "Basic info";
            this.basicInfoSection.Header.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.basicInfoSection.Header.UseVisualStyleBackColor = false;
            this.basicInfoSection.InternalPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.basicInfoSection.InternalPanel.BackColor = System.Drawing.Color.Transparent;
            this.basicInfoSection.InternalPanel.Controls.Add(this.gridViewBasic);
            this.basicInfoSection.InternalPanel.Margin = new System.Windows.Forms.Padding(0);
            this.basicInfoSection.InternalPanel.Name = "InternalPanel";
            this.basicInfoSection.IsBusy = false;
            this.basicInfoSection.IsExpanded = false;
            this.basicInfoSection.Location = new System.Drawing.Point(0, 27);
            this.basicInfoSection.Name = "basicInfoSection";
            this.basicInfoSection.SectionStyle = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.Enabled;
            this.basicInfoSection.Size = new System.Drawing.Size(295, 26);
            this.basicInfoSection.TabIndex = 11;
            // 
            // gridViewBasic
            // 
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
            this.gridViewBasic.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.BasicWarningColumn,
            this.NameColumn,
            this.ValueColumn});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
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
            this.gridViewBasic.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridViewBasic.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridViewBasic.Size = new System.Drawing.Size(295, 0);
            this.gridViewBasic.TabIndex = 6;
            this.gridViewBasic.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.HandleWarningGridCellClick);
            this.gridViewBasic.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleDataGridViewBasicClick);
            // 
            // BasicWarningColumn
            // 
            this.BasicWarningColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = "null";
            this.BasicWarningColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.BasicWarningColumn.HeaderText = "Warning";
            this.BasicWarningColumn.Name = "BasicWarningColumn";
            this.BasicWarningColumn.ReadOnly = true;
            this.BasicWarningColumn.Visible = false;
            this.BasicWarningColumn.Width = 30;
            // 
            // NameColumn
            // 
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
            // 
            // ValueColumn
            // 
            this.ValueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ValueColumn.HeaderText = "Value";
            this.ValueColumn.Name = "ValueColumn";
            this.ValueColumn.ReadOnly = true;
            // 
            // autoReadPanel
            // 
            this.autoReadPanel.BackColor = System.Drawing.Color.White;
            this.autoReadPanel.Controls.Add(this.autoReadCheckBox);
            this.autoReadPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.autoReadPanel.Location = new System.Drawing.Point(0, 0);
            this.autoReadPanel.Name = "autoReadPanel";
            this.autoReadPanel.Size = new System.Drawing.Size(295, 27);
            this.autoReadPanel.TabIndex = 12;
            // 
            // autoReadCheckBox
            // 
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
            // 
            // lifeTimerInfoSection
            // 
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
            this.lifeTimerInfoSection.Header.Size = new System.Drawing.Size(295, 26);
            this.lifeTimerInfoSection.Header.Style = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.Enabled;
            this.lifeTimerInfoSection.Header.TabIndex = 0;
            this.lifeTimerInfoSection.Header.Text = "Life Time Info";
            this.lifeTimerInfoSection.Header.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lifeTimerInfoSection.Header.UseVisualStyleBackColor = false;
            this.lifeTimerInfoSection.InternalPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lifeTimerInfoSection.InternalPanel.BackColor = System.Drawing.Color.Transparent;
            this.lifeTimerInfoSection.InternalPanel.Controls.Add(this.gridViewLifeTimer);
            this.lifeTimerInfoSection.InternalPanel.Margin = new System.Windows.Forms.Padding(0);
            this.lifeTimerInfoSection.InternalPanel.Name = "InternalPanel";
            this.lifeTimerInfoSection.IsBusy = false;
            this.lifeTimerInfoSection.IsExpanded = false;
            this.lifeTimerInfoSection.Location = new System.Drawing.Point(0, 53);
            this.lifeTimerInfoSection.Name = "lifeTimerInfoSection";
            this.lifeTimerInfoSection.SectionStyle = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.Enabled;
            this.lifeTimerInfoSection.Size = new System.Drawing.Size(295, 26);
            this.lifeTimerInfoSection.TabIndex = 13;
            // 
            // gridViewLifeTimer
            // 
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
            this.gridViewLifeTimer.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LifeTimerWarningColumn,
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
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
            // 
            // LifeTimerWarningColumn
            // 
            this.LifeTimerWarningColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.LifeTimerWarningColumn.HeaderText = "Warning";
            this.LifeTimerWarningColumn.Name = "LifeTimerWarningColumn";
            this.LifeTimerWarningColumn.ReadOnly = true;
            this.LifeTimerWarningColumn.Visible = false;
            this.LifeTimerWarningColumn.Width = 30;
            // 
            // dataGridViewTextBoxColumn1
            // 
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
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewTextBoxColumn2.HeaderText = "Value";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // InternalPanel
            // 
            this.InternalPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.InternalPanel.BackColor = System.Drawing.Color.Transparent;
            this.InternalPanel.Margin = new System.Windows.Forms.Padding(0);
            this.InternalPanel.Name = "InternalPanel";
            // 
            // SectionHeader
            // 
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
            // 
            // gridViewExtended
            // 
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
            this.gridViewExtended.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ExtendedWarningColumn,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6});
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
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
            this.gridViewExtended.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridViewExtended.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridViewExtended.Size = new System.Drawing.Size(295, 0);
            this.gridViewExtended.TabIndex = 6;
            this.gridViewExtended.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.HandleWarningGridCellClick);
            this.gridViewExtended.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleDataGridViewExtendedClick);
            // 
            // ExtendedWarningColumn
            // 
            this.ExtendedWarningColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ExtendedWarningColumn.HeaderText = "Warning";
            this.ExtendedWarningColumn.Name = "ExtendedWarningColumn";
            this.ExtendedWarningColumn.ReadOnly = true;
            this.ExtendedWarningColumn.Visible = false;
            this.ExtendedWarningColumn.Width = 30;
            // 
            // dataGridViewTextBoxColumn5
            // 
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
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridViewTextBoxColumn6.HeaderText = "Value";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // extendedInfoSection
            // 
            this.extendedInfoSection.BackColor = System.Drawing.Color.Transparent;
            this.extendedInfoSection.Dock = System.Windows.Forms.DockStyle.Top;
            this.extendedInfoSection.Header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.extendedInfoSection.Header.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.extendedInfoSection.Header.DialogResult = System.Windows.Forms.DialogResult.No;
            this.extendedInfoSection.Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.extendedInfoSection.Header.Enabled = true;
            this.extendedInfoSection.Header.Font = new System.Drawing.Font("Nokia Standard Multiscript", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedInfoSection.Header.ForeColor = System.Drawing.Color.Black;
            this.extendedInfoSection.Header.Height = 26;
            this.extendedInfoSection.Header.Image = null;
            this.extendedInfoSection.Header.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.extendedInfoSection.Header.IsExpanded = false;
            this.extendedInfoSection.Header.LineColor = System.Drawing.Color.Black;
            this.extendedInfoSection.Header.Location = new System.Drawing.Point(0, 0);
            this.extendedInfoSection.Header.Margin = new System.Windows.Forms.Padding(0);
            this.extendedInfoSection.Header.Name = "SectionHeader";
            this.extendedInfoSection.Header.Size = new System.Drawing.Size(295, 26);
            this.extendedInfoSection.Header.Style = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.Enabled;
            this.extendedInfoSection.Header.TabIndex = 0;
            this.extendedInfoSection.Header.Text = "Extended info";
            this.extendedInfoSection.Header.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.extendedInfoSection.Header.UseVisualStyleBackColor = false;
            this.extendedInfoSection.InternalPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.extendedInfoSection.InternalPanel.BackColor = System.Drawing.Color.Transparent;
            this.extendedInfoSection.InternalPanel.Controls.Add(this.gridViewExtended);
            this.extendedInfoSection.InternalPanel.Margin = new System.Windows.Forms.Padding(0);
            this.extendedInfoSection.InternalPanel.Name = "InternalPanel";
            this.extendedInfoSection.IsBusy = false;
            this.extendedInfoSection.IsExpanded = false;
            this.extendedInfoSection.Location = new System.Drawing.Point(0, 105);
            this.extendedInfoSection.Name = "extendedInfoSection";
            this.extendedInfoSection.SectionStyle = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.Enabled;
            this.extendedInfoSection.Size = new System.Drawing.Size(295, 26);
            this.extendedInfoSection.TabIndex = 10;
            // 
            // cdmaInfoSection
            // 
            this.cdmaInfoSection.BackColor = System.Drawing.Color.Transparent;
            this.cdmaInfoSection.Dock = System.Windows.Forms.DockStyle.Top;
            this.cdmaInfoSection.Header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cdmaInfoSection.Header.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.cdmaInfoSection.Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.cdmaInfoSection.Header.Enabled = true;
            this.cdmaInfoSection.Header.Font = new System.Drawing.Font("Nokia Standard Multiscript", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cdmaInfoSection.Header.Height = 26;
            this.cdmaInfoSection.Header.Image = null;
            this.cdmaInfoSection.Header.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cdmaInfoSection.Header.IsExpanded = false;
            this.cdmaInfoSection.Header.LineColor = System.Drawing.Color.Black;
            this.cdmaInfoSection.Header.Location = new System.Drawing.Point(0, 0);
            this.cdmaInfoSection.Header.Margin = new System.Windows.Forms.Padding(0);
            this.cdmaInfoSection.Header.Name = "SectionHeader";
            this.cdmaInfoSection.Header.Size = new System.Drawing.Size(295, 26);
            this.cdmaInfoSection.Header.Style = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.Enabled;
            this.cdmaInfoSection.Header.TabIndex = 0;
            this.cdmaInfoSection.Header.Text = "CDMA info";
            this.cdmaInfoSection.Header.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cdmaInfoSection.Header.UseVisualStyleBackColor = false;
            this.cdmaInfoSection.InternalPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cdmaInfoSection.InternalPanel.BackColor = System.Drawing.Color.Transparent;
            this.cdmaInfoSection.InternalPanel.Controls.Add(this.cdmaGridView);
            this.cdmaInfoSection.InternalPanel.Margin = new System.Windows.Forms.Padding(0);
            this.cdmaInfoSection.InternalPanel.Name = "InternalPanel";
            this.cdmaInfoSection.IsBusy = false;
            this.cdmaInfoSection.IsExpanded = false;
            this.cdmaInfoSection.Location = new System.Drawing.Point(0, 79);
            this.cdmaInfoSection.Name = "cdmaInfoSection";
            this.cdmaInfoSection.SectionStyle = Nokia.CareSuite.UI.Controls.Buttons.HeaderSectionStyle.Enabled;
            this.cdmaInfoSection.Size = new System.Drawing.Size(295, 26);
            this.cdmaInfoSection.TabIndex = 15;
            // 
            // cdmaGridView
            // 
            this.cdmaGridView.AllowUserToAddRows = false;
            this.cdmaGridView.AllowUserToDeleteRows = false;
            this.cdmaGridView.AllowUserToResizeColumns = false;
            this.cdmaGridView.AllowUserToResizeRows = false;
            this.cdmaGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.cdmaGridView.BackgroundColor = System.Drawing.Color.White;
            this.cdmaGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.cdmaGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.cdmaGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.cdmaGridView.ColumnHeadersVisible = false;
            this.cdmaGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cdmaWarningColumn,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4});
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.cdmaGridView.DefaultCellStyle = dataGridViewCellStyle13;
            this.cdmaGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cdmaGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.cdmaGridView.GridColor = System.Drawing.Color.White;
            this.cdmaGridView.Location = new System.Drawing.Point(0, 0);
            this.cdmaGridView.Name = "cdmaGridView";
            this.cdmaGridView.ReadOnly = true;
            this.cdmaGridView.RowHeadersVisible = false;
            dataGridViewCellStyle14.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.Color.Black;
            this.cdmaGridView.RowsDefaultCellStyle = dataGridViewCellStyle14;
            this.cdmaGridView.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.cdmaGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.cdmaGridView.Size = new System.Drawing.Size(295, 0);
            this.cdmaGridView.TabIndex = 7;
            this.cdmaGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.HandleWarningGridCellClick);
            this.cdmaGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleDataGridViewCdmaClick);
            // 
            // cdmaWarningColumn
            // 
            this.cdmaWarningColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.cdmaWarningColumn.HeaderText = "Warning";
            this.cdmaWarningColumn.Name = "cdmaWarningColumn";
            this.cdmaWarningColumn.ReadOnly = true;
            this.cdmaWarningColumn.Visible = false;
            this.cdmaWarningColumn.Width = 30;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle15.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.Color.FromArgb(189, 229, 244);
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle15;
            this.dataGridViewTextBoxColumn3.HeaderText = "Name";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 120;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle16.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle16;
            this.dataGridViewTextBoxColumn4.HeaderText = "Value";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // WezenProductInfoView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.extendedInfoSection);
            this.Controls.Add(this.cdmaInfoSection);
            this.Controls.Add(this.lifeTimerInfoSection);
            this.Controls.Add(this.basicInfoSection);
            this.Controls.Add(this.autoReadPanel);
            this.Name = "WezenProductInfoView";
            this.Size = new System.Drawing.Size(295, 131);
            this.contextMenuStrip.ResumeLayout(false);
            this.basicInfoSection.InternalPanel.ResumeLayout(false);
            this.basicInfoSection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBasic)).EndInit();
            this.autoReadPanel.ResumeLayout(false);
            this.autoReadPanel.PerformLayout();
            this.lifeTimerInfoSection.InternalPanel.ResumeLayout(false);
            this.lifeTimerInfoSection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewLifeTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewExtended)).EndInit();
            this.extendedInfoSection.InternalPanel.ResumeLayout(false);
            this.extendedInfoSection.ResumeLayout(false);
            this.cdmaInfoSection.InternalPanel.ResumeLayout(false);
            this.cdmaInfoSection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cdmaGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Nokia.CareSuite.UI.Controls.Plugin.Section basicInfoSection;
        private System.Windows.Forms.DataGridView gridViewBasic;
        private Nokia.CareSuite.UI.Controls.CareSuitePanel autoReadPanel;
        private Nokia.CareSuite.UI.Controls.CareSuiteCheckBox autoReadCheckBox;
        private System.Windows.Forms.DataGridViewImageColumn BasicWarningColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn NameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValueColumn;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private Nokia.CareSuite.UI.Controls.Plugin.Section lifeTimerInfoSection;
        private System.Windows.Forms.DataGridView gridViewLifeTimer;
        private System.Windows.Forms.DataGridViewImageColumn LifeTimerWarningColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Nokia.CareSuite.UI.Controls.Buttons.CollapseButton SectionHeader;
        private System.Windows.Forms.DataGridView gridViewExtended;
        private System.Windows.Forms.DataGridViewImageColumn ExtendedWarningColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private Nokia.CareSuite.UI.Controls.Plugin.Section extendedInfoSection;
        private Nokia.CareSuite.UI.Controls.Plugin.SectionContent InternalPanel;
        private Nokia.CareSuite.UI.Controls.Plugin.Section cdmaInfoSection;
        private System.Windows.Forms.DataGridView cdmaGridView;
        private System.Windows.Forms.DataGridViewImageColumn cdmaWarningColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    }
}

using Nokia.CareSuite.UI.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;
using Nokia.CareSuite.PlugIns.WezenProductMode.Controls;

namespace Nokia.CareSuite.PlugIns.WezenProductMode
{
    public sealed partial class WezenProductModeView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        #region Fields

        private Label productModeLabel;
        private ProductModeSelectionComboBox productModesComboBox;
        private CareSuiteButton refreshButton;

        #endregion

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.productModeLabel = new System.Windows.Forms.Label();
            this.refreshButton = new Nokia.CareSuite.UI.Controls.CareSuiteButton();
            this.productModesComboBox = new Nokia.CareSuite.PlugIns.WezenProductMode.Controls.ProductModeSelectionComboBox();
            this.SuspendLayout();
            // 
            // productModeLabel
            // 
            this.productModeLabel.ForeColor = System.Drawing.Color.White;
            this.productModeLabel.Location = new System.Drawing.Point(15, 0);
            this.productModeLabel.Name = "productModeLabel";
            this.productModeLabel.Size = new System.Drawing.Size(76, 13);
            this.productModeLabel.TabIndex = 2;
            this.productModeLabel.Text = "Product mode:";
            this.productModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // refreshButton
            // 
            this.refreshButton.BackColor = System.Drawing.Color.Transparent;
            this.refreshButton.Image = global::Nokia.CareSuite.PlugIns.WezenProductMode.Properties.Resources.RefreshButton;
            this.refreshButton.Location = new System.Drawing.Point(163, 12);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(30, 30);
            this.refreshButton.TabIndex = 4;
            this.refreshButton.UseVisualStyleBackColor = false;
            this.refreshButton.Click += new System.EventHandler(this.HandleRefreshButtonClick);
            // 
            // productModesComboBox
            // 
            this.productModesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.productModesComboBox.Enabled = false;
            this.productModesComboBox.Font = new System.Drawing.Font("Arial", 9F);
            this.productModesComboBox.FormattingEnabled = true;
            this.productModesComboBox.Location = new System.Drawing.Point(15, 16);
            this.productModesComboBox.Name = "productModesComboBox";
            this.productModesComboBox.Size = new System.Drawing.Size(149, 23);
            this.productModesComboBox.TabIndex = 3;
            // 
            // WezenProductModeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.productModesComboBox);
            this.Controls.Add(this.productModeLabel);
            this.Name = "WezenProductModeView";
            this.Size = new System.Drawing.Size(208, 41);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

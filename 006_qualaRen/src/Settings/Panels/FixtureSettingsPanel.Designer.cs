namespace qualaRen.Settings.Panels
{
    partial class FixtureSettingsPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.tabControlContent = new System.Windows.Forms.CustomTabControl();
            this.tabPageFilter = new System.Windows.Forms.TabPage();
            this.tabPageProperties = new System.Windows.Forms.TabPage();
            this.groupBoxProperties = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelFilter = new valneVex.Components.CustomTableLayoutPanel();
            this.tableLayoutPanelProperties = new valneVex.Components.CustomTableLayoutPanel();
            this.tableLayoutPanelFilter.SuspendLayout();
            this.tableLayoutPanelProperties.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.CustomTableLayoutPanelContent);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.tabControlContent, 0, 0);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 1;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.TabIndex = 1;
            // 
            // tabControlContent
            // 
            this.tabControlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlContent.Name = "tabControlContent";
            this.tabControlContent.SelectedIndex = 0;
            this.tabControlContent.TabIndex = 2;
            // 
            // tabPageFilter
            // 
            this.tabPageFilter.Name = "tabPageFilter";
            this.tabPageFilter.Controls.Add(this.tableLayoutPanelFilter);
            this.tabPageFilter.TabIndex = 0;
            this.tabPageFilter.Tag = "General_Filtering";
            this.tabPageFilter.Text = "Filtering";
            this.tabPageFilter.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelFilter
            // 
            this.tableLayoutPanelFilter.ColumnCount = 1;
            this.tableLayoutPanelFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelFilter.Name = "tableLayoutPanelFilter";
            this.tableLayoutPanelFilter.RowCount = 1;
            this.tableLayoutPanelFilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelFilter.TabIndex = 1;
            // 
            // tabPageProperties
            // 
            this.tabPageProperties.Name = "tabPageProperties";
            this.tabPageProperties.Controls.Add(this.groupBoxProperties);
            this.tabPageProperties.Padding = new System.Windows.Forms.Padding(5);
            this.tabPageProperties.TabIndex = 1;
            this.tabPageProperties.Tag = "Form_Settings_Fixtures_AddProps";
            this.tabPageProperties.Text = "Additional properties";
            this.tabPageProperties.UseVisualStyleBackColor = true;
            // 
            // groupBoxProperties
            // 
            this.groupBoxProperties.Controls.Add(this.tableLayoutPanelProperties);
            this.groupBoxProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxProperties.Name = "groupBoxProperties";
            this.groupBoxProperties.TabIndex = 36;
            this.groupBoxProperties.TabStop = false;
            this.groupBoxProperties.Tag = "General_Data";
            this.groupBoxProperties.Text = "Data";
            // 
            // tableLayoutPanelProperties
            // 
            this.tableLayoutPanelProperties.ColumnCount = 1;
            this.tableLayoutPanelProperties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelProperties.Name = "tableLayoutPanelProperties";
            this.tableLayoutPanelProperties.RowCount = 1;
            this.tableLayoutPanelProperties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelProperties.TabIndex = 1;
            this.FixtureSettingsPanel_Initialize();
            // 
            // FixtureSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FixtureSettingsPanel";
            this.tableLayoutPanelFilter.ResumeLayout(false);
            this.tableLayoutPanelProperties.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TabPage tabPageFilter;
        private System.Windows.Forms.TabPage tabPageProperties;
        private valneVex.Components.CustomTableLayoutPanel tableLayoutPanelFilter;
        private System.Windows.Forms.GroupBox groupBoxProperties;
        private valneVex.Components.CustomTableLayoutPanel tableLayoutPanelProperties;
        private System.Windows.Forms.CustomTabControl tabControlContent;
        #endregion
    }
}

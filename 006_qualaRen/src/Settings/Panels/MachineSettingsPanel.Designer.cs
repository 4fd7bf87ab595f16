namespace qualaRen.Settings.Panels
{
    partial class MachineSettingsPanel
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.checkBoxDefaultMachine = new System.Windows.Forms.CheckBox();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.CustomTableLayoutPanelData = new valneVex.Components.CustomTableLayoutPanel();
            this.labelName = new System.Windows.Forms.Label();
            this.panelContent.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.CustomTableLayoutPanelContent);
            this.panelContent.Size = new System.Drawing.Size(416, 120);
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.checkBoxDefaultMachine, 0, 1);
            this.CustomTableLayoutPanelContent.Controls.Add(this.groupBoxData, 0, 0);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 2;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanelContent.Size = new System.Drawing.Size(416, 120);
            this.CustomTableLayoutPanelContent.TabIndex = 2;
            // 
            // checkBoxDefaultMachine
            // 
            this.checkBoxDefaultMachine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxDefaultMachine.AutoSize = true;
            this.checkBoxDefaultMachine.Font = global::landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxDefaultMachine.Location = new System.Drawing.Point(3, 94);
            this.checkBoxDefaultMachine.Name = "checkBoxDefaultMachine";
            this.checkBoxDefaultMachine.Size = new System.Drawing.Size(410, 17);
            this.checkBoxDefaultMachine.TabIndex = 3;
            this.checkBoxDefaultMachine.Tag = "Form_Settings_Machining_DefMachine";
            this.checkBoxDefaultMachine.Text = "Default machine";
            this.checkBoxDefaultMachine.UseVisualStyleBackColor = true;
            this.checkBoxDefaultMachine.CheckedChanged += new System.EventHandler(this.checkBoxDefaultMachine_CheckedChanged);
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.CustomTableLayoutPanelData);
            this.groupBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxData.Location = new System.Drawing.Point(3, 3);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.Size = new System.Drawing.Size(410, 79);
            this.groupBoxData.TabIndex = 4;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Tag = "General_Data";
            this.groupBoxData.Text = "Data";
            // 
            // CustomTableLayoutPanelData
            // 
            this.CustomTableLayoutPanelData.ColumnCount = 1;
            this.CustomTableLayoutPanelData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelData.Location = new System.Drawing.Point(3, 16);
            this.CustomTableLayoutPanelData.Name = "CustomTableLayoutPanelData";
            this.CustomTableLayoutPanelData.RowCount = 1;
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.CustomTableLayoutPanelData.Size = new System.Drawing.Size(404, 60);
            this.CustomTableLayoutPanelData.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelName.AutoSize = true;
            this.labelName.Font = global::landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelName.Location = new System.Drawing.Point(3, 11);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(344, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Tag = "General_Name";
            this.labelName.Text = "Name";
            // 
            // MachineSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MachineSettingsPanel";
            this.Size = new System.Drawing.Size(716, 200);
            this.panelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.PerformLayout();
            this.groupBoxData.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.CheckBox checkBoxDefaultMachine;
        private System.Windows.Forms.Label labelName;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private System.Windows.Forms.GroupBox groupBoxData;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelData;
    }
}

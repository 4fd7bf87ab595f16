namespace qualaRen.Operations.LaserSintering

{
    public partial class OperationLaserSinteringTemplatePanel : valneVex.OperationBasePanel
    {
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelParameters;
        private System.Windows.Forms.GroupBox groupBoxTemplateProfiles;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelComboBox;
        private valneVex.Components.CustomColorListComboBox comboBoxTemplateProfiles;
        private System.Windows.Forms.PictureBox pictureBoxTemplate;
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
            this.CustomTableLayoutPanelParameters = new valneVex.Components.CustomTableLayoutPanel();
            this.pictureBoxTemplate = new System.Windows.Forms.PictureBox();
            this.groupBoxTemplateProfiles = new System.Windows.Forms.GroupBox();
            this.comboBoxTemplateProfiles = new valneVex.Components.CustomColorListComboBox();
            this.CustomTableLayoutPanelComboBox = new valneVex.Components.CustomTableLayoutPanel();
            this.panelDerivedEditable.SuspendLayout();
            this.CustomTableLayoutPanelParameters.SuspendLayout();
            this.CustomTableLayoutPanelComboBox.SuspendLayout();

            this.SuspendLayout();
            // 
            // panelDerived
            // 
            this.panelDerivedEditable.Controls.Add(this.CustomTableLayoutPanelParameters);
            // 
            // CustomTableLayoutPanelParameters
            // 
            this.CustomTableLayoutPanelParameters.ColumnCount = 1;
            this.CustomTableLayoutPanelParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelParameters.Controls.Add(this.pictureBoxTemplate, 0, 0);
            this.CustomTableLayoutPanelParameters.Controls.Add(this.groupBoxTemplateProfiles, 0, 1);
            this.CustomTableLayoutPanelParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelParameters.Name = "CustomTableLayoutPanelParameters";
            this.CustomTableLayoutPanelParameters.RowCount = 2;
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.CustomTableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelParameters.TabIndex = 1;
            // 
            // pictureBoxTemplate
            // 
            this.pictureBoxTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
            if(global::qualaRen.Globals.imBmpOperationLaserSinteringTemplate != null)
                this.pictureBoxTemplate.Image = (System.Drawing.Image)global::qualaRen.Globals.imBmpOperationLaserSinteringTemplate;
            this.pictureBoxTemplate.Name = "pictureBoxTemplate";
            this.pictureBoxTemplate.TabIndex = 12;
            //
            // groupBoxTemplateProfiles
            //
            this.groupBoxTemplateProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxTemplateProfiles.Name = "groupBoxTemplateProfiles";
            this.groupBoxTemplateProfiles.TabIndex = 0;
            this.groupBoxTemplateProfiles.TabStop = false;
            this.groupBoxTemplateProfiles.Tag = "Form_Operation_Template_Profiles";
            this.groupBoxTemplateProfiles.Text = "Template profiles";
            this.groupBoxTemplateProfiles.Controls.Add(this.CustomTableLayoutPanelComboBox);
            // 
            // CustomTableLayoutPanelComboBox
            //
            this.CustomTableLayoutPanelComboBox.ColumnCount = 1;
            this.CustomTableLayoutPanelComboBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelComboBox.Controls.Add(this.comboBoxTemplateProfiles, 0, 0);
            this.CustomTableLayoutPanelComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelComboBox.Name = "CustomTableLayoutPanelComboBox";
            this.CustomTableLayoutPanelComboBox.RowCount = 1;
            this.CustomTableLayoutPanelComboBox.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelComboBox.TabIndex = 0;
            //
            // comboBoxTemplateProfiles
            // 
            this.comboBoxTemplateProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxTemplateProfiles.FormattingEnabled = true;
            this.comboBoxTemplateProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateProfiles.Name = "comboBoxTemplateProfiles";
            this.comboBoxTemplateProfiles.TabIndex = 1;
            this.comboBoxTemplateProfiles.SelectedIndexChanged += new System.EventHandler(this.comboBoxTemplateProfiles_SelectedIndexChanged);
            // 
            // OperationTemplatePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OperationTemplatePanel";
            this.Tag = "Form_Dialog_Template";
            this.panelDerivedEditable.ResumeLayout(false);
            this.CustomTableLayoutPanelComboBox.ResumeLayout(false);
            this.CustomTableLayoutPanelParameters.ResumeLayout(false);
            this.CustomTableLayoutPanelParameters.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

namespace fmHDCalcMerge.UserControls {
    partial class CalcMergeInteraction {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelMerge = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelBlankName = new valneVex.Components.CustomTableLayoutPanel();
            this.labelMergeName = new System.Windows.Forms.Label();
            this.textBoxMergeName = new valneVex.Components.CustomTextBox();
            this.CustomTableLayoutPanelBlankName.SuspendLayout();
            this.CustomTableLayoutPanelMerge.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Controls.Add(this.CustomTableLayoutPanelMerge, 0, 0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 1;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.TabIndex = 0;
            // 
            // CustomTableLayoutPanelMerge
            // 
            this.CustomTableLayoutPanelMerge.ColumnCount = 1;
            this.CustomTableLayoutPanelMerge.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelMerge.Controls.Add(this.CustomTableLayoutPanelBlankName, 0, 0);
            this.CustomTableLayoutPanelMerge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelMerge.Name = "CustomTableLayoutPanelMerge";
            this.CustomTableLayoutPanelMerge.RowCount = 3;
            this.CustomTableLayoutPanelMerge.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelMerge.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelMerge.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelMerge.TabIndex = 0;
            // 
            // CustomTableLayoutPanelBlankName
            // 
            this.CustomTableLayoutPanelBlankName.ColumnCount = 2;
            this.CustomTableLayoutPanelBlankName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDataPanelLabelColumnWidth));
            this.CustomTableLayoutPanelBlankName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelBlankName.Controls.Add(this.labelMergeName, 0, 0);
            this.CustomTableLayoutPanelBlankName.Controls.Add(this.textBoxMergeName, 1, 0);
            this.CustomTableLayoutPanelBlankName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelBlankName.Name = "CustomTableLayoutPanelBlankName";
            this.CustomTableLayoutPanelBlankName.RowCount = 1;
            this.CustomTableLayoutPanelBlankName.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelBlankName.TabIndex = 0;
            // 
            // labelMergeName
            // 
            this.labelMergeName.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelMergeName.AutoSize = true;
            this.labelMergeName.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMergeName.Name = "labelMergeName";
            this.labelMergeName.TabIndex = 4;
            this.labelMergeName.Tag = "Form_Settings_Blank_Name";
            this.labelMergeName.Text = "Blank name";
            // 
            // textBoxMergeName
            // 
            this.textBoxMergeName.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxMergeName.Name = "textBoxMergeName";
            this.textBoxMergeName.TabIndex = 5;
            //
            //Init message output
            //
            InitializeAdditionalControls();
            // 
            // CalcMergeInteraction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "CalcSelectionInfo";
            this.CustomTableLayoutPanelBlankName.ResumeLayout(false);
            this.CustomTableLayoutPanelMerge.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelBlankName;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelMerge;
        public System.Windows.Forms.ToolStrip ToolbarCalcMerge {
            get { return this.toolbarCalcMerge; }
            set {
                this.toolbarCalcMerge = value;
                if (this.toolbarCalcMerge != null) {
                    this.toolbarCalcMerge.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
                    this.CustomTableLayoutPanelMerge.Controls.Add(this.toolbarCalcMerge, 0, 1);
                }
            }
        }
        private System.Windows.Forms.ToolStrip toolbarCalcMerge;
        private valneVex.ListBoxOutput mListBoxMessages;

        private System.Windows.Forms.Label labelMergeName;
        private valneVex.Components.CustomTextBox textBoxMergeName;
        public string BlankName
        {
            get { return this.textBoxMergeName == null ? string.Empty : this.textBoxMergeName.Text; }
        }
        public void SetFocusOnTextBoxMergeName()
        {
            if (this.textBoxMergeName != null) {
                this.textBoxMergeName.Focus();
                this.textBoxMergeName.SelectAll();
            }
        }
    }
}

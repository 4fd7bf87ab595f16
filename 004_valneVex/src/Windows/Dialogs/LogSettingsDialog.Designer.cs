namespace valneVex.Windows.Dialogs
{
    partial class LogSettingsDialog
    {
        #region members

        private valneVex.Components.SettingEditableObjectListView mClassesOLV;
        private InterfaceListView.OLVColumn mClassesOLVColumnIcon;
        private InterfaceListView.OLVColumn mClassesOLVColumnNamespace;
        private InterfaceListView.OLVColumn mClassesOLVColumnLevel;

        #endregion

        #region methods

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private valneVex.Components.CustomTableLayoutPanel tableLayoutPanelBase;
        private valneVex.Components.CustomTableLayoutPanel tableLayoutPanelButtonBar;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private valneVex.Components.CustomTableLayoutPanel tableLayoutPanelContent;
        private System.Windows.Forms.GroupBox groupBoxClasses;
        private System.Windows.Forms.Label labelOutFolder;
        private System.Windows.Forms.Label labelLogEnabled;
        private System.Windows.Forms.Label labelBaseLogLevel;
        private System.Windows.Forms.CheckBox checkBoxLogEnabled;
        private System.Windows.Forms.ComboBox comboBoxLogLevel;
        private System.Windows.Forms.Button buttonOutFolder;
        private valneVex.Components.CustomTableLayoutPanel tableLayoutPanelAddClasses;
        private valneVex.Components.CustomTableLayoutPanel customTableLayoutPanel1;
        private System.Windows.Forms.Button buttonAddClass;
        private System.Windows.Forms.Button buttonEnableAll;
        private System.Windows.Forms.Button buttonDisableAll;

        /// <summary>
        /// Initializes form's components
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanelBase = new valneVex.Components.CustomTableLayoutPanel(this.components);
            this.tableLayoutPanelButtonBar = new valneVex.Components.CustomTableLayoutPanel(this.components);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel(this.components);
            this.groupBoxClasses = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelAddClasses = new valneVex.Components.CustomTableLayoutPanel(this.components);
            this.customTableLayoutPanel1 = new valneVex.Components.CustomTableLayoutPanel(this.components);
            this.buttonAddClass = new System.Windows.Forms.Button();
            this.buttonEnableAll = new System.Windows.Forms.Button();
            this.buttonDisableAll = new System.Windows.Forms.Button();
            this.labelOutFolder = new System.Windows.Forms.Label();
            this.labelLogEnabled = new System.Windows.Forms.Label();
            this.labelBaseLogLevel = new System.Windows.Forms.Label();
            this.checkBoxLogEnabled = new System.Windows.Forms.CheckBox();
            this.comboBoxLogLevel = new System.Windows.Forms.ComboBox();
            this.buttonOutFolder = new System.Windows.Forms.Button();
            this.tableLayoutPanelBase.SuspendLayout();
            this.tableLayoutPanelButtonBar.SuspendLayout();
            this.tableLayoutPanelContent.SuspendLayout();
            this.groupBoxClasses.SuspendLayout();
            this.tableLayoutPanelAddClasses.SuspendLayout();
            this.customTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelBase
            // 
            this.tableLayoutPanelBase.ColumnCount = 1;
            this.tableLayoutPanelBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelBase.Controls.Add(this.tableLayoutPanelButtonBar, 0, 1);
            this.tableLayoutPanelBase.Controls.Add(this.tableLayoutPanelContent, 0, 0);
            this.tableLayoutPanelBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelBase.Location = new System.Drawing.Point( 0, 0);
            this.tableLayoutPanelBase.Margin = new System.Windows.Forms.Padding( 0);
            this.tableLayoutPanelBase.Name = "tableLayoutPanelBase";
            this.tableLayoutPanelBase.RowCount = 2;
            this.tableLayoutPanelBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute,  30F));
            this.tableLayoutPanelBase.Size = new System.Drawing.Size( 382, 288);
            this.tableLayoutPanelBase.TabIndex = 0;
            // 
            // tableLayoutPanelButtonBar
            // 
            this.tableLayoutPanelButtonBar.ColumnCount = 3;
            this.tableLayoutPanelButtonBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelButtonBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute,  85F));
            this.tableLayoutPanelButtonBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute,  85F));
            this.tableLayoutPanelButtonBar.Controls.Add(this.btnOK, 1, 0);
            this.tableLayoutPanelButtonBar.Controls.Add(this.btnCancel, 2, 0);
            this.tableLayoutPanelButtonBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelButtonBar.Location = new System.Drawing.Point( 0, 258);
            this.tableLayoutPanelButtonBar.Margin = new System.Windows.Forms.Padding( 0);
            this.tableLayoutPanelButtonBar.Name = "tableLayoutPanelButtonBar";
            this.tableLayoutPanelButtonBar.RowCount = 1;
            this.tableLayoutPanelButtonBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelButtonBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute,  30F));
            this.tableLayoutPanelButtonBar.Size = new System.Drawing.Size( 382, 30);
            this.tableLayoutPanelButtonBar.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnOK.Location = new System.Drawing.Point( 215, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size( 79, 24);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Ok";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancel.Location = new System.Drawing.Point( 300, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 79, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelContent
            // 
            this.tableLayoutPanelContent.ColumnCount = 2;
            this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelContent.Controls.Add(this.groupBoxClasses, 0, 3);
            this.tableLayoutPanelContent.Controls.Add(this.labelOutFolder, 0, 0);
            this.tableLayoutPanelContent.Controls.Add(this.labelLogEnabled, 0, 1);
            this.tableLayoutPanelContent.Controls.Add(this.labelBaseLogLevel, 0, 2);
            this.tableLayoutPanelContent.Controls.Add(this.checkBoxLogEnabled, 1, 1);
            this.tableLayoutPanelContent.Controls.Add(this.comboBoxLogLevel, 1, 2);
            this.tableLayoutPanelContent.Controls.Add(this.buttonOutFolder, 1, 0);
            this.tableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelContent.Location = new System.Drawing.Point( 3, 3);
            this.tableLayoutPanelContent.Name = "tableLayoutPanelContent";
            this.tableLayoutPanelContent.RowCount = 4;
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelContent.Size = new System.Drawing.Size( 376, 252);
            this.tableLayoutPanelContent.TabIndex = 1;
            // 
            // groupBoxClasses
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.groupBoxClasses, 2);
            this.groupBoxClasses.Controls.Add(this.tableLayoutPanelAddClasses);
            this.groupBoxClasses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxClasses.Location = new System.Drawing.Point( 3, 95);
            this.groupBoxClasses.Name = "groupBoxClasses";
            this.groupBoxClasses.Size = new System.Drawing.Size( 370, 154);
            this.groupBoxClasses.TabIndex = 0;
            this.groupBoxClasses.TabStop = false;
            this.groupBoxClasses.Text = "Additional classes";
            // 
            // tableLayoutPanelAddClasses
            // 
            this.tableLayoutPanelAddClasses.CausesValidation = false;
            this.tableLayoutPanelAddClasses.ColumnCount = 2;
            this.tableLayoutPanelAddClasses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelAddClasses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute,  32F));
            this.tableLayoutPanelAddClasses.Controls.Add(this.customTableLayoutPanel1, 1, 0);
            this.tableLayoutPanelAddClasses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelAddClasses.Location = new System.Drawing.Point( 3, 16);
            this.tableLayoutPanelAddClasses.Margin = new System.Windows.Forms.Padding( 0);
            this.tableLayoutPanelAddClasses.Name = "tableLayoutPanelAddClasses";
            this.tableLayoutPanelAddClasses.RowCount = 1;
            this.tableLayoutPanelAddClasses.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelAddClasses.Size = new System.Drawing.Size( 364, 135);
            this.tableLayoutPanelAddClasses.TabIndex = 0;
            // 
            // customTableLayoutPanel1
            // 
            this.customTableLayoutPanel1.ColumnCount = 1;
            this.customTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.customTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute,  20F));
            this.customTableLayoutPanel1.Controls.Add(this.buttonAddClass, 0, 0);
            this.customTableLayoutPanel1.Controls.Add(this.buttonEnableAll, 0, 1);
            this.customTableLayoutPanel1.Controls.Add(this.buttonDisableAll, 0, 2);
            this.customTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customTableLayoutPanel1.Location = new System.Drawing.Point( 332, 0);
            this.customTableLayoutPanel1.Margin = new System.Windows.Forms.Padding( 0);
            this.customTableLayoutPanel1.Name = "customTableLayoutPanel1";
            this.customTableLayoutPanel1.RowCount = 4;
            this.customTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute,  32F));
            this.customTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute,  32F));
            this.customTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute,  32F));
            this.customTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.customTableLayoutPanel1.Size = new System.Drawing.Size( 32, 135);
            this.customTableLayoutPanel1.TabIndex = 0;
            // 
            // buttonAddClass
            // 
            this.buttonAddClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.buttonAddClass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddClass.Location = new System.Drawing.Point( 3, 3);
            this.buttonAddClass.Name = "buttonAddClass";
            this.buttonAddClass.Size = new System.Drawing.Size( 26, 26);
            this.buttonAddClass.TabIndex = 7;
            this.buttonAddClass.UseVisualStyleBackColor = true;
            this.buttonAddClass.Click += new System.EventHandler(this.buttonAddClass_Click);
            // 
            // buttonEnableAll
            // 
            this.buttonEnableAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.buttonEnableAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEnableAll.Location = new System.Drawing.Point( 3, 3);
            this.buttonEnableAll.Name = "buttonEnableAll";
            this.buttonEnableAll.Size = new System.Drawing.Size( 26, 26);
            this.buttonEnableAll.TabIndex = 7;
            this.buttonEnableAll.UseVisualStyleBackColor = true;
            this.buttonEnableAll.Click += new System.EventHandler(this.buttonEnableAll_Click);
            // 
            // buttonDisableAll
            // 
            this.buttonDisableAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.buttonDisableAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDisableAll.Location = new System.Drawing.Point( 3, 3);
            this.buttonDisableAll.Name = "buttonDisableAll";
            this.buttonDisableAll.Size = new System.Drawing.Size( 26, 26);
            this.buttonDisableAll.TabIndex = 7;
            this.buttonDisableAll.UseVisualStyleBackColor = true;
            this.buttonDisableAll.Click += new System.EventHandler(this.buttonDisableAll_Click);
            // 
            // labelOutFolder
            // 
            this.labelOutFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOutFolder.AutoSize = true;
            this.labelOutFolder.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOutFolder.Location = new System.Drawing.Point( 3, 9);
            this.labelOutFolder.Name = "labelOutFolder";
            this.labelOutFolder.Size = new System.Drawing.Size( 144, 13);
            this.labelOutFolder.TabIndex = 1;
            this.labelOutFolder.Text = "Open output folder";
            // 
            // labelLogEnabled
            // 
            this.labelLogEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLogEnabled.AutoSize = true;
            this.labelLogEnabled.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLogEnabled.Location = new System.Drawing.Point( 3, 40);
            this.labelLogEnabled.Name = "labelLogEnabled";
            this.labelLogEnabled.Size = new System.Drawing.Size( 144, 13);
            this.labelLogEnabled.TabIndex = 2;
            this.labelLogEnabled.Text = "Logging enabled";
            // 
            // labelBaseLogLevel
            // 
            this.labelBaseLogLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBaseLogLevel.AutoSize = true;
            this.labelBaseLogLevel.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBaseLogLevel.Location = new System.Drawing.Point( 3, 70);
            this.labelBaseLogLevel.Name = "labelBaseLogLevel";
            this.labelBaseLogLevel.Size = new System.Drawing.Size( 144, 13);
            this.labelBaseLogLevel.TabIndex = 3;
            this.labelBaseLogLevel.Text = "Base log level";
            // 
            // checkBoxLogEnabled
            // 
            this.checkBoxLogEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxLogEnabled.AutoSize = true;
            this.checkBoxLogEnabled.Location = new System.Drawing.Point( 153, 40);
            this.checkBoxLogEnabled.Name = "checkBoxLogEnabled";
            this.checkBoxLogEnabled.Size = new System.Drawing.Size( 220, 14);
            this.checkBoxLogEnabled.TabIndex = 4;
            this.checkBoxLogEnabled.UseVisualStyleBackColor = true;
            this.checkBoxLogEnabled.CheckedChanged += new System.EventHandler(this.checkBoxLogEnabled_CheckedChanged);
            // 
            // comboBoxLogLevel
            // 
            this.comboBoxLogLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLogLevel.FormattingEnabled = true;
            this.comboBoxLogLevel.Location = new System.Drawing.Point( 153, 66);
            this.comboBoxLogLevel.Name = "comboBoxLogLevel";
            this.comboBoxLogLevel.Size = new System.Drawing.Size( 220, 21);
            this.comboBoxLogLevel.TabIndex = 5;
            this.comboBoxLogLevel.SelectedIndexChanged += new System.EventHandler(this.comboBoxLogLevel_SelectedIndexChanged);
            // 
            // buttonOutFolder
            // 
            this.buttonOutFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.buttonOutFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOutFolder.Location = new System.Drawing.Point( 153, 3);
            this.buttonOutFolder.Name = "buttonOutFolder";
            this.buttonOutFolder.Size = new System.Drawing.Size( 26, 26);
            this.buttonOutFolder.TabIndex = 6;
            this.buttonOutFolder.UseVisualStyleBackColor = true;
            this.buttonOutFolder.Click += new System.EventHandler(this.buttonOutFolder_Click);
            // 
            // LogSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 382, 288);
            this.Controls.Add(this.tableLayoutPanelBase);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogSettingsDialog";
            this.Text = "LogSettingsDialog";
            this.tableLayoutPanelBase.ResumeLayout(false);
            this.tableLayoutPanelButtonBar.ResumeLayout(false);
            this.tableLayoutPanelContent.ResumeLayout(false);
            this.tableLayoutPanelContent.PerformLayout();
            this.groupBoxClasses.ResumeLayout(false);
            this.tableLayoutPanelAddClasses.ResumeLayout(false);
            this.customTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

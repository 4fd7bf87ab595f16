#pragma warning disable 1591

namespace qualaRen
{
    partial class PropertyGridDialog
    {
        /// <summary>
        /// Benötigte Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.CustomTableLayoutPanelMain = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelContents = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelButtonBar = new valneVex.Components.CustomTableLayoutPanel();
            this.panelContent = new System.Windows.Forms.Panel();
            this.CustomTableLayoutPanelContents.SuspendLayout();
            this.CustomTableLayoutPanelButtonBar.SuspendLayout();
            this.CustomTableLayoutPanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelMain
            // 
            this.CustomTableLayoutPanelMain.ColumnCount = 1;
            this.CustomTableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelMain.Controls.Add(this.CustomTableLayoutPanelContents, 0, 0);
            this.CustomTableLayoutPanelMain.Controls.Add(this.CustomTableLayoutPanelButtonBar, 0, 1);
            this.CustomTableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelMain.Name = "CustomTableLayoutPanelMain";
            this.CustomTableLayoutPanelMain.RowCount = 2;
            this.CustomTableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Height));
            this.CustomTableLayoutPanelMain.TabIndex = 1;
            // 
            // CustomTableLayoutPanelContents
            // 
            this.CustomTableLayoutPanelContents.ColumnCount = 1;
            this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContents.Controls.Add(this.panelContent, 0, 0);
            this.CustomTableLayoutPanelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContents.Name = "CustomTableLayoutPanelContents";
            this.CustomTableLayoutPanelContents.RowCount = 1;
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContents.TabIndex = 1;
            // 
            // CustomTableLayoutPanelButtonBar
            // 
            this.CustomTableLayoutPanelButtonBar.ColumnCount = 3;
            this.CustomTableLayoutPanelButtonBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelButtonBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelButtonBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanelButtonBar.Controls.Add(this.buttonOK, 1, 0);
            this.CustomTableLayoutPanelButtonBar.Controls.Add(this.buttonCancel, 2, 0);
            this.CustomTableLayoutPanelButtonBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelButtonBar.Name = "CustomTableLayoutPanelButtonBar";
            this.CustomTableLayoutPanelButtonBar.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelButtonBar.RowCount = 1;
            this.CustomTableLayoutPanelButtonBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelButtonBar.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Tag = "General_Cancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Tag = "General_OK";
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelContent
            // 
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Margin = new System.Windows.Forms.Padding(0);
            this.panelContent.Name = "panelContent";
            this.panelContent.TabIndex = 4;
            // 
            // PropertyGridDialog
            // 
            this.InitializePanelControls();
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(300, 366);
            this.Controls.Add(this.CustomTableLayoutPanelMain);
            this.Name = "PropertyGridDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Tag = "";
            this.Text = "PropertyGridDialog";
            this.CustomTableLayoutPanelContents.ResumeLayout(false);
            this.CustomTableLayoutPanelButtonBar.ResumeLayout(false);
            this.CustomTableLayoutPanelMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.Button buttonCancel;
        protected System.Windows.Forms.Button buttonOK;
        protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelMain;
        protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContents;
        protected valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelButtonBar;
        protected System.Windows.Forms.Panel panelContent;
    }
}

#pragma warning restore 1591

namespace valneVex.Windows.Dialogs
{
   partial class GenericDataDialog
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
         this.labelLongText = new System.Windows.Forms.Label();
         this.CustomTableLayoutPanelButtons = new valneVex.Components.CustomTableLayoutPanel();
         this.buttonOK = new System.Windows.Forms.Button();
         this.buttonCancel = new System.Windows.Forms.Button();
         this.CustomTableLayoutPanelContent.SuspendLayout();
         this.CustomTableLayoutPanelButtons.SuspendLayout();
         this.SuspendLayout();
         // 
         // CustomTableLayoutPanelContent
         // 
         this.CustomTableLayoutPanelContent.ColumnCount = 1;
         this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.CustomTableLayoutPanelContent.Controls.Add(this.CustomTableLayoutPanelButtons, 0, 2);
         this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
         this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
         this.CustomTableLayoutPanelContent.RowCount = 3;
         this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
         this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Height));
         this.CustomTableLayoutPanelContent.TabIndex = 0;
         // 
         // labelLongText
         // 
         this.labelLongText.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.labelLongText.AutoSize = true;
         this.labelLongText.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelLongText.Location = new System.Drawing.Point(3, 13);
         this.labelLongText.Name = "labelLongText";
         this.labelLongText.Size = new System.Drawing.Size(94, 13);
         this.labelLongText.TabIndex = 0;
         // 
         // CustomTableLayoutPanelButtons
         // 
         this.CustomTableLayoutPanelButtons.ColumnCount = 4;
         this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Width));
         this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Width));
         this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this.CustomTableLayoutPanelButtons.Controls.Add(this.buttonOK, 1, 0);
         this.CustomTableLayoutPanelButtons.Controls.Add(this.buttonCancel, 2, 0);
         this.CustomTableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
         this.CustomTableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(0);
         this.CustomTableLayoutPanelButtons.Name = "CustomTableLayoutPanelButtons";
         this.CustomTableLayoutPanelButtons.RowCount = 1;
         this.CustomTableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.CustomTableLayoutPanelButtons.TabIndex = 0;
         // 
         // buttonOK
         // 
         this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonOK.Name = "buttonOK";
         this.buttonOK.TabIndex = 0;
         this.buttonOK.Tag = "General_OK";
         this.buttonOK.Text = "OK";
         this.buttonOK.UseVisualStyleBackColor = true;
         this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
         // 
         // buttonCancel
         // 
         this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.TabIndex = 1;
         this.buttonCancel.Tag = "General_Cancel";
         this.buttonCancel.Text = "Cancel";
         this.buttonCancel.UseVisualStyleBackColor = true;
         // 
         // GenericDataDialog
         // 
         this.AcceptButton = this.buttonOK;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.buttonCancel;
         this.Controls.Add(this.CustomTableLayoutPanelContent);
         this.Name = "GenericDataDialog";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.Tag = "";
         this.Text = "GenericDataDialog";
         this.Load += new System.EventHandler(this.GenericDataDialog_Load);
         this.Shown += new System.EventHandler(this.GenericDataDialog_Shown);
         this.CustomTableLayoutPanelContent.ResumeLayout(false);
         this.CustomTableLayoutPanelButtons.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion

      private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
      private System.Windows.Forms.Label labelLongText;
      private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelButtons;
      private System.Windows.Forms.Button buttonOK;
      private System.Windows.Forms.Button buttonCancel;


   }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace fmHDCalcMerge
{
    /// <summary>
    /// The about box: the program's picture above the about text, and an OK button.
    /// </summary>
    public class AboutDialog : Form
    {
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private PictureBox pictureBoxAbout;
        private Label labelAbout;
        private Button buttonOK;

        /// <param name="title">The window title.</param>
        /// <param name="text">The about text.</param>
        /// <param name="image">The picture; null leaves the picture row empty.</param>
        public AboutDialog(string title, string text, Bitmap image)
        {
            this.InitializeComponent();
            this.Text = title;
            this.labelAbout.Text = text;
            this.pictureBoxAbout.Image = image;
            if (image == null)
                this.CustomTableLayoutPanelContent.RowStyles[0].Height = 0;
        }

        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.pictureBoxAbout = new PictureBox();
            this.labelAbout = new Label();
            this.buttonOK = new Button();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.pictureBoxAbout, 0, 0);
            this.CustomTableLayoutPanelContent.Controls.Add(this.labelAbout, 0, 1);
            this.CustomTableLayoutPanelContent.Controls.Add(this.buttonOK, 0, 2);
            this.CustomTableLayoutPanelContent.Dock = DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 3;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new RowStyle(SizeType.Absolute, 120F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new RowStyle(SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Height));
            this.CustomTableLayoutPanelContent.TabIndex = 0;
            // 
            // pictureBoxAbout
            // 
            this.pictureBoxAbout.Dock = DockStyle.Fill;
            this.pictureBoxAbout.Name = "pictureBoxAbout";
            this.pictureBoxAbout.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // labelAbout
            // 
            this.labelAbout.Dock = DockStyle.Fill;
            this.labelAbout.Name = "labelAbout";
            this.labelAbout.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.None;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = valneVex.Globals.StandardDialogButtonSize;
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            // 
            // AboutDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 320);
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

/*
 * A fixed-size about box centred on its parent. A one-column table holds the zoomed picture in a
 * 120-pixel top row, the centred text in the remaining space and the OK button in a bottom row. OK
 * answers both Enter and Escape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using valneVex.AppLogic;

namespace valneVex.Windows.Dialogs
{
    /// <summary>
    /// The about box of the programs: the program's picture above the about text, and an OK
    /// button.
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
        public AboutDialog(string title, string text, Image image)
        {
            InitializeComponent();
            Text = title;
            labelAbout.Text = text;
            pictureBoxAbout.Image = image;
            // Collapsing the picture row gives its height to the text row.
            if (image == null)
                CustomTableLayoutPanelContent.RowStyles[0].Height = 0;
        }

        private void InitializeComponent()
        {
            CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            pictureBoxAbout = new PictureBox();
            labelAbout = new Label();
            buttonOK = new Button();
            CustomTableLayoutPanelContent.SuspendLayout();
            SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            CustomTableLayoutPanelContent.ColumnCount = 1;
            CustomTableLayoutPanelContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelContent.Controls.Add(pictureBoxAbout, 0, 0);
            CustomTableLayoutPanelContent.Controls.Add(labelAbout, 0, 1);
            CustomTableLayoutPanelContent.Controls.Add(buttonOK, 0, 2);
            CustomTableLayoutPanelContent.Dock = DockStyle.Fill;
            CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            CustomTableLayoutPanelContent.RowCount = 3;
            CustomTableLayoutPanelContent.RowStyles.Add(new RowStyle(SizeType.Absolute, 120F));
            CustomTableLayoutPanelContent.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelContent.RowStyles.Add(new RowStyle(SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Height));
            CustomTableLayoutPanelContent.TabIndex = 0;
            // 
            // pictureBoxAbout
            // 
            pictureBoxAbout.Dock = DockStyle.Fill;
            pictureBoxAbout.Name = "pictureBoxAbout";
            pictureBoxAbout.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // labelAbout
            // 
            labelAbout.Dock = DockStyle.Fill;
            labelAbout.Name = "labelAbout";
            labelAbout.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // buttonOK
            // 
            buttonOK.Anchor = AnchorStyles.None;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Name = "buttonOK";
            buttonOK.Size = Globals.StandardDialogButtonSize;
            buttonOK.TabIndex = 0;
            buttonOK.Text = MultiLanguageUtil.TranslateStringID("General_OK", "OK");
            // 
            // AboutDialog
            // 
            AcceptButton = buttonOK;
            CancelButton = buttonOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(400, 320);
            Controls.Add(CustomTableLayoutPanelContent);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            CustomTableLayoutPanelContent.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

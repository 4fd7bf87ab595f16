using System;
using System.Drawing;
using System.Windows.Forms;
using valneVex.AppLogic;
using valneVex.Components;
using landaRex;

namespace qualaRen
{
    /// <summary>
    /// A dialog that shows one given control (a result list, a grid, ...) above a row of buttons.
    /// Without dockFill the dialog takes the size of the control, limited by maxSize (a zero
    /// width or height there means no limit).
    /// </summary>
    public class ControlViewDialog : Form
    {
        public enum ControlViewDialogType
        {
            OK,
            OKCancel,
            YesNo
        }

        private Control mControl;
        private CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private Panel panelContent;
        private Button buttonFirst;
        private Button buttonSecond;

        public ControlViewDialog(string title, Control control, bool dockFill, bool sizable, Size maxSize, ControlViewDialogType type)
        {
            mControl = control;
            Font = SystemFonts.MessageBoxFont;
            Text = title;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = sizable;
            FormBorderStyle = sizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;

            InitializeComponent(type);

            if (mControl != null)
            {
                panelContent.Controls.Add(mControl);
                if (dockFill)
                {
                    mControl.Dock = DockStyle.Fill;
                }
                else
                {
                    // The panel scrolls when the control is larger than the allowed size.
                    panelContent.AutoScroll = true;
                    int width = mControl.Width + panelContent.Margin.Horizontal + 2 * SystemInformation.VerticalScrollBarWidth;
                    int height = mControl.Height + panelContent.Margin.Vertical;
                    if (maxSize.Width > 0)
                        width = Math.Min(width, maxSize.Width);
                    if (maxSize.Height > 0)
                        height = Math.Min(height, maxSize.Height);
                    width = Math.Max(width, 2 * valneVex.Globals.StandardDialogButtonAndMarginSize.Width);
                    ClientSize = new Size(width, height + (int)CustomTableLayoutPanelContent.RowStyles[1].Height);
                }
            }

            valneVex.Globals.SetLabelFont(this);
            MultiLanguageUtil.TranslateCtrl(this);
        }

        private void InitializeComponent(ControlViewDialogType type)
        {
            CustomTableLayoutPanelContent = new CustomTableLayoutPanel();
            panelContent = new Panel();
            buttonFirst = new Button();
            buttonSecond = new Button();

            CustomTableLayoutPanelContent.SuspendLayout();
            SuspendLayout();

            CustomTableLayoutPanelContent.ColumnCount = 3;
            CustomTableLayoutPanelContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelContent.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            CustomTableLayoutPanelContent.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            CustomTableLayoutPanelContent.RowCount = 2;
            CustomTableLayoutPanelContent.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelContent.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            CustomTableLayoutPanelContent.Dock = DockStyle.Fill;
            CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";

            panelContent.Dock = DockStyle.Fill;
            panelContent.Name = "panelContent";
            CustomTableLayoutPanelContent.Controls.Add(panelContent, 0, 0);
            CustomTableLayoutPanelContent.SetColumnSpan(panelContent, 3);

            // A dialog with one button shows it in the last column.
            Button okButton = (type == ControlViewDialogType.OK) ? buttonSecond : buttonFirst;
            okButton.Name = "buttonOK";
            okButton.DialogResult = (type == ControlViewDialogType.YesNo) ? DialogResult.Yes : DialogResult.OK;
            okButton.Tag = (type == ControlViewDialogType.YesNo) ? "General_Yes" : "General_OK";
            okButton.Text = (type == ControlViewDialogType.YesNo) ? "Yes" : "OK";
            AcceptButton = okButton;

            if (type != ControlViewDialogType.OK)
            {
                buttonSecond.Name = "buttonCancel";
                buttonSecond.DialogResult = (type == ControlViewDialogType.YesNo) ? DialogResult.No : DialogResult.Cancel;
                buttonSecond.Tag = (type == ControlViewDialogType.YesNo) ? "General_No" : "General_Cancel";
                buttonSecond.Text = (type == ControlViewDialogType.YesNo) ? "No" : "Cancel";
                CancelButton = buttonSecond;
                CustomTableLayoutPanelContent.Controls.Add(buttonFirst, 1, 1);
            }
            else
            {
                CancelButton = okButton;
            }
            CustomTableLayoutPanelContent.Controls.Add(buttonSecond, 2, 1);

            foreach (Button button in new Button[] { buttonFirst, buttonSecond })
            {
                button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                button.UseVisualStyleBackColor = true;
                ControlUtil.SetControlToFixedSize(button, valneVex.Globals.StandardDialogButtonSize);
            }

            Controls.Add(CustomTableLayoutPanelContent);
            CustomTableLayoutPanelContent.ResumeLayout(false);
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The shown control belongs to the caller, which disposes it itself.
            if (disposing && mControl != null && panelContent != null)
            {
                panelContent.Controls.Remove(mControl);
                mControl = null;
            }
            base.Dispose(disposing);
        }
    }
}

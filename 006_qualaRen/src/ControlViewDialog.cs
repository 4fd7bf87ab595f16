using System;
using System.Drawing;
using System.Windows.Forms;
using valneVex.AppLogic;
using valneVex.Components;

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

            // With no control the dialog keeps its default size.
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
                    // Leaves room for two scroll bar widths. For example, a 400-pixel control with
                    // a margin of 6 and a scroll bar width of 17 gives 400 + 6 + 34 = 440.
                    int width = mControl.Width + panelContent.Margin.Horizontal + 2 * SystemInformation.VerticalScrollBarWidth;
                    int height = mControl.Height + panelContent.Margin.Vertical;
                    if (maxSize.Width > 0)
                        width = Math.Min(width, maxSize.Width);
                    if (maxSize.Height > 0)
                        height = Math.Min(height, maxSize.Height);
                    // Applied after the maxSize limit, so the width is never less than two
                    // buttons, even when maxSize is smaller.
                    width = Math.Max(width, 2 * valneVex.Globals.StandardDialogButtonAndMarginSize.Width);
                    // maxSize.Height limits only the content area; the button row height is added
                    // below it.
                    ClientSize = new Size(width, height + (int)DialogButtonRow.ButtonRowHeight);
                }
            }

            valneVex.Globals.SetLabelFont(this);
            MultiLanguageUtil.TranslateCtrl(this);
        }

        private void InitializeComponent(ControlViewDialogType type)
        {
            panelContent = new Panel();
            panelContent.Name = "panelContent";
            FlowLayoutPanel buttons;
            CustomTableLayoutPanelContent = DialogButtonRow.CreateLayout(panelContent, out buttons);

            SuspendLayout();
            if (type == ControlViewDialogType.YesNo)
            {
                CancelButton = DialogButtonRow.AddButton(buttons, "buttonNo", "General_No", "No", DialogResult.No);
                AcceptButton = DialogButtonRow.AddButton(buttons, "buttonYes", "General_Yes", "Yes", DialogResult.Yes);
            }
            else if (type == ControlViewDialogType.OKCancel)
            {
                CancelButton = DialogButtonRow.AddButton(buttons, "buttonCancel", "General_Cancel", "Cancel", DialogResult.Cancel);
                AcceptButton = DialogButtonRow.AddButton(buttons, "buttonOK", "General_OK", "OK", DialogResult.OK);
            }
            else
            {
                Button ok = DialogButtonRow.AddButton(buttons, "buttonOK", "General_OK", "OK", DialogResult.OK);
                AcceptButton = ok;
                CancelButton = ok;
            }
            Controls.Add(CustomTableLayoutPanelContent);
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

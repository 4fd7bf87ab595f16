// Stand-in for the InformationBox library (namespace InfoBox), not served by NuGet: the dialog
// window of the box (icon, message, optional check box, one button per answer).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace InfoBox
{
    public class InformationBoxForm : Form
    {
        /// <summary>Called when a button is clicked, before the box closes, with the box and the button's name (e.g. "User1").</summary>
        public delegate void HandleButtonDelegate(Form infoBoxForm, string buttonName);

        public static event HandleButtonDelegate HandleButtonEvent;

        /// <summary>The window that owns every box while it is set (e.g. the main window of a WPF program).</summary>
        public static IWin32Window WndNative { get; set; }

        readonly CheckBox mCheckBox;
        readonly InformationBoxResult mCloseResult;
        readonly Button mDefaultButton;

        public InformationBoxResult Result { get; private set; }

        public CheckState CheckBoxState
        {
            get { return mCheckBox != null ? mCheckBox.CheckState : CheckState.Unchecked; }
        }

        internal InformationBoxForm(string text, string title, List<InformationBoxResult> buttons, string[] labels,
            int defaultIndex, InformationBoxIcon icon, bool withCheckBox)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            StartPosition = FormStartPosition.CenterScreen;
            Font = SystemFonts.MessageBoxFont;

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 2;
            layout.Padding = new Padding(10);

            Icon systemIcon = IconOf(icon);
            if (systemIcon != null)
            {
                PictureBox picture = new PictureBox();
                picture.Image = systemIcon.ToBitmap();
                picture.Size = picture.Image.Size;
                picture.Margin = new Padding(0, 0, 10, 0);
                layout.Controls.Add(picture, 0, 0);
            }

            Label message = new Label();
            message.Text = text;
            message.AutoSize = true;
            message.MaximumSize = new Size(500, 0);
            message.Margin = new Padding(0, 4, 0, 10);
            layout.Controls.Add(message, 1, 0);

            if (withCheckBox)
            {
                mCheckBox = new CheckBox();
                mCheckBox.AutoSize = true;
                mCheckBox.Text = TranslationHelperInfoBox.Translate("InfoBox_DoNotShowAgain", "Do not show this message again");
                layout.Controls.Add(mCheckBox, 1, 1);
            }

            FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
            buttonPanel.AutoSize = true;
            buttonPanel.Anchor = AnchorStyles.Right;
            layout.Controls.Add(buttonPanel, 0, 2);
            layout.SetColumnSpan(buttonPanel, 2);

            mCloseResult = buttons.Count == 1 ? buttons[0] : InformationBoxResult.None;
            for (int i = 0; i < buttons.Count; i++)
            {
                InformationBoxResult result = buttons[i];
                Button button = new Button();
                button.Name = result.ToString();
                button.Text = labels != null ? labels[i] : LabelOf(result);
                button.AutoSize = true;
                button.MinimumSize = new Size(80, 0);
                button.Click += delegate { ButtonClicked(result); };
                buttonPanel.Controls.Add(button);
                if (i == defaultIndex)
                {
                    AcceptButton = button;
                    mDefaultButton = button;
                }
                if (result == InformationBoxResult.Cancel)
                {
                    CancelButton = button;
                    mCloseResult = result;
                }
            }

            Controls.Add(layout);
            Result = mCloseResult;
        }

        /// <summary>Centres the box over the control, when there is one.</summary>
        internal void PlaceOver(Control control)
        {
            if (control == null || control.IsDisposed || !control.IsHandleCreated)
                return;
            Rectangle bounds = control.RectangleToScreen(control.ClientRectangle);
            Size size = GetPreferredSize(Size.Empty);
            StartPosition = FormStartPosition.Manual;
            Location = new Point(bounds.Left + (bounds.Width - size.Width) / 2, bounds.Top + (bounds.Height - size.Height) / 2);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (mDefaultButton != null)
                mDefaultButton.Select();
        }

        void ButtonClicked(InformationBoxResult result)
        {
            HandleButtonDelegate handler = HandleButtonEvent;
            if (handler != null)
                handler(this, result.ToString());
            Result = result;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closed by the title bar: the answer of the Cancel button, or of the only button.
            if (DialogResult != DialogResult.OK)
                Result = mCloseResult;
            base.OnFormClosing(e);
        }

        static Icon IconOf(InformationBoxIcon icon)
        {
            switch (icon)
            {
                case InformationBoxIcon.Error:
                    return SystemIcons.Error;
                case InformationBoxIcon.Warning:
                    return SystemIcons.Warning;
                case InformationBoxIcon.Question:
                    return SystemIcons.Question;
                case InformationBoxIcon.Asterisk:
                    return SystemIcons.Information;
                default:
                    return null;
            }
        }

        static string LabelOf(InformationBoxResult result)
        {
            switch (result)
            {
                case InformationBoxResult.OK:
                    return TranslationHelperInfoBox.Translate("General_OK", "OK");
                case InformationBoxResult.Cancel:
                    return TranslationHelperInfoBox.Translate("General_Cancel", "Cancel");
                case InformationBoxResult.Yes:
                    return TranslationHelperInfoBox.Translate("General_Yes", "Yes");
                case InformationBoxResult.No:
                    return TranslationHelperInfoBox.Translate("General_No", "No");
                case InformationBoxResult.Abort:
                    return TranslationHelperInfoBox.Translate("General_Abort", "Abort");
                case InformationBoxResult.Retry:
                    return TranslationHelperInfoBox.Translate("General_Retry", "Retry");
                case InformationBoxResult.Ignore:
                    return TranslationHelperInfoBox.Translate("General_Ignore", "Ignore");
                default:
                    return result.ToString();
            }
        }
    }
}

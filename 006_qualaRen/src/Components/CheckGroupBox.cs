using System;
using System.Drawing;
using System.Windows.Forms;

namespace UIToolbox
{
    /// <summary>
    /// A group box with a check box in place of its caption. Unchecking it disables the controls
    /// inside the box (the check box itself stays enabled).
    /// </summary>
    public class CheckGroupBox : GroupBox
    {
        private CheckBox mCheckBox;

        public event EventHandler CheckedChanged;

        public CheckGroupBox()
        {
            mCheckBox = new CheckBox();
            mCheckBox.AutoSize = true;
            mCheckBox.Location = new Point(8, 0);
            mCheckBox.Checked = true;
            mCheckBox.CheckedChanged += new EventHandler(mCheckBox_CheckedChanged);
            Controls.Add(mCheckBox);
        }

        public bool Checked
        {
            get { return mCheckBox.Checked; }
            set { mCheckBox.Checked = value; }
        }

        public override string Text
        {
            get { return mCheckBox != null ? mCheckBox.Text : base.Text; }
            set
            {
                if (mCheckBox != null)
                    mCheckBox.Text = value;
                // The box caption stays empty so the check box is the only title.
                base.Text = "";
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (mCheckBox != null)
                mCheckBox.Font = Font;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != mCheckBox)
                e.Control.Enabled = mCheckBox.Checked;
        }

        private void mCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control control in Controls)
            {
                if (control != mCheckBox)
                    control.Enabled = mCheckBox.Checked;
            }
            if (CheckedChanged != null)
                CheckedChanged(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && mCheckBox != null)
                mCheckBox.CheckedChanged -= new EventHandler(mCheckBox_CheckedChanged);
            base.Dispose(disposing);
        }
    }
}

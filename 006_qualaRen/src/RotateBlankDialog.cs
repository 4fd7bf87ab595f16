/*
 * Builds a dialog that asks for a rotation angle in degrees and an angle step size, as two numeric
 * rows on the data panel it inherits. The step size is read from the stored property
 * "blankRotationStepSize" on construction, and it becomes the angle row's increment. It stays
 * linked to that increment through a value-changed handler. Clicking OK writes the step size back
 * to the property before the inherited OK handling runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using valneVex.AppLogic;
using valneVex.Components;
using static valneVex.Globals;
using valneVex.Windows.Dialogs;

namespace qualaRen
{
    public class RotateBlankDialog : GenericDataDialog
    {
        private CustomNumericUpDownControl mCustomUpDownAngle;
        private CustomNumericUpDownControl mAngleStepSize;
        private System.ComponentModel.IContainer components;
        public decimal Angle
        {
            get { return mCustomUpDownAngle.Value; }
            set { mCustomUpDownAngle.Value = value; }
        }

        public RotateBlankDialog() : base("",false,true)
        {
            InitializeComponent();
            this.MaximizeBox = false;
            this.Text = MultiLanguageUtil.TranslateStringID("Form_Dialog_RotateBlank", "Rotate blank");

            // The unboxing cast needs the stored value to be a boxed int; any other type throws
            // InvalidCastException. For example, a stored 5 gives both the angle increment and the
            // step row a starting value of 5.
            int stepSize = (int)((Sylenix.Dental.Properties)Sylenix.Dental.AppGlobals.Instance()).GetValue("blankRotationStepSize");

            mCustomUpDownAngle = (CustomNumericUpDownControl)this.DataPanel.CreateDataRow(
                MultiLanguageUtil.TranslateStringID("Math_Angle", "Angle"), 
                MultiLanguageUtil.TranslateStringID("Math_Degrees_Short", "deg"), 
                typeof(CustomNumericUpDownControl), 
                (decimal)0,
                Globals.CustomTableLayoutPanelRowHeight,
                true);
            // The range allows up to a full turn in either direction, and the value is reset to 0
            // below, so the dialog opens with no rotation.
            mCustomUpDownAngle.Minimum = -360;
            mCustomUpDownAngle.Maximum = +360;
            mCustomUpDownAngle.Increment = stepSize;
            mCustomUpDownAngle.DecimalPlaces = Globals.NrDecimalDigits();
            mCustomUpDownAngle.ValMode = CustomNumericUpDownControl.ValidationMode.ValidationMode_DIR_ANGLE;
            mCustomUpDownAngle.Value = 0;
            this.DataPanel.ControlWithInitFocus = mCustomUpDownAngle;

            mAngleStepSize = (CustomNumericUpDownControl)this.DataPanel.CreateDataRow(
                MultiLanguageUtil.TranslateStringID("Form_Dialog_RotateBlank_AngleStepSz", "Angle step size"),
                "",
                typeof(CustomNumericUpDownControl),
                (decimal)stepSize,
                Globals.CustomTableLayoutPanelRowHeight,
                true);
            // Whole degrees from 0 to 180 are accepted, matching the integer cast used when the
            // value is saved on OK.
            mAngleStepSize.Minimum = 0;
            mAngleStepSize.Maximum = 180;
            mAngleStepSize.Increment = 1;
            mAngleStepSize.DecimalPlaces = 0;
            mAngleStepSize.ValMode = CustomNumericUpDownControl.ValidationMode.ValidationMode_NON_NEGATIVE_INTEGER_VALUE;
            mAngleStepSize.Value = stepSize;
            // The handler is attached only after the value is set, so setting the step size during
            // construction does not go through the handler.
            mAngleStepSize.ValueChangedEvent += mAngleStepSize_ValueChangedEvent;

            this.UpdateLabelColumnWidth();
        }

        private void mAngleStepSize_ValueChangedEvent()
        {
            // Changing the step to 15, for example, makes each increment of the angle row move the
            // angle by 15 degrees.
            mCustomUpDownAngle.Increment = mAngleStepSize.Value;
        }

        override protected void buttonOK_Click(object sender, System.EventArgs e)
        {
            ((Sylenix.Dental.Properties)Sylenix.Dental.AppGlobals.Instance()).SetValue("blankRotationStepSize", (int)mAngleStepSize.Value);
            base.buttonOK_Click(sender, e);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ChangeObjectTypeDialog2";
        }

        #region IDisposable Members

        ~RotateBlankDialog()
        {
            Dispose(false);
        }

        new public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls into no-ops. On the finalizer path (disposing
            // false), the controls are left alone, and only the flag and the base class are
            // handled.
            if (!mHasBeenDisposed)
            {
                if (disposing)
                {
                    // shut down components
                    if (components != null) components.Dispose();

                    if (mCustomUpDownAngle != null)
                    {
                        mCustomUpDownAngle.Dispose();
                        mCustomUpDownAngle = null;
                    }
                    if (mAngleStepSize != null)
                    {
                        // The handler is removed through a new delegate for the same method. This
                        // works because delegates for the same target and method compare equal.
                        mAngleStepSize.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(mAngleStepSize_ValueChangedEvent);
                        mAngleStepSize.Dispose();
                        mAngleStepSize = null;
                    }
                }

                // indicate that the instance has been disposed.
                mHasBeenDisposed = true;

                base.Dispose(disposing);
            }
        }

        #endregion

        #region ---p/p-----------------------------------------------------------

        private bool mHasBeenDisposed = false;

        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using landaRex;
using Sylenix.Utils;
using InfoBox;
using StringConverter = Sylenix.Utils.StringConverter;

namespace zalviNor.Controls.CustomControls {
    /// <summary>Class that implements a CustomNumericUpDown UserControl for use within dialogs and views.</summary>
    public partial class CustomNumericUpDown : UserControl {

        #region VALIDATION MODES

        /// <summary>Enum for validation types: Integer, Double, RegExpInteger or RegExpDouble.
        /// Regular Expression Validation pays more attention to proper syntax.</summary>
        public enum ValidationMode {
            /// <summary>
            /// The Integer and RegularExpInteger modes force DecimalPlaces to 0 through ValMode.
            /// </summary>
            Integer = 0,
            Double = 1,
            RegularExpInteger = 2,
            IntegerMode = Integer,
            DoubleMode = Double,
            RegularExpDouble = 3
        }

        /// <summary>Delegate that can handle value changed events, that need to be values
        /// checked and recalculated for validity.</summary>
        /// <param name="identifier">String that identifies the user control that triggered the event.</param>
        /// <param name="obj">The object to get the value checked in.</param>
        /// <param name="value">The checked value to return.</param>
        /// <returns>True, if the value is valid, false otherwise.</returns>
        public delegate bool GetValidValue(string identifier, object obj, ref decimal value);

        /// <summary>Delegate for the ValueChanged event, which is fired when
        /// the value of the control has changed.</summary>
        public delegate void ValueChanged();

        /// <summary>Delegate for the ValueChangeInvalid event, which is fired when
        /// the value of the control has changed into an invalid value.</summary>
        public delegate void ValueChangeInvalid();

        /// <summary>Delegate for the ValueTextChanged event, which is fired when
        /// the text content of the control has changed.</summary>
        public delegate void ValueTextChanged();

        /// <summary>Delegate for the KeyUp event, which is fired when an Key-Up event 
        /// is logged.</summary>
        public delegate void KeyUp();
        #endregion

        #region MEMBERS

        /// <summary>The minimum value that the control allows.</summary>
        decimal mMinimum;

        /// <summary>The maximum value that the control allows.</summary>
        decimal mMaximum;

        /// <summary>The amount of decimal places that the control shows.</summary>
        int mDecimalPlaces;

        /// <summary>The incremental amount added when pressing a button to change the controls value.</summary>
        decimal mIncrement;

        /// <summary>The actual value of the control.</summary>
        decimal mValue;

        /// <summary>The last valid value of the control. Used when approximating the right value after faulty input got into the textbox.</summary>
        private decimal mLastValidValue = 0;

        /// <summary>Encodes, if the UserControl is currently validating itself into a proper visual representation.</summary>
        private bool mValidating = false;

        /// <summary>Used to keep track of fired ValueChangeInvalid events. This patch is used, because validation of invalid values needs to fire this event only once per event
        /// to avoid loops.</summary>
        bool mValueChangeInvalidEventThrown = false;

        /// <summary>The validation mode (Integer, Double, RegularExpInteger or RegularExpDouble) of the UserControl. Regular Expression Validation pays more attention to proper syntax.</summary>
        ValidationMode mValidationMode = ValidationMode.RegularExpDouble;

        /// <summary>Encodes, if the UserControl is currently validating itself into a proper visual representation.</summary>
        bool mIsValidating = false;

        /// <summary>Buffer that stores the last correctly parsed user input.</summary>
        String mLastText = "";

        /// <summary>Encodes, if the DecimalPlaces property should round the value to the specified amount of digits.</summary>
        bool mUseDecimalPlaceFormatting = true;

        /// <summary>Encodes, if the Format member function should reformat the black invalid value with an empty string. 
        /// This encapsulates the Format function, which should not use the Empty String in some cases.</summary>
        bool mFormatInvalidValueWithEmptyString = true;
        #endregion

        /// <summary>Constructor of the CustomNumericUpDown class.</summary>
        public CustomNumericUpDown() {
            // Increment and DecimalPlaces are set before Value because the Value setter formats
            // the text from DecimalPlaces. Minimum and Maximum must come before Value so that 1 is
            // clamped to the intended range.
            this.InitializeComponent();
            this.Increment = 0.1M;
            this.DecimalPlaces = 3;
            this.Minimum = 0;
            this.Maximum = 100;
            this.Value = 1;
        }

        #region api functions

        /// <summary>Sets the value of the CustomNumericUpDown to it's minimum value and 
        /// manipulates the visual representation accordingly.</summary>
        public void SetValueEmpty() {
            // The value falls back to Minimum while the text box is left blank, so IsValueEmpty
            // reports true even though Value holds a number.
            this.Value = Minimum;
            mLastValidValue = mValue;
            TextBoxValue.Text = "";
        }

        /// <summary>Checks, if the value of the control is empty.</summary>
        /// <returns>True, if the value is empty, false otherwise.</returns>
        public bool IsValueEmpty() {
            if (TextBoxValue.Text == "") {
                return true;
            }
            return false;
        }

        /// <summary>Checks, if the text representation of the value of the control is valid.</summary>
        /// <returns>True, if the text representation is valid, false otherwise.</returns>
        public bool IsValueTextValid() {
            //check for empty string
            if (TextBoxValue.Text == "") {
                return false;
            }

            //check if value is inside validation conditions
            if (mValidationMode == ValidationMode.Integer) {
                int val = 0;
                // In Integer mode, text that does not parse as an int, such as "1.5", is reported
                // invalid even when it is inside the range.
                if (StringUtil.CultureParse(TextBoxValue.Text, ref val) &&
                    val >= Minimum && val <= Maximum) {
                    return true;
                }
            }
            else if (mValidationMode == ValidationMode.Double) {
                double val = 0.0;
                if (StringUtil.CultureParse(TextBoxValue.Text, ref val) &&
                    (decimal)val >= Minimum && (decimal)val <= Maximum) {
                    return true;
                }
            }
            else if (mValidationMode == ValidationMode.RegularExpInteger) {
                // FormatUiIntString is used only as a null check for syntax; the raw text, not
                // strVal, is what gets parsed.
                string strVal = StringConverter.FormatUiIntString(TextBoxValue.Text);
                if (strVal != null) {
                    double val = 0.0;
                    if (StringUtil.CultureParse(TextBoxValue.Text, ref val) &&
                        (decimal)val >= Minimum && (decimal)val <= Maximum) {
                        return true;
                    }
                }
            } else if (mValidationMode == ValidationMode.RegularExpDouble) {
                string strVal = StringConverter.FormatUiDoubleString(TextBoxValue.Text);
                if (strVal != null) {
                    double val = 0.0;
                    if (StringUtil.CultureParse(TextBoxValue.Text, ref val) &&
                        (decimal)val >= Minimum && (decimal)val <= Maximum) {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion

        #region properties

        /// <summary>The validation mode (Integer, Double, RegularExpInteger or RegularExpDouble) of the UserControl. Regular Expression Validation pays more attention to proper syntax.</summary>
        public ValidationMode ValMode {
            get {
                return mValidationMode;
            }
            set {
                mValidationMode = value;
                // Switching to an integer mode forces zero decimal places; switching back to a
                // double mode does not restore the previous count.
                if (mValidationMode == ValidationMode.Integer || mValidationMode == ValidationMode.RegularExpInteger) {
                    DecimalPlaces = 0;
                }
            }
        }

        /// <summary>The minimum value that the control allows.</summary>
        public decimal Minimum {
            get {
                return mMinimum;
            }
            set {
                mMinimum = value;
                // Keeps the fallback value inside the new range so that reverting to it never
                // yields an out-of-range value.
                if (mLastValidValue < mMinimum) {
                    mLastValidValue = mMinimum;
                }
            }
        }

        /// <summary>The maximum value that the control allows.</summary>
        public decimal Maximum {
            get {
                return mMaximum;
            }
            set {
                mMaximum = value;
                if (mLastValidValue > mMaximum) {
                    mLastValidValue = mMaximum;
                }
            }
        }

        /// <summary>The amount of decimal places that the control shows.</summary>
        public int DecimalPlaces {
            get {
                return mDecimalPlaces;
            }
            set {
                mDecimalPlaces = value;
            }
        }

        /// <summary>The incremental amount added when pressing a button to change the controls value.</summary>
        public decimal Increment {
            get {
                return mIncrement;
            }
            set {
                mIncrement = value;
            }
        }

        /// <summary>The actual value of the control.</summary>
        public decimal Value {
            get {
                // The getter also reformats from the current text, which can change mValue,
                // rewrite the text and raise ValueChangedEvent. Reading Value is therefore not
                // side-effect free.
                this.Format();
                return mValue;
            }
            set {
                // Values outside the range are clamped instead of rejected; every path also
                // records the result as the last valid value.
                if (value < Minimum) {
                    mValue = Minimum;
                    mLastValidValue = mValue;
                }
                else {
                    if (value > Maximum) {
                        mValue = Maximum;
                        mLastValidValue = mValue;
                    }
                    else {
                        if (value >= Minimum && value <= Maximum) {
                            mValue = value;
                            mLastValidValue = mValue;
                        }
                    }
                }

                // Runs on every set, even when the value is unchanged, so the text is always
                // rewritten in the current format.
                UpdateTextFromNumVal();
            }
        }

        /// <summary>Encodes, if the DecimalPlaces property should round the value to the specified amount of digits.</summary>
        public bool UseDecimalPlaceFormatting {
            get {
                return mUseDecimalPlaceFormatting;
            }
            set {
                mUseDecimalPlaceFormatting = value;
            }
        }
        #endregion

        #region events

        /// <summary>The event that is fired when the value has changed.</summary>
        public event ValueChanged ValueChangedEvent;

        /// <summary>The event that is fired when a value has changed that results into an invalid value, e.g. text is empty.</summary>
        public event ValueChangeInvalid ValueChangeInvalidEvent;

        /// <summary>The event that is fired when the text content of the control has changed.</summary>
        public event ValueTextChanged ValueTextChangedEvent;

        /// <summary>The event that is fired when the user wants to check a value against a user defined possiblity.</summary>
        public event GetValidValue GetValidValueEvent;

        /// <summary>The event that is fired when a key with the keyboard is released.</summary>
        public event KeyUp KeyUpEvent;
        #endregion

        #region event callbacks

        /// <summary>Callback for event buttonUp_Click.</summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The RoutedEventArgs related to the event.</param>
        private void buttonUp_Click(object sender, RoutedEventArgs e) {
            // The step starts from mValue rather than from the text, so unconfirmed typed text is
            // discarded. The result is clamped by the setter.
            this.Value = mValue + Increment;
            // This fires even when clamping left the value unchanged, for example when Up is
            // pressed at Maximum.
            if (ValueChangedEvent != null) {
                ValueChangedEvent();
            }
        }

        /// <summary>Callback for event buttonDown_Click.</summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The RoutedEventArgs related to the event.</param>
        private void buttonDown_Click(object sender, RoutedEventArgs e) {
            this.Value = mValue - Increment;
            if (ValueChangedEvent != null) {
                ValueChangedEvent();
            }
        }

        /// <summary>Callback for event TextBoxValue_TextChanged.</summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The TextChangedEventArgs related to the event.</param>
        private void TextBoxValue_TextChanged(object sender, TextChangedEventArgs e) {
            // Writes to TextBoxValue.Text inside this handler re-enter it, and this guard turns
            // those nested calls into no-ops.
            if (mIsValidating) {
                return;
            }

            try {
                mIsValidating = true;

                decimal oldVal = mLastValidValue;
                // Once the text is non-empty again, the next empty text may raise
                // ValueChangeInvalidEvent again.
                if (TextBoxValue.Text != "" && mValueChangeInvalidEventThrown) {
                    mValueChangeInvalidEventThrown = false;
                }
                // mValidating is true while UpdateTextFromNumVal or the revert below is writing
                // the text, so those programmatic changes skip parsing.
                if (mValidating || this.TextBoxValue.Text == "") {
                    // This fires only once per empty spell, so repeated clears do not raise it
                    // repeatedly.
                    if (TextBoxValue.Text == "" && ValueChangeInvalidEvent != null && !mValueChangeInvalidEventThrown) {
                        mValueChangeInvalidEventThrown = true;
                        ValueChangeInvalidEvent();
                    }
                    // The user validator may rewrite oldVal; on rejection the text falls back to
                    // the last valid value and is then reformatted.
                    if (!CheckForValidValue(ref oldVal)) {
                        TextBoxValue.Text = oldVal.ToString();
                        Format();
                        return;
                    }
                    return;
                }
                if (mValidationMode == ValidationMode.Double) {
                    double val = 0.0;
                    if (!StringUtil.CultureParse(TextBoxValue.Text, ref val)) {
                        // Raising mValidating here keeps KeyDown from letting keys through while
                        // the text is being restored.
                        mValidating = true;
                        mLastValidValue = mValue;
                        // Restores the text from before the key press and moves the caret back one
                        // position to cover the rejected character, never before position 0.
                        int n = TextBoxValue.SelectionStart;
                        TextBoxValue.Text = mLastText;
                        TextBoxValue.SelectionStart = (n == 0 ? n : n - 1);
                        mValidating = false;
                    }
                }
                else if (mValidationMode == ValidationMode.Integer) {
                    int val = 0;
                    if (!StringUtil.CultureParse(TextBoxValue.Text, ref val)) {
                        mValidating = true;
                        mLastValidValue = mValue;
                        int n = TextBoxValue.SelectionStart;
                        TextBoxValue.Text = mLastText;
                        TextBoxValue.SelectionStart = (n == 0 ? n : n - 1);
                        mValidating = false;
                    }
                }

                if (ValueTextChangedEvent != null) {
                    ValueTextChangedEvent();
                }
            }
            finally {
                mIsValidating = false;
            }
        }

        /// <summary>Callback for event TextBoxValue_KeyDown.</summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The KeyEventArgs related to the event.</param>
        private void TextBoxValue_KeyDown(object sender, KeyEventArgs e) {
            // Ctrl+A is handled here and marked handled so that it selects all the text instead of
            // reaching the TextBox as input.
            if (e.KeyboardDevice.IsKeyDown(Key.LeftCtrl) ||
                e.KeyboardDevice.IsKeyDown(Key.RightCtrl)) {
                if (e.Key == Key.A) {
                    TextBoxValue.SelectAll();
                    e.Handled = true;
                    return;
                }
            }
            if (e.Key == Key.Return) {
                // Format reparses and clamps first, so the parse below sees already-formatted
                // text.
                Format();

                decimal val = 0;
                if (StringUtil.CultureParse(TextBoxValue.Text, ref val)) {
                    Value = val;
                    // The formatted text becomes the rollback text for the next rejected edit.
                    mLastText = TextBoxValue.Text;
                }

                string before = TextBoxValue.Text;
                // Setting the text to empty and then back forces TextChanged to run twice, which
                // drives the empty-text invalid event and the custom validation path.
                TextBoxValue.Text = ""; TextBoxValue.Text = before;
                e.Handled = true; return;
            }
            else {
                // Records the text before this key changes it, so TextChanged can roll back to it
                // if the new text fails to parse.
                mLastText = TextBoxValue.Text;
                if (mValidating) {
                    e.Handled = true;
                }
            }
        }

        /// <summary>Callback for event TextBoxValue_KeyUp.</summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The KeyEventArgs related to the event.</param>
        private void TextBoxValue_KeyUp(object sender, KeyEventArgs e) {
            if (KeyUpEvent != null) {
                KeyUpEvent();
            }
        }

        /// <summary>Callback for event TextBoxValue_LostFocus.</summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The RoutedEventArgs related to the event.</param>
        private void TextBoxValue_LostFocus(object sender, RoutedEventArgs e) {
            Format();
        }
        #endregion

        #region helper functions

        /// <summary>Checks for a valid value when the user provided his own validity check function.</summary>
        /// <param name="value">The new validated value.</param>
        /// <returns>True, if the value is valid, false otherwise.</returns>
        private bool CheckForValidValue(ref decimal value) {
            // With no validator attached, every value counts as valid.
            if (GetValidValueEvent != null) {
                string id = string.Empty;
                if (Tag != null) {
                    // A Tag that is not a string yields a null id, not an empty one.
                    id = Tag as String;
                }
                if (mValidationMode == ValidationMode.Integer) {
                    int val = 0;
                    // In Integer mode the FormatUiIntString result goes to CultureParse without a
                    // null check, unlike the RegularExp branches.
                    return (StringUtil.CultureParse(StringConverter.FormatUiIntString(TextBoxValue.Text), ref val) &&
                        GetValidValueEvent(id, val, ref value));
                }
                else if (mValidationMode == ValidationMode.Double) {
                    double val = 0.0;
                    return (StringUtil.CultureParse(StringConverter.FormatUiDoubleString(TextBoxValue.Text), ref val) &&
                        GetValidValueEvent(id, val, ref value));
                }
                else if (mValidationMode == ValidationMode.RegularExpInteger) {
                    string strVal = StringConverter.FormatUiIntString(TextBoxValue.Text);
                    if (strVal != null) {
                        int val = 0;
                        return StringUtil.CultureParse(strVal, ref val) &&
                            GetValidValueEvent(id, val, ref value);
                    }
                    else {
                        return false;
                    }
                }
                else if (mValidationMode == ValidationMode.RegularExpDouble) {
                    string strVal = StringConverter.FormatUiDoubleString(TextBoxValue.Text);
                    if (strVal != null) {
                        double val = 0.0;
                        return StringUtil.CultureParse(strVal, ref val) &&
                            GetValidValueEvent(id, val, ref value);
                    }
                    else {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>Updates the text of the TextBoxValue from the numerical value.</summary>
        private void UpdateTextFromNumVal() {
            // Suppresses TextChanged processing while the text is rewritten from the number.
            mValidating = true;

            decimal roundedValue = 0.00M;
            try
            {
                if (mUseDecimalPlaceFormatting)
                {
                    // Math.Round uses banker's rounding, so 2.0005 at 3 places becomes 2.000, not
                    // 2.001.
                    roundedValue = Math.Round(mValue, this.DecimalPlaces);
                    if (DecimalPlaces > 0)
                    {
                        // Builds a fixed format such as "0.000" for 3 places, so 1.5 shows as
                        // "1.500" with trailing zeros kept.
                        string str = "0.";
                        for (int i = 0; i < DecimalPlaces; ++i)
                        {
                            str += "0";
                        }
                        TextBoxValue.Text = roundedValue.ToString(str);
                    }
                    else
                    {
                        TextBoxValue.Text = roundedValue.ToString();
                    }
                }
                else
                {
                    roundedValue = mValue;
                    TextBoxValue.Text = roundedValue.ToString();
                }
            }
            catch (System.Exception e)
            {
                string s = e.Message;
                // Any formatting error is shown to the user rather than thrown, and the text then
                // keeps whatever it held before.
                CustomMessageBox.ShowMessageBox(s, "zalviNor", InformationBoxButtons.OK, InformationBoxIcon.Error);
            }

            // The displayed text becomes the rollback target used by TextChanged in the numeric
            // modes.
            mLastText = TextBoxValue.Text;
            mValidating = false;
        }

        /// <summary>Encodes, if the Format member function should reformat the black invalid value with an empty string. 
        /// This encapsulates the Format function, which should not use the Empty String in some cases.</summary>
        public bool FormatInvalidValueWithEmptyString {
            get {
                return mFormatInvalidValueWithEmptyString;
            }
            set {
                mFormatInvalidValueWithEmptyString = value;
            }
        }

        /// <summary>Formats the actual value of the CustomNumericUpDown depending on that what was previously typed into the TextBoxValue.</summary>
        private void Format() {
            // The previous value is captured before any assignment so that ValueChangedEvent fires
            // only on a real change.
            decimal oldVal = mValue;
            // isInvalid is set on every clamp or parse failure but is not read afterwards.
            bool isInvalid = false;
            if (mValidationMode == ValidationMode.Integer) {
                int val = 0;
                if (StringUtil.CultureParse(TextBoxValue.Text, ref val)) {
                    if ((decimal)val < Minimum) {
                        isInvalid = true;
                        Value = this.Minimum;
                    }
                    else if ((decimal)val > Maximum) {
                        isInvalid = true;
                        Value = this.Maximum;
                    }
                    else {
                        Value = val;
                    }
                    mLastValidValue = mValue;
                }
                else {
                    isInvalid = true;
                    // Unparsable text reverts to the last valid value instead of to Minimum.
                    Value = mLastValidValue;
                }
                // The Value setter has already updated the text, so this second update only
                // repeats the same formatting.
                UpdateTextFromNumVal();
            }
            else if (mValidationMode == ValidationMode.Double) {
                double val = 0.0;

                if (StringUtil.CultureParse(TextBoxValue.Text, ref val)) {
                    if ((decimal)val < Minimum) {
                        isInvalid = true;
                        Value = this.Minimum;
                    }
                    else if ((decimal)val > Maximum) {
                        isInvalid = true;
                        Value = this.Maximum;
                    }
                    else {
                        Value = (decimal)val;
                    }
                    mLastValidValue = mValue;
                }
                else {
                    isInvalid = true;
                    Value = mLastValidValue;
                }
                UpdateTextFromNumVal();
            }
            else if (mValidationMode == ValidationMode.RegularExpInteger || mValidationMode == ValidationMode.RegularExpDouble) {
                string strVal = null;
                decimal newVal = 0.00M;
                double val = 0.0;
                if (mValidationMode == ValidationMode.RegularExpInteger) {
                    strVal = StringConverter.FormatUiIntString(TextBoxValue.Text);
                }
                else if (mValidationMode == ValidationMode.RegularExpDouble) {
                    strVal = StringConverter.FormatUiDoubleString(TextBoxValue.Text);
                }
                if (strVal != null && StringUtil.CultureParse(strVal, ref val)) {
                    if ((decimal)val < Minimum) {
                        isInvalid = true;
                        newVal = Minimum;
                    }
                    else if ((decimal)val > Maximum) {
                        isInvalid = true;
                        newVal = Maximum;
                    }
                    else {
                        newVal = (decimal)val;
                    }
                }
                else {
                    isInvalid = true;
                    newVal = mLastValidValue;
                }
                // The user validator runs only when the syntax check passed, and it may rewrite
                // newVal. A rejection falls back to the last valid value.
                if (strVal != null) {
                    if (!CheckForValidValue(ref newVal)) {
                        newVal = mLastValidValue;
                    }
                }
                Value = newVal;
                mLastValidValue = newVal;
                UpdateTextFromNumVal();
                // Only the RegularExp modes raise ValueChangedEvent from here; the Integer and
                // Double modes change the value silently.
                if (ValueChangedEvent != null) {
                    if (oldVal != mValue) {
                        ValueChangedEvent();
                    }
                }
            }
        }
        #endregion
    }
}

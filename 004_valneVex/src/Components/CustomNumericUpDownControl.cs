/*
 * A numeric field built from a text box and two step buttons. The number lives in mValue, always
 * clamped to Minimum..Maximum. The text is written only through SetText, whose mUpdatingText flag
 * keeps TextBox_TextChanged from treating program updates as typing. The buttons and arrow keys go
 * through Step, while Enter and leaving the field go through Commit. Both ask the optional
 * GetValidValueEvent through CheckForValidValue and raise ValueChangedEvent only when the number
 * changes. An empty or unparsable text raises ValueChangeInvalidEvent once until the text is
 * filled again.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using landaRex;
using Sylenix.Utils;

namespace valneVex.Components
{
    /// <summary>
    /// Numeric input of the dialogs and panels: a text box with up and down buttons. The value is
    /// kept within Minimum and Maximum and shown with DecimalPlaces digits. Typed text is taken
    /// over on Enter or when the control is left; ValueChangedEvent then reports a new value, as it
    /// does for the buttons and the arrow keys.
    /// </summary>
    public class CustomNumericUpDownControl : UserControl
    {
        /// <summary>
        /// How typed text is checked. Integer and Double reject a key that makes the text no
        /// number; the RegularExp modes check the text's syntax when it is taken over. The other
        /// names are the spellings the panels use for the same four modes.
        /// </summary>
        public enum ValidationMode
        {
            Integer = 0,
            Double = 1,
            RegularExpInteger = 2,
            RegularExpDouble = 3,

            /// <summary>
            /// Aliases share the numeric values of the four modes, so each compares and switches
            /// like its base member; for example All equals RegularExpDouble. Enum.ToString may
            /// return any name of a shared value.
            /// </summary>
            INTEGER = Integer, IntegerMode = Integer, ValidationMode_NON_NEGATIVE_INTEGER_VALUE = Integer,
            POSTIVE_INTEGER_WITH_COMMA = Integer,

            Decimal = Double, DoubleMode = Double, AllowDecNumbers = Double, NumberOnly = Double,
            DecimalPositive = Double, Positive = Double, MORE_ZERO = Double, MinimumZero = Double,
            PositiveValuesIncludingZero = Double, DecimalDotSeparator = Double,
            NumberDecimalDotSeparator = Double, restrictToMinMaxPartial = Double, eRangeDouble = Double,
            RangeLimited = Double, SPECIAL_RANGE = Double, ValQuote = Double,

            ALL = RegularExpDouble, All = RegularExpDouble, Valid = RegularExpDouble, Loose = RegularExpDouble,
            restrictToMinMax = RegularExpDouble, ValidationMode_DIR_ANGLE = RegularExpDouble
        }

        /// <summary>
        /// Checks a value typed for the control named identifier (the Tag); may replace the value.
        /// </summary>
        public delegate bool GetValidValue(string identifier, object obj, ref decimal value);
        public delegate void ValueChanged();
        public delegate void ValueChangeInvalid();
        public delegate void ValueTextChanged();
        public delegate void KeyUp();

        public event ValueChanged ValueChangedEvent;
        public event ValueChangeInvalid ValueChangeInvalidEvent;
        public event ValueTextChanged ValueTextChangedEvent;
        public event GetValidValue GetValidValueEvent;
        public event KeyUp KeyUpEvent;

        private TextBox mTextBox;
        private Button mButtonUp;
        private Button mButtonDown;

        private decimal mMinimum = 0;
        private decimal mMaximum = 100;
        /// <summary>
        /// Defaults are a range of 0..100, a step of 0.1, 3 decimal places and RegularExpDouble
        /// parsing.
        /// </summary>
        private decimal mIncrement = 0.1M;
        private int mDecimalPlaces = 3;
        private decimal mValue;
        /// <summary>
        /// This value is restored by Commit when empty text is not allowed or when the validator
        /// rejects a typed number.
        /// </summary>
        private decimal mLastValidValue;
        private ValidationMode mValidationMode = ValidationMode.RegularExpDouble;
        private bool mFormatInvalidValueWithEmptyString = true;
        /// <summary>
        /// True while SetText writes the text box, so the TextChanged handler ignores the change.
        /// </summary>
        private bool mUpdatingText;
        /// <summary>
        /// Holds ValueChangeInvalidEvent to one raise until the text becomes non-empty again.
        /// </summary>
        private bool mInvalidReported;
        /// <summary>
        /// The last accepted text, put back when a key in a plain mode would make the text a
        /// non-number.
        /// </summary>
        private string mLastText = string.Empty;

        public CustomNumericUpDownControl()
        {
            mTextBox = new TextBox();
            mTextBox.Dock = DockStyle.Fill;
            mTextBox.TextAlign = HorizontalAlignment.Right;
            mTextBox.TextChanged += new EventHandler(TextBox_TextChanged);
            mTextBox.KeyDown += new KeyEventHandler(TextBox_KeyDown);
            mTextBox.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            mTextBox.Leave += new EventHandler(TextBox_Leave);

            mButtonUp = CreateButton("\u25B2", 1);
            mButtonDown = CreateButton("\u25BC", -1);
            TableLayoutPanel buttons = new TableLayoutPanel();
            buttons.Dock = DockStyle.Right;
            buttons.Width = 16;
            buttons.Margin = Padding.Empty;
            buttons.RowCount = 2;
            buttons.ColumnCount = 1;
            buttons.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            buttons.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            buttons.Controls.Add(mButtonUp, 0, 0);
            buttons.Controls.Add(mButtonDown, 0, 1);

            Controls.Add(mTextBox);
            Controls.Add(buttons);
            Size = new Size(100, mTextBox.PreferredHeight);
            // With the default range and 3 places this shows "1.000" (with the current culture's
            // separator) and raises no event.
            Value = 1;
        }

        private Button CreateButton(string text, int direction)
        {
            Button button = new Button();
            button.Text = text;
            button.Font = new Font(FontFamily.GenericSansSerif, 4.5f);
            button.Dock = DockStyle.Fill;
            button.Margin = Padding.Empty;
            button.Padding = Padding.Empty;
            button.TabStop = false;
            // The anonymous method captures direction, so the upper button calls Step(1) and the
            // lower one Step(-1).
            button.Click += delegate { Step(direction); };
            return button;
        }

        #region properties
        public ValidationMode ValMode
        {
            get { return mValidationMode; }
            set
            {
                mValidationMode = value;
                // Integer modes force 0 places and reformat the text; switching back to a decimal
                // mode does not restore the earlier count.
                if (IsIntegerMode)
                    DecimalPlaces = 0;
            }
        }

        public decimal Minimum
        {
            get { return mMinimum; }
            set
            {
                mMinimum = value;
                // A Minimum above Maximum raises Maximum with it. For example, with range 0..100
                // and value 5, setting Minimum to 150 gives range 150..150 and value 150.
                if (mMaximum < value)
                    mMaximum = value;
                if (mValue < value)
                    Value = value;
            }
        }

        public decimal Maximum
        {
            get { return mMaximum; }
            set
            {
                mMaximum = value;
                // This mirrors Minimum: Maximum below Minimum lowers Minimum, and a larger value
                // is pulled down through Value.
                if (mMinimum > value)
                    mMinimum = value;
                if (mValue > value)
                    Value = value;
            }
        }

        public decimal Increment
        {
            get { return mIncrement; }
            // The step is not checked, so zero makes the buttons do nothing and a negative step
            // swaps their directions.
            set { mIncrement = value; }
        }

        public int DecimalPlaces
        {
            get { return mDecimalPlaces; }
            set
            {
                // A negative count becomes 0. An empty field stays empty. The count must stay at
                // most 28, because UpdateText rounds a decimal with Math.Round.
                mDecimalPlaces = Math.Max(0, value);
                if (!IsValueEmpty())
                    UpdateText();
            }
        }

        /// <summary>
        /// Setting clamps the value into the range and shows it; it raises no event.
        /// </summary>
        public decimal Value
        {
            get { return mValue; }
            set
            {
                // Clamping also resets mLastValidValue. With range 0..100, assigning 150 stores
                // 100 and assigning −3 stores 0.
                mValue = Math.Max(mMinimum, Math.Min(mMaximum, value));
                mLastValidValue = mValue;
                UpdateText();
            }
        }

        /// <summary>
        /// Text that is no number is replaced by an empty text (else by the last valid value)
        /// when it is taken over.
        /// </summary>
        public bool FormatInvalidValueWithEmptyString
        {
            get { return mFormatInvalidValueWithEmptyString; }
            set { mFormatInvalidValueWithEmptyString = value; }
        }

        public override string Text
        {
            get { return mTextBox.Text; }
            set { mTextBox.Text = value; }
        }

        private bool IsIntegerMode
        {
            // Aliases share these values, so INTEGER or IntegerMode count as integer modes too.
            get { return mValidationMode == ValidationMode.Integer || mValidationMode == ValidationMode.RegularExpInteger; }
        }
        #endregion

        #region api
        /// <summary>
        /// Empties the text; the value falls back to Minimum.
        /// </summary>
        public void SetValueEmpty()
        {
            // While the field is empty, Value reports Minimum.
            mValue = mMinimum;
            mLastValidValue = mValue;
            SetText(string.Empty);
        }

        public bool IsValueEmpty()
        {
            // Only zero length counts as empty, so a text of spaces is not empty.
            return mTextBox.Text.Length == 0;
        }

        /// <summary>
        /// True if the text is a number of the mode within the range.
        /// </summary>
        public bool IsValueTextValid()
        {
            decimal value;
            // The range is checked on the parsed number before any clamping.
            return TryParse(mTextBox.Text, out value) && value >= mMinimum && value <= mMaximum;
        }
        #endregion

        #region input
        private void Step(int direction)
        {
            // A disabled control ignores both the buttons and the arrow keys.
            if (!Enabled)
                return;
            decimal old = mValue;
            bool wasEmpty = IsValueEmpty();
            // For example, value 1.0 and step 0.1 going down gives 0.9. At Minimum 0 the result
            // −0.1 is clamped back to 0 by Value, so no event is raised.
            decimal value = mValue + direction * mIncrement;
            // A rejected value keeps the old number; the validator may also replace the value
            // through the ref argument.
            if (!CheckForValidValue(value, ref value))
                value = old;
            Value = value;
            // A step from an empty field refills the text and reports a change even when the
            // number stays the same.
            if (old != mValue || wasEmpty)
                RaiseValueChanged();
        }

        /// <summary>
        /// Takes the typed text over as the value.
        /// </summary>
        private void Commit()
        {
            // Empty text either stays empty with no event, or shows the last valid value again.
            if (IsValueEmpty())
            {
                if (!mFormatInvalidValueWithEmptyString)
                    Value = mLastValidValue;
                return;
            }

            decimal value;
            // Unparsable text either empties the field and reports it invalid, or is replaced by
            // the current value.
            if (!TryParse(mTextBox.Text, out value))
            {
                if (mFormatInvalidValueWithEmptyString)
                {
                    SetValueEmpty();
                    RaiseInvalid();
                }
                else
                    UpdateText();
                return;
            }

            decimal old = mValue;
            // Typed numbers are clamped before the validator sees them; with range 0..10, typing
            // 12 gives 10.
            value = Math.Max(mMinimum, Math.Min(mMaximum, value));
            if (!CheckForValidValue(value, ref value))
                value = mLastValidValue;
            Value = value;
            // Retyping the same number in another format only reformats the text and raises no
            // event.
            if (old != mValue)
                RaiseValueChanged();
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (mUpdatingText)
                return;

            if (mTextBox.Text.Length == 0)
            {
                // Emptying the field by typing raises the invalid event at once, a single time.
                RaiseInvalid();
            }
            else
            {
                // Non-empty text resets the flag, so a later empty text reports again.
                mInvalidReported = false;
                // In the plain modes a key that makes the text no number is undone.
                if ((mValidationMode == ValidationMode.Integer || mValidationMode == ValidationMode.Double)
                    && !IsPartialNumber(mTextBox.Text))
                {
                    // The caret goes back one place. Typing "a" after "12" gives "12a" with the
                    // caret at 3; the text returns to "12" and the caret to 2.
                    int caret = Math.Max(0, mTextBox.SelectionStart - 1);
                    SetText(mLastText);
                    mTextBox.SelectionStart = Math.Min(caret, mTextBox.Text.Length);
                    return;
                }
            }
            // Only accepted text becomes the fallback for the next rejected key.
            mLastText = mTextBox.Text;

            if (ValueTextChangedEvent != null)
                ValueTextChangedEvent();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    Commit();
                    // SuppressKeyPress keeps the Enter key from reaching the text box as a
                    // character.
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Up:
                    Step(1);
                    e.Handled = true;
                    break;
                case Keys.Down:
                    Step(-1);
                    e.Handled = true;
                    break;
                case Keys.A:
                    if (e.Control)
                    {
                        // Ctrl+A is handled here and selects the whole text.
                        mTextBox.SelectAll();
                        e.SuppressKeyPress = true;
                    }
                    break;
            }
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (KeyUpEvent != null)
                KeyUpEvent();
        }

        private void TextBox_Leave(object sender, EventArgs e)
        {
            // Moving the focus away takes the text over just as Enter does.
            Commit();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The child controls follow the control's Enabled state.
            mTextBox.Enabled = Enabled;
            mButtonUp.Enabled = Enabled;
            mButtonDown.Enabled = Enabled;
        }
        #endregion

        #region helpers
        private void RaiseValueChanged()
        {
            if (ValueChangedEvent != null)
                ValueChangedEvent();
        }

        /// <summary>
        /// Reported once for each time the text turns empty or invalid.
        /// </summary>
        private void RaiseInvalid()
        {
            // The invalid event is raised only once until SetText or typing puts text back.
            if (mInvalidReported)
                return;
            mInvalidReported = true;
            if (ValueChangeInvalidEvent != null)
                ValueChangeInvalidEvent();
        }

        /// <summary>
        /// Asks the validator (if any); it may replace the value.
        /// </summary>
        private bool CheckForValidValue(decimal typed, ref decimal value)
        {
            if (GetValidValueEvent == null)
                return true;
            // The validator receives the typed number as an int in integer modes or as a double
            // otherwise. A decimal outside the int range makes the int cast throw
            // OverflowException.
            object obj = IsIntegerMode ? (object)(int)typed : (object)(double)typed;
            // Tag is passed only when it is a string; otherwise the validator gets null.
            return GetValidValueEvent(Tag as string, obj, ref value);
        }

        private bool TryParse(string text, out decimal value)
        {
            value = 0;
            switch (mValidationMode)
            {
                case ValidationMode.Integer:
                case ValidationMode.RegularExpInteger:
                    int intValue = 0;
                    // Integer mode parses the raw text. RegularExpInteger first passes it through
                    // FormatUiIntString, and a null result counts as a parse failure.
                    string intText = mValidationMode == ValidationMode.Integer ? text : StringConverter.FormatUiIntString(text);
                    if (intText == null || !StringUtil.CultureParse(intText, ref intValue))
                        return false;
                    value = intValue;
                    return true;
                case ValidationMode.Double:
                    return StringUtil.CultureParse(text, ref value);
                default:
                    // RegularExpDouble and all its aliases are normalised by FormatUiDoubleString
                    // before parsing.
                    string doubleText = StringConverter.FormatUiDoubleString(text);
                    return doubleText != null && StringUtil.CultureParse(doubleText, ref value);
            }
        }

        /// <summary>
        /// A number, or the start of one (sign, separator).
        /// </summary>
        private bool IsPartialNumber(string text)
        {
            decimal value;
            if (TryParse(text, out value))
                return true;
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // A lone sign counts as partial input. In decimal modes, text ending in the culture's
            // separator or "." counts if the rest parses; for example "12." tests "12", and a lone
            // "." tests "0".
            return text == "-" || text == "+" || (!IsIntegerMode && (text.EndsWith(separator) || text.EndsWith("."))
                && TryParse(text.Substring(0, text.Length - 1) + (text.Length > 1 ? string.Empty : "0"), out value));
        }

        private void UpdateText()
        {
            // Math.Round on decimal rounds half to even, so 2.0005 with 3 places shows 2.000, and
            // 2.3456 shows 2.346.
            SetText(Math.Round(mValue, mDecimalPlaces).ToString("F" + mDecimalPlaces, CultureInfo.CurrentCulture));
        }

        private void SetText(string text)
        {
            // The finally block clears the flag even if a TextChanged handler throws.
            mUpdatingText = true;
            try
            {
                mTextBox.Text = text;
                mLastText = text;
                // Program-written non-empty text re-arms the invalid event.
                if (text.Length > 0)
                    mInvalidReported = false;
            }
            finally
            {
                mUpdatingText = false;
            }
        }
        #endregion
    }
}

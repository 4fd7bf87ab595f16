/*
 * Edits a scale code as its scale factor: the grid shows the factor formatted with a configured
 * number of decimals, and typed factors are turned back into codes through ScaleCodeManager before
 * DoubleConverter parses them. Invalid input brings up a localized error box and keeps the
 * property's current value.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Utils;

namespace valneVex
{
    public class ScalingTypeConverter : DoubleConverter
    {
        private bool mMsgBoxVisible = false;

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext typeDescContext, System.Globalization.CultureInfo cultureInfo,
                                           object decValue)
        {
            try
            {
                var text = decValue as string;
                var maskedText = (text == null) ? null : Sylenix.Utils.StringConverter.FormatUiDoubleString(text);                
                // Non-string input skips parsing and becomes 1.0 as it is. The code goes back to
                // text so the base DoubleConverter does the final parse with the given culture.
                var value = (maskedText == null) ? 1.0 : ScaleCodeManager.ScaleFactorToScaleCode(double.Parse(maskedText));
                
                return base.ConvertFrom(typeDescContext, cultureInfo, value.ToString());
            }
            catch (Exception)
            {
                // The flag stops a second error box from opening while one is on screen; it is
                // cleared afterwards so the next bad entry warns again.
                if (!mMsgBoxVisible)
                {
                    mMsgBoxVisible = true;
                    using (var locString = new LocString("Msg_Property_NotValidDecimal",
                                                        string.Format("{0} is not a valid decimal number", decValue.ToString())))
                    {
                        locString.InsertParameter("p1", decValue.ToString());
                        using (var locTitle = new LocString("Msg_Title_Error", "Error"))
                        {
                            Globals.ShowMessageBox(locString.GetString(),
                                                   new object[]
                                                   {locTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error});
                        }
                    }
                }
                mMsgBoxVisible = false;
                // Returning the stored value makes the grid keep what it had; this needs a context
                // with a property descriptor.
                return typeDescContext.PropertyDescriptor.GetValue(typeDescContext.Instance);
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Builds a format such as "{0:0.000}" for 3 decimal places, or "{0:0}" for none, and
            // returns a string whatever destinationType is asked for.
            var decimalPlaces = ScaleCodeManager.ScaleCodeDecimalPlaces();
            var strFormat = new System.Text.StringBuilder();
            strFormat.Append("{0:0");
            if (decimalPlaces > 0)
            {
                strFormat.Append(".");
                for (var i = 0; i < decimalPlaces; i++)
                {
                    strFormat.Append("0");
                }
            }
            strFormat.Append("}");

            return string.Format(strFormat.ToString(), ScaleCodeManager.ScaleCodeToScaleFactor((double)value));
        }
    }
}

/*
 * Provides property-grid editors and converters for numbers and 3D coordinates. The numeric editor
 * turns a value into text with the property's converter, edits that number in a NumericUpDown
 * drop-down, and sends the result back through the same converter; the subclasses fix only the
 * decimal places. The Double, Integer and Vector converters parse typed text, and when it does not
 * parse they return the row's current value from CurrentValue instead of failing. The coordinates
 * editor copies X, Y and Z into three numeric inputs and lets each subclass build the resulting
 * Point3d or Vector3d.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Sylenix.Geo;
using valneVex.Components;

namespace valneVex.Windows.PropertyGrid
{
    /// <summary>
    /// Edits a number in a property grid with a numeric up-down in a drop-down. The value goes to
    /// and from the up-down through the property's own converter, so what the up-down shows is
    /// what the grid row shows (e.g. a scale factor for a property that stores a scale code).
    /// </summary>
    public abstract class NumericUpDownTypeEditor : UITypeEditor
    {
        /// <summary>
        /// This sets the decimals the up-down shows and also picks its step: 1 for zero decimals
        /// and 0.1 otherwise.
        /// </summary>
        protected abstract int DecimalPlaces { get; }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without the editor service or without a value there is nothing to drop down, so the
            // value is returned unchanged.
            IWindowsFormsEditorService service = provider == null ? null :
                (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (service == null || value == null)
                return value;

            // The property's own converter comes first, so a property with a custom TypeConverter
            // is edited in its displayed form; otherwise the value type's default converter is
            // used.
            TypeConverter converter = (context != null && context.PropertyDescriptor != null)
                ? context.PropertyDescriptor.Converter : TypeDescriptor.GetConverter(value);
            decimal shown;
            // Formatting and parsing both use the current culture, so "2,5" in a culture with a
            // comma separator reads as 2.5; text that is no number leaves the value as it was.
            if (!decimal.TryParse(converter.ConvertToString(context, CultureInfo.CurrentCulture, value),
                                  NumberStyles.Float, CultureInfo.CurrentCulture, out shown))
                return value;

            using (NumericUpDown upDown = new NumericUpDown())
            {
                // With the full decimal range as bounds, setting Value to the shown number cannot
                // fall outside them.
                upDown.Minimum = decimal.MinValue;
                upDown.Maximum = decimal.MaxValue;
                upDown.DecimalPlaces = DecimalPlaces;
                upDown.Increment = DecimalPlaces > 0 ? 0.1m : 1m;
                upDown.Value = shown;
                // DropDownControl returns only once the drop-down is closed, so the code after it
                // reads the final number.
                upDown.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) service.CloseDropDown(); };
                service.DropDownControl(upDown);
                // An unchanged number returns the original object rather than a freshly converted
                // one.
                if (upDown.Value == shown)
                    return value;
                // The number goes back as current-culture text so the converter undoes its own
                // formatting; for example, 2.5 stepped up once by 0.1 is converted from "2.6". A
                // null result keeps the old value.
                object result = converter.ConvertFromString(context, CultureInfo.CurrentCulture,
                    upDown.Value.ToString(CultureInfo.CurrentCulture));
                return result ?? value;
            }
        }
    }

    /// <summary>Numeric up-down editor for double values.</summary>
    public class DoubleNumericUpDownTypeEditor : NumericUpDownTypeEditor
    {
        protected override int DecimalPlaces
        {
            get { return 3; }
        }
    }

    /// <summary>Numeric up-down editor for int values.</summary>
    public class IntegerNumericUpDownTypeEditor : NumericUpDownTypeEditor
    {
        protected override int DecimalPlaces
        {
            get { return 0; }
        }
    }

    /// <summary>Numeric up-down editor for scale codes, shown as scale factors (ScalingTypeConverter).</summary>
    public class ScalingNumericUpDownTypeEditor : NumericUpDownTypeEditor
    {
        protected override int DecimalPlaces
        {
            get { return 4; }
        }
    }
}

namespace valneVex
{
    /// <summary>
    /// Doubles in a property grid: accepts '.' and ',' as decimal separator; text that is no number
    /// keeps the row's current value.
    /// </summary>
    public class DoubleTypeConverter : DoubleConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            // Non-string input goes to the base converter unchanged.
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            double result;
            // The text is first passed through FormatUiDoubleString and then parsed in the current
            // culture. On failure the current value is returned, which is null when the context
            // supplies none.
            return double.TryParse(Sylenix.Utils.StringConverter.FormatUiDoubleString(text), NumberStyles.Float,
                                   CultureInfo.CurrentCulture, out result) ? result : CurrentValue(context);
        }

        /// <summary>
        /// Takes the GridItem's value when the context is a grid item, otherwise reads the property
        /// from the context's instance, and otherwise returns null.
        /// </summary>
        internal static object CurrentValue(ITypeDescriptorContext context)
        {
            GridItem item = context as GridItem;
            if (item != null)
                return item.Value;
            if (context != null && context.PropertyDescriptor != null && context.Instance != null)
                return context.PropertyDescriptor.GetValue(context.Instance);
            return null;
        }
    }

    /// <summary>Ints in a property grid; text that is no whole number keeps the row's current value.</summary>
    public class IntegerTypeConverter : Int32Converter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            int result;
            // Uses the same fallback as DoubleTypeConverter: text that does not parse yields the
            // context's current value, or null.
            return int.TryParse(Sylenix.Utils.StringConverter.FormatUiIntString(text), NumberStyles.Integer,
                                CultureInfo.CurrentCulture, out result) ? result : DoubleTypeConverter.CurrentValue(context);
        }
    }

    /// <summary>Converts between Vector3d and its text form (Vector3d.DtConvert).</summary>
    public class VectorTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only string is added to the base's source types, matching the string case of
            // ConvertFrom.
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Vector3d v = value as Vector3d;
            if (destinationType == typeof(string) && v != null)
            {
                string text;
                // A Vector3d that DtConvert cannot format shows as an empty string.
                return Vector3d.DtConvert(out text, v) ? text : string.Empty;
            }
            // Null converts to null for every destination type instead of going to the base.
            if (value == null)
                return null;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            Vector3d v;
            if (Vector3d.DtConvert(out v, text))
                return v;
            // The current value is returned only when it is a Vector3d; otherwise the result is
            // null.
            return DoubleTypeConverter.CurrentValue(context) as Vector3d;
        }
    }

    /// <summary>
    /// Edits X, Y and Z of a Point3d or Vector3d in a drop-down with three numeric inputs.
    /// </summary>
    public abstract class UICoordinatesEditor : UITypeEditor
    {
        /// <summary>
        /// Builds the edited object from the three coordinates, and each subclass decides its type.
        /// </summary>
        protected abstract object Create(double x, double y, double z);

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A value that is not a Coordinates3d, or a call without the editor service, returns
            // the value unchanged.
            Coordinates3d c = value as Coordinates3d;
            IWindowsFormsEditorService service = provider == null ? null :
                (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (service == null || c == null)
                return value;
            using (VectorLine_NumericUpDown line = new VectorLine_NumericUpDown())
            {
                line.Width = 240;
                // The coordinates pass through decimal for the numeric inputs and are compared
                // again as doubles after the drop-down closes.
                line.X = (decimal)c.X;
                line.Y = (decimal)c.Y;
                line.Z = (decimal)c.Z;
                service.DropDownControl(line);
                // When all three coordinates are unchanged the original object is returned; any
                // change builds a new object through Create and leaves the old one untouched.
                if ((double)line.X == c.X && (double)line.Y == c.Y && (double)line.Z == c.Z)
                    return value;
                return Create((double)line.X, (double)line.Y, (double)line.Z);
            }
        }
    }

    /// <summary>Drop-down editor for Point3d values.</summary>
    public class UIPointEditor : UICoordinatesEditor
    {
        protected override object Create(double x, double y, double z)
        {
            return new Point3d(x, y, z);
        }
    }

    /// <summary>Drop-down editor for Vector3d values.</summary>
    public class UIVectorEditor : UICoordinatesEditor
    {
        protected override object Create(double x, double y, double z)
        {
            return new Vector3d(x, y, z);
        }
    }
}

/*
 * Static helpers that build a three-column value table for the operation panels and fill single
 * rows in it. A row is a bold label, a range-limited numeric field with its unit label, or a label
 * with a profile combo box. Every row gets a fixed height of 32.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using valneVex.AppLogic;
using valneVex.Components;
using landaRex;

namespace qualaRen
{
    /// <summary>
    /// Builds the rows of the set-connector and set-sintering-pin operation panels: a bold label,
    /// a numeric field and its unit, in the column widths the other operation panels use.
    /// </summary>
    internal static class OperationParameterRows
    {
        /// <summary>
        /// Used for the table's row styles and by the panels when they show, hide or add rows.
        /// </summary>
        public const float RowHeight = 32F;

        public static CustomTableLayoutPanel CreateTable(int rowCount)
        {
            CustomTableLayoutPanel table = new CustomTableLayoutPanel();
            table.ColumnCount = 3;
            // The label and unit columns have fixed widths, and the field column takes the rest.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, valneVex.Globals.OperationPanelLabelColumnWidth));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, valneVex.Globals.OperationPanelUnitColumnWidth));
            table.RowCount = rowCount;
            // Rows added later need their own styles, as the connector panel adds for rows 6 to
            // 10.
            for (int i = 0; i < rowCount; i++)
                table.RowStyles.Add(new RowStyle(SizeType.Absolute, RowHeight));
            table.Dock = DockStyle.Fill;
            return table;
        }

        public static Label AddLabel(CustomTableLayoutPanel table, int row, string id, string text)
        {
            Label label = new Label();
            label.Anchor = AnchorStyles.Left;
            label.AutoSize = true;
            label.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label.Tag = id;
            label.Text = MultiLanguageUtil.TranslateStringID(id, text);
            table.Controls.Add(label, 0, row);
            return label;
        }

        public static CustomNumericUpDownControl AddNumericRow(CustomTableLayoutPanel table, int row, string id, string text,
            string unitId, string unit, decimal minimum, decimal maximum, decimal increment, int decimalPlaces, decimal value)
        {
            AddLabel(table, row, id, text);

            CustomNumericUpDownControl upDown = new CustomNumericUpDownControl();
            upDown.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            upDown.Minimum = minimum;
            upDown.Maximum = maximum;
            upDown.Increment = increment;
            upDown.DecimalPlaces = decimalPlaces;
            upDown.ValMode = CustomNumericUpDownControl.ValidationMode.RangeLimited;
            // Minimum and Maximum are set first, so the clamped start value lies in range when
            // assigned, e.g. 12 with a maximum of 10 becomes 10.
            upDown.Value = Math.Min(maximum, Math.Max(minimum, value));
            table.Controls.Add(upDown, 1, row);

            Label unitLabel = new Label();
            unitLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            unitLabel.AutoSize = true;
            unitLabel.Tag = unitId;
            unitLabel.Text = MultiLanguageUtil.TranslateStringID(unitId, unit);
            unitLabel.TextAlign = ContentAlignment.MiddleRight;
            table.Controls.Add(unitLabel, 2, row);

            return upDown;
        }

        public static ComboBox AddComboRow(CustomTableLayoutPanel table, int row, string id, string text)
        {
            AddLabel(table, row, id, text);
            ComboBox combo = new ComboBox();
            combo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            table.Controls.Add(combo, 1, row);
            // Spans the field and unit columns, since a profile has no unit.
            table.SetColumnSpan(combo, 2);
            return combo;
        }
    }
}

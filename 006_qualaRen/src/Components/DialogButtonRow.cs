using System.Windows.Forms;
using valneVex.Components;
using landaRex;

namespace qualaRen
{
    /// <summary>
    /// Layout of the dialogs that show one content control above a row of buttons at the right
    /// (control view, saved blanks, part queue).
    /// </summary>
    internal static class DialogButtonRow
    {
        public const float ButtonRowHeight = 36F;

        /// <summary>
        /// A table filling the dialog: the content (docked to fill) above the button row.
        /// </summary>
        public static CustomTableLayoutPanel CreateLayout(Control content, out FlowLayoutPanel buttons)
        {
            CustomTableLayoutPanel table = new CustomTableLayoutPanel();
            table.ColumnCount = 1;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            table.RowCount = 2;
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, ButtonRowHeight));
            table.Dock = DockStyle.Fill;
            table.Name = "CustomTableLayoutPanelContent";
            content.Dock = DockStyle.Fill;
            table.Controls.Add(content, 0, 0);

            buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Fill;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Margin = new Padding(0);
            buttons.Name = "flowLayoutPanelButtons";
            table.Controls.Add(buttons, 0, 1);
            return table;
        }

        /// <summary>
        /// Adds a button; the first one added stands at the right. The tag is the text's
        /// translation ID.
        /// </summary>
        public static Button AddButton(FlowLayoutPanel buttons, string name, string tag, string text, DialogResult result)
        {
            Button button = new Button();
            button.Name = name;
            button.Tag = tag;
            button.Text = text;
            button.DialogResult = result;
            button.UseVisualStyleBackColor = true;
            ControlUtil.SetControlToFixedSize(button, valneVex.Globals.StandardDialogButtonSize);
            buttons.Controls.Add(button);
            return button;
        }
    }
}

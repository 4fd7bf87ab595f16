using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace qualaRen
{
    /// <summary>
    /// A panel that lays out toolbar controls in a grid of cells. Controls are added with
    /// AddCustomControl; CloseControl ends the layout and fixes PanelSize, the size the panel
    /// needs to show all of them.
    /// </summary>
    public class ToolbarPanel : UserControl
    {
        private TableLayoutPanel mTable;
        private Dictionary<int, int> mColumnWidths = new Dictionary<int, int>();
        private Dictionary<int, int> mRowHeights = new Dictionary<int, int>();
        private Size mPanelSize = Size.Empty;

        public ToolbarPanel()
        {
            mTable = new TableLayoutPanel();
            mTable.Dock = DockStyle.Fill;
            mTable.Margin = Padding.Empty;
            mTable.Padding = Padding.Empty;
            mTable.ColumnCount = 0;
            mTable.RowCount = 0;
            Controls.Add(mTable);
            Margin = Padding.Empty;
            Padding = Padding.Empty;
        }

        /// <summary>
        /// The size the closed panel needs (empty before CloseControl).
        /// </summary>
        public Size PanelSize
        {
            get { return mPanelSize; }
        }

        /// <summary>
        /// Places the control in the given cell; the column is at least width pixels wide and the
        /// row as high as the tallest control in it.
        /// </summary>
        public void AddCustomControl(Control control, int column, int row, int width)
        {
            if (control == null)
                return;
            int height = control.Height + control.Margin.Vertical;
            RadioButtonToolbar toolbar = control as RadioButtonToolbar;
            if (toolbar != null)
                height = toolbar.PanelSize.Height;

            int current;
            if (!mColumnWidths.TryGetValue(column, out current) || current < width)
                mColumnWidths[column] = width;
            if (!mRowHeights.TryGetValue(row, out current) || current < height)
                mRowHeights[row] = height;

            if (mTable.ColumnCount <= column)
                mTable.ColumnCount = column + 1;
            if (mTable.RowCount <= row)
                mTable.RowCount = row + 1;
            mTable.Controls.Add(control, column, row);
        }

        /// <summary>
        /// Ends the layout: sets the column and row sizes and computes PanelSize.
        /// </summary>
        public void CloseControl()
        {
            mTable.ColumnStyles.Clear();
            mTable.RowStyles.Clear();
            int width = 0;
            int height = 0;
            for (int c = 0; c < mTable.ColumnCount; c++)
            {
                int w;
                mColumnWidths.TryGetValue(c, out w);
                mTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, w));
                width += w;
            }
            for (int r = 0; r < mTable.RowCount; r++)
            {
                int h;
                mRowHeights.TryGetValue(r, out h);
                mTable.RowStyles.Add(new RowStyle(SizeType.Absolute, h));
                height += h;
            }
            mPanelSize = new Size(width + Padding.Horizontal, height + Padding.Vertical);
            MinimumSize = mPanelSize;
        }
    }

    /// <summary>
    /// A row (or column) of radio buttons shown as toggle buttons, of which one is checked.
    /// CheckedButton is the name of the checked button.
    /// </summary>
    public class RadioButtonToolbar : UserControl
    {
        private FlowLayoutPanel mFlow;
        private List<RadioButton> mButtons = new List<RadioButton>();
        private Orientation mOrientation;
        private Size mPanelSize = Size.Empty;

        public RadioButtonToolbar(Orientation orientation)
        {
            mOrientation = orientation;
            mFlow = new FlowLayoutPanel();
            mFlow.Dock = DockStyle.Fill;
            mFlow.Margin = Padding.Empty;
            mFlow.Padding = Padding.Empty;
            mFlow.WrapContents = false;
            mFlow.FlowDirection = (orientation == Orientation.Horizontal) ? FlowDirection.LeftToRight : FlowDirection.TopDown;
            Controls.Add(mFlow);
        }

        public Size PanelSize
        {
            get { return mPanelSize; }
        }

        /// <summary>
        /// Name of the checked button; null when none is checked. Setting a name checks that
        /// button (and so unchecks the others).
        /// </summary>
        public string CheckedButton
        {
            get
            {
                foreach (RadioButton button in mButtons)
                {
                    if (button.Checked)
                        return button.Name;
                }
                return null;
            }
            set
            {
                foreach (RadioButton button in mButtons)
                {
                    if (button.Name == value)
                        button.Checked = true;
                }
            }
        }

        public void AddRadioButton(RadioButton button)
        {
            if (button == null)
                return;
            // The buttons are laid out by the flow panel, each at a fixed square size.
            button.Dock = DockStyle.None;
            int side = Math.Max(button.Height, 28);
            button.Size = new Size(side, side);
            button.CheckedChanged += new EventHandler(button_CheckedChanged);
            mButtons.Add(button);
            mFlow.Controls.Add(button);
        }

        /// <summary>
        /// Ends adding buttons and computes PanelSize.
        /// </summary>
        public void CloseControl()
        {
            int along = 0;
            int across = 0;
            foreach (RadioButton button in mButtons)
            {
                if (mOrientation == Orientation.Horizontal)
                {
                    along += button.Width + button.Margin.Horizontal;
                    across = Math.Max(across, button.Height + button.Margin.Vertical);
                }
                else
                {
                    along += button.Height + button.Margin.Vertical;
                    across = Math.Max(across, button.Width + button.Margin.Horizontal);
                }
            }
            mPanelSize = (mOrientation == Orientation.Horizontal) ? new Size(along, across) : new Size(across, along);
            MinimumSize = mPanelSize;
        }

        private void button_CheckedChanged(object sender, EventArgs e)
        {
            // Radio buttons in one container already exclude each other; this keeps exactly one
            // checked when a button is checked from code.
            RadioButton changed = sender as RadioButton;
            if (changed == null || !changed.Checked)
                return;
            foreach (RadioButton button in mButtons)
            {
                if (button != changed && button.Checked)
                    button.Checked = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (RadioButton button in mButtons)
                    button.CheckedChanged -= new EventHandler(button_CheckedChanged);
                mButtons.Clear();
            }
            base.Dispose(disposing);
        }
    }
}

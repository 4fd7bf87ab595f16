/*
 * A drop-down list combo box that paints every entry itself. Entries added as ColorItem get a
 * framed colour swatch in front of their name; any other entry is drawn as plain text. The three
 * highlight properties repaint the control when set. When ShowBackgroundColor is on, they change
 * only the closed edit area, not the open list. Select finds an entry by its text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace valneVex.Components
{
    /// <summary>
    /// Combo box whose colour entries are drawn with a swatch. With ShowBackgroundColor the
    /// selected entry is drawn in HighlightColor/HighlightTextColor (used to mark a modified entry).
    /// </summary>
    public class CustomColorListComboBox : ComboBox
    {
        /// <summary>
        /// A colour entry of the list.
        /// </summary>
        public class ColorItem
        {
            public ColorItem(string name, Color color)
            {
                Name = name;
                Color = color;
            }

            public string Name { get; private set; }
            public Color Color { get; private set; }

            public override string ToString()
            {
                return Name;
            }
        }

        private Color mHighlightColor = SystemColors.Window;
        private Color mHighlightTextColor = SystemColors.WindowText;
        private bool mShowBackgroundColor;

        public CustomColorListComboBox() : base()
        {
            // Owner drawing makes OnDrawItem paint every entry, and DropDownList allows only list
            // entries, never typed text.
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public Color HighlightColor
        {
            get { return mHighlightColor; }
            set { mHighlightColor = value; Invalidate(); }
        }

        public Color HighlightTextColor
        {
            get { return mHighlightTextColor; }
            set { mHighlightTextColor = value; Invalidate(); }
        }

        public bool ShowBackgroundColor
        {
            get { return mShowBackgroundColor; }
            set { mShowBackgroundColor = value; Invalidate(); }
        }

        public void AddCustomColor(string name, int red, int green, int blue)
        {
            // Alpha is always 255; a channel outside 0–255 makes Color.FromArgb throw
            // ArgumentException.
            Items.Add(new ColorItem(name, Color.FromArgb(red, green, blue)));
        }

        /// <summary>
        /// Selects the entry of the given name; nothing is selected when there is none.
        /// </summary>
        public void Select(string name)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                // The match is on ToString, which is the Name for a ColorItem; with duplicate
                // names the first one wins.
                if (Items[i] != null && Items[i].ToString() == name)
                {
                    SelectedIndex = i;
                    return;
                }
            }
            // An index of -1 clears the selection.
            SelectedIndex = -1;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The index is -1 when the edit area is drawn with nothing selected, so only the
            // background is painted.
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                e.DrawBackground();
                return;
            }

            bool editArea = (e.State & DrawItemState.ComboBoxEdit) != 0;
            Color back = e.BackColor;
            Color fore = e.ForeColor;
            // Only the closed edit area, flagged ComboBoxEdit, takes the highlight colours;
            // entries in the open list keep the system selection colours.
            if (mShowBackgroundColor && editArea)
            {
                back = mHighlightColor;
                fore = mHighlightTextColor;
            }
            using (Brush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, e.Bounds);

            Rectangle textBounds = e.Bounds;
            ColorItem colorItem = Items[e.Index] as ColorItem;
            if (colorItem != null)
            {
                // The swatch is twice as wide as the entry is high and inset by 2 px. For bounds
                // at X=0 with height 16, it spans x 2..34 and is 12 px high.
                Rectangle swatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Height * 2, e.Bounds.Height - 4);
                using (Brush brush = new SolidBrush(colorItem.Color))
                    e.Graphics.FillRectangle(brush, swatch);
                e.Graphics.DrawRectangle(Pens.Black, swatch);
                // Text starts 4 px after the swatch. In the example above it starts at x=38 and is
                // Bounds.Right−38 wide.
                textBounds = new Rectangle(swatch.Right + 4, e.Bounds.Y, e.Bounds.Right - swatch.Right - 4, e.Bounds.Height);
            }
            // An entry that is not a ColorItem keeps the full bounds for its text.
            TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), Font, textBounds, fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace valneVex.External.Components
{
    /// <summary>
    /// A button with modes: each mode (added with AddOptionItem) has an identifier, a text and an
    /// image. The button shows the current mode's image; with ShowSplit an arrow part on its
    /// right opens a menu of the modes. Choosing a mode there makes it current and clicks the
    /// button, so the Click handler runs it (GetCurrentModusIdentifier tells which).
    /// </summary>
    public class SplitButton : Button
    {
        private const int SplitWidth = 12;

        private class Option
        {
            public string Identifier;
            public string Text;
            public Image Image;
        }

        private readonly List<Option> mOptions = new List<Option>();
        private readonly ContextMenuStrip mMenu = new ContextMenuStrip();
        private readonly ToolTip mToolTip = new ToolTip();
        private Option mCurrent;
        private bool mShowSplit;

        public SplitButton()
        {
            ImageAlign = ContentAlignment.MiddleLeft;
        }

        /// <summary>Whether the arrow part that opens the mode menu is shown.</summary>
        public bool ShowSplit
        {
            get { return mShowSplit; }
            set
            {
                mShowSplit = value;
                Invalidate();
            }
        }

        /// <summary>Adds a mode; the first one added becomes current.</summary>
        public void AddOptionItem(string identifier, string text, Image image)
        {
            Option option = new Option { Identifier = identifier, Text = text, Image = image };
            mOptions.Add(option);
            ToolStripMenuItem item = new ToolStripMenuItem(text, image);
            item.Tag = option;
            item.Click += delegate
            {
                SetMode(option);
                PerformClick();
            };
            mMenu.Items.Add(item);
            if (mCurrent == null)
                SetMode(option);
        }

        /// <summary>The identifier of the current mode, or an empty string.</summary>
        public string GetCurrentModusIdentifier()
        {
            return mCurrent != null ? mCurrent.Identifier : string.Empty;
        }

        /// <summary>Makes the mode with this identifier (any case) current; false if there is none.</summary>
        public bool SetModeFromIdentifier(string identifier)
        {
            Option option = mOptions.Find(o => string.Equals(o.Identifier, identifier, StringComparison.OrdinalIgnoreCase));
            if (option == null)
                return false;
            SetMode(option);
            return true;
        }

        /// <summary>
        /// The size the button needs: the given size (grown to the current image) plus the
        /// arrow part when the split is shown.
        /// </summary>
        public Size GetControlSize(Size defaultSize)
        {
            Size size = defaultSize;
            if (mCurrent != null && mCurrent.Image != null)
            {
                size.Width = Math.Max(size.Width, mCurrent.Image.Width);
                size.Height = Math.Max(size.Height, mCurrent.Image.Height);
            }
            if (mShowSplit)
                size.Width += SplitWidth;
            return size;
        }

        private void SetMode(Option option)
        {
            mCurrent = option;
            Image = option.Image;
            mToolTip.SetToolTip(this, option.Text);
            foreach (ToolStripItem item in mMenu.Items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                    menuItem.Checked = menuItem.Tag == option;
            }
            Invalidate();
        }

        private Rectangle SplitRectangle
        {
            get { return new Rectangle(Width - SplitWidth, 0, SplitWidth, Height); }
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            if (mShowSplit && mOptions.Count > 0 && mevent.Button == MouseButtons.Left && SplitRectangle.Contains(mevent.Location))
            {
                mMenu.Show(this, new Point(0, Height));
                return;
            }
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (mShowSplit && SplitRectangle.Contains(mevent.Location))
                return;
            base.OnMouseUp(mevent);
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            if (mShowSplit && kevent.KeyCode == Keys.Down && mOptions.Count > 0)
            {
                mMenu.Show(this, new Point(0, Height));
                kevent.Handled = true;
                return;
            }
            base.OnKeyDown(kevent);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (!mShowSplit)
                return;
            Rectangle split = SplitRectangle;
            int x = split.Left + split.Width / 2;
            int y = split.Top + split.Height / 2;
            Color color = Enabled ? ForeColor : SystemColors.GrayText;
            using (Brush brush = new SolidBrush(color))
                pevent.Graphics.FillPolygon(brush, new[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) });
            using (Pen pen = new Pen(SystemColors.ButtonShadow))
                pevent.Graphics.DrawLine(pen, split.Left, split.Top + 3, split.Left, split.Bottom - 4);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mMenu.Dispose();
                mToolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

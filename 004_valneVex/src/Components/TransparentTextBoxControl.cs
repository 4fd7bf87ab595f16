/*
 * Shows lines of text over another control, sized to the text and kept at a chosen corner of that
 * control. Every property setter, a font change and a resize of the aligned control all run
 * UpdateLayout, which measures the lines, resizes this control, moves it and repaints. OnPaint
 * walks the lines with the same measuring rule, so the drawn text fits the computed size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace valneVex.Components
{
    /// <summary>
    /// Lines of text drawn over another control (the 3D view), kept at one of its corners. The
    /// text is drawn in BackColor.
    /// </summary>
    public class TransparentTextBoxControl : Control
    {
        public enum AlignMode
        {
            UpperLeft,
            UpperRight,
            LowerLeft,
            LowerRight
        }

        private Control mAlignToControl;
        private AlignMode mAlignToMode = AlignMode.LowerLeft;
        private List<string> mTextLines = new List<string>();
        private int mTextLineDistance;
        private int mTextBoxAlignControlDistance;

        public TransparentTextBoxControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The control whose corner the text keeps to; null leaves the text where it is.
        /// </summary>
        public Control AlignToControl
        {
            get { return mAlignToControl; }
            set
            {
                // The handler is removed from the old control before the new one is hooked up, so
                // only the current control's resizes move the text.
                if (mAlignToControl != null)
                    mAlignToControl.SizeChanged -= new EventHandler(AlignToControl_SizeChanged);
                mAlignToControl = value;
                if (mAlignToControl != null)
                    mAlignToControl.SizeChanged += new EventHandler(AlignToControl_SizeChanged);
                UpdateLayout();
            }
        }

        public AlignMode AlignToMode
        {
            get { return mAlignToMode; }
            set { mAlignToMode = value; UpdateLayout(); }
        }

        public List<string> TextLines
        {
            get { return mTextLines; }
            // A null list becomes an empty one. Lines added through the returned list are laid out
            // only when a setter, font change or resize next runs UpdateLayout.
            set { mTextLines = value ?? new List<string>(); UpdateLayout(); }
        }

        /// <summary>
        /// Pixels between two lines.
        /// </summary>
        public int TextLineDistance
        {
            get { return mTextLineDistance; }
            set { mTextLineDistance = value; UpdateLayout(); }
        }

        /// <summary>
        /// Pixels between the text and the edges of the aligned control.
        /// </summary>
        public int TextBoxAlignControlDistance
        {
            get { return mTextBoxAlignControlDistance; }
            set { mTextBoxAlignControlDistance = value; UpdateLayout(); }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateLayout();
        }

        private void AlignToControl_SizeChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        /// <summary>
        /// Sizes the control to its lines and moves it to the corner of the aligned control.
        /// </summary>
        private void UpdateLayout()
        {
            // Width and height start so the size never falls below 1 × 1, even with no lines. Each
            // line adds its height plus the line distance, including after the last line: two
            // 13-pixel lines with distance 2 give a height of 30.
            int width = 1;
            int height = 0;
            foreach (string line in mTextLines)
            {
                Size size = TextRenderer.MeasureText(line ?? string.Empty, Font);
                width = Math.Max(width, size.Width);
                height += size.Height + mTextLineDistance;
            }
            Size = new Size(width, Math.Max(1, height));

            if (mAlignToControl == null)
            {
                Invalidate();
                return;
            }

            int d = mTextBoxAlignControlDistance;
            Size area = mAlignToControl.ClientSize;
            // Left modes sit d pixels from the left edge and right modes d pixels from the right
            // edge, measured against the aligned control's client size, and the result is clamped
            // at 0. With a 400 × 300 client, a 120 × 30 size, d = 5 and LowerRight, the location
            // is (275, 265).
            int x = (mAlignToMode == AlignMode.UpperLeft || mAlignToMode == AlignMode.LowerLeft) ? d : area.Width - Width - d;
            int y = (mAlignToMode == AlignMode.UpperLeft || mAlignToMode == AlignMode.UpperRight) ? d : area.Height - Height - d;
            Location = new Point(Math.Max(0, x), Math.Max(0, y));
            // Keeps the text above its sibling controls after each layout.
            BringToFront();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int y = 0;
            foreach (string line in mTextLines)
            {
                string text = line ?? string.Empty;
                TextRenderer.DrawText(e.Graphics, text, Font, new Point(0, y), BackColor);
                y += TextRenderer.MeasureText(text, Font).Height + mTextLineDistance;
            }
        }

        /// <summary>
        /// Instead of the default background, the area is filled with the parent's back colour;
        /// without a parent nothing is filled.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (Parent != null)
            {
                using (Brush brush = new SolidBrush(Parent.BackColor))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }
    }
}

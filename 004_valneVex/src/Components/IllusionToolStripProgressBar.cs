/*
 * Draws a flat progress bar whose fill colour follows a ProgressStatus, with its label centred on
 * top, and hosts that bar in a tool strip. Minimum, Maximum and Value keep min ≤ value ≤ max by
 * clamping Value again whenever a bound moves. Each visible change invalidates the control so that
 * OnPaint redraws it from the fields. The tool strip item passes the range and value through to
 * the hosted bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valneVex.Components
{
    /// <summary>
    /// The state an IllusionProgressBar shows by its colour.
    /// </summary>
    public enum ProgressStatus
    {
        NoProgress,
        Paused,
        Completed,
        Error
    }

    /// <summary>
    /// A progress bar that draws its label text on the bar and colours the bar by its state.
    /// </summary>
    public class IllusionProgressBar : Control
    {
        private int mMinimum = 0;
        private int mMaximum = 100;
        private int mValue = 0;
        private string mLabelText = string.Empty;
        private string mLabelTag = string.Empty;
        private ProgressStatus mProgress = ProgressStatus.NoProgress;

        public IllusionProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Size = new Size(150, 16);
        }

        public int Minimum
        {
            get { return mMinimum; }
            // Raising Minimum above Maximum drags Maximum along, and Value is set again so it is
            // clamped: with 0..100 and value 50, setting Minimum to 200 gives 200..200 with value
            // 200.
            set { mMinimum = value; if (mMaximum < value) mMaximum = value; Value = mValue; }
        }

        public int Maximum
        {
            get { return mMaximum; }
            set { mMaximum = value; if (mMinimum > value) mMinimum = value; Value = mValue; }
        }

        public int Value
        {
            get { return mValue; }
            // Clamps into the range, so 150 with 0..100 becomes 100, and then repaints.
            set { mValue = Math.Max(mMinimum, Math.Min(mMaximum, value)); Invalidate(); }
        }

        public string LabelText
        {
            get { return mLabelText; }
            set { mLabelText = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>
        /// The string id of the label text, for translation.
        /// </summary>
        public string LabelTag
        {
            get { return mLabelTag; }
            // The tag is never drawn, so no repaint is needed.
            set { mLabelTag = value ?? string.Empty; }
        }

        public ProgressStatus Progress
        {
            get { return mProgress; }
            set { mProgress = value; Invalidate(); }
        }

        /// <summary>
        /// Back to an empty bar without text.
        /// </summary>
        public void ResetProgressBar()
        {
            mProgress = ProgressStatus.NoProgress;
            mLabelText = string.Empty;
            mLabelTag = string.Empty;
            // The fields are reset directly, and setting Value last triggers the single repaint
            // that shows the cleared text and the default colour.
            Value = mMinimum;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
            int range = mMaximum - mMinimum;
            // A zero range would divide by zero, and a client width of two or less leaves no room
            // inside the one-pixel border, so in those cases only the background, border and text
            // are drawn.
            if (range > 0 && bounds.Width > 2)
            {
                // The fill width is the inner width scaled by progress, with the product taken in
                // long so it cannot overflow. With width 150 and value 50 of 0..100, that gives
                // 148 × 50 / 100 = 74 pixels.
                int filled = (int)((long)(bounds.Width - 2) * (mValue - mMinimum) / range);
                using (Brush brush = new SolidBrush(BarColor))
                    e.Graphics.FillRectangle(brush, bounds.X + 1, bounds.Y + 1, filled, bounds.Height - 2);
            }
            ControlPaint.DrawBorder(e.Graphics, bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            TextRenderer.DrawText(e.Graphics, mLabelText, Font, bounds, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        private Color BarColor
        {
            get
            {
                switch (mProgress)
                {
                    case ProgressStatus.Paused: return Color.Gold;
                    case ProgressStatus.Completed: return Color.LimeGreen;
                    case ProgressStatus.Error: return Color.IndianRed;
                    default: return Color.SteelBlue;
                }
            }
        }
    }

    /// <summary>
    /// An IllusionProgressBar in a tool strip.
    /// </summary>
    public class IllusionToolStripProgressBar : ToolStripControlHost
    {
        public IllusionToolStripProgressBar() : base(new IllusionProgressBar())
        {
            // Turning AutoSize off lets the fixed 200 × 16 size hold.
            AutoSize = false;
            Size = new Size(200, 16);
        }

        public IllusionProgressBar ProgressBar
        {
            // The cast holds because the base constructor is given an IllusionProgressBar.
            get { return (IllusionProgressBar)Control; }
        }

        public int Minimum
        {
            get { return ProgressBar.Minimum; }
            set { ProgressBar.Minimum = value; }
        }

        public int Maximum
        {
            get { return ProgressBar.Maximum; }
            set { ProgressBar.Maximum = value; }
        }

        public int Value
        {
            get { return ProgressBar.Value; }
            set { ProgressBar.Value = value; }
        }
    }
}

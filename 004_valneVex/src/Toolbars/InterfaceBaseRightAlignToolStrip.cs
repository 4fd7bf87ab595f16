using System.Drawing;
using System.Windows.Forms;

namespace valneVex.Toolbars
{
    /// <summary>
    /// A tool strip that fills the rest of a tool strip row and shows its buttons at the right.
    /// </summary>
    public class InterfaceBaseRightAlignToolStrip : ToolStrip
    {
        protected Image mLogoImage;
        protected bool mHasBeenDisposed;

        public InterfaceBaseRightAlignToolStrip() : base()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            Dock = DockStyle.None;
            BackColor = Color.Transparent;
        }

        public void AddToolStripButton(ToolStripButton button)
        {
            if (button == null)
                return;
            button.Alignment = ToolStripItemAlignment.Right;
            Items.Add(button);
        }

        /// <summary>
        /// The strip takes the given width (and at least the logo's height).
        /// </summary>
        public virtual void OnResize(int width)
        {
            AutoSize = false;
            if (width > 0)
                Width = width;
            if (mLogoImage != null && Height < mLogoImage.Height)
                Height = mLogoImage.Height;
        }

        protected override void Dispose(bool disposing)
        {
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
    }
}

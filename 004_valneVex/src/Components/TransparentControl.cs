/*
 * Control that paints itself, double buffered, and accepts a transparent BackColor, which Control
 * otherwise rejects.
 */
using System.Windows.Forms;

namespace valneVex.Components
{
    internal class TransparentControl : Control
    {
        public TransparentControl()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}

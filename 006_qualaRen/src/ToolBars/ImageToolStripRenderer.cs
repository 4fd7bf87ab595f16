using System.Drawing;
using System.Windows.Forms;

namespace qualaRen.ToolBars
{
    /// <summary>
    /// Renders a tool strip without border and draws the given image (the logo) at the right end
    /// of its background, vertically centred. With no image the background is drawn as usual.
    /// </summary>
    public class ImageToolStripRenderer : ToolStripSystemRenderer
    {
        private Image mImage;

        public ImageToolStripRenderer(Image image)
        {
            mImage = image;
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            base.OnRenderToolStripBackground(e);

            if (mImage == null)
                return;

            Rectangle bounds = e.AffectedBounds;
            int x = bounds.Right - mImage.Width;
            int y = bounds.Top + (bounds.Height - mImage.Height) / 2;
            e.Graphics.DrawImage(mImage, x, y, mImage.Width, mImage.Height);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // No border: the strip blends into the tool strip row.
        }
    }
}

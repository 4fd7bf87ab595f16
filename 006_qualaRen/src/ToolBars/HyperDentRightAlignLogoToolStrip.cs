/*
 * Right-aligned tool strip that shows the global top-toolbar logo: when the bitmap exists, it is
 * stored as the logo image and handed to the renderer; otherwise the renderer gets null.
 */
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex.AppLogic;
using valneVex.Toolbars;
using valneVex;

namespace qualaRen.ToolBars
{
    public class HyperDentRightAlignLogoToolStrip : InterfaceBaseRightAlignToolStrip
    {
        public HyperDentRightAlignLogoToolStrip()
        {
            if (Globals.imBmpIconLogoTopToolbar != null)
            {
                this.mLogoImage = Globals.imBmpIconLogoTopToolbar;
                this.Renderer = new ImageToolStripRenderer(Globals.imBmpIconLogoTopToolbar);
            }
            else
                this.Renderer = new ImageToolStripRenderer(null);
        }
    }
}

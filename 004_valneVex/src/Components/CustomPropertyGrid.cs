using System.Windows.Forms;

namespace valneVex.Components
{
    /// <summary>
    /// Property grid that can tell the height it needs to show a number of rows.
    /// </summary>
    public class CustomPropertyGrid : PropertyGrid
    {
        /// <summary>
        /// The height of the grid for the given number of property rows, including the help area
        /// and tool bar when shown.
        /// </summary>
        public int CalculatePropGridHeightFromRows(int rows)
        {
            int rowHeight = Font.Height + 3;
            int height = (rows + 1) * rowHeight + 4;
            if (HelpVisible)
                height += 3 * Font.Height + 8;
            if (ToolbarVisible)
                height += 25;
            return height;
        }
    }
}

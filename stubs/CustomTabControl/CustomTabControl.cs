// Stand-in for CustomTabControl (a tab control published in the System.Windows.Forms namespace,
// not served by NuGet): the standard tab control, with PageRefresh to show new tab images.
namespace System.Windows.Forms
{
    public class CustomTabControl : TabControl
    {
        /// <summary>Gives the tabs their images again (after ImageList changed) and redraws them.</summary>
        public void PageRefresh()
        {
            foreach (TabPage page in TabPages)
            {
                if (!string.IsNullOrEmpty(page.ImageKey))
                {
                    string key = page.ImageKey;
                    page.ImageKey = null;
                    page.ImageKey = key;
                }
                else if (page.ImageIndex >= 0)
                {
                    int index = page.ImageIndex;
                    page.ImageIndex = -1;
                    page.ImageIndex = index;
                }
            }
            Invalidate();
        }
    }
}

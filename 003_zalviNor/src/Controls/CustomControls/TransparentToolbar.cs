using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace zalviNor.Controls.CustomControls
{
    /// <summary>
    /// A row of toolbar buttons and separators without a toolbar's own background, grip or
    /// overflow, so the window's background shows through (ToolbarContentPanel).
    /// </summary>
    public class TransparentToolbar : ItemsControl
    {
        public TransparentToolbar()
        {
            Background = Brushes.Transparent;
            Focusable = false;

            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            ItemsPanel = new ItemsPanelTemplate(panel);

            // Separators between the buttons are drawn upright, as in a toolbar.
            object separatorStyle = TryFindResource(ToolBar.SeparatorStyleKey);
            if (separatorStyle != null)
                Resources.Add(typeof(Separator), separatorStyle);
        }
    }
}

/*
 * Supplies DockPanel Suite floating windows that users cannot resize and that show no title-bar
 * icon, plus a factory implementing the extender's float-window factory interface so a dock panel
 * creates these windows instead of default ones.
 */
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace valneVex
{
    //Window with disabled resizing and title icon
    public class FixedSingleFloatWindow : FloatWindow
    {
        public FixedSingleFloatWindow(WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, DockPane pane)
            : base(dockPanel, pane) {
            // Runs after the base constructor, so it takes precedence over any border style the
            // base set.
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ShowIcon = false;
        }

        public FixedSingleFloatWindow(WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, DockPane pane, Rectangle bounds)
            : base(dockPanel, pane, bounds) {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ShowIcon = false;
        }
    }

    public class FixedSingleWindowFactory : DockPanelExtender.IFloatWindowFactory
    {
        /// <summary>
        /// Forwards its arguments unchanged to the matching constructor, keeping the requested
        /// position and size.
        /// </summary>
        public FloatWindow CreateFloatWindow(WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, DockPane pane, Rectangle bounds) {
            return new FixedSingleFloatWindow(dockPanel, pane, bounds);
        }

        public FloatWindow CreateFloatWindow(WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, DockPane pane) {
            return new FixedSingleFloatWindow(dockPanel, pane);
        }
    }
}

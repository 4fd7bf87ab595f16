using System;
using System.Windows.Forms;
using landaRex;
using valneVex.AppLogic;
using WeifenLuo.WinFormsUI.Docking;

namespace valneVex.DockPanel
{
    /// <summary>
    /// Dock contents of the main form: a control as a docked window, and a window docked beside
    /// another (split) by the type of the control in that other window.
    /// </summary>
    public static class DockPanelUtil
    {
        /// <summary>
        /// How a window's docking is kept: a plain dock state, or split beside another window.
        /// </summary>
        public enum DockType
        {
            Standard,
            PanelType_Splitted
        }

        /// <summary>
        /// A dock content holding the control (filling it), titled with the translated text and
        /// named after the control's type.
        /// </summary>
        public static DockContent CreateStandardDockContent(Control control, string stringID, string defaultText)
        {
            DockContent content = new DockContent();
            content.Name = control != null ? control.GetType().ToString() : string.Empty;
            content.Tag = stringID;
            content.Text = MultiLanguageUtil.TranslateStringID(stringID, defaultText);
            content.TabText = content.Text;
            content.HideOnClose = true;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                content.Controls.Add(control);
            }
            return content;
        }

        /// <summary>
        /// Docks the content beside the first window that holds a control of panelType, at its
        /// dockStyle side with the proportion; without such a window it is docked at that side of
        /// the dock panel.
        /// </summary>
        public static void SplitDockToPanelType(DockContent content, Type panelType, WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, DockStyle dockStyle, double proportion)
        {
            if (content == null || dockPanel == null)
                return;

            foreach (IDockContent other in dockPanel.Contents)
            {
                DockContent otherContent = other as DockContent;
                if (otherContent == null || otherContent == content || otherContent.Pane == null || otherContent.IsHidden)
                    continue;
                if (panelType != null && ControlUtil.ContainsControlType(otherContent, panelType))
                {
                    content.Show(otherContent.Pane, AlignmentOf(dockStyle), proportion);
                    return;
                }
            }
            content.Show(dockPanel, StateOf(dockStyle));
        }

        private static DockAlignment AlignmentOf(DockStyle dockStyle)
        {
            switch (dockStyle)
            {
                case DockStyle.Left: return DockAlignment.Left;
                case DockStyle.Right: return DockAlignment.Right;
                case DockStyle.Top: return DockAlignment.Top;
                default: return DockAlignment.Bottom;
            }
        }

        private static DockState StateOf(DockStyle dockStyle)
        {
            switch (dockStyle)
            {
                case DockStyle.Left: return DockState.DockLeft;
                case DockStyle.Right: return DockState.DockRight;
                case DockStyle.Top: return DockState.DockTop;
                case DockStyle.Fill: return DockState.Document;
                default: return DockState.DockBottom;
            }
        }
    }
}

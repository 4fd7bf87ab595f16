using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Geo;
using valneVex.Graphics;
using WeifenLuo.WinFormsUI.Docking;

namespace valneVex
{
    /// <summary>
    /// The floating window of the operations. It shows one OperationBasePanel; a child panel
    /// replaces its parent for a while, and the parent stays cached under its name so it can be
    /// shown again when the child closes.
    /// </summary>
    public class OperationWindow : DockContent
    {
        public delegate void WindowHasClosed(string panelNameParent);
        public event WindowHasClosed WindowHasClosedEvent;

        public delegate void DoDisableSelect(bool disable);
        public event DoDisableSelect DoDisableSelectEvent;

        public delegate void DoDisablePartInfoEdit(bool disable);
        public event DoDisablePartInfoEdit DoDisablePartInfoEditEvent;

        private OperationBasePanel mPanel;
        private Dictionary<string, OperationBasePanel> mCachedPanels = new Dictionary<string, OperationBasePanel>();
        private string mPanelNameParent;
        private Type mLastOperationPanelType;
        private bool mIsClosed = true;
        private WeifenLuo.WinFormsUI.Docking.DockPanel mDockPanel;
        private ModelView3D mModelView;
        private object mSavedView;

        public OperationWindow()
        {
            HideOnClose = true;
            DockAreas = DockAreas.Float;
            ShowInTaskbar = false;
            CloseButtonVisible = true;
            Font = SystemFonts.MessageBoxFont;
        }

        #region properties
        public OperationBasePanel Panel
        {
            get { return mPanel; }
        }

        public bool IsClosed
        {
            get { return mIsClosed; }
            set { mIsClosed = value; }
        }

        /// <summary>
        /// The type of the panel shown last.
        /// </summary>
        public Type LastoperationPanelType
        {
            get { return mLastOperationPanelType; }
        }

        public OperationBasePanel GetCachedOperationPanel(string panelName)
        {
            OperationBasePanel panel;
            if (panelName != null && mCachedPanels.TryGetValue(panelName, out panel))
                return panel;
            return null;
        }
        #endregion

        #region panels
        /// <summary>
        /// Shows the panel in place of any other; the cache is emptied.
        /// </summary>
        public bool InsertOperationPanel(OperationBasePanel panel, WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, ModelView3D modelView, ObjectSelection selection, bool saveRestoreView)
        {
            RemovePanel(true);
            foreach (OperationBasePanel cached in mCachedPanels.Values)
                cached.Dispose();
            mCachedPanels.Clear();
            mPanelNameParent = null;
            return InsertPanel(panel, dockPanel, modelView, selection, saveRestoreView);
        }

        /// <summary>
        /// Shows the panel as child of the current one, which is cached under its name.
        /// </summary>
        public bool InsertChildOperationPanel(OperationBasePanel panel, WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, ModelView3D modelView, ObjectSelection selection, bool saveRestoreView)
        {
            if (mPanel != null)
            {
                mPanelNameParent = mPanel.Name;
                mPanel.ReleaseEvents();
                mCachedPanels[mPanel.Name] = mPanel;
                RemovePanel(false);
            }
            return InsertPanel(panel, dockPanel, modelView, selection, saveRestoreView);
        }

        /// <summary>
        /// Shows a parent panel again (a cached one or a new one) in place of the child.
        /// </summary>
        public bool InsertParentOperationPanel(OperationBasePanel panel, WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, ModelView3D modelView, ObjectSelection selection, bool saveRestoreView)
        {
            RemovePanel(true);
            if (panel != null && panel.Name != null)
                mCachedPanels.Remove(panel.Name);
            mPanelNameParent = null;
            bool inserted = InsertPanel(panel, dockPanel, modelView, selection, saveRestoreView);
            if (inserted)
                panel.UpdateFromCachedContext();
            return inserted;
        }

        private bool InsertPanel(OperationBasePanel panel, WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, ModelView3D modelView, ObjectSelection selection, bool saveRestoreView)
        {
            if (panel == null || !panel.InitializePartControl(dockPanel, modelView, selection, saveRestoreView))
                return false;

            mDockPanel = dockPanel;
            mModelView = modelView;
            mSavedView = null;
            if (saveRestoreView && modelView != null && modelView.Handler != null && modelView.Handler.Scene != null)
                mSavedView = modelView.Handler.Scene.SaveView();

            mPanel = panel;
            mLastOperationPanelType = panel.GetType();
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
            FitToPanel();

            if (DoDisableSelectEvent != null)
                DoDisableSelectEvent(panel.DisableSelect);
            if (DoDisablePartInfoEditEvent != null)
                DoDisablePartInfoEditEvent(true);

            panel.OnPanelLoad();
            return true;
        }

        /// <summary>
        /// Takes the panel out of the window; with closeDown it is closed and disposed.
        /// </summary>
        private void RemovePanel(bool closeDown)
        {
            if (mPanel == null)
                return;
            OperationBasePanel panel = mPanel;
            mPanel = null;
            Controls.Remove(panel);
            if (closeDown)
            {
                panel.IsCloseDown = true;
                panel.CloseDown();
                if (!mCachedPanels.ContainsValue(panel))
                    panel.Dispose();
            }
        }

        /// <summary>
        /// Sizes the window (and its float window) to the panel.
        /// </summary>
        public void FitToPanel()
        {
            if (mPanel == null)
                return;
            ClientSize = mPanel.Size;
            if (Pane != null && Pane.FloatWindow != null)
            {
                FloatWindow floatWindow = Pane.FloatWindow;
                Size border = floatWindow.Size - floatWindow.ClientSize;
                floatWindow.MinimumSize = Size.Empty;
                floatWindow.MaximumSize = Size.Empty;
                floatWindow.Size = mPanel.Size + border + new Size(0, SystemInformation.ToolWindowCaptionHeight);
            }
        }
        #endregion

        #region showing and closing
        /// <summary>
        /// Shows the window floating at the screen location.
        /// </summary>
        public void ShowInDockPanel(Point location)
        {
            if (mDockPanel == null || mPanel == null)
                return;
            mIsClosed = false;
            Size size = mPanel.Size + new Size(0, SystemInformation.ToolWindowCaptionHeight) + (Size - ClientSize);
            Show(mDockPanel, new Rectangle(location, size));
            FitToPanel();
        }

        /// <summary>
        /// The panel changed (a child came in): the window keeps its place and takes its size.
        /// </summary>
        public void ChangeInDockPanel()
        {
            mIsClosed = false;
            FitToPanel();
            if (!Visible && mDockPanel != null)
                Show(mDockPanel, DockState.Float);
        }

        /// <summary>
        /// Closes the panel (unless it refuses) and hides the window; the name of the parent of
        /// a child panel goes with WindowHasClosedEvent.
        /// </summary>
        public void CloseDown()
        {
            if (mIsClosed)
                return;
            if (mPanel != null && !mPanel.OnCloseDown())
                return;

            mIsClosed = true;
            string panelNameParent = mPanelNameParent;
            mPanelNameParent = null;
            RemovePanel(true);

            if (mSavedView != null && mModelView != null && mModelView.Handler != null && mModelView.Handler.Scene != null)
                mModelView.Handler.Scene.RestoreView(mSavedView);
            mSavedView = null;

            if (Visible)
                Hide();

            if (DoDisableSelectEvent != null)
                DoDisableSelectEvent(false);
            if (DoDisablePartInfoEditEvent != null)
                DoDisablePartInfoEditEvent(false);
            if (WindowHasClosedEvent != null)
                WindowHasClosedEvent(panelNameParent);
        }

        /// <summary>
        /// Keys the main form passes on while the window is open.
        /// </summary>
        public bool ExternalProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (mPanel != null && mPanel.ProcessOperationKey(keyData))
                return true;
            return ProcessCmdKey(ref msg, keyData);
        }
        #endregion
    }

    /// <summary>
    /// The docked window of the main form that holds the program's object panel.
    /// </summary>
    public class PropertyWindow : DockContent
    {
        public PropertyWindow()
        {
            HideOnClose = true;
            CloseButtonVisible = false;
            DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.Float;
            Font = SystemFonts.MessageBoxFont;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Graphics;
using WeifenLuo.WinFormsUI.Docking;

namespace valneVex
{
    /// <summary>
    /// Base of the panels shown in the OperationWindow: a derived panel puts its controls into
    /// panelDerivedEditable; below it are the Accept, Reset and Close buttons. The window calls
    /// InitializePartControl when the panel is shown and CloseDown when it closes.
    /// </summary>
    public class OperationBasePanel : UserControl
    {
        protected ObjectSelection mSelection;
        protected ModelView3D mModelView;
        protected ModelScene mModelScene;
        protected WeifenLuo.WinFormsUI.Docking.DockPanel mDockPanel;

        /// <summary>
        /// The selection may not change while the panel is shown.
        /// </summary>
        protected bool disableSelect = false;
        protected bool showAcceptButton = false;
        /// <summary>
        /// Accept also closes the panel.
        /// </summary>
        protected bool closeOnAccept = true;
        protected string windowText = string.Empty;

        protected CustomTableLayoutPanel CustomTableLayoutPanelBase;
        protected CustomTableLayoutPanel CustomTableLayoutPanelButtons;
        protected Panel panelDerivedEditable;
        protected Button buttonAccept;
        protected Button buttonReset;
        protected Button buttonClose;

        public OperationBasePanel()
        {
            Font = SystemFonts.MessageBoxFont;
            panelDerivedEditable = new Panel();
            panelDerivedEditable.Dock = DockStyle.Fill;
            panelDerivedEditable.Margin = Padding.Empty;

            buttonAccept = CreateButton("General_Accept", "Accept", new EventHandler(buttonAccept_Click));
            buttonReset = CreateButton("General_Reset", "Reset", new EventHandler(buttonReset_Click));
            buttonClose = CreateButton("General_Close", "Close", new EventHandler(buttonClose_Click));

            CustomTableLayoutPanelButtons = new CustomTableLayoutPanel();
            CustomTableLayoutPanelButtons.Dock = DockStyle.Fill;
            CustomTableLayoutPanelButtons.Margin = Padding.Empty;
            CustomTableLayoutPanelButtons.ColumnCount = 4;
            CustomTableLayoutPanelButtons.RowCount = 1;
            CustomTableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            for (int i = 0; i < 3; i++)
                CustomTableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Width));
            CustomTableLayoutPanelButtons.Controls.Add(buttonAccept, 1, 0);
            CustomTableLayoutPanelButtons.Controls.Add(buttonReset, 2, 0);
            CustomTableLayoutPanelButtons.Controls.Add(buttonClose, 3, 0);

            CustomTableLayoutPanelBase = new CustomTableLayoutPanel();
            CustomTableLayoutPanelBase.Dock = DockStyle.Fill;
            CustomTableLayoutPanelBase.ColumnCount = 1;
            CustomTableLayoutPanelBase.RowCount = 2;
            CustomTableLayoutPanelBase.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelBase.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelBase.RowStyles.Add(new RowStyle(SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Height));
            CustomTableLayoutPanelBase.Controls.Add(panelDerivedEditable, 0, 0);
            CustomTableLayoutPanelBase.Controls.Add(CustomTableLayoutPanelButtons, 0, 1);
            Controls.Add(CustomTableLayoutPanelBase);
        }

        private static Button CreateButton(string stringID, string text, EventHandler click)
        {
            Button button = new Button();
            button.Tag = stringID;
            button.Text = MultiLanguageUtil.TranslateStringID(stringID, text);
            button.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            button.UseVisualStyleBackColor = true;
            button.Click += click;
            return button;
        }

        #region properties
        /// <summary>
        /// The height of the panel without the derived controls: the button row and the margins.
        /// </summary>
        protected virtual int BasisHeight
        {
            get { return Globals.StandardDialogButtonAndMarginSize.Height + 2 * Globals.StandardControlMarginSize + Padding.Vertical; }
        }

        public string WindowText
        {
            get { return windowText; }
        }

        public bool DisableSelect
        {
            get { return disableSelect; }
        }

        public OperationWindow OperationWindow
        {
            get { return FindForm() as OperationWindow; }
        }

        private bool mUsePanelDefinedWidth = false;
        /// <summary>
        /// The panel keeps the width it sets, also below the width of the standard buttons: the
        /// buttons then share the panel's width.
        /// </summary>
        protected bool UsePanelDefinedWidth
        {
            get { return mUsePanelDefinedWidth; }
            set
            {
                mUsePanelDefinedWidth = value;
                CustomTableLayoutPanelButtons.ColumnStyles[0] = value ? new ColumnStyle(SizeType.Absolute, 0F) : new ColumnStyle(SizeType.Percent, 100F);
                for (int i = 1; i < CustomTableLayoutPanelButtons.ColumnCount; i++)
                    CustomTableLayoutPanelButtons.ColumnStyles[i] = value ? new ColumnStyle(SizeType.Percent, 100F / 3)
                        : new ColumnStyle(SizeType.Absolute, Globals.StandardDialogButtonAndMarginSize.Width);
            }
        }

        private bool mIsCloseDown = false;
        /// <summary>
        /// The panel is being closed (from the window's CloseDown or its own) until it is shown again.
        /// </summary>
        public bool IsCloseDown
        {
            get { return mIsCloseDown; }
            internal set { mIsCloseDown = value; }
        }
        #endregion

        #region life cycle
        /// <summary>
        /// The panel is about to be shown on the view and selection; false refuses it.
        /// </summary>
        public virtual bool InitializePartControl(WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, ModelView3D modelView, ObjectSelection selection, bool saveRestoreView)
        {
            mDockPanel = dockPanel;
            mModelView = modelView;
            mSelection = selection;
            mIsCloseDown = false;
            if (modelView != null && modelView.Handler != null)
                mModelScene = modelView.Handler.Scene;

            buttonAccept.Visible = showAcceptButton;
            buttonReset.Visible = showAcceptButton;
            return true;
        }

        /// <summary>
        /// Called once the panel is in its window.
        /// </summary>
        public virtual void OnPanelLoad()
        {
        }

        /// <summary>
        /// Asked before the panel closes; false keeps it open.
        /// </summary>
        public virtual bool OnCloseDown()
        {
            return true;
        }

        /// <summary>
        /// The panel closes: it lets go of view and selection.
        /// </summary>
        public virtual void CloseDown()
        {
            mIsCloseDown = true;
            ReleaseEvents();
            mSelection = null;
            mModelScene = null;
            mModelView = null;
            mDockPanel = null;
        }

        /// <summary>
        /// Unhooks the panel's event handlers (it is kept in the cache of its window).
        /// </summary>
        public virtual void ReleaseEvents()
        {
        }

        /// <summary>
        /// The panel is shown again from the cache of its window.
        /// </summary>
        public virtual void UpdateFromCachedContext()
        {
        }

        /// <summary>
        /// The objects the operation works on (for zooming to them); none by default.
        /// </summary>
        public virtual List<object> GetFocusedObjectsInOperation()
        {
            return new List<object>();
        }

        /// <summary>
        /// Keys sent to the operation window: Return accepts, Escape closes.
        /// </summary>
        public virtual bool ProcessOperationKey(Keys keyData)
        {
            if (keyData == Keys.Return && buttonAccept.Visible && buttonAccept.Enabled)
            {
                buttonAccept.PerformClick();
                return true;
            }
            if (keyData == Keys.Escape)
            {
                buttonClose.PerformClick();
                return true;
            }
            return false;
        }
        #endregion

        #region buttons
        protected void EnableAcceptButton(bool enable)
        {
            buttonAccept.Enabled = enable;
        }

        protected virtual void buttonAccept_Click(object sender, EventArgs e)
        {
            if (closeOnAccept)
                CloseWindow();
        }

        protected virtual void buttonReset_Click(object sender, EventArgs e)
        {
        }

        protected virtual void buttonClose_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        private void CloseWindow()
        {
            OperationWindow window = OperationWindow;
            if (window != null)
                window.CloseDown();
        }
        #endregion

        #region float window
        protected FloatWindow GetFloatWindow()
        {
            OperationWindow window = OperationWindow;
            return window != null && window.Pane != null ? window.Pane.FloatWindow : null;
        }

        protected void SetFloatWindowSize(int width, int height)
        {
            FloatWindow floatWindow = GetFloatWindow();
            if (floatWindow != null)
            {
                floatWindow.MinimumSize = Size.Empty;
                floatWindow.MaximumSize = Size.Empty;
                floatWindow.Size = new Size(width, height);
                floatWindow.MinimumSize = floatWindow.Size;
                floatWindow.MaximumSize = floatWindow.Size;
            }
        }

        /// <summary>
        /// The window keeps the panel's current size; it cannot be resized.
        /// </summary>
        protected void SetLockedSize()
        {
            MinimumSize = Size;
            MaximumSize = Size;
            OperationWindow window = OperationWindow;
            if (window != null)
                window.FitToPanel();
        }
        #endregion
    }
}

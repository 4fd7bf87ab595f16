/*
 * Panel that lets the user move one selected nested part along the main axis of its single screw
 * channel, or turn it about that axis. The constructor builds the controls and subscribes to the
 * navigation panel. InitializePartControl then reads the command context, the part and its screw
 * channel, and accepts the panel only if all of them are found. Arrow events become MoveAlong or
 * RotateAround calls on that axis, expressed in world space. The translation and rotation buttons
 * start a blank-border command and lock the panel until that same command reports that it has
 * ended.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using landaRex;
using valneVex;
using valneVex.Graphics;
using valneVex.Settings.Panels;
using valneVex.Commands;
using valneVex.Settings;
using valneVex.External.Components;
using qualaRen.Commands;
using qualaRen.Components;

namespace qualaRen
{
    /// <summary>
    /// Adjustment of a part on a screw channel axis using the navigation panel
    /// </summary>
    public class OperationAdjustPartOnAxisPanel : OperationBasePanel
    {
        /// <summary>
        /// Set by InitializeEditObjects and checked before any button or reset handler uses it.
        /// </summary>
        private CommandContext mCc = null; //< Command context
        private ScrewChannel mScrew = null; //< surrounding screwchannel
        private NestedPart mPart = null; //< the part which gets adjusted on the screwchannel axis
        /// <summary>
        /// Holds the most recently started command. It is not cleared when the command ends, so
        /// CloseDown cancels whatever command it still holds.
        /// </summary>
        private AdjustPartToBlankBorder mCmd = null;
        private ToolTip mToolTip = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public OperationAdjustPartOnAxisPanel()
        {
            this.Font = SystemFonts.MessageBoxFont;

            InitializeComponent();
            Globals.SetLabelFont(this);

            // BasisHeight reads navigationPanel and the content table, so the size can only be set
            // after InitializeComponent has created them.
            UsePanelDefinedWidth = true;
            Height = BasisHeight;
            Width = (int)Math.Round((double)Globals.OperationSmallPanelMinWidth);
            SetLockedSize();
            disableSelect = true;

            //Subscribe for navigation panel events
            navigationPanel.NavigationDirEvent += NavigationAction;
            navigationPanel.IncrementTypeEvent += Increment_ValueChangedEvent;
            navigationPanel.ResetEvent += ResetEvent;
        }

        /// <summary>
        /// Initial aquiring of mScrew and mPart from command context
        /// </summary>
        private void InitializeEditObjects()
        {
            // Each early return leaves the later fields null, and InitializePartControl treats any
            // null field as failure. mCc is assigned before the checks, so it can be set while
            // mPart and mScrew are not.
            mCc = Globals.GetCommandContext();
            if (mCc == null)
                return;

            mPart = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(mCc);
            if (mPart == null)
                return;

            ScrewChannel[] screws = mPart.Part.GetAllScrewChannels();
            // A part with no screw channels, or with two or more, leaves mScrew null. The panel
            // then refuses to open.
            if (screws == null || screws.Length != 1)
                return;

            mScrew = screws[0];
        }

        /// <summary>
        /// Called from InitializeComponent. The translation button and the split rotation button go
        /// into the navigation panel toolbar, not into the content table.
        /// </summary>
        private void InitializeAdditionalButtons()
        {
            buttonTranslation.Anchor = AnchorStyles.Left;
            buttonTranslation.Margin = new Padding(0);
            buttonTranslation.Name = "buttonTranslation";
            buttonTranslation.UseVisualStyleBackColor = true;
            ControlUtil.InsertButtonImage(buttonTranslation, Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowTranslationPlane_24px.bmp", true));

            mToolTip = ControlUtil.CreateCommonToolTip();
            mToolTip.SetToolTip(buttonTranslation, TranslatePartToBlankBorder.GetLabel(Globals.GetCommandContext()));

            buttonTranslation.Click += new EventHandler(buttonTranslation_Click);
            //Add translation button to navigationpanel:
            this.navigationPanel.AddToolBarControl(buttonTranslation);


            buttonRotation.Anchor = AnchorStyles.Left;
            buttonRotation.Margin = new Padding(0);
            buttonRotation.Name = "buttonRotation";
            buttonRotation.UseVisualStyleBackColor = true; // since it's a split button
            buttonRotation.Tag = "Form_OperationAdjustAxisPanel";
            buttonRotation.Click += new EventHandler(buttonRotation_Click);
            buttonRotation.ShowSplit = true;

            //Add drop-down menu buttons individually to show different images
            buttonRotation.AddOptionItem("rotateOnAxisPoint",
                RotatePointPartToBlankBorder.GetLabel(Globals.GetCommandContext()),
                Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowRotationPoint_24px.bmp", true));
            // Each option gets its own label and image. buttonRotation_Click switches on the
            // identifier of the chosen option, and point rotation is preselected below.
            buttonRotation.AddOptionItem("rotateOnAxisPlane",
                RotatePlanePartToBlankBorder.GetLabel(Globals.GetCommandContext()),
                Globals.GetOverlayBitmap("..\\..\\config\\Images\\", "arrowRotationPlane_24px.bmp", true));

            //select default identifier
            buttonRotation.SetModeFromIdentifier("rotateOnAxisPoint");
            //Add rotate button to navigationpanel:
            this.navigationPanel.AddToolBarControl(buttonRotation);
        }

        protected override int BasisHeight
        {
            get
            {
                // Adds the navigation panel height, the table's vertical margin and its absolute
                // row heights to the base height. The int cast truncates any fraction.
                int offset = (int)(navigationPanel.PanelHeight + CustomTableLayoutPanelContents.Margin.Vertical + ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContents));
                return base.BasisHeight + offset;
            }
        }

        public override bool InitializePartControl(DockPanel dockPanel, ModelView3D modelView, ObjectSelection selection, bool saveRestoreView)
        {
            // Succeeds only when the base initialisation succeeds, a scene exists, and the
            // context, part, inner Part and screw channel were all acquired. Otherwise it returns
            // false.
            if (base.InitializePartControl(dockPanel, modelView, selection, saveRestoreView) && modelView.Handler.Scene != null)
            {
                InitializeEditObjects();

                if (mCc == null || mScrew == null || mPart == null || mPart.Part == null)
                    return false;

                return true;
            }
            return false;
        }

        public override void CloseDown()
        {
            if(mCmd != null)
                mCmd.CancelCommand();
            base.CloseDown();
        }

        #region Private methods

        private void NavigationAction(NavigationPanel.NavigationDir nav, double factor)
        {
            if (mPart == null || mPart.Part == null || mScrew == null)
                return;
          
            // MainAxis and Center are local to the part. Both are multiplied by
            // PartToWorldTransformation so the motion follows the axis in world space.
            Vector3d vec = mScrew.MainAxis;  //< localscene direction of implant
            Point3d point = mScrew.Center;   //< localscene point of implant
            Matrix3d partToWorldMatrix = mPart.PartToWorldTransformation;

            switch (nav)
            {
                case NavigationPanel.NavigationDir.eMoveZpos:
                    // eMoveZpos uses the negated offset. With IncrementOffset 0.5 and factor 2,
                    // the part moves -1 along the world axis, and eMoveZneg moves it +1. Any other
                    // direction value is ignored.
                    mPart.MoveAlong(partToWorldMatrix * vec, (double)(navigationPanel.IncrementOffset * (-1) ) * factor);
                    break;
                case NavigationPanel.NavigationDir.eMoveZneg:
                    mPart.MoveAlong(partToWorldMatrix * vec, (double)(navigationPanel.IncrementOffset) * factor);
                    break;
                case NavigationPanel.NavigationDir.eRotaZcw:
                    mPart.RotateAround(partToWorldMatrix * point, partToWorldMatrix * vec, (double)(navigationPanel.IncrementAngle) * factor);
                    break;
                case NavigationPanel.NavigationDir.eRotaZccw:
                    // Counter-clockwise negates the angle, so clockwise and counter-clockwise with
                    // the same increment and factor cancel out.
                    mPart.RotateAround(partToWorldMatrix * point, partToWorldMatrix * vec, (double)(navigationPanel.IncrementAngle * (-1)) * factor);
                    break;
            }
        }

        private void Increment_ValueChangedEvent(NavigationPanel.IncrementType inc, double val)
        {
        }

        private void ResetEvent()
        {
            if (mCc == null || mCc.Model == null || mPart == null)
                return;

            // Reset ignores the arrow history. It asks the model to place the part back in the
            // prefab stock.
            mCc.Model.PlacePartInPrefabStock(mPart);
        }

        private void buttonTranslation_Click(Object sender, EventArgs e)
        {
            if (mCc == null)
                return;

            // Both buttons use the AdjustPartToBlankBorder check, whichever subclass is then
            // created.
            if (!AdjustPartToBlankBorder.CanBeExecuted(mCc))
                return;

            mCmd = new TranslatePartToBlankBorder();
            if (mCmd == null)
                return;

            // The handler is attached before execution, so an end event raised during CommandExe
            // is still received.
            mCmd.CommandEnded += AdjustPartToBlankBorder_CommandEnded;
            if (CommandHandler.GetInstance() != null &&
                CommandHandler.GetInstance().CommandExe(mCmd))
            {
                // The panel is locked only when CommandExe reports that the command started. A
                // refused command leaves the panel usable.
                EnablePanel(false);
            }
        }
        
        private void buttonRotation_Click(Object sender, EventArgs e)
        {
            if (mCc == null || CommandHandler.GetInstance() == null)
                return;
            if (sender == null)
                return;
            SplitButton parentButton = sender as SplitButton;
            if (parentButton == null)
                return;

            // The identifier is lower-cased, so "rotateOnAxisPoint" matches the case
            // "rotateonaxispoint". Unknown identifiers fall through to default and do nothing.
            switch (parentButton.GetCurrentModusIdentifier().ToLowerInvariant())
            {
                case "rotateonaxispoint":
                    if (!AdjustPartToBlankBorder.CanBeExecuted(mCc))
                        return;
                    mCmd = new RotatePointPartToBlankBorder();
                    if (mCmd == null)
                        return;
                    mCmd.CommandEnded += AdjustPartToBlankBorder_CommandEnded;
                    if (CommandHandler.GetInstance().CommandExe(mCmd))
                    {
                        EnablePanel(false);
                        break;
                    }
                    break;
                case "rotateonaxisplane":
                    if (!AdjustPartToBlankBorder.CanBeExecuted(mCc))
                        return;
                    mCmd = new RotatePlanePartToBlankBorder();
                    if (mCmd == null)
                        return;
                    mCmd.CommandEnded += AdjustPartToBlankBorder_CommandEnded;
                    if (CommandHandler.GetInstance().CommandExe(mCmd))
                    {
                        EnablePanel(false);
                    }
                    break;
                default:
                    break;
            }
        }

        private void AdjustPartToBlankBorder_CommandEnded(Command which)
        {
            // Only the end of the command currently held in mCmd unlocks the panel. An earlier
            // command that ends later is ignored.
            if (which != null && which == mCmd)
            {
                EnablePanel(true);
            }
        }

        private void EnablePanel(bool enable)
        {
            // Switches user editing on or off for this panel's controls. Focus and Select then
            // move input focus back to the panel.
            GenericSettingsBasePanel.SetControlUserEditEnabled(this, enable);
            this.Focus();
            this.Select();
        }

        #endregion

        public override List<object> GetFocusedObjectsInOperation()
        {
            List<object> temp = new List<object>();
            // The list always has exactly one entry, which is null if no part was acquired.
            temp.Add(mPart);
            return temp;
        }

        #region Dispose methods

        /// <summary>
        /// Destructor, handles objects which are not disposed manually (disposing == false)
        /// </summary>
        ~OperationAdjustPartOnAxisPanel()
        {
            // When called from the finalizer, only the disposed flag is set and
            // base.Dispose(false) runs. Event handlers and the tooltip are left untouched.
            Dispose(false);
        }

        /// <summary>
        /// Called when object shall be destroyed. Handles dispose
        /// </summary>
        public new void Dispose()
        {
            // Because of "new", this runs only through an OperationAdjustPartOnAxisPanel
            // reference. A call through a base reference still reaches the overridden
            // Dispose(bool).
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private bool mHasBeenDisposed = false;
        protected override void Dispose(bool disposing)
        {
            // The flag makes later calls no-ops, so the handlers are removed and base.Dispose runs
            // only once.
            if (mHasBeenDisposed)
                return;
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (navigationPanel != null)
                {
                    // Detaching the navigation handlers stops events from reaching the panel after
                    // disposal.
                    navigationPanel.NavigationDirEvent -= NavigationAction;
                    navigationPanel.IncrementTypeEvent -= Increment_ValueChangedEvent;
                    navigationPanel.ResetEvent -= ResetEvent;
                }
                if (buttonTranslation != null)
                {
                    // A freshly created EventHandler still removes the earlier subscription,
                    // because delegates compare equal by target and method.
                    buttonTranslation.Click -= new EventHandler(buttonTranslation_Click);
                }
                if (buttonRotation != null)
                {
                    buttonRotation.Click -= new EventHandler(buttonRotation_Click);
                }
                if (mToolTip != null)
                {
                    // Tooltip text is cleared before the tooltip itself is disposed.
                    mToolTip.RemoveAll();
                    mToolTip.Dispose();
                }
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
        #endregion

        #region Form designer generated code

        private System.ComponentModel.IContainer components = null;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContents;
        /// <summary>
        /// Placed in the single table cell with Dock Fill. It also hosts the two extra toolbar
        /// buttons.
        /// </summary>
        private qualaRen.Components.NavigationPanel navigationPanel;
        private System.Windows.Forms.Button buttonTranslation;
        private valneVex.External.Components.SplitButton buttonRotation;

        /// <summary>
        /// Initialization of UI elements
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContents = new valneVex.Components.CustomTableLayoutPanel();
            this.navigationPanel = new qualaRen.Components.NavigationPanel(true, true);
            this.buttonTranslation = new System.Windows.Forms.Button();
            this.buttonRotation = new valneVex.External.Components.SplitButton();
            this.panelDerivedEditable.SuspendLayout();
            this.CustomTableLayoutPanelContents.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDerivedEditable
            // 
            this.panelDerivedEditable.Controls.Add(this.CustomTableLayoutPanelContents);
            //
            // CustomTableLayoutPanelContents
            // 
            this.CustomTableLayoutPanelContents.ColumnCount = 1;
            this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContents.Controls.Add(this.navigationPanel, 0, 0);
            this.CustomTableLayoutPanelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContents.Name = "CustomTableLayoutPanelContents";
            this.CustomTableLayoutPanelContents.RowCount = 1;
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContents.TabIndex = 1;
            //
            // navigationPanel
            //
            this.navigationPanel.Dock = System.Windows.Forms.DockStyle.Fill;

            InitializeAdditionalButtons();

            // 
            // OperationAdjustAxisPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OperationAdjustAxisPanel";
            this.Tag = "Form_OperationAdjustAxisPanel";
            this.Text = "Adjust part on screwchannel axis";
            this.panelDerivedEditable.ResumeLayout(false);
            this.CustomTableLayoutPanelContents.ResumeLayout(false);
            this.CustomTableLayoutPanelContents.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

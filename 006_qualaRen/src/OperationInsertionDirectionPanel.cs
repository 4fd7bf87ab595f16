/*
 * A WinForms user control for setting the insertion direction of a selected prep line. The
 * direction can come from the direction buttons of an embedded OperationDirectionPanel, which
 * rotate the part in a PartDrawControl, or from the current view. The host must assign
 * PartDrawControl before either path does anything. Its setter passes the control to the inner
 * panel and looks up the prep line and its owning part. Each handled button press then raises
 * InsertDirUpdatedEvent. CloseDown saves the fine-adjust step angle, applies the pending rotation
 * and detaches the draw control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using landaRex;

using valneVex;
using valneVex.Commands;
using valneVex.Components;

namespace qualaRen
{
    public class OperationInsertionDirectionPanel : System.Windows.Forms.UserControl
    {
        #region Instance variables

        /// <summary>
        /// Taken from Globals in the constructor; RefreshEditObjectReferences and SetDirection
        /// return early while it is null.
        /// </summary>
        private CommandContext mCc = null;
        private PartDrawControl mPartDrawControl = null;

        /// <summary>
        /// These three are looked up only when PartDrawControl is assigned, so they reflect the
        /// selection at that moment, not later changes.
        /// </summary>
        private PrepLine mPrep = null;
        private NestedPart mPart = null;
        private ModelScene3d mModelScene = null;

        /// <summary>
        /// Makes Dispose(bool) do its own clean-up once, however often it is called; the base
        /// Dispose is still called every time.
        /// </summary>
        private bool mHasBeenDisposed = false;

        /// <summary>
        /// The event is raised without arguments after the direction and view handlers finish,
        /// including when no button name matched.
        /// </summary>
        public delegate void InsertDirUpdatedEventHandler();
        public event InsertDirUpdatedEventHandler
          InsertDirUpdatedEvent = null;

        private System.ComponentModel.IContainer components = null;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContents;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelView;
        private System.Windows.Forms.Label labelView;
        private System.Windows.Forms.Button buttonViewDirection;
        private qualaRen.Operations.OperationDirectionPanel operationDirectionPanel;

        #endregion

        #region Constructors & destructors.

        /// <summary>
        /// The font is set before InitializeComponent, so the child controls built there inherit
        /// the message box font.
        /// </summary>
        public OperationInsertionDirectionPanel()
        {
            mCc = Globals.GetCommandContext();
            mModelScene = mCc.ModelView.Handler.Scene;

            Font = System.Drawing.SystemFonts.MessageBoxFont;
            InitializeComponent();

            Globals.SetLabelFont(this);
        }
        #endregion

        private void RefreshEditObjectReferences()
        {
            if (mCc == null)
                return;

            // When this yields null the method stops, and mPart keeps whatever value it had
            // before.
            mPrep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(mCc);

            if (mPrep == null)
                return;

            mPart = mCc.Model.FindPartOf(mPrep);
        }

        /// <summary>
        /// Forwards to the inner direction panel; operationDirectionPanel is created in
        /// InitializeComponent, so after construction the null check always passes.
        /// </summary>
        public void AddLeftAlignDirectionButtonControl(Control c, int rowIdx)
        {
            if (operationDirectionPanel != null)
                operationDirectionPanel.AddLeftAlignDirectionButtonControl(c, rowIdx);
        }

        public void AddLeftAlignFullDirectionButtonControl(Control c)
        {
            if (operationDirectionPanel != null)
                operationDirectionPanel.AddLeftAlignFullDirectionButtonControl(c);
        }

        /// <summary>
        /// This getter has a side effect: it overwrites the first two row styles of the contents
        /// table. Both rows start at absolute height 0 in InitializeComponent. They are set to the
        /// view table's height and the inner panel's height, and the total absolute height of the
        /// table is returned.
        /// </summary>
        public int PanelHeight
        {
            get {
                CustomTableLayoutPanelContents.RowStyles[0]
                  = new RowStyle(SizeType.Absolute,
                    ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelView));
                CustomTableLayoutPanelContents.RowStyles[1]
                  = new RowStyle(SizeType.Absolute, operationDirectionPanel.GetPanelHeight());
                return (int)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContents);
            }
        }

        public PartDrawControl PartDrawControl 
        { 
            get { return mPartDrawControl; }
            // Assign the new control before refreshing references, so the inner panel and the
            // selection lookup both see it.
            set {
                mPartDrawControl = value;
                if (operationDirectionPanel != null)
                    operationDirectionPanel.SetPartDrawControl(mPartDrawControl);
                this.RefreshEditObjectReferences();
            }
        }

        /// <summary>
        /// Turns a view ray into an insertion direction in part coordinates. The ray vector is
        /// reversed and then transformed by the inverse of the part-to-world matrix. For example, a
        /// ray (0,0,1) becomes (0,0,-1) before the transform. The scene is repainted afterwards.
        /// </summary>
        private void SetDirection(Point3d raypos, Vector3d rayvec)
        {
            if (mCc == null || mPrep == null || mPart == null || mPart.Part == null)
                return;

            Matrix3d partWorldToPart = mPart.PartToWorldTransformation.Inverse();

            Vector3d  insertDirPart = rayvec * -1;

            mPrep.InsertionDirection = partWorldToPart * insertDirPart;

            mCc.Scene.raise_ScenePaint();
        }

        /// <summary>
        /// Maps each button name to a rotation axis and a signed step taken from the inner panel.
        /// "buttonUp" rotates about (1,0,0) by minus the step and "buttonDown" by plus the step.
        /// The four diagonals use the (1,1,0) and (-1,1,0) axes with opposite signs. Any other name
        /// rotates nothing.
        /// </summary>
        private void operationDirectionPanel_DirectionButtonEvent(string buttonName)
        {
            // Without a draw control the method returns before raising InsertDirUpdatedEvent.
            if (mPartDrawControl == null)
                return;

            switch (buttonName) {
                case "buttonLeft":
                    mPartDrawControl.RotatePart(new Vector3d( 0, 1, 0), -operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonRight":
                    mPartDrawControl.RotatePart(new Vector3d( 0, 1, 0),  operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonUpLeft":
                    mPartDrawControl.RotatePart(new Vector3d( 1, 1, 0), -operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonUp":
                    mPartDrawControl.RotatePart(new Vector3d( 1, 0, 0), -operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonUpRight":
                    mPartDrawControl.RotatePart(new Vector3d(-1, 1, 0),  operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonDownLeft":
                    mPartDrawControl.RotatePart(new Vector3d(-1, 1, 0), -operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonDown":
                    mPartDrawControl.RotatePart(new Vector3d( 1, 0, 0),  operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonDownRight":
                    mPartDrawControl.RotatePart(new Vector3d( 1, 1, 0),  operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
            }

            if (InsertDirUpdatedEvent != null)
                InsertDirUpdatedEvent();
        }

        private void ViewButtonEvent(object sender, EventArgs e)
        {
            if (sender == null || mPartDrawControl == null)
                return;

            // The sender is read as a Button, and its designer-assigned Name selects the case.
            string buttonName = (sender as Button).Name;

            switch (buttonName)
            {
                case "buttonViewDirection":
                    mPartDrawControl.SetPrepLineInsertionDirectionFromView();
                    break;
            }

            if (InsertDirUpdatedEvent != null)
                InsertDirUpdatedEvent();
        }

        /// <summary>
        /// The step angle is stored under "millingDirFineAdjustStepAngle" whether or not a draw
        /// control is attached. The rest only runs when one is.
        /// </summary>
        public void CloseDown()
        {
            Sylenix.Dental.AppGlobals.Instance().SetValue("millingDirFineAdjustStepAngle",
                                                           operationDirectionPanel.GetAdjustDirectionStepSize());

            if (mPartDrawControl != null)
            {
                using (WaitCursor wait = WaitCursor.Show())
                {
                    // The rotation is applied while the control is still attached to the scene.
                    // Nulling the field afterwards makes both button handlers return early from
                    // then on.
                    mPartDrawControl.ApplyCurrentRotation();

                    mPartDrawControl.DetachFromScene();
                    mPartDrawControl = null;
                }
            }
        }

        #region Dispose methods

        /// <summary>
        /// Runs only if Dispose() was not called, because Dispose() suppresses finalization.
        /// </summary>
        ~OperationInsertionDirectionPanel()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        // The bulk of the clean-up code is implemented in Dispose(bool)
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected override void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!mHasBeenDisposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    if (components != null)
                    {
                        components.Dispose();

                        if (buttonViewDirection != null)
                            buttonViewDirection.Click -= new EventHandler(ViewButtonEvent);
                        // Removing the handlers detaches this control from the click and direction
                        // events that InitializeComponent subscribed to.
                        if (operationDirectionPanel != null)
                            operationDirectionPanel.DirectionButtonEvent -= new qualaRen.Operations.OperationDirectionPanel.DirectionButtonEventHandler(operationDirectionPanel_DirectionButtonEvent);
                    }
                }

                // Indicate that the instance has been disposed.
                mHasBeenDisposed = true;
            }
            // Call base class implementation.
            base.Dispose(disposing);
        }

        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelView = new System.Windows.Forms.Label();
            this.buttonViewDirection = new System.Windows.Forms.Button();
            this.CustomTableLayoutPanelContents = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelView = new valneVex.Components.CustomTableLayoutPanel();
            this.operationDirectionPanel = new qualaRen.Operations.OperationDirectionPanel(null);
            this.CustomTableLayoutPanelContents.SuspendLayout();
            this.operationDirectionPanel.SuspendLayout();
            this.CustomTableLayoutPanelView.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelView
            // 
            this.labelView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelView.AutoSize = true;
            this.labelView.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelView.Name = "labelView";
            this.labelView.TabIndex = 0;
            this.labelView.Tag = "Form_Operation_SetMillingDir_AdjustDirFromView";
            this.labelView.Text = "Adjust direction from view";
            // 
            // buttonViewDirection
            // 
            this.buttonViewDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonViewDirection.BackColor = System.Drawing.SystemColors.Control;
            this.buttonViewDirection.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Maroon;
            this.buttonViewDirection.Name = "buttonViewDirection";
            this.buttonViewDirection.TabIndex = 2;
            this.buttonViewDirection.Tag = "Form_Operation_SetMillingDir_FromView";
            this.buttonViewDirection.Text = "From view";
            this.buttonViewDirection.UseVisualStyleBackColor = true;
            this.buttonViewDirection.Click += new System.EventHandler(this.ViewButtonEvent);
            ControlUtil.SetControlToFixedHeight(buttonViewDirection, Globals.StandardDialogButtonSize);
            // 
            // CustomTableLayoutPanelContents
            // 
            this.CustomTableLayoutPanelContents.ColumnCount = 1;
            this.CustomTableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContents.Controls.Add(this.CustomTableLayoutPanelView, 0, 0);
            this.CustomTableLayoutPanelContents.Controls.Add(operationDirectionPanel, 0, 1);
            this.CustomTableLayoutPanelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContents.Name = "CustomTableLayoutPanelContents";
            this.CustomTableLayoutPanelContents.RowCount = 3;
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContents.TabIndex = 1;
            // 
            // CustomTableLayoutPanelView
            // 
            this.CustomTableLayoutPanelView.ColumnCount = 2;
            this.CustomTableLayoutPanelView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 103F));
            this.CustomTableLayoutPanelView.Controls.Add(this.labelView, 0, 0);
            this.CustomTableLayoutPanelView.Controls.Add(this.buttonViewDirection, 1, 0);
            this.CustomTableLayoutPanelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelView.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelView.Name = "CustomTableLayoutPanelView";
            this.CustomTableLayoutPanelView.RowCount = 1;
            this.CustomTableLayoutPanelView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelView.TabIndex = 0;
            // 
            // operationDirectionPanel
            // 
            this.operationDirectionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.operationDirectionPanel.DirectionButtonEvent += new qualaRen.Operations.OperationDirectionPanel.DirectionButtonEventHandler(this.operationDirectionPanel_DirectionButtonEvent);
            // 
            // OperationInsertionDirectionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "OperationInsertionDirectionPanel";
            this.Padding = new System.Windows.Forms.Padding(0);
            this.Tag = "General_Edit";
            this.Controls.Add(this.CustomTableLayoutPanelContents);
            this.CustomTableLayoutPanelContents.ResumeLayout(false);
            this.CustomTableLayoutPanelContents.PerformLayout();
            this.operationDirectionPanel.ResumeLayout(false);
            this.CustomTableLayoutPanelView.ResumeLayout(false);
            this.CustomTableLayoutPanelView.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

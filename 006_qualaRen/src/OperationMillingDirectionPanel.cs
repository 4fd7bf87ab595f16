/*
 * Lets the user set a part's milling direction by rotating the selected nested part in the 3D
 * scene. InitializePartControl takes the first selected object and wraps it in a PartDrawControl
 * attached to the scene. It then switches to the bottom view and hands that control to the
 * embedded direction panel, whose arrow-button events come back here as small rotations. The view
 * buttons align the occlusal or cavity side with the view, or turn the part by 90 degrees.
 * CloseDown saves the step size, applies the accumulated rotation and releases the draw control,
 * and Dispose unhooks the direction event.
 */
using System;
using System.Windows.Forms;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Dental;
using landaRex;
using WeifenLuo.WinFormsUI.Docking;
using qualaRen.Operations;
using valneVex.Graphics;
using valneVex.Components;
using valneVex.Commands;

namespace qualaRen
{
    public partial class OperationMillingDirectionPanel : valneVex.OperationBasePanel
    {
        /// <summary>
        /// Created in InitializePartControl and set back to null in CloseDown or Dispose; both
        /// rotation handlers treat null as "no part being edited" and return at once.
        /// </summary>
        PartDrawControl mPartDrawControl = null;
        /// <summary>
        /// Set only when initialization succeeds, so until then GetFocusedObjectsInOperation
        /// returns a list holding one null entry.
        /// </summary>
        Sylenix.Dental.NestedPart mPart;
        /// <summary>
        /// Makes Dispose(bool) run its body once, so a second call or a later finalizer call does
        /// nothing.
        /// </summary>
        bool mHasBeenDisposed = false;

        public OperationMillingDirectionPanel()
        {
            this.Font = System.Drawing.SystemFonts.MessageBoxFont;
            InitializeComponent();
            Globals.SetLabelFont(this);
            ControlUtil.InitializeOperationImage(CustomTableLayoutPanelMillDirContent, pictureBoxMillingDirection);

            // Each view button takes the system message-box font family and size but keeps its own
            // style; a bold designer font stays bold.
            System.Drawing.Font oldFont = buttonViewNegX.Font;
            buttonViewNegX.Font = ObjectCache.GetFont(System.Drawing.SystemFonts.MessageBoxFont.FontFamily.Name, System.Drawing.SystemFonts.MessageBoxFont.Size, oldFont.Style);
            oldFont = buttonViewPosX.Font;
            buttonViewPosX.Font = ObjectCache.GetFont(System.Drawing.SystemFonts.MessageBoxFont.FontFamily.Name, System.Drawing.SystemFonts.MessageBoxFont.Size, oldFont.Style);

            // Reading BasisHeight also rewrites two row heights of the content table, so the
            // layout is resized as a side effect.
            this.Height = BasisHeight;
            this.Width = (int)System.Math.Round(Globals.OperationPanelMinWidth);
            this.SetLockedSize();

            disableSelect = true;
        }

        public override System.Collections.Generic.List<object> GetFocusedObjectsInOperation()
        {
            return new System.Collections.Generic.List<object>() { mPart };
        }

        ~OperationMillingDirectionPanel()
        {
            Dispose(false);
        }

        public new void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        protected override int BasisHeight
        {
            get
            {
                // Rows 1 and 2 start at height 0 in the designer; here they get absolute heights
                // measured from the group box and the direction panel, and the result is the base
                // height plus the table's total absolute height.
                this.CustomTableLayoutPanelMillDirContent.RowStyles[1] = new RowStyle(SizeType.Absolute, ControlUtil.GetControlAbsoluteHeight(groupBox1, false));
                this.CustomTableLayoutPanelMillDirContent.RowStyles[2] = new RowStyle(SizeType.Absolute, operationDirectionPanel.GetPanelHeight());
                return (int)(base.BasisHeight + ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelMillDirContent));
            }
        }

        public override bool InitializePartControl(DockPanel dockPanel, ModelView3D modelView, ObjectSelection selection, bool saveRestoreView)
        {
            // If the base setup fails, the view has no scene or there is no selection, the method
            // returns false and this panel's fields stay unset.
            if (base.InitializePartControl(dockPanel, modelView, selection, saveRestoreView) && modelView.Handler.Scene != null && selection != null)
            {
                // Only the first selected object is used; if it is not a NestedPart or has no
                // Part, the method returns false.
                NestedPart part = ((object[])selection.GetObjects())[0] as Sylenix.Dental.NestedPart;
                if (part != null && part.Part != null)
                {
                    mPart = part;
                    mPartDrawControl = new Sylenix.Dental.PartDrawControl(part, mModelScene);
                    // The part is attached before the view change and ZoomAll, so it is already in
                    // the scene when the view is set and zoomed.
                    mPartDrawControl.AttachToScene();

                    // Set to bottom view
                    if (CommandHandler.GetInstance() != null)
                    {
                        CommandHandler.GetInstance().CommandExe(new SetViewBottom());
                    }
                    mModelScene.ZoomAll();

                    operationDirectionPanel.SetPartDrawControl(mPartDrawControl);
                    // This subscription is removed again in Dispose.
                    operationDirectionPanel.DirectionButtonEvent += operationDirectionPanel_DirectionButtonEvent;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps the eight arrow buttons to rotations by the panel's current step size; with a step
        /// of 5, buttonLeft turns the part -5 about the Y axis and buttonRight +5. The diagonal
        /// buttons rotate about (1,1,0) or (-1,1,0), and any other name is ignored.
        /// </summary>
        void operationDirectionPanel_DirectionButtonEvent(string buttonName)
        {
            if (mPartDrawControl == null)
                return;

            switch (buttonName)
            {
                case "buttonLeft":
                    mPartDrawControl.RotatePart(new Vector3d(0, 1, 0), -operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonRight":
                    mPartDrawControl.RotatePart(new Vector3d(0, 1, 0), operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonUpLeft":
                    mPartDrawControl.RotatePart(new Vector3d(1, 1, 0), -operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonUp":
                    mPartDrawControl.RotatePart(new Vector3d(1, 0, 0), -operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonUpRight":
                    mPartDrawControl.RotatePart(new Vector3d(-1, 1, 0), operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonDownLeft":
                    mPartDrawControl.RotatePart(new Vector3d(-1, 1, 0), -operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonDown":
                    mPartDrawControl.RotatePart(new Vector3d(1, 0, 0), operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
                case "buttonDownRight":
                    mPartDrawControl.RotatePart(new Vector3d(1, 1, 0), operationDirectionPanel.GetAdjustDirectionStepSize());
                    break;
            }
        }

        private void ViewButtonEvent(object sender, System.EventArgs e)
        {
            if (sender == null || mPartDrawControl == null)
                return;

            string name = (sender as Button).Name;
            // The X buttons align a side of the part with the view and then snap to the top or
            // bottom view about the origin; the Y names give a quarter turn about the Y axis.
            switch (name)
            {
                case "buttonViewNegX":
                    mPartDrawControl.RotatePartOcclusalSideToAlignWithView();
                    mModelScene.SetTopViewImmediate(new Point3d(0, 0, 0));
                    break;
                case "buttonViewPosX":
                    mPartDrawControl.RotatePartCavitySideToAlignWithView();
                    mModelScene.SetBottomViewImmediate(new Point3d(0, 0, 0));
                    break;
                case "buttonViewNegY":
                    mPartDrawControl.RotatePart(new Vector3d(0, 1, 0), -90);
                    break;
                case "buttonViewPosY":
                    mPartDrawControl.RotatePart(new Vector3d(0, 1, 0), 90);
                    break;
                default:
                    break;
            }
        }
        private void buttonRotateView_Click(object sender, EventArgs e)
        {
            // Points the scene view along +Z about the origin; the part's rotation is not changed.
            valneVex.Globals.GetCommandContext().Scene.SetCustomViewDirection(0, 0, 1, new Point3d(0, 0, 0));
        }

        public override void CloseDown()
        {
            // Saved before the draw control is released, so the step size is stored even when no
            // part was loaded.
            AppGlobals.Instance().SetValue("millingDirFineAdjustStepAngle", operationDirectionPanel.GetAdjustDirectionStepSize());

            if (mPartDrawControl != null)
            {
                using (valneVex.Components.WaitCursor wc = valneVex.Components.WaitCursor.Show())
                {
                    // The rotation must be applied before the control is detached and disposed.
                    // Setting the field to null afterwards keeps Dispose from disposing the
                    // control a second time.
                    mPartDrawControl.ApplyCurrentRotation();
                    mPartDrawControl.DetachFromScene();
                    mPartDrawControl.Dispose();
                    mPartDrawControl = null;
                }
            }

            // The base class shuts down only after the part control has been torn down.
            base.CloseDown();
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed == false)
            {
                // On a finalizer call (disposing false), managed objects are left alone; only the
                // flag is set and the base method runs.
                if (disposing == true)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }

                    if (mPartDrawControl != null)
                    {
                        mPartDrawControl.Dispose();
                        mPartDrawControl = null;
                    }

                    if (operationDirectionPanel != null)
                    {
                        // Removes the handler so the direction panel no longer holds a reference
                        // to this panel.
                        operationDirectionPanel.DirectionButtonEvent -= operationDirectionPanel_DirectionButtonEvent;
                    }
                }

                mHasBeenDisposed = true;

                base.Dispose(disposing);
            }
        }

    }
}

/*
 * Draws a closed contour on one nested part and stores it as a user-defined-area margin line.
 * PreExecute creates a WorkingSurfaceEditControl attached to the scene and pushes the mouse and
 * key handlers. Execute swaps in the draw panel as a child panel. Clicks and free-hand drags add
 * hit points on the part to the control, and the panel's accept event turns the control's contour
 * into a PrepLine inside an undo transaction. PostExecute removes the handlers, disposes the
 * control and switches back to the cached panel named by ContextPanelName. Part must be set before
 * the command runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using landaRex;

namespace qualaRen.Commands
{
    /// <summary>
    /// Draws a user-defined area (a working surface) on the part of the margin line panel: the
    /// panel is replaced by the draw panel; clicks on the part set corner points (dragging in
    /// free-hand mode draws), Backspace removes the last one. Accept turns the closed contour into
    /// a margin line of type UserDefArea with the chosen category, as one undo step. Afterwards
    /// the margin line panel (ContextPanelName) is shown again.
    /// </summary>
    public class EditWorkingSurface : ShowOperation
    {
        /// <summary>
        /// Minimum distance in mm between two free-hand points.
        /// </summary>
        private const double FreehandDistance = 0.3;

        private NestedPart mPart;
        private string mContextPanelName;
        private WorkingSurfaceEditControl mControl;
        private OperationEditWorkingSurfacePanel mPanel;
        private MouseEventHandler mMouseDownHandler;
        private MouseEventHandler mMouseMoveHandler;
        private KeyEventHandler mKeyDownHandler;
        /// <summary>
        /// Set only after the new margin line has been committed; Escape or a failed accept leave
        /// it false.
        /// </summary>
        private bool mAccepted;

        public EditWorkingSurface()
        {
            // The drawing cannot be interrupted by another command.
            mCanBeInterrupted = false;
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_EditWorkingSurface_MainMessage", "Click on the part to set the corners of the area. Backspace removes the last corner.");
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_DrawContour", "Draw contour");
        }

        /// <summary>
        /// Started from the margin line panel, which is itself an operation window.
        /// </summary>
        public static new bool CanBeExecuted(CommandContext cc)
        {
            // Requires hyperDENT.cl("uareas") to return true and exactly one NestedPart to be
            // selected, as StatusUtil checks.
            return hyperDENT.cl("uareas") && StatusUtil.IsExactlyOneFreeObjectSelected<NestedPart>(cc);
        }

        public NestedPart Part
        {
            get { return mPart; }
            set { mPart = value; }
        }

        /// <summary>
        /// Name of the operation panel to return to.
        /// </summary>
        public string ContextPanelName
        {
            get { return mContextPanelName; }
            set { mContextPanelName = value; }
        }

        public override bool PreExecute(CommandContext cc)
        {
            // Without a part, its Part data or a scene, nothing is set up and the command does not
            // start.
            if (mPart == null || mPart.Part == null || cc == null || cc.Scene == null)
                return false;

            mCc = cc;
            mControl = new WorkingSurfaceEditControl(mPart, (Scene)cc.Scene);
            mControl.AttachToScene();

            mMouseMoveHandler = new MouseEventHandler(MouseMove);
            cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
            mMouseDownHandler = new MouseEventHandler(MouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(mMouseDownHandler);
            mKeyDownHandler = new KeyEventHandler(KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);
            return true;
        }

        public override bool Execute(CommandContext cc)
        {
            // The panel works on the same control that the mouse handlers feed, so its corner
            // settings and the points drawn stay in step.
            mPanel = new OperationEditWorkingSurfacePanel(mControl, mPart);
            mPanel.UpdateCornerEditType();
            mPanel.AcceptButtonClicked += new OperationEditWorkingSurfacePanel.AcceptButtonClickedHandler(mPanel_AcceptButtonClicked);
            ChangePanel(mPanel, false, OperPanelHierarchy.ParentToChild);
            return true;
        }

        private void mPanel_AcceptButtonClicked()
        {
            // With no contour from the control, the instruction is shown again and the command
            // stays open for more points.
            Polyline3d contour = mControl.GetContour();
            if (contour == null)
            {
                InsertInformation(commandMessage.UserInteractionMessage);
                return;
            }

            mCc.Model.GetUndoManager().StartTransaction();
            try
            {
                // The contour is drawn in world coordinates; the part keeps its lines in its own.
                contour.TransformBy(mPart.PartToWorldTransformation.Inverse());
                // The line is built from the part-space contour and gets the category chosen on
                // the panel.
                PrepLine area = new PrepLine(contour, PrepLineType.UserDefArea);
                area.Category = mPanel.PrepCategory;
                mPart.Part.AddPrepLine(area);
                mCc.Model.GetUndoManager().CommitTransaction();
                mAccepted = true;
            }
            catch (Exception e)
            {
                // On failure the transaction is rolled back and the exception text is shown. The
                // scene is still regenerated and the command still ends, with Accepted false.
                mCc.Model.GetUndoManager().RollbackTransaction();
                Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            ((Scene)mCc.Scene).Regenerate();
            FireCommandEnded();
        }

        public bool Accepted
        {
            get { return mAccepted; }
        }

        public override void PostExecute(CommandContext cc)
        {
            if (mMouseMoveHandler != null) cc.KbMHandlerStack.PopMouseMoveHandler();
            mMouseMoveHandler = null;
            if (mMouseDownHandler != null) cc.KbMHandlerStack.PopMouseDownHandler();
            mMouseDownHandler = null;
            if (mKeyDownHandler != null) cc.KbMHandlerStack.PopKeyDownHandler();
            mKeyDownHandler = null;

            // Removing a new delegate of the same method on the same instance detaches the earlier
            // subscription.
            if (mPanel != null)
                mPanel.AcceptButtonClicked -= new OperationEditWorkingSurfacePanel.AcceptButtonClickedHandler(mPanel_AcceptButtonClicked);
            if (mControl != null)
            {
                mControl.Dispose();
                mControl = null;
            }

            // The margin line panel waits in the cache of the operation window.
            fmHyperDentForm form = Globals.GetApplicationForm();
            if (form != null && form.OperationWindow != null && mContextPanelName != null)
            {
                // If no panel is cached under that name, the current panel stays.
                OperationBasePanel parent = form.OperationWindow.GetCachedOperationPanel(mContextPanelName);
                if (parent != null)
                    ChangePanel(parent, false, OperPanelHierarchy.ChildToParent);
            }
        }

        private Point3d HitPoint(MouseEventArgs e)
        {
            // The pick is filtered to parts, and a hit on any part other than mPart yields null,
            // so points land only on the edited part.
            object o = ((Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)PickFilterEnum.PART);
            if (o != mPart)
                return null;
            Point3d origin;
            Vector3d direction;
            ((Scene)mCc.Scene).GetViewRayAt((uint)e.X, (uint)e.Y, out origin, out direction);
            // The point is where the view ray under the mouse first meets the part.
            return mPart.CalculateMinimumIntersectionPoint(origin, direction);
        }

        public void MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseDown(sender, e);
                return;
            }
            Point3d hit = HitPoint(e);
            if (hit != null)
                mControl.AddPoint(hit);
        }

        public void MouseMove(object sender, MouseEventArgs e)
        {
            // Drag points are added only while the left button is held in free-hand corner mode
            // and after a first point exists, which MouseDown sets, so LastPoint is defined.
            if (e.Button != MouseButtons.Left || mControl.CornerEditType != CornerType.CTFree || mControl.Count == 0)
                return;
            Point3d hit = HitPoint(e);
            Point3d last = mControl.LastPoint;
            // This is the Euclidean distance to the last point: from (0,0,0), a hit at (0.2,0.2,0)
            // lies about 0.283 mm away and is skipped, while (0.3,0,0) is exactly 0.3 and is
            // added.
            if (hit != null && Math.Sqrt((hit.X - last.X) * (hit.X - last.X) + (hit.Y - last.Y) * (hit.Y - last.Y) + (hit.Z - last.Z) * (hit.Z - last.Z)) >= FreehandDistance)
                mControl.AddPoint(hit);
        }

        public void KeyDown(object sender, KeyEventArgs e)
        {
            if (!KeyStroke(e.KeyData) && mCc != null && mCc.Handler != null)
                mCc.Handler.KeyDown(sender, e);
        }

        public override bool KeyStroke(Keys keyData)
        {
            if (keyData == Keys.Back)
            {
                // Backspace removes the last corner and is consumed, so it reaches no other
                // handler.
                mControl.RemoveLastPoint();
                return true;
            }
            if (keyData == Keys.Escape)
            {
                // Escape ends the command without creating a line; PostExecute still returns to
                // the context panel.
                FireCommandEnded();
                return true;
            }
            return false;
        }
    }
}

/*
 * Lets the user add or remove pontic positions on one part by clicking it in the scene. PreExecute
 * takes the part and pushes mouse-move, mouse-down and key-down handlers on the context's handler
 * stack; PostExecute pops them again, so the two run in pairs. Execute does nothing. MouseDown
 * casts the view ray, changes the part inside an undo transaction and regenerates the scene, and
 * Escape ends the command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using valneVex.AppLogic;
using valneVex.Commands;
using landaRex;

namespace qualaRen.Commands
{
    /// <summary>
    /// Marks pontics on the selected part by clicking: a click on the part surface adds a pontic
    /// position at the hit point, a click with Shift or Control removes the pontic position near
    /// it. The pontic panel shows the count. Each change is one undo step.
    /// </summary>
    public class ClickPontic : Command
    {
        /// <summary>
        /// Distance in mm within which a click removes a pontic position.
        /// </summary>
        public const double RemoveDistance = 2.0;

        /// <summary>
        /// Set beforehand through Part or replaced in PreExecute by an exactly-one free selection;
        /// otherwise the earlier part stays.
        /// </summary>
        protected NestedPart mPart;
        /// <summary>
        /// Selection.DisableChanges as found in PreExecute, put back by ResetPartSelection after
        /// its own change.
        /// </summary>
        protected bool mSelectionChangesDisabled;
        /// <summary>
        /// Non-null only while pushed, so PostExecute pops just what PreExecute pushed.
        /// </summary>
        private MouseEventHandler mMouseMoveHandler;
        private MouseEventHandler mMouseDownHandler;
        private KeyEventHandler mKeyDownHandler;

        public ClickPontic()
        {
            mCanBeInterrupted = true;
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_ClickPontic_MainMessage", "Click on the part to mark a pontic. Shift+click removes a pontic.");
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Operation_FeatureDetect_Pontics", "Pontics");
        }

        public NestedPart Part
        {
            get { return mPart; }
            set { mPart = value; }
        }

        public override bool PreExecute(CommandContext cc)
        {
            NestedPart selected = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);
            if (selected != null)
                mPart = selected;
            // Returning false here leaves no handler pushed.
            if (mPart == null || mPart.Part == null || cc.Scene == null)
                return false;

            mCc = cc;
            mMouseMoveHandler = new MouseEventHandler(MouseMove);
            mCc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
            mMouseDownHandler = new MouseEventHandler(MouseDown);
            mCc.KbMHandlerStack.PushMouseDownHandler(mMouseDownHandler);
            mKeyDownHandler = new KeyEventHandler(KeyDown);
            mCc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);
            mSelectionChangesDisabled = cc.Selection.DisableChanges;
            return true;
        }

        /// <summary>
        /// Selects the part again when the selection holds anything else (or always with force);
        /// true when the selection was changed.
        /// </summary>
        public bool ResetPartSelection(bool force)
        {
            if (mCc == null || mPart == null)
                return false;
            object[] selected = mCc.Selection.GetObjects();
            // Without force an exact single selection of mPart needs no change; [mPart, other] or
            // an empty selection is rewritten.
            if (!force && selected != null && selected.Length == 1 && selected[0] == mPart)
                return false;

            // Changes are unlocked only for the rewrite, then the recorded lock is restored.
            mCc.Selection.DisableChanges = false;
            mCc.Selection.Clear();
            mCc.Selection.Add(mPart);
            mCc.Selection.DisableChanges = mSelectionChangesDisabled;
            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
            if (mMouseMoveHandler != null) cc.KbMHandlerStack.PopMouseMoveHandler();
            mMouseMoveHandler = null;
            if (mMouseDownHandler != null) cc.KbMHandlerStack.PopMouseDownHandler();
            mMouseDownHandler = null;
            if (mKeyDownHandler != null) cc.KbMHandlerStack.PopKeyDownHandler();
            mKeyDownHandler = null;
        }

        public override bool Execute(CommandContext cc)
        {
            // The work happens in the mouse handler.
            return true;
        }

        public void MouseMove(object sender, MouseEventArgs e)
        {
            // While the right button is held the cursor is left as it is.
            if (e.Button == MouseButtons.Right)
                return;
            object o = ((Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)PickFilterEnum.PART);
            if (o == mPart)
                SetCursor(PathUtil.GetCursor(PathUtil.Path2BasePath, "PointOutCursor.cur"), e);
            else
                SetCursor(PathUtil.GetCursor(PathUtil.Path2BasePath, PathUtil.Path2BasePath), e);
        }

        public void MouseDown(object sender, MouseEventArgs e)
        {
            // Other buttons go on to the context's handler, if there is one.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseDown(sender, e);
                return;
            }

            object o = ((Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)PickFilterEnum.PART);
            // Clicks on empty space or on other parts change nothing.
            if (o != mPart)
                return;

            Point3d origin;
            Vector3d direction;
            ((Scene)mCc.Scene).GetViewRayAt((uint)e.X, (uint)e.Y, out origin, out direction);
            Point3d hit = mPart.CalculateMinimumIntersectionPoint(origin, direction);
            // No intersection means no change and no transaction.
            if (hit == null)
                return;

            // Either Shift or Control switches to removal of the position within RemoveDistance (2
            // mm) of the hit.
            bool remove = (Control.ModifierKeys & (Keys.Shift | Keys.Control)) != Keys.None;
            // Committed only when the part reports a change, so a click that changes nothing
            // leaves no empty undo step.
            mCc.Model.GetUndoManager().StartTransaction();
            try
            {
                bool changed = remove ? mPart.RemovePonticPositionNear(hit, RemoveDistance) : mPart.AddPonticPosition(hit);
                if (changed)
                    mCc.Model.GetUndoManager().CommitTransaction();
                else
                    mCc.Model.GetUndoManager().RollbackTransaction();
            }
            catch
            {
                // The exception is swallowed after the rollback, so the command stays active.
                mCc.Model.GetUndoManager().RollbackTransaction();
            }
            ((Scene)mCc.Scene).Regenerate();
            // Regeneration and the message run whatever the outcome.
            InsertInformation(commandMessage.UserInteractionMessage);
        }

        public void KeyDown(object sender, KeyEventArgs e)
        {
            // Keys that KeyStroke does not handle go to the context's handler.
            if (!KeyStroke(e.KeyData) && mCc != null && mCc.Handler != null)
                mCc.Handler.KeyDown(sender, e);
        }

        public override bool KeyStroke(Keys keyData)
        {
            // Escape always ends the command; Return only when mCommandEndOnReturn is set.
            if (keyData == Keys.Escape || (mCommandEndOnReturn && keyData == Keys.Return))
            {
                FireCommandEnded();
                return true;
            }
            return false;
        }
    }
}

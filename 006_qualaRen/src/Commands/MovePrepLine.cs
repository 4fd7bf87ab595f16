using System;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Graphics;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Windows.Dialogs;

namespace qualaRen.Commands
{
    /// <summary>
    /// This command allows to edit a prep line selected in the scene.
    /// </summary>
    [CommandLabel("GetLabel")]
    [CanBeExecuted("CanBeExecuted")]
    public class MovePrepLine : valneVex.Commands.Move
    {
        /// <summary>
        /// Preparation line to be moved.
        /// </summary>
        protected PrepLine mPrep = null;
        /// <summary>
        /// Prep line control object.
        /// </summary>
        protected PreplineEditControl mPrepEditControl = null;
        /// <summary>
        /// Flag indicating whether this object has already been disposed.
        /// </summary>
        private bool mHasBeenDisposed = false;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MovePrepLine()
        {
            // Shows tooltip information for the object under the cursor during the command.
            mShowObjectToolTipInformation = true;
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID(
                    "Command_Move_PrepLine",
                    "Click on point of preparation curve, hold and move for refinement - Click middle mouse button to delete point."
                );
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.Input;
        }

        /// <summary>
        /// Menu label of the command.
        /// </summary>
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID(
                "Menu_Prep_Edit",
                "Edit margin line");
        }

        /// <summary>
        /// Determines if the command can be executed in the given context.
        /// </summary>
        /// <param name="cc">Command context</param>
        /// <returns></returns>
        public static bool CanBeExecuted(CommandContext cc)
        {
            return StatusUtil.IsExactlyOneFreeObjectSelected<PrepLine>(cc);
        }

        /// <summary>
        /// Overridden function of base class Move to handle additional activities.
        /// </summary>
        /// <param name="cc">Command context</param>
        /// <returns>True if preexecute prolog finished successfully, false on error.</returns>
        public override bool PreExecute(CommandContext cc)
        {
            // Checked again at run time because the selection may have changed since the menu was
            // enabled.
            if (!CanBeExecuted(cc))
            {
                return false;
            }
            if (cc.Scene == null)
            {
                return false;
            }
            // get prep line
            mPrep = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);
            // The mouse handlers use mCc, so it has to be set before they are pushed.
            mCc = cc; // for SelectionHighlighting

            if (mPrep != null)
            {
                // make sure the nested part exists
                NestedPart partOf = cc.Model.FindPartOf(mPrep);
                // Margin lines are not editable while tool paths are being edited.
                if (partOf == null || partOf.ProcessStatus == ProcessStatus.EditToolPaths)
                {
                    return false; // nothing to do
                }
                mPrepEditControl = new PreplineEditControl(partOf, mPrep, cc.Scene);
                // Sets the size of the control's point handles.
                mPrepEditControl.Size = 0.5;
                mPrepEditControl.AttachToScene();
            }

            // Register MouseMove, LMouseDown and KeyDown handler
            mMouseMoveHandler = new MouseEventHandler(MouseMove);
            // Every push is matched by one conditional pop in PostExecute.
            cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
            mMouseLMouseDownHandler = new MouseEventHandler(LMouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);
            mKeyDownHandler = new KeyEventHandler(KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);

            cc.Selection.Changed += Selection_Changed;
            return true;
        }

        /// <summary>
        /// Overridden function of base class Move to handle additional activities.
        /// </summary>
        public override void PostExecute(CommandContext cc)
        {
            cc.Selection.Changed -= Selection_Changed;

            if (mTmpEnts != null)
            {
                foreach (Object o in mTmpEnts)
                {
                    Drawable drw = o as Drawable;
                    if (drw != null)
                    {
                        cc.Scene.RemoveEntity(drw);
                        drw.Dispose();
                        drw = null;
                    }
                }
                mTmpEnts.Clear();
            }
            // When an interruption should cancel, the command cancels while the control still
            // exists. This has to happen before the control is detached and disposed below.
            if (mCancelOnInterrupt)
            {
                if (mPrepEditControl != null)
                {
                    CancelCommand();
                }
            }
            if (mPrepEditControl != null)
            {
                mPrepEditControl.DetachFromScene();
                mPrepEditControl.Dispose();
            }
            mPrepEditControl = null;
            if (mMouseMoveHandler != null)
            {
                cc.KbMHandlerStack.PopMouseMoveHandler();
            }
            mMouseMoveHandler = null;
            if (mMouseLMouseDownHandler != null)
            {
                cc.KbMHandlerStack.PopMouseDownHandler();
            }
            mMouseLMouseDownHandler = null;
            if (mMouseLMouseUpHandler != null)
            {
                cc.KbMHandlerStack.PopMouseUpHandler();
            }
            mMouseLMouseUpHandler = null;
            if (mKeyDownHandler != null)
            {
                cc.KbMHandlerStack.PopKeyDownHandler();
            }
            mKeyDownHandler = null;
            if (mKeyUpHandler != null)
            {
                cc.KbMHandlerStack.PopKeyUpHandler();
            }
            mKeyUpHandler = null;
        }

        /// <summary>
        /// Mouse move handler, public, so that others may simulate moves.
        /// </summary>
        public override void MouseMove(object sender, MouseEventArgs e)
        {
            if (mPrepEditControl != null)
            {
                if (e.Button != MouseButtons.Left)
                {
                    mPrepEditControl.Hover((uint)e.X, (uint)e.Y, 4);
                }
                else
                {
                    mPrepEditControl.Modify((uint)e.X, (uint)e.Y);
                }
            }
        }

        /// <summary>
        /// Mouse down event for moving point on preplines.
        /// </summary>
        public override void LMouseDown(object sender, MouseEventArgs e)
        {
            // A middle click tries to erase a point first. If no point is hit, the click may still
            // start a pan or rotation in the view.
            if (e.Button == MouseButtons.Middle)
            {
                if (mPrepEditControl != null)
                {
                    // Each erase is its own undo step. The transaction is rolled back when nothing
                    // was erased.
                    mCc.Model.GetUndoManager().StartTransaction();
                    if (mPrepEditControl.ErasePoint((uint) e.X, (uint) e.Y, 4))
                    {
                        mCc.Model.GetUndoManager().CommitTransaction();
                        return;
                    }
                    mCc.Model.GetUndoManager().RollbackTransaction();
                    if (mCc.ModelView.Handler.Panning(e) || mCc.ModelView.Handler.Rotating(e)) return;
                }
            }

            // A middle click that erased nothing and did not start a pan or rotation also ends up
            // here and goes to the view handler.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                {
                    mCc.Handler.MouseDown(sender, e);
                }
                return;
            }

            // The mouse-up handler exists only while the left button is held. It is popped in
            // LMouseUp or in PostExecute.
            mMouseLMouseUpHandler = new MouseEventHandler(LMouseUp);
            mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);

            if (mPrepEditControl != null)
            {
                // One undo transaction spans a whole point drag, from press to release.
                mCc.Model.GetUndoManager().StartTransaction();
                // A left press that hits no point rolls back the empty transaction and ends the
                // command.
                if (!mPrepEditControl.StartModify((uint) e.X, (uint) e.Y, 4))
                {
                    mCc.Model.GetUndoManager().RollbackTransaction();
                    mCc.KbMHandlerStack.PopMouseUpHandler();
                    mMouseLMouseUpHandler = null;
                    mPrepEditControl.DetachFromScene();
                    mPrepEditControl = null;
                    FireCommandEnded();
                }
            }
        }

        /// <summary>
        /// Mouse up event for moving control point.
        /// </summary>
        public override void LMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                {
                    mCc.Handler.MouseUp(sender, e);
                }
                return;
            }

            mCc.KbMHandlerStack.PopMouseUpHandler();
            mMouseLMouseUpHandler = null;
            if (mPrepEditControl != null)
            {
                mPrepEditControl.EndModify((uint)e.X, (uint)e.Y);
            }

            // Committed unconditionally, which matches the transaction opened on the press.
            mCc.Model.GetUndoManager().CommitTransaction();
            mAnythingCommitted = true;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~MovePrepLine()
        {
            Dispose(false); // create garbage collection by c# -> destruct unmanaged resources
        }


        /// <summary>
        /// Implementing IDisposable's Dispose method.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            // Finalization is skipped because managed cleanup has already been done.
            GC.SuppressFinalize(this); // managed code can access managed objects -> no destructor, manual removal
        }

        /// <summary>
        /// This function carries out the actual delete/dispose job.
        /// </summary>
        /// <param name="disposing">Differentiates between deletion via code (true) or via c# garbage collection(false).</param>
        protected override void Dispose(bool disposing)
        {
            // Guards against disposing twice, whether from Dispose followed by the finalizer or
            // from repeated calls.
            if (mHasBeenDisposed) return;

            if (disposing)
            {
                if (mPrepEditControl != null)
                {
                    mPrepEditControl.Dispose();
                    mPrepEditControl = null;
                }
            }
            mHasBeenDisposed = true; // base class will do the rest
            base.Dispose(disposing);
        }
    }
}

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
    /// This command allows you to move and rotate a selected sintering pin.
    /// </summary>
    [CommandLabel("GetLabel")]
    [CanBeExecuted("CanBeExecuted")]
    public class MoveSinterPin : valneVex.Commands.Move
    {
        /// <summary>
        /// Sintering pin to be moved.
        /// </summary>
        protected SinterPin mPin = null;
        /// <summary>
        /// Move/Rotate control instance
        /// </summary>
        protected MoveRotationControl mMoveRotControl= null;
        /// <summary>
        /// Flag indicating whether this object has already been disposed.
        /// </summary>
        private bool mHasBeenDisposed = false;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MoveSinterPin()
        {
            // Makes the prompt text show up as soon as the command starts, before any mouse input
            // arrives.
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID(
                    "Command_Move_SinterPin",
                    "Click on sintering pin - hold and move mouse to move sintering pin."
                );
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.Input;
        }

        /// <summary>
        /// Menu label of the command.
        /// </summary>
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID(
                "Menu_SinterPin_Move",
                "Move sintering pin");
        }

        /// <summary>
        /// Determines if the command can be executed in the given context.
        /// </summary>
        /// <param name="cc">Command context</param>
        /// <returns></returns>
        public static bool CanBeExecuted(CommandContext cc)
        {
            return StatusUtil.IsExactlyOneFreeObjectSelected<SinterPin>(cc); 
        }
        /// <summary>
        /// Overridden function of base class Move to handle additional activities.
        /// </summary>
        /// <param name="cc">Command context</param>
        /// <returns>True if preexecute prolog finished successfully, false on error.</returns>
        public override bool PreExecute(CommandContext cc)
        {
            // A null context or scene fails the command here, before any handler is pushed, so
            // PostExecute has nothing to pop.
            if ((cc == null) || (cc.Scene == null))
            {
                return false;
            }
            // Checked again at run time because the selection may have changed since the menu was
            // enabled.
            if (!CanBeExecuted(cc))
            {
                return false;
            }

            // get sintering pin
            mPin = StatusUtil.ExactlyOneFreeObjectSelected<SinterPin>(cc);
            // MouseMove, LMouseDown and LMouseUp use mCc, not their own argument, so it has to be
            // set before any handler is pushed.
            mCc = cc; // for SelectionHighlighting

            if (mPin != null)
            {
                // make sure the nested part exists
                NestedPart partOf = mPin.NestedPart;
                // Pins stay fixed while tool paths are being edited, and a pin with no nested part
                // has no base system to move within.
                if (partOf == null || partOf.ProcessStatus == ProcessStatus.EditToolPaths)
                {
                    return false; // nothing to do
                }

                Presentation pres = mCc.Scene.GetPresentation(mPin);
                if (pres != null)
                {
                    // Modify is switched on only for the duration of the command. PostExecute
                    // switches it back off by looking up the same presentation.
                    mCc.Scene.SetModifyEnabled(pres, true);
                }
                else
                {
                    return false; // no presentation found, nothing to do
                }
                // A pin presentation is expected to hold exactly four drawables. Any other shape
                // is rejected rather than moved in part.
                if (pres.Contained.Count != 4)
                {
                    // the pin should consist of exactly 4 drawables
                    return false; // nothing to do
                }

                mMoveRotControl = new MoveRotationControl(cc.Scene);
                // Drags are expressed in the nested part's frame, so the pin moves with the part's
                // own orientation.
                mMoveRotControl.BaseSystem = mPin.NestedPart.NestedPartToWorldTransformation;
                // With all sizes at zero the control adds no handles of its own, so only the pin
                // drawables added below can be hit.
                mMoveRotControl.XSize = 0;
                mMoveRotControl.YSize = 0;
                mMoveRotControl.ZSize = 0;
                // Add all entities of drawables to move control object so that move control's hit test can hit them:
                foreach (Drawable drw in pres.Contained)
                    mMoveRotControl.AddToXYMove(drw);
                // The functor applies each modification back to the pin itself.
                mMoveRotControl.SetFunctor(new SetSinterPinPosition(mPin));
                mMoveRotControl.AttachToScene();
            }

            // Register MouseMove, LMouseDown and KeyDown handler
            mMouseMoveHandler = new MouseEventHandler(MouseMove);
            // Every push here is matched by one pop in PostExecute. The push order is mouse move,
            // mouse down, key down, and the stack is assumed to pop in reverse.
            cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
            mMouseLMouseDownHandler = new MouseEventHandler(LMouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);
            mKeyDownHandler = new KeyEventHandler(KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);

            // Unsubscribed first thing in PostExecute, so the handler never outlives the command.
            cc.Selection.Changed += Selection_Changed;
            return true;
        }

        /// <summary>
        /// Overridden function of base class Move to handle additional activities.
        /// </summary>
        public override void PostExecute(CommandContext cc)
        {
            cc.Selection.Changed -= Selection_Changed;

            // Temporary entities are removed from the scene before being disposed, so the scene
            // never keeps a reference to a disposed drawable.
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

            if (mPin != null)
            {
                Presentation pres = cc.Scene.GetPresentation(mPin);
                if (pres != null)
                {
                    cc.Scene.SetModifyEnabled(pres, false);
                }
            }
            if (mMoveRotControl != null)
            {
                mMoveRotControl.DetachFromScene();
                mMoveRotControl.Dispose();
            }
            mMoveRotControl = null;

            // A handler is popped only when its field is set. This keeps the stack balanced when
            // PreExecute bailed out early or the mouse-up handler was already popped.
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
            // The mouse-up handler is present only while the left button is held. Ending the
            // command in mid-drag still pops it here.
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
            if (mMoveRotControl != null)
            {
                // With no left button held, the move only updates hover highlighting and the
                // cursor. A left-button drag moves the pin.
                if (e.Button != MouseButtons.Left)
                {
                    // The trailing 4 is the hit tolerance, the same value StartModify receives.
                    mMoveRotControl.Hover((uint)e.X, (uint)e.Y, 4);
                    MoveRotationControl.HotOperationType hotOperationType = mMoveRotControl.HotOperation;
                    mHotOpMoveRotControl = hotOperationType;
                    Cursor moveCursor = GetCursor(hotOperationType);

                    // The command's default cursor is used when the hovered operation has no
                    // cursor of its own.
                    SetCursor(moveCursor != null ? moveCursor : mCursor, e);
                }
                else
                {
                    mMoveRotControl.Modify((uint) e.X, (uint) e.Y);
                }
            }
        }

        /// <summary>
        /// Mouse down event for moving the sintering pin.
        /// </summary>
        public override void LMouseDown(object sender, MouseEventArgs e)
        {
            // Other buttons are passed to the view handler, so panning and rotating keep working
            // during the command.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                {
                    mCc.Handler.MouseDown(sender, e);
                }
                return;
            }

            // The mouse-up handler is pushed only on a left press, so every pop in LMouseUp
            // matches a push.
            mMouseLMouseUpHandler = new MouseEventHandler(LMouseUp);
            mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);

            if (mMoveRotControl != null)
            {
                // One undo transaction spans the whole drag, from press to release. It is
                // committed in LMouseUp.
                mCc.Model.GetUndoManager().StartTransaction();
                // A press that hits no pin rolls back the empty transaction and ends the command.
                if (!mMoveRotControl.StartModify((uint) e.X, (uint) e.Y, 4))
                {
                    mCc.Model.GetUndoManager().RollbackTransaction();
                    mCc.KbMHandlerStack.PopMouseUpHandler();
                    mMouseLMouseUpHandler = null;
                    mMoveRotControl.DetachFromScene();
                    mMoveRotControl.Dispose();
                    mMoveRotControl = null;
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
            if (mMoveRotControl != null)
            {
                mMoveRotControl.EndModify((uint)e.X, (uint)e.Y);
            }

            // Committed even when the control is gone, which matches the StartTransaction made on
            // the press.
            mCc.Model.GetUndoManager().CommitTransaction();
            mAnythingCommitted = true;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~MoveSinterPin()
        {
            Dispose(false); // create garbage collection by c# -> destruct unmanaged resources
        }


        /// <summary>
        /// Implementing IDisposable's Dispose method.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            // Finalization is skipped because the control has already been disposed here.
            GC.SuppressFinalize(this); // managed code can access managed objects -> no destructor, manual removal
        }

        /// <summary>
        /// This function carries out the actual delete/dispose job.
        /// </summary>
        /// <param name="disposing">Differentiates between deletion via code (true) or via c# garbage collection(false).</param>
        protected override void Dispose(bool disposing)
        {
            // Guards against a second run from Dispose followed by the finalizer, or from repeated
            // Dispose calls.
            if (mHasBeenDisposed) return;

            // The control is a managed object and may already be finalized during GC, so it is
            // touched only when disposing explicitly.
            if (disposing)
            {
                if (mMoveRotControl != null)
                {
                    mMoveRotControl.Dispose();
                    mMoveRotControl = null;
                }
            }
            mHasBeenDisposed = true; // base class will do the rest
            base.Dispose(disposing);
        }
    }
}

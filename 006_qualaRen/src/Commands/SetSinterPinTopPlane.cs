/*
 * Interactive command that lets the user drag the sintering pin top plane of the selected nested
 * parts up and down with the mouse. PreExecute pushes mouse-move, mouse-down and key-down handlers
 * onto the context's handler stack and attaches a SinterPinTopPlaneControl to the scene.
 * PostExecute detaches the control and pops each handler that is still recorded. Hovering sets the
 * cursor from the control's hot operation. A left press starts a modification and pushes a
 * temporary mouse-up handler, dragging modifies the plane, and releasing commits the change as one
 * undo transaction. Escape, Return or a left press that misses the control ends the command.
 */
using System;
using System.Windows.Forms;
using Sylenix.Graphics;
using static Sylenix.Graphics.MoveRotationControl;
using Sylenix.Dental;
using valneVex.Commands;
using valneVex.AppLogic;
using landaRex;

namespace qualaRen.Commands
{
    public class SetSinterPinTopPlane : Command
    {
        /// <summary>
        /// The handler fields also record what was pushed: PostExecute pops a handler only when its
        /// field is non-null, which keeps pops matched to pushes.
        /// </summary>
        MouseEventHandler mMouseMoveHandler;
        MouseEventHandler mMouseLMouseDownHandler;
        MouseEventHandler mMouseLMouseUpHandler;
        KeyEventHandler mKeyDownHandler;
        KeyEventHandler mKeyUpHandler;

        HotOperationType mHotOpMoveRotControl;

        /// <summary>
        /// This scene control does the hit testing and the plane change; it is null after Escape,
        /// Return or Dispose.
        /// </summary>
        SinterPinTopPlaneControl mSetTopPlaneControl;

        private void SetInformationMessages()
        {
            commandMessage.UpdateImmediately = true;

            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_SetSinterPinTopPlane_MainMessage", "Click on sintering pin top plane, hold and move up and down.");
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Part_SetSinterPinTopPlane", "Set sinterpin top plane");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
                return false;

            // The global flag blocks the command only when it exists and is false; a missing value
            // leaves the command available.
            if (AppGlobals.Instance().GetValue("sinteringpinoperationsvisible") != null && (bool)AppGlobals.Instance().GetValue("sinteringpinoperationsvisible") == false)
                return false;

            // A blank must be selected together with at least one free nested part.
            if (StatusUtil.Blank_IsSelected(cc) == false)
                return false;

            return StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>(cc);
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (CanBeExecuted(cc) == false)
                return false;

            mCc = cc;

            mMouseMoveHandler = new MouseEventHandler(MouseMove);
            cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);

            mMouseLMouseDownHandler = new MouseEventHandler(LMouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);

            mKeyDownHandler = new KeyEventHandler(KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);

            // The control is built on the current scene and selection and attached before any
            // mouse event arrives.
            mSetTopPlaneControl = new SinterPinTopPlaneControl((Scene)mCc.Scene, mCc.Selection);
            mSetTopPlaneControl.AttachToScene();

            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
            if (mSetTopPlaneControl != null)
                mSetTopPlaneControl.DetachFromScene();

            if (mMouseMoveHandler != null)
                cc.KbMHandlerStack.PopMouseMoveHandler();
            mMouseMoveHandler = null;

            if (mMouseLMouseDownHandler != null)
                cc.KbMHandlerStack.PopMouseDownHandler();
            mMouseLMouseDownHandler = null;

            if (mMouseLMouseUpHandler != null)
                cc.KbMHandlerStack.PopMouseUpHandler();
            mMouseLMouseUpHandler = null;

            if (mKeyDownHandler != null)
                cc.KbMHandlerStack.PopKeyDownHandler();
            mKeyDownHandler = null;

            if (mKeyUpHandler != null)
                cc.KbMHandlerStack.PopKeyUpHandler();
            mKeyUpHandler = null;
        }

        /// <summary>
        /// When the command is available, this returns false without ending it, so the command
        /// stays active and the handlers below end it.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            if (CanBeExecuted(cc) == false)
            {
                FireCommandEnded();
                return false;
            }

            return false;
        }

        public void MouseMove(object sender, MouseEventArgs e)
        {
            if (mSetTopPlaneControl != null)
            {
                // Without the left button the pointer only hovers. The control hit-tests with the
                // 4u argument, and its hot operation picks the move-XY, move-Z or rotate-Z cursor,
                // or null when none matches.
                if (e.Button != MouseButtons.Left)
                {
                    mSetTopPlaneControl.Hover((uint)e.X, (uint)e.Y, 4u);

                    HotOperationType type = mSetTopPlaneControl.HotOperation;
                    mHotOpMoveRotControl = type;

                    Cursor cursor = null;
                    if (type == HotOperationType.HO_TRANSLATEXY)
                        cursor = PathUtil.GetCursor(@"..\..\config\Cursors\", "ObjMoveXYCursor.cur");
                    else if (type == HotOperationType.HO_TRANSLATEZ)
                        cursor = PathUtil.GetCursor(@"..\..\config\Cursors\", "ObjMoveZCursor.cur");
                    else if (type == HotOperationType.HO_ROTATEZ)
                        cursor = PathUtil.GetCursor(@"..\..\config\Cursors\", "ObjRotZCursor.cur");
                    SetCursor(cursor, e);
                    return;
                }

                // While the left button is held, each move updates the plane during the drag.
                mSetTopPlaneControl.Modify((uint)e.X, (uint)e.Y);

            }
        }

        public void LMouseDown(object sender, MouseEventArgs e)
        {
            // Presses with other buttons are passed to the context's default handler.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseDown(sender, e);
                
                return;
            }

            // The mouse-up handler is pushed before StartModify so the release is caught. If
            // StartModify returns false, the press missed the control, so the handler is popped
            // again and the command ends.
            mMouseLMouseUpHandler = new MouseEventHandler(LMouseUp);
            mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);
            if (mSetTopPlaneControl != null)
            {
                if (mSetTopPlaneControl.StartModify((uint)e.X, (uint)e.Y, 4u) == false)
                {
                    mCc.KbMHandlerStack.PopMouseUpHandler();
                    mMouseLMouseUpHandler = null;
                    FireCommandEnded();
                }
            }
        }

        public void LMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseUp(sender, e);
                return;
            }

            if (mSetTopPlaneControl != null)
            {
                // EndModify runs inside one undo transaction, and any exception rolls that
                // transaction back.
                mCc.Model.GetUndoManager().StartTransaction();
                try
                {
                    mSetTopPlaneControl.EndModify((uint)e.X, (uint)e.Y);

                    mCc.Model.GetUndoManager().CommitTransaction();
                }
                catch
                {
                    // Something went wrong with setting of sinterpin top plane
                    mCc.Model.GetUndoManager().RollbackTransaction();
                }
            }

            // The handler is popped after each left release, so the next press pushes a fresh one.
            mCc.KbMHandlerStack.PopMouseUpHandler();
            mMouseLMouseUpHandler = null;
        }

        public void KeyDown(object sender, KeyEventArgs e)
        {
            // Escape and Return both end the command. The control is detached, disposed and set to
            // null here, so PostExecute's null check skips detaching it again.
            if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)
            {
                if (mSetTopPlaneControl != null)
                    mSetTopPlaneControl.DetachFromScene();

                if (mSetTopPlaneControl != null)
                    mSetTopPlaneControl.Dispose();
                mSetTopPlaneControl = null;

                FireCommandEnded();
                return;
            }

            // Other keys go to the default handler.
            if (mCc.Handler != null)
                mCc.Handler.KeyDown(sender, e);
        }

        #region IDispose Members & Destructor

        /// <summary>
        /// This flag guards Dispose against running its cleanup twice.
        /// </summary>
        private bool mHasBeenDisposed = false;
        
        ~SetSinterPinTopPlane()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed) return;

            // The control is disposed only on an explicit Dispose, not from the finalizer, and is
            // set to null so later null checks skip it.
            if (disposing && mSetTopPlaneControl != null)
            {
                mSetTopPlaneControl.Dispose();
                mSetTopPlaneControl = null;
            }

            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
        #endregion IDispose Members & Destructor
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Graphics;

namespace valneVex.Commands
{
    /// <summary>
    /// Base of the commands that move objects with the mouse. A subclass pushes the handlers below
    /// on the view's handler stack in PreExecute and pops them in PostExecute; a drag runs from
    /// left mouse down (transaction started) to left mouse up (committed). Mouse and key input the
    /// subclass does not handle goes on to the view.
    /// </summary>
    public class Move : Command
    {
        protected MouseEventHandler mMouseMoveHandler;
        protected MouseEventHandler mMouseLMouseDownHandler;
        protected MouseEventHandler mMouseLMouseUpHandler;
        protected KeyEventHandler mKeyDownHandler;
        protected KeyEventHandler mKeyUpHandler;

        /// <summary>
        /// Temporary drawables shown during the move; the subclass removes them in PostExecute.
        /// </summary>
        protected List<object> mTmpEnts = new List<object>();
        protected bool mAnythingCommitted = false;
        protected uint mLastX;
        protected uint mLastY;
        protected Cursor mCursor = Cursors.Default;
        protected MoveRotationControl.HotOperationType mHotOpMoveRotControl;

        public Move() : base()
        {
            mCanBeInterrupted = true;
        }

        /// <summary>
        /// True once a drag has been committed to the model.
        /// </summary>
        public bool AnythingCommitted
        {
            get { return mAnythingCommitted; }
        }

        public override bool Execute(CommandContext cc)
        {
            // The command runs until the user ends it.
            return true;
        }

        /// <summary>
        /// The cursor shown over a handle of a move/rotation control; null where none applies.
        /// </summary>
        public static Cursor GetCursor(MoveRotationControl.HotOperationType hotOp)
        {
            switch (hotOp)
            {
                case MoveRotationControl.HotOperationType.kHotOperationNone:
                    return null;
                case MoveRotationControl.HotOperationType.kHotOperationMoveX:
                    return Cursors.SizeWE;
                case MoveRotationControl.HotOperationType.kHotOperationMoveY:
                case MoveRotationControl.HotOperationType.kHotOperationMoveZ:
                    return Cursors.SizeNS;
                case MoveRotationControl.HotOperationType.kHotOperationMoveXY:
                    return Cursors.SizeAll;
                default:
                    return Cursors.Hand;
            }
        }

        /// <summary>
        /// The objects being moved are the selected ones, so a new selection ends the move.
        /// </summary>
        protected virtual void Selection_Changed(object sender)
        {
            FireCommandEnded();
        }

        /// <summary>
        /// Escape ends the move.
        /// </summary>
        public override bool KeyStroke(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                FireCommandEnded();
                return true;
            }
            return false;
        }

        /// <summary>
        /// A drag that is still open when the move is cancelled is rolled back.
        /// </summary>
        public override void CancelCommand()
        {
            base.CancelCommand();
            if (mMouseLMouseUpHandler != null && mCc != null && mCc.Model != null)
            {
                if (mCc.KbMHandlerStack != null)
                    mCc.KbMHandlerStack.PopMouseUpHandler();
                mMouseLMouseUpHandler = null;
                if (mCc.Model.GetUndoManager() != null)
                    mCc.Model.GetUndoManager().RollbackTransaction();
            }
        }

        #region input handlers
        public virtual void MouseMove(object sender, MouseEventArgs e)
        {
            mLastX = (uint)Math.Max(0, e.X);
            mLastY = (uint)Math.Max(0, e.Y);
            if (mCc != null && mCc.Handler != null)
                mCc.Handler.MouseMove(sender, e);
        }

        public virtual void LMouseDown(object sender, MouseEventArgs e)
        {
            if (mCc != null && mCc.Handler != null)
                mCc.Handler.MouseDown(sender, e);
        }

        public virtual void LMouseUp(object sender, MouseEventArgs e)
        {
            if (mCc != null && mCc.Handler != null)
                mCc.Handler.MouseUp(sender, e);
        }

        public virtual void KeyDown(object sender, KeyEventArgs e)
        {
            if (mCc != null && mCc.Handler != null)
                mCc.Handler.KeyDown(sender, e);
        }

        public virtual void KeyUp(object sender, KeyEventArgs e)
        {
            if (mCc != null && mCc.Handler != null)
                mCc.Handler.KeyUp(sender, e);
        }
        #endregion
    }
}

using System;
using Sylenix.Dental;
using Sylenix.Graphics;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Commands;

namespace qualaRen.Commands
{
    /// <summary>
    /// Class implements the command <see cref="Command" /> to move
    /// a connector <see cref="Connector" /> in the space.
    /// </summary>
    public class MoveConnector : valneVex.Commands.Move
    {
        /// <summary>
        /// This is the connector to move in the space.
        /// </summary>
        protected Connector mConnector;
        /// <summary>
        /// This control is used the allow three-dimensional transformations
        /// to the connector, to move up, down, left, right...
        /// </summary>
        protected Sylenix.Dental.ConnectorMoveControl mConnectorMoveControl;

        private bool mHasBeenDisposed;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MoveConnector()
            : base()
        {
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_Move_Connector",
                "Click on connector end points - hold and move mouse to translate connector.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.VALIDATION;
        }

        /// <summary>
        /// This methods returns the description of the command depending
        /// on the selection context.
        /// </summary>
        /// <param name="cc">Commandcontext</param>
        /// <returns>Return text strong</returns>
        public static new string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Connector_Move", "Move connector");
        }

        /// <summary>
        /// This method returns, if the command can be executed <see cref="Command.Execute" />
        /// based on the selection status of the scene. Here exactly one free connector
        /// must be selected, which does not depend on the blank.
        /// </summary>
        /// <param name="cc">Commandcontext</param>
        /// <returns>True, if the command can be executed, otherwise false.</returns>
        public static new bool CanBeExecuted(CommandContext cc)
        {
            Connector conn = valneVex.Commands.StatusUtil.ExactlyOneFreeObjectSelected<Connector>(cc);
            if (conn == null)
                return false;

            // Connectors that depend on the blank cannot be moved by this command.
            return !conn.BlankDependent;
        }

        /// <summary>
        /// This methods preexecutes the move command and initializes the connector
        /// movement control <see cref="Sylenix.Dental.ConnectorMoveControl" />.
        /// </summary>
        /// <param name="cc">Commandcontext</param>
        /// <returns>True if the preconditions are fullfilled, otherwise false.</returns>
        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
                return false;

            if (cc.Scene == null)
                return false;

            mConnector = valneVex.Commands.StatusUtil.ExactlyOneFreeObjectSelected<Connector>(cc);

            mCc = cc;
            if (mConnector != null)
            {
                NestedPart npart = mConnector.NestedPart;
                // A connector whose part has not been processed is not movable; PreExecute then
                // fails before any handler is pushed.
                if (npart == null || npart.ProcessStatus == ProcessStatus.None)
                    return false;

                mConnectorMoveControl = new Sylenix.Dental.ConnectorMoveControl(mConnector, cc.Scene);
                // The handle size of 0.8 is in the same model units as the connector.
                mConnectorMoveControl.Size = 0.8;
                mConnectorMoveControl.AttachToScene();
            }

            mMouseMoveHandler = new System.Windows.Forms.MouseEventHandler(MouseMove);
            cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
            mMouseLMouseDownHandler = new System.Windows.Forms.MouseEventHandler(this.LMouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);
            mKeyDownHandler = new System.Windows.Forms.KeyEventHandler(this.KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);

            // PostExecute dereferences cc.Selection without a null check and assumes this
            // subscription was made.
            cc.Selection.Changed += new ChangedHandler(Selection_Changed);

            return true;
        }

        /// <summary>
        /// Method post-executes the command move connector and clean-up memory.
        /// </summary>
        /// <param name="cc">Commandcontext</param>
        public override void PostExecute(CommandContext cc)
        {
            cc.Selection.Changed -= new ChangedHandler(Selection_Changed);

            // Temporary entities must be removed here.
            if (mTmpEnts != null)
            {
                foreach (object tmpEnt in mTmpEnts)
                {
                    Sylenix.Graphics.Drawable ent = tmpEnt as Sylenix.Graphics.Drawable;
                    if (ent != null)
                    {
                        ((Sylenix.Graphics.Scene)cc.Scene).RemoveEntity(ent);
                        ((Sylenix.Utils.WrappedUnmanaged)ent).Dispose();
                        ent = null;
                    }
                }

                mTmpEnts.Clear();
            }

            // Checked before the control is disposed below, so an interrupted drag is cancelled
            // while the control still exists.
            if (mCancelOnInterrupt && mConnectorMoveControl != null)
                CancelCommand();

            if (mConnectorMoveControl != null)
            {
                mConnectorMoveControl.DetachFromScene();
                mConnectorMoveControl.Dispose();
            }
            mConnectorMoveControl = null;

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

            // No KeyUp handler is ever pushed by this command, so this pop only runs if a base
            // class set mKeyUpHandler.
            if (mKeyUpHandler != null)
                cc.KbMHandlerStack.PopKeyUpHandler();
            mKeyUpHandler = null;
        }

        /// <summary>
        /// This is a move event for the keyboard and maus input stack.
        /// </summary>
        /// <param name="sender">The object, which calls this event.</param>
        /// <param name="e">Argument with the event information.</param>
        public override void MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (mConnectorMoveControl != null)
            {
                if (e.Button != System.Windows.Forms.MouseButtons.Left)
                {
                    mConnectorMoveControl.Hover((uint)e.X, (uint)e.Y, 4u);
                }
                else
                {
                    mConnectorMoveControl.Modify((uint)e.X, (uint)e.Y);
                }
            }
        }

        /// <summary>
        /// This is a left mouse down event for the keyboard and maus input stack.
        /// </summary>
        /// <param name="sender">The object, which calls this event.</param>
        /// <param name="e">Argument with the event information.</param>
        public override void LMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseDown(sender, e);
            }
            else
            {
                mMouseLMouseUpHandler = new System.Windows.Forms.MouseEventHandler(this.LMouseUp);
                mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);

                if (mConnectorMoveControl != null)
                {
                    // The drag is one undo step: committed on mouse up, or rolled back if the
                    // click missed the connector end points.
                    mCc.Model.GetUndoManager().StartTransaction();
                    bool startHotOp = mConnectorMoveControl.StartModify((uint)e.X, (uint)e.Y, 4u);
                    if (startHotOp == false)
                    {
                        mCc.Model.GetUndoManager().RollbackTransaction();
                        mCc.KbMHandlerStack.PopMouseUpHandler();
                        mMouseLMouseUpHandler = null;
                        mConnectorMoveControl.DetachFromScene();
                        mConnectorMoveControl.Dispose();
                        mConnectorMoveControl = null;
                        FireCommandEnded();
                    }
                }
            }
        }

        /// <summary>
        /// This is a left mouse up event for the keyboard and maus input stack.
        /// </summary>
        /// <param name="sender">The object, which calls this event.</param>
        /// <param name="e">Argument with the event information.</param>
        public override void LMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseUp(sender, e);
            }
            else
            {
                mCc.KbMHandlerStack.PopMouseUpHandler();
                mMouseLMouseUpHandler = null;

                if (mConnectorMoveControl != null)
                {
                    mConnectorMoveControl.EndModify((uint)e.X, (uint)e.Y);
                }

                // Commits the transaction from LMouseDown even when the control was disposed after
                // a missed click, since a mouse up can still arrive.
                mCc.Model.GetUndoManager().CommitTransaction();
                mAnythingCommitted = true;
            }
        }

        #region IDisposable Members

        /// <summary>
        ///     Destructor.
        /// </summary>
        ~MoveConnector()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal for readability and maintainability.
            Dispose(false);
        }

        /// <summary>
        ///     Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Protected implementation of Dispose pattern.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;

            if (disposing)
            {
                // Free managed objects by explicitly calling Dispose on them.
                // Do not reference other objects.  They have not been
                // finalized yet and may be in an unstable state.

                if (mConnectorMoveControl != null)
                {
                    mConnectorMoveControl.Dispose();
                    mConnectorMoveControl = null;
                }
            }

            // Release unmanaged resources here.
            // Sets a flag so we don't do this more than once.
            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }

        #endregion IDisposable Members
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Utils;
using valneVex.Commands;
using Sylenix.Graphics;
using Sylenix.Geo;
using Sylenix.Dental;
using landaRex;
using valneVex.AppLogic;


namespace qualaRen.Commands
{
    /// <summary>
    /// Class SetSinterPin.
    /// </summary>
    public class SetSinterPin : Command
    {
        /// <summary>
        /// Handler for key down events
        /// </summary>
        private KeyEventHandler mKeyDownHandler = null;
        /// <summary>
        /// Handler for key up events
        /// </summary>
        private KeyEventHandler mKeyUpHandler = null;
        /// <summary>
        /// Handler for mouse move events
        /// </summary>
        private MouseEventHandler mMouseMoveHandler = null;
        /// <summary>
        /// Handler for mouse down events
        /// </summary>
        private MouseEventHandler mMouseLMouseDownHandler = null;
        /// <summary>
        /// Handler for mouse up events
        /// </summary>
        private MouseEventHandler mMouseLMouseUpHandler = null;
        /// <summary>
        /// Handler for mouse double click events
        /// </summary>
        private MouseEventHandler mMouseDblClickHandler = null;
        /// <summary>
        /// Object for command
        /// </summary>
        private MoveRotationControl mMoveRotControl = null;
        /// <summary>
        /// True while a single sintering pin is selected in place of the parts.
        /// </summary>
        private bool mPinSelectMode = false;
        /// <summary>
        /// The selection's DisableChanges value on entry, restored in PostExecute.
        /// </summary>
        private bool mSelectionChangesDisabled = false;
        /// <summary>
        /// Diameter for sintering pin
        /// </summary>
        private double mDiameter = 0.0;
        /// <summary>
        /// Angle for sintering pin
        /// </summary>
        private double mAngle = 0.0;
        /// <summary>
        /// Distance between wax and sinter pin
        /// </summary>
        private double mOffset;
        /// <summary>
        /// Pin can use maximum pin length
        /// </summary>
        private bool mMaxLength;
        /// <summary>
        /// Has object been disposed
        /// </summary>
        private bool mHasBeenDisposed = false;

        /// <summary>
        /// The parts selected on entry. The selection is restored to them after pin handling.
        /// </summary>
        private List<NestedPart> mParts = new List<NestedPart>();

        /// <summary>
        /// Sets the angle.
        /// </summary>
        /// <value>The angle.</value>
        public double Angle
        {
            set
            {
                mAngle = value;
            }
        }
        /// <summary>
        /// Sets the diameter.
        /// </summary>
        /// <value>The diameter.</value>
        public double Diameter
        {
            set
            {
                mDiameter = value;
            }
        }

        /// <summary>
        /// Sets the offset.
        /// </summary>
        /// <value>The offset.</value>
        public double Offset
        {
            set
            {
                mOffset = value;
            }
        }

        /// <summary>
        /// Sets a value indicating whether [maximum length].
        /// </summary>
        /// <value><c>true</c> if [maximum length]; otherwise, <c>false</c>.</value>
        public bool MaxLength
        {
            set
            {
                mMaxLength = value;
            }
        }
      
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="commandEndOnReturn">if set to <c>true</c> [command end on return].</param>
        /// <param name="diameter">Diameter for sintering pin.</param>
        /// <param name="angle">Angle for sintering pin.</param>
        /// <param name="offset">Distance between wax and sinter pin.</param>
        /// <param name="maxLength">if set to <c>true</c> [maximum length].</param>
        public SetSinterPin(bool commandEndOnReturn, double diameter, double angle, double offset, bool maxLength)
        {
            mCommandEndOnReturn = commandEndOnReturn;
            Diameter = diameter;
            Angle = angle;
            Offset = offset;
            MaxLength = maxLength;
            // The command may be interrupted by MoveSinterPin or DeleteObject without being
            // cancelled, and then runs PreExecute again on resume.
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;
            mCanSelectionBeChanged = true;
            SetInformationMessages();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SetSinterPin()
        {
            // Defaults: diameter 2.0, angle 1.0, zero offset, maximum length allowed.
            mDiameter = 2.0;
            mAngle = 1.0;
            mOffset = 0.0;
            mMaxLength = true;
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;
            mCanSelectionBeChanged = true;
            SetInformationMessages();
        }

        private void SetInformationMessages()
        {
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage =
                MultiLanguageUtil.TranslateStringID("Command_SetSinterpin_MainMessage",
                "Click on parts to create sintering pin. Double click on sinterpin to activate moving mode.");
                
        }

        /// <summary>
        /// GetLabel.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns>System.String.</returns>
        public static String GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Operation_SetSinterPins", "Set sintering pins");
        }

        /// <summary>
        /// Gets the valid command in context.
        /// </summary>
        /// <param name="cc">The cc.</param>
        /// <returns>List&lt;Type&gt;.</returns>
        public override List<System.Type> GetValidCommandsInContext(CommandContext cc)
        {
            // Adds pin moving and pin deletion to the commands allowed while this one runs.
            List<Type> commandList = base.GetValidCommandsInContext(cc);
            commandList.Add(typeof(MoveSinterPin));
            commandList.Add(typeof(DeleteObject<SinterPin>));
            return commandList;
        }

        /// <summary>
        /// Determines whether this instance can be executed the specified cc.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns><c>true</c> if this instance can be executed; otherwise, <c>false</c>.</returns>
        public static bool CanBeExecuted(CommandContext cc)
        {
            return !(cc == null);
        }

        /// <summary>
        /// Always call at start of Execute.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns><c>true</c> if this instance can be executed; otherwise, <c>false</c>.</returns>
        public override bool PreExecute(CommandContext cc)
        {
            // On resume after an interruption, the handlers are still pushed, so only the
            // selection is restored. Pushing them again would unbalance the handler stack.
            if (mMouseMoveHandler != null)
            {
                ResetPartSelection(true);
                mCc.Selection.EnableSelectionChangedEvent = false;
                return true;
            }

            if (cc.Scene == null)
            {
                return false;
            }
            mCc = cc;

            // Captured before any handler runs, so that clicking pins can later be undone back to
            // these parts.
            mParts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);

            mMouseMoveHandler = new MouseEventHandler(MouseMove);
            cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);

            mMouseLMouseDownHandler = new MouseEventHandler(LMouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);

            mKeyDownHandler = new KeyEventHandler(KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);

            // The entry state is saved before it is overridden, so PostExecute can restore it.
            mSelectionChangesDisabled = cc.Selection.DisableChanges;
            mCc.Selection.EnableSelectionChangedEvent = false;
            mCc.Selection.DisableChanges = false;

            return true;
        }

        /// <summary>
        /// Puts the selection back to the parts captured on entry. Without force, this happens only
        /// when a sintering pin is selected. Returns whether the reset ran.
        /// </summary>
        private bool ResetPartSelection(bool force)
        {
            if (!StatusUtil.IsAtLeastOneFreeObjectSelected<SinterPin>(mCc) && !force)
            {
                return false;
            }

            // Changes must be enabled and events muted while rebuilding the selection. Afterwards,
            // changes are locked so that normal clicks cannot alter it.
            mCc.Selection.DisableChanges = false;
            mCc.Selection.EnableSelectionChangedEvent = false;
            mCc.Selection.Clear();

            if (mParts != null)
            {
                foreach (var v in mParts) mCc.Selection.Add(v);
            }

            mCc.Selection.DisableChanges = true;
            mCc.Selection.EnableSelectionChangedEvent = true;
            
            return true;

        }

        /// <summary>
        /// PostExecute.
        /// </summary>
        /// <param name="cc">The command context.</param>
        public override void PostExecute(CommandContext cc)
        {
            // Each handler is popped only if it was pushed, and in the form it was pushed. This
            // keeps the shared handler stack balanced, including an up or double-click handler
            // left by an unfinished click.
            ResetPartSelection(true);
            mCc.Selection.DisableChanges = mSelectionChangesDisabled;
            mCc.Selection.EnableSelectionChangedEvent = true;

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

            if (mMouseDblClickHandler != null)
            {
                cc.KbMHandlerStack.PopMouseDoubleClickHandler();
            }
            mMouseDblClickHandler = null;
        }

        /// <summary>
        /// Execute.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns><c>true</c> if this instance can be executed; otherwise, <c>false</c>.</returns>
        public override bool Execute(CommandContext cc)
        {
            // All work happens in the event handlers. The command stays active until it is ended.
            return false;
        }

        /// <summary>
        /// Event handler for mouse move events.
        /// </summary>
        /// <param name="sender">Not in use.</param>
        /// <param name="e">Mouse move event arguments.</param>
        public void MouseMove(object sender, MouseEventArgs e)
        {
            // Right-button drags are left alone, so no pick runs while the view is rotated.
            if (e.Button != MouseButtons.Right)
            {
                Object o = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, 2);

                if (o == null)
                {
                    SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
                    return;
                }

                if (o.GetType() == typeof(Sylenix.Dental.NestedPart))
                {
                    SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "PointOutCursor.cur"), e);
                }
                else if (o.GetType() == typeof(Sylenix.Dental.SinterPin))
                {
                    SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
                }
                else
                {
                    SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
                }
            }
        }

        /// <summary>
        /// Event handler for left mouse button down events.
        /// </summary>
        /// <param name="sender">Not in use.</param>
        /// <param name="e">Mouse down event arguments for left mouse button.</param>
        public void LMouseDown(object sender, MouseEventArgs e)
        {
            // Other buttons go to the underlying handler, so view navigation keeps working.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                {
                    mCc.Handler.MouseDown(sender, e);
                }
                return;
            }

            // A second click on an already selected pin arms the double-click handler, which
            // starts moving mode.
            if (mPinSelectMode && e.Clicks == 2)
            {
                mMouseDblClickHandler = new MouseEventHandler(MouseDblClick);
                mCc.KbMHandlerStack.PushMouseDoubleClickHandler(mMouseDblClickHandler);

                return;
            }

            Object o = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, 2);
            if (o == null)
            {
                return;
            }
            // Selecting a pin replaces the part selection, so that Delete and the move command act
            // on this pin only.
            if (o.GetType() == typeof(Sylenix.Dental.SinterPin) && (o as SinterPin).NestedPart.ProcessStatus != ProcessStatus.Unprocessed)
            {
                mCc.Selection.DisableChanges = false;
                mCc.Selection.EnableSelectionChangedEvent = false;
                mCc.Selection.Clear();
                mCc.Selection.Add(o);
                mCc.Selection.DisableChanges = true;
                mCc.Selection.EnableSelectionChangedEvent = true;
                mPinSelectMode = true;
                return;
            }
            else if (mPinSelectMode && o.GetType() == typeof(Sylenix.Dental.NestedPart) && (o as NestedPart).ProcessStatus != ProcessStatus.Unprocessed)
            {
                ResetPartSelection(true);
                mPinSelectMode = false;
            }

            // Pins are placed on mouse up, not down, so the up handler is pushed only for
            // processed parts.
            if (o.GetType() == typeof(Sylenix.Dental.NestedPart) && (o as NestedPart).ProcessStatus != ProcessStatus.Unprocessed)
            {
                mMouseLMouseUpHandler = new MouseEventHandler(LMouseUp);
                mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);
            }
        }

        /// <summary>
        /// Event handler for left mouse button up events.
        /// </summary>
        /// <param name="sender">Not in use.</param>
        /// <param name="e">Mouse up event arguments for left mouse button.</param>
        public void LMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                {
                    mCc.Handler.MouseUp(sender, e);
                }

                return;
            }

            // The one-shot up handler is popped at once, so each press places at most one pin.
            mCc.KbMHandlerStack.PopMouseUpHandler();
            mMouseLMouseUpHandler = null;
            uint x = (uint)e.X;
            uint y = (uint)e.Y;
            Object o = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect(x, y, 2);
            NestedPart nestedPart = o as NestedPart;
            if (nestedPart != null)
            {
                Vector3d dirVector = null;
                Point3d viewPoint = null;
                Point3d point = null;
                try
                {
                    ((Sylenix.Graphics.Scene)mCc.Scene).GetViewRayAt(x, y, out viewPoint, out dirVector);
                    // The nearest hit along the ray from this pixel; null when the ray misses the
                    // part's surface, and then no pin is made.
                    point = nestedPart.CalculateMinimumIntersectionPoint(viewPoint, dirVector);
                    if (point != null)
                    {
                        // Pin creation is wrapped in its own transaction, so each pin is undone as
                        // one step.
                        mCc.Model.GetUndoManager().StartTransaction();
                        nestedPart.CreateSinterPin(point, mDiameter, mAngle);
                        mCc.Model.GetUndoManager().CommitTransaction();
                    }
                }
                finally
                {
                    // The geometry objects are disposed even when the intersection or the pin
                    // creation throws.
                    if (dirVector != null)
                    {
                        dirVector.Dispose();
                    }
                    if (viewPoint != null)
                    {
                        viewPoint.Dispose();
                    }
                    if (point != null)
                    {
                        point.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for double click events.
        /// </summary>
        /// <param name="sender">Not in use.</param>
        /// <param name="e">Mouse double click events.</param>
        public void MouseDblClick(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (mCc != null && mCc.KbMHandlerStack != null)
                {
                    // The handler is popped before MoveSinterPin starts, so a second double click
                    // cannot start it twice.
                    mCc.KbMHandlerStack.PopMouseDoubleClickHandler();
                    mMouseDblClickHandler = null;
                }

                if (CommandHandler.GetInstance() != null)
                {
                    CommandHandler.GetInstance().CommandExe(new MoveSinterPin());
                }
            }
        }

        /// <summary>
        /// Event handler for key down events.
        /// </summary>
        /// <param name="sender">Not in use.</param>
        /// <param name="e">Key event arguments.</param>
        public void KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Delete acts only on a selected pin. The selection then returns to the parts.
                if (mPinSelectMode && CommandHandler.GetInstance() != null)
                {
                    CommandHandler.GetInstance().CommandExe(new DeleteObject<SinterPin>());
                    mPinSelectMode = false;
                    ResetPartSelection(true);
                    return;
                }
            }
            else
            {
                // FireCommandEnded if return or escape is pressed
                if (e.KeyCode == Keys.Escape || (mCommandEndOnReturn && e.KeyCode == Keys.Return))
                {
                    FireCommandEnded();
                    return;
                }

                // Keys that are not handled here go to the underlying handler.
                if (mCc.Handler != null)
                {
                    mCc.Handler.KeyDown(sender, e);
                }
            }
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~SetSinterPin()
        {
            Dispose(false);
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes this object.
        /// </summary>
        /// <param name="disposing">If true, managed resources shall be disposed,
        ///                         if false, only native resources shall be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // Guards against disposal running twice, from both Dispose and the finalizer.
            if (mHasBeenDisposed)
            {
                return;
            }

            // Managed members are touched only on explicit disposal, because they may already be
            // finalized when the finalizer runs.
            if (disposing)
            {
                if (mMoveRotControl != null)
                {
                    mMoveRotControl.Dispose();
                    mMoveRotControl = null;
                }
            }
            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }

        #endregion
    }
}

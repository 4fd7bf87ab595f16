/*
 * Lets the user draw a preparation line by clicking three points on a part, then refine it by
 * dragging or erasing its points. PreExecute attaches a PrepDrawControl in BeginRough mode. Each
 * left mouse-up adds a point, and on the third point the line is created inside an undo
 * transaction. The draw control is then disposed and a PreplineEditControl takes over in EndRefine
 * mode, with PreplineModusChangedEvent raised at each such switch. MouseDown and MouseUp share the
 * pushed mouse-up handler and the open undo transaction of a drag, and a double click on a
 * selected line hands over to MovePrepLine.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Sylenix.Dental;
using Sylenix.Utils;
using Sylenix.Graphics;


using valneVex.Commands;

namespace qualaRen.Commands
{
    public class FindPrepLine_Manual : FindPrepLine
    {
        /// <summary>
        /// Signature for listeners told which mode the command has just entered.
        /// </summary>
        public delegate void PreplineModusChangedEventHandler(PrepModus modus);
        /// <summary>
        /// Raised after each change of mPrepModus; every raise is null-checked, so having no
        /// subscribers is fine.
        /// </summary>
        public event PreplineModusChangedEventHandler PreplineModusChangedEvent;

        /// <summary>
        /// BeginRough while points are placed with the draw control; EndRefine while a line is
        /// edited or handed to MovePrepLine.
        /// </summary>
        public enum PrepModus
        {
            BeginRough,
            EndRefine
        }

        // Controls an draw an conpend the prepcurve
        private PrepDrawControl mPreplineDrawControl = null;
        // Controls the modification of an existing precurve
        private PreplineEditControl mPrepEditControl = null;
        // number of points drawn
        private int mCurrentPointCount = 0;         
        
        // Saved view information
        private object mSavedView = null;

        // Double click handler to modify a draw perpendicular line
        private MouseEventHandler mMouseDblClickHandler = null;

        /// <summary>
        /// Reset to BeginRough by InitializePrepLineDraw and DisposePrepEdit; set to EndRefine by
        /// InitializePrepEdit and MouseDblClick.
        /// </summary>
        private PrepModus mPrepModus = PrepModus.BeginRough;

        /// <summary>
        /// Read-only; the mode changes only through the command's own handlers.
        /// </summary>
        public PrepModus PrepMode
        {
            get { return mPrepModus; }
        }

        public FindPrepLine_Manual() : base() 
        {
            InitCommandMessages();
        }

        /// <summary>
        /// Both constructors set the same translated status messages.
        /// </summary>
        public FindPrepLine_Manual(PrepLineType prepType, bool resetSelectionAfterInterrupt) : base(prepType, resetSelectionAfterInterrupt)
        {
            InitCommandMessages();
        }

        /// <summary>
        /// SupportMessage is pushed when edit mode starts, SuccessMessage when an existing line is
        /// selected, and UserInteractionMessage is the main prompt.
        /// </summary>
        private void InitCommandMessages()
        {
            commandMessage.SuccessMessage = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Command_DrawPrepLine_SuccessMessage", "Edit parameters for selected preparation line - Double click to activate manual edit mode.");
            commandMessage.SupportMessage = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Command_DrawPrepLine_SupportMessage", "Click on preperation curve, hold and move for refinement - Click middle mouse button to delete point.");
            commandMessage.UserInteractionMessage = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Command_DrawPrepLine_MainMessage", "Click on cavity edge to define 3 supporting points for beginning a manual preperation curve.");
        }

        #region Basic command implementation

        public static string GetLabel(CommandContext cc)
        {
            return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_DrawPrepLine", "Set preparation line manually");
        }

        public override List<System.Type> GetValidCommandsInContext(CommandContext cc)
        {
            return base.GetValidCommandsInContext(cc);
        }

        /// <summary>
        /// Controls are only created once the base command has accepted the context; a false from
        /// base aborts before any scene objects exist.
        /// </summary>
        public override bool PreExecute(CommandContext cc)
        {
            if (!base.PreExecute(cc))
                return false;
            InitializePrepLineDraw();
            return true;
        }


        /// <summary>
        /// Without a context or part no draw control is created, so the mouse handlers skip all
        /// drawing logic. The point count is reset so the next three left clicks build a new line.
        /// </summary>
        private void InitializePrepLineDraw()
        {
            if (mCc == null || mPart == null)
                return;

            mPreplineDrawControl = new PrepDrawControl(this.mPart, mCc.Scene);
            mPreplineDrawControl.AttachToScene();

            mCurrentPointCount = 0;
            mPrepModus = PrepModus.BeginRough;
            if (PreplineModusChangedEvent != null)
                PreplineModusChangedEvent(mPrepModus);
        }

        /// <summary>
        /// The control is detached from the scene and then disposed; the null field is what
        /// MouseMove, MouseUp and KeyStroke test to know drawing has ended.
        /// </summary>
        private void DisposePrepLineDraw()
        {
            if (mPreplineDrawControl != null)
            {
                mPreplineDrawControl.DetachFromScene();
                mPreplineDrawControl.Dispose();
                mPreplineDrawControl = null;
            }
        }

        /// <summary>
        /// A null line changes nothing and leaves no edit control. The edit control works on the
        /// part found in the model as owner of the line, which is not taken from mPart.
        /// </summary>
        private void InitializePrepEdit(PrepLine curPrepLine)
        {
            if (curPrepLine != null)
            {
                // Create plc helper for prepline
                NestedPart part = mCc.Model.FindPartOf(curPrepLine);
                mPrepEditControl = new PreplineEditControl(part, curPrepLine, mCc.Scene);
                mPrepEditControl.Size = 0.5;
                mPrepEditControl.AttachToScene();
                
                // Paired with RemoveLastInformation in DisposePrepEdit; adding or removing one
                // without the other leaves the message stack out of step.
                this.InsertInformation(commandMessage.SupportMessage);
                mPrepModus = PrepModus.EndRefine;
                if(PreplineModusChangedEvent != null)
                    PreplineModusChangedEvent(mPrepModus);
            }
        }

        /// <summary>
        /// Returns to BeginRough but creates no draw control; both callers follow with
        /// InitializePrepLineDraw.
        /// </summary>
        private void DisposePrepEdit()
        {
            if (mPrepEditControl != null)
            {
                mPrepEditControl.DetachFromScene();
                mPrepEditControl.Dispose();
                mPrepEditControl = null;
                this.RemoveLastInformation();

                mPrepModus = PrepModus.BeginRough;
                if (PreplineModusChangedEvent != null)
                    PreplineModusChangedEvent(mPrepModus);

            }
        }

        /// <summary>
        /// Without a context or scene it returns before base.PostExecute. The controls are only
        /// detached here; disposing them is left to Dispose. The double-click handler is popped
        /// only while still registered, since MouseDblClick pops it itself.
        /// </summary>
        public override void PostExecute(CommandContext cc)
        {
            if (mCc == null || mCc.Scene == null)
                return;

            if (mSavedView != null)
                mCc.Scene.RestoreView(mSavedView);

            if (mPreplineDrawControl != null)
                mPreplineDrawControl.DetachFromScene();

            if (mPrepEditControl != null)
                mPrepEditControl.DetachFromScene();

            if (mMouseDblClickHandler != null)
                cc.KbMHandlerStack.PopMouseDoubleClickHandler();

            mMouseDblClickHandler = null;
            base.PostExecute(cc);
        }

        #endregion

        #region Input devices

        /// <summary>
        /// While editing, a left-button drag moves the grabbed point and any other button state
        /// only updates the hover highlight. While drawing, hover is updated only with no button
        /// pressed. Base handling runs in every case.
        /// </summary>
        public override void MouseMove(object sender, MouseEventArgs e)
        {
            // Update hover highlight if edit control is valid
            if (mPrepEditControl != null)
            {
                if (e.Button != MouseButtons.Left)
                    mPrepEditControl.Hover((uint)e.X, (uint)e.Y, 4);
                else
                    mPrepEditControl.Modify((uint)e.X, (uint)e.Y);
            }
            else if (mPreplineDrawControl != null)
            {
                // Update hover highlight of draw control
                if (e.Button == MouseButtons.None)
                    mPreplineDrawControl.Hover((uint)e.X, (uint)e.Y, 4);
            }

            base.MouseMove(sender, e);
        }

        /// <summary>
        /// Middle button erases a point while editing, other non-left buttons are forwarded, and a
        /// left click picks the object under the cursor.
        /// </summary>
        public override void MouseDown(object sender, MouseEventArgs e)
        {

            // Check middle button -> Delete of point is executed
            if ((e.Button == MouseButtons.Middle) && (mPrepEditControl != null))
            {
                // The erase gets its own transaction: committed when a point was removed, rolled
                // back when none was hit.
                mCc.Model.GetUndoManager().StartTransaction();
                if (!mPrepEditControl.ErasePoint((uint)e.X, (uint)e.Y, 4))
                {
                    mCc.Model.GetUndoManager().RollbackTransaction();
                    // After a missed erase the click is swallowed unless the view is panning or
                    // rotating; in that case it falls through and is forwarded as a non-left
                    // button below.
                    if (!mCc.ModelView.Handler.Panning(e) && !mCc.ModelView.Handler.Rotating(e))
                    {
                        return;
                    }
                }
                else
                {
                    mCc.Model.GetUndoManager().CommitTransaction();
                    return;
                }
            }


            // Non-left buttons go to the context's handler and end processing here.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseDown(sender, e);
        
                return;
            }
            object o = mCc.Scene.PickSelect((uint)e.X, (uint)e.Y, 4);

            // Selection clicks are only interpreted before the first point of a new line, so
            // clicking an existing line never counts as a drawn point.
            if ((mPreplineDrawControl != null) && (mCurrentPointCount == 0))
            {
                // A second click on a selected line registers MouseDblClick, which starts
                // MovePrepLine; PostExecute pops it if it is still registered.
                if (mPrepSelectMode && e.Clicks == 2)
                {
                    mMouseDblClickHandler = new MouseEventHandler(MouseDblClick);
                    mCc.KbMHandlerStack.PushMouseDoubleClickHandler(mMouseDblClickHandler);
                    return;
                }

                // The type check is exact, so subclasses of PrepLine are not selected here. The
                // selection is unlocked with change events muted, replaced, one event is fired by
                // hand, and then the lock and events are restored.
                if (o != null && o.GetType() == typeof(PrepLine))
                {
                    mCc.Selection.DisableChanges = false;
                    mCc.Selection.EnableSelectionChangedEvent = false;
                    mCc.Selection.Clear();
                    mCc.Selection.Add(o);
                    this.TriggerSelectionChangedEvent();
                    mCc.Selection.DisableChanges = true;
                    mCc.Selection.EnableSelectionChangedEvent = true;

                    mPrepSelectMode = true;
                    if(CommandHandler.GetInstance() != null && CommandHandler.GetInstance().IsActiveCommand((Command)this))
                        this.InsertInformation(commandMessage.SuccessMessage);
                    return;
                }
                else if (mPrepSelectMode && (o == mPart || o == null))
                {
                    ResetPartSelection(true);
                    this.RemoveLastInformation();
                    mPrepSelectMode = false;
                    return;
                }
            }

            // MouseUp pops this handler again on the next left release.
            if (mPrepEditControl != null || (o != null && o.GetType() == typeof(NestedPart) && (o as NestedPart).ProcessStatus != ProcessStatus.NONE))
            {
                mMouseMouseUpHandler = new MouseEventHandler(MouseUp);
                mCc.KbMHandlerStack.PushMouseUpHandler(mMouseMouseUpHandler);
            }


            // Grabbing a point opens a transaction that MouseUp commits. If no point is hit, the
            // transaction is rolled back, the handler just pushed is popped, and the command
            // leaves edit mode to start a new line.
            if (mPrepEditControl != null)
            {
                mCc.Model.GetUndoManager().StartTransaction();
                if (!mPrepEditControl.StartModify((uint)e.X, (uint)e.Y, 4))
                {
                    mCc.Model.GetUndoManager().RollbackTransaction();
                    mCc.KbMHandlerStack.PopMouseUpHandler();
                    mMouseMouseUpHandler = null;
                    this.DisposePrepEdit();
                    this.InitializePrepLineDraw();
                }
            }
        }
        
        /// <summary>
        /// Non-left releases are forwarded; a left release first pops the mouse-up handler pushed
        /// in MouseDown.
        /// </summary>
        public override void MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseUp(sender, e);

                return;
            }

            mCc.KbMHandlerStack.PopMouseUpHandler();
            mMouseMouseUpHandler = null;


            // Ends the drag, marks the part so its dependents update, and commits the transaction
            // opened in MouseDown.
            if (mPrepEditControl != null)
            {
                mMouseMouseUpHandler = null;
                mPrepEditControl.EndModify((uint)e.X, (uint)e.Y);
                if (mPart != null)
                    mPart.UpdateDependents = true;
                mCc.Model.GetUndoManager().CommitTransaction();
            }
            else if (mPreplineDrawControl != null)
            {
                // In draw mode every left release adds one point, so three releases complete the
                // rough line.
                mPreplineDrawControl.AddPoint((uint)e.X, (uint)e.Y, 8);
                mCurrentPointCount++;

                // The line is created and its type forced to mPrepType in one transaction. The
                // draw control is disposed whether or not creation succeeded, and edit mode starts
                // only with a line, so a null result leaves neither control active.
                if (mCurrentPointCount == 3)
                {
                    mCc.Model.GetUndoManager().StartTransaction();
                    PrepLine curPrepLine = mPreplineDrawControl.CreatePrepLine(false);
                    if (curPrepLine != null && curPrepLine.Type != mPrepType)
                        curPrepLine.Type = mPrepType;
                    mCc.Model.GetUndoManager().CommitTransaction();
                    this.DisposePrepLineDraw();
                    if (curPrepLine != null)
                        this.InitializePrepEdit(curPrepLine);
                }
            }
        }

        /// <summary>
        /// Returns true when the key was consumed; keys not handled here go to the base command.
        /// </summary>
        public override bool KeyStroke(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // Escape ends the command while editing or once points are placed; with a fresh
                // draw control and zero points it falls through to base.
                if (mPreplineDrawControl == null || mCurrentPointCount != 0)
                {
                    this.FireCommandEnded();
                    return true;
                }
            }
            else if (keyData == Keys.Enter)
            {
                // Enter finishes editing the current line and starts a new one.
                if (mPrepEditControl != null)
                {
                    DisposePrepEdit();
                    InitializePrepLineDraw();
                    return true;
                }
            }
            else if (keyData == Keys.Back)
            {
                if (mPreplineDrawControl != null)
                {
                    // The point count is decremented along with the removed point.
                    mPreplineDrawControl.RemoveLastPoint();
                    // The count never drops below zero, even if Backspace is pressed with no
                    // points placed.
                    if (mCurrentPointCount > 0)
                        mCurrentPointCount--;
                    return true;
                }        
            }

            return base.KeyStroke(keyData);
        }

        /// <summary>
        /// Reacts only to the left button. It pops itself so it fires once, then runs MovePrepLine
        /// through the global CommandHandler and reports EndRefine without creating an edit control
        /// here.
        /// </summary>
        public void MouseDblClick(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                mCc.KbMHandlerStack.PopMouseDoubleClickHandler();
                mMouseDblClickHandler = null;

                if (CommandHandler.GetInstance() != null)
                {
                    CommandHandler.GetInstance().CommandExe(new MovePrepLine());

                    mPrepModus = PrepModus.EndRefine;
                    if (PreplineModusChangedEvent != null)
                        PreplineModusChangedEvent(mPrepModus);                    
                }
            }
        }

        #endregion

        #region IDisposable Member

        /// <summary>
        /// The finalizer passes false, so the controls are not touched from the finalizer thread.
        /// </summary>
        ~FindPrepLine_Manual()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// mHasBeenDisposed makes repeated calls return at once. The controls are only disposed on
        /// the explicit path, and base.Dispose runs after the flag is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;

            if (disposing)
            {
                if (mPreplineDrawControl != null)
                {
                    mPreplineDrawControl.Dispose();
                    mPreplineDrawControl = null;
                }

                if (mPrepEditControl != null)
                {
                    mPrepEditControl.Dispose();
                    mPrepEditControl = null;
                }

            }

            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }


        private bool mHasBeenDisposed = false;

        #endregion
    }
}

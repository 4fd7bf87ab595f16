/*
 * Interactive command for picking sinter pins in the scene and editing them. PreExecute pushes
 * mouse-move, mouse-down and key-down handlers onto the context's handler stack. PostExecute pops
 * them again and restores the selection's DisableChanges flag that PreExecute saved. Left clicks
 * on pins whose nested part is not in Nested status build the selection, and ApplyChanges writes
 * any angle or diameter set through the properties to every selected pin in one undo transaction.
 * Delete hands the selection to DeleteObject<SinterPin>, and a double click on a selected pin
 * starts MoveSinterPin.
 */
using System;
using System.Windows.Forms;
using valneVex.Commands;
using valneVex.AppLogic;
using Sylenix.Dental;
using landaRex;

namespace qualaRen.Commands
{
	public class EditSinterPins : Command
    {
        double mDiameter;
        /// <summary>
        /// Each setter also raises its flag, so a property that was never assigned leaves the pins'
        /// current value alone; for example, setting only Angle to 30 changes every selected pin's
        /// angle and keeps each diameter as it was.
        /// </summary>
        public double Diameter { set { mDiameter = value; mSetDiameter = true; } }
        double mAngle;
        public double Angle { set { mAngle = value; mSetAngle = true; } }
        bool mSetDiameter;
        bool mSetAngle;

        /// <summary>
        /// Becomes true once a pin has been picked. While it is set, Shift or Control clicks add to
        /// the selection, Delete can act and the double-click path is armed. It is reset when a
        /// free nested part is clicked or a delete succeeds.
        /// </summary>
        private bool mConSelectMode = false;
        /// <summary>
        /// DisableChanges value of the selection as PreExecute found it; PostExecute puts it back
        /// after the selection is cleared.
        /// </summary>
        private bool mSelectionChangesDisabled = false;

        public EditSinterPins()
        {
            // Both flags start false, so ApplyChanges touches nothing until a property setter
            // runs.
            mSetDiameter = false;
            mSetAngle = false;
            mCanInterrupt = true;
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Operation_EditSinteringPins", "Edit sintering pins");
        }

        /// <summary>
        /// Adds to the base list the two commands this command starts from its own handlers: moving
        /// a pin on double click and deleting pins on Delete.
        /// </summary>
        public override System.Collections.Generic.List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            System.Collections.Generic.List<Type> retVal = base.GetValidCommandsInContext(cc);
            retVal.Add(typeof(MoveSinterPin));
            retVal.Add(typeof(DeleteObject<SinterPin>));
            return retVal;
        }

        public override bool PreExecute(CommandContext cc)
        {
            // When PreExecute runs again while pins are selected, it only clears the selection and
            // returns, without pushing the handlers a second time.
            if (mConSelectMode) { ClearSelection(); return true; }

            // Without a scene there is nothing to pick, so the command refuses to start before any
            // handler is pushed.
            if (cc.Scene == null) { return false; }
            mCc = cc;
            mMouseMoveHandler = new MouseEventHandler(MouseMove);
            cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
            mMouseLMouseDownHandler = new MouseEventHandler(LMouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);
            mKeyDownHandler = new KeyEventHandler(KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);

            // Selection changes are allowed for the life of the command, and the previous setting
            // is kept so PostExecute can restore it.
            mSelectionChangesDisabled = cc.Selection.DisableChanges;
            mCc.Selection.DisableChanges = false;

            return true;
        }

        private void ClearSelection()
        {
            // DisableChanges is lowered before Clear; the same order is used wherever this command
            // empties or rebuilds the selection.
            mCc.Selection.DisableChanges = false;
            mCc.Selection.Clear();
        }

        public override void PostExecute(CommandContext cc)
        {
            // ClearSelection lowers DisableChanges, so the saved flag can only be restored after
            // it. Each handler is popped only if its field is set, which keeps pops matched to
            // pushes. The double-click handler exists only between arming and its first left
            // double click.
            ClearSelection();
            mCc.Selection.DisableChanges = mSelectionChangesDisabled;
            if (mMouseMoveHandler != null)
                cc.KbMHandlerStack.PopMouseMoveHandler();
            mMouseMoveHandler = null;
            if (mMouseLMouseDownHandler != null)
                cc.KbMHandlerStack.PopMouseDownHandler();
            mMouseLMouseDownHandler = null;
            if (mKeyDownHandler != null)
                cc.KbMHandlerStack.PopKeyDownHandler();
            mKeyDownHandler = null;
            if (mMouseDblClickHandler != null)
                cc.KbMHandlerStack.PopMouseDoubleClickHandler();
            mMouseDblClickHandler = null;
        }

        public void ApplyChanges()
        {
            // All pin edits go in one undo transaction. Any exception rolls back every change
            // already made, and the scene is regenerated in both cases.
            mCc.Model.GetUndoManager().StartTransaction();
            try
            {
                //update angle and diameter of all selected sinter pins
                object[] selectedObjects = mCc.Selection.GetObjects();
                foreach (object selectedObject in selectedObjects)
                {
                    // This is an exact type match, so only objects whose runtime type is SinterPin
                    // itself are edited; other selected objects are skipped.
                    if (selectedObject.GetType() == typeof(SinterPin))
                    {
                        SinterPin sp = selectedObject as SinterPin;
                        if (mSetAngle)
                        {
                            sp.Angle = mAngle;
                        }
                        if (mSetDiameter)
                        {
                            sp.Diameter = mDiameter;
                        }
                    }
                }
                mCc.Model.GetUndoManager().CommitTransaction();
            }
            catch
            {
                mCc.Model.GetUndoManager().RollbackTransaction();
            }
            ((Sylenix.Graphics.Scene)mCc.Scene).Regenerate();
        }

        public void ExitCommand()
        {
            FireCommandEnded();
        }

        public override bool Execute(CommandContext cc)
        {
            return false;
        }

        public void MouseMove(object sender, MouseEventArgs e)
        {
            // Skipped while the right button is held. Otherwise the cursor follows whatever
            // PickSelect finds under the pointer, and PointOutCursor.cur is shown only over a
            // sinter pin.
            if (e.Button != MouseButtons.Right)
            {
                object o = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)PickDepth.ePD_NextDependencyLevel);
                if (o == null)
                {
                    SetCursor(PathUtil.GetCursor(@"..\..\config\Cursors\", @"..\..\config\Cursors\"), e);
                }
                else if (o.GetType() == typeof(SinterPin))
                {
                    SetCursor(PathUtil.GetCursor(@"..\..\config\Cursors\", "PointOutCursor.cur"), e);
                }
                else
                {
                    SetCursor(PathUtil.GetCursor(@"..\..\config\Cursors\", @"..\..\config\Cursors\"), e);
                }
            }
        }

        public void LMouseDown(object sender, MouseEventArgs e)
        {
            // Clicks with any other button are passed on to the context's Handler.MouseDown.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null) { mCc.Handler.MouseDown(sender, e); }
            }
            else
            {
                object o = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)PickDepth.ePD_NextDependencyLevel);
                if (o == null) return;

                // A second click in selection mode on an unnested pin makes that pin the only
                // selection and pushes a double-click handler, which then starts MoveSinterPin. A
                // double click on anything else does nothing here.
                if (mConSelectMode && e.Clicks == 2)
                {
                    if (o.GetType() == typeof(SinterPin) && (o as SinterPin).NestedPart.ProcessStatus != ProcessStatus.Nested)
                    {
                        mCc.Selection.DisableChanges = false;
                        mCc.Selection.Clear();
                        mCc.Selection.Add(o);
                        mConSelectMode = true;
                        mMouseDblClickHandler = new MouseEventHandler(MouseDblClick);
                        mCc.KbMHandlerStack.PushMouseDoubleClickHandler(mMouseDblClickHandler);
                        return;
                    }
                }
                else
                {
                    if (o.GetType() == typeof(SinterPin) && (o as SinterPin).NestedPart.ProcessStatus != ProcessStatus.Nested)
                    {
                        // The selection is replaced unless selection mode is on and exactly Shift
                        // or exactly Control is held. Holding Shift adds the pin, but
                        // Shift+Control together compares unequal to both and also replaces the
                        // selection.
                        if (!mConSelectMode || (Control.ModifierKeys != Keys.Shift && Control.ModifierKeys != Keys.Control))
                        {
                            mCc.Selection.DisableChanges = false;
                            mCc.Selection.Clear();
                        }
                        mCc.Selection.Add(o);
                        mConSelectMode = true;
                        return;
                    }
                    else if (mConSelectMode && o.GetType() == typeof(NestedPart) && (o as NestedPart).ProcessStatus != ProcessStatus.Nested)
                    {
                        // Clicking an unnested part body ends selection mode and empties the
                        // selection.
                        ClearSelection();
                        mConSelectMode = false;
                    }
                }
            }
        }

        public void MouseDblClick(object sender, MouseEventArgs e)
        {
            // The handler pops itself right away, so it fires once per arming, and then starts
            // MoveSinterPin through the command handler.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (mCc != null && mCc.KbMHandlerStack != null)
                {
                    mCc.KbMHandlerStack.PopMouseDoubleClickHandler();
                    mMouseDblClickHandler = null;
                }
                if (CommandHandler.GetInstance() != null)
                {
                    CommandHandler.GetInstance().CommandExe(new MoveSinterPin());
                }
            }
        }

        public void KeyDown(object sender, KeyEventArgs e)
        {
            // Keys that KeyStroke does not consume are forwarded to the context's Handler.KeyDown.
            if (!KeyStroke(e.KeyData))
            {
                if (mCc != null && mCc.Handler != null)
                {
                    mCc.Handler.KeyDown(sender, e);
                }
            }
        }

        public override bool KeyStroke(Keys keyData)
        {
            // Delete is always reported as handled, even when nothing is selected or
            // DeleteObject<SinterPin> cannot run. Selection mode ends only if that command reports
            // success.
            if (keyData == Keys.Delete)
            {
                if (mConSelectMode)
                {
                    if (CommandHandler.GetInstance() != null
                        && DeleteObject<SinterPin>.CanBeExecuted(mCc))
                    {
                        if (CommandHandler.GetInstance().CommandExe(new DeleteObject<SinterPin>()))
                        {
                            mConSelectMode = false;
                            ClearSelection();
                        }
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// These delegates let PostExecute tell which handlers were pushed; each is set to null
        /// once popped.
        /// </summary>
        System.Windows.Forms.MouseEventHandler mMouseMoveHandler;
        System.Windows.Forms.MouseEventHandler mMouseLMouseDownHandler;
        System.Windows.Forms.MouseEventHandler mMouseDblClickHandler;
        System.Windows.Forms.KeyEventHandler mKeyDownHandler;
    }
}

/*
 * Lets the user pick connectors in the 3D view and change their angle, diameter and milling-cut
 * values. PreExecute pushes mouse and keyboard handlers onto the handler stack, and PostExecute
 * pops them again. Clicks build the selection. A double click hands one connector to
 * MoveConnector, and Delete hands the picked connectors to DeleteObject<Connector>. ApplyChanges
 * writes whichever of the four values were assigned through the setters to every selected
 * connector. mConSelectMode is shared by all handlers: it decides whether clicks add to the picks,
 * whether a double click is honoured, and whether a re-entered PreExecute only clears the
 * selection.
 */
using System;
using System.Windows.Forms;
using valneVex.Commands;
using valneVex.AppLogic;
using Sylenix.Dental;
using landaRex;

namespace qualaRen.Commands
{
	/// <summary>
	/// Interactive command of the connector edit panel: picks connectors and changes their angle,
	/// diameter and milling cut. Only connectors whose nested part is not in the Nested process
	/// status can be picked.
	/// </summary>
	public class EditConnectors : Command
    {
        double mDiameter;
        /// <summary>
        /// Each setter arms a flag, so ApplyChanges writes only the values that were assigned.
        /// </summary>
        public double Diameter { set { mDiameter = value; mSetDiameter = true; } }
        double mAngle;
        public double Angle { set { mAngle = value; mSetAngle = true; } }
        double mMillingCutPercentage;
        public double MillingCutPercentage { set { mMillingCutPercentage = value; mSetMillingCutPercentage = true; } }
        double mMillingCutObjectDist;
        public double MillingCutObjectDist { set { mMillingCutObjectDist = value; mSetMillingCutObjectDist = true; } }
        /// <summary>
        /// These flags are never reset in this class, so once a value has been assigned it is
        /// written again on every later ApplyChanges.
        /// </summary>
        bool mSetDiameter;
        bool mSetAngle;
        bool mSetMillingCutPercentage;
        bool mSetMillingCutObjectDist;

        /// <summary>
        /// True while at least one connector is picked.
        /// </summary>
        private bool mConSelectMode = false;
        /// <summary>
        /// Holds the selection's DisableChanges value from before the command started; PostExecute
        /// puts it back.
        /// </summary>
        private bool mSelectionChangesDisabled = false;

        public EditConnectors()
        {
            // The command may interrupt the running command and may itself be interrupted.
            mCanInterrupt = true;
            mCanBeInterrupted = true;
            // MoveConnector and DeleteObject may run on top of this command and return here.
            mCancelOnInterrupt = false;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Operation_EditConnectors", "Edit connectors");
        }

        /// <summary>
        /// Besides the base list, MoveConnector and DeleteObject&lt;Connector&gt; may be started
        /// while this command runs; the double click and Delete key rely on this.
        /// </summary>
        public override System.Collections.Generic.List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            System.Collections.Generic.List<Type> retVal = base.GetValidCommandsInContext(cc);
            retVal.Add(typeof(MoveConnector));
            retVal.Add(typeof(DeleteObject<Connector>));
            return retVal;
        }

        public override bool PreExecute(CommandContext cc)
        {
            // Re-entry after an interrupting command only clears the selection; the handlers are
            // still on the stack from the first entry.
            if (mConSelectMode) { ClearSelection(); return true; }

            // Without a scene nothing is pushed and the command does not start.
            if (cc.Scene == null) { return false; }
            mCc = cc;
            mMouseMoveHandler = new MouseEventHandler(MouseMove);
            cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
            mMouseLMouseDownHandler = new MouseEventHandler(LMouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);
            mKeyDownHandler = new KeyEventHandler(KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);

            // The previous value is saved before changes are enabled, so picking works here
            // whatever the earlier setting was.
            mSelectionChangesDisabled = cc.Selection.DisableChanges;
            mCc.Selection.DisableChanges = false;

            return true;
        }

        private void ClearSelection()
        {
            mCc.Selection.DisableChanges = false;
            mCc.Selection.Clear();
        }

        /// <summary>
        /// Each pop is guarded by its handler field, so only handlers that were actually pushed are
        /// removed, including a double-click handler still waiting after a double click.
        /// </summary>
        public override void PostExecute(CommandContext cc)
        {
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

        /// <summary>
        /// Writes the assigned values to every selected connector in one undo transaction.
        /// </summary>
        public void ApplyChanges()
        {
            // All connectors change inside one transaction. If any setter throws, the rollback
            // also undoes the connectors already changed, and the scene is regenerated in either
            // case.
            mCc.Model.GetUndoManager().StartTransaction();
            try
            {
                object[] selectedObjects = mCc.Selection.GetObjects();
                foreach (object selectedObject in selectedObjects)
                {
                    // This is an exact type comparison, so objects of a type derived from
                    // Connector are skipped.
                    if (selectedObject.GetType() == typeof(Connector))
                    {
                        Connector con = selectedObject as Connector;
                        if (mSetAngle)
                            con.Angle = mAngle;
                        if (mSetDiameter)
                            con.Diameter = mDiameter;
                        if (mSetMillingCutPercentage)
                            con.MillingCutPercentage = mMillingCutPercentage;
                        if (mSetMillingCutObjectDist)
                            con.MillingCutObjectDist = mMillingCutObjectDist;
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
            // The work happens in the mouse and keyboard handlers and in ApplyChanges.
            return false;
        }

        /// <summary>
        /// A connector is pickable only if its nested part is not in the Nested status; nested
        /// parts are handled the same way at the part-click branch below.
        /// </summary>
        private static bool IsPickable(object o)
        {
            return o != null && o.GetType() == typeof(Connector) && (o as Connector).NestedPart.ProcessStatus != ProcessStatus.Nested;
        }

        public void MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                // Any connector under the mouse gets the pointing cursor, including connectors
                // that IsPickable would reject.
                object o = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)PickDepth.ePD_NextDependencyLevel);
                if (o != null && o.GetType() == typeof(Connector))
                    SetCursor(PathUtil.GetCursor(@"..\..\config\Cursors\", "PointOutCursor.cur"), e);
                else
                    SetCursor(PathUtil.GetCursor(@"..\..\config\Cursors\", @"..\..\config\Cursors\"), e);
            }
        }

        public void LMouseDown(object sender, MouseEventArgs e)
        {
            // Buttons other than the left one are passed on to the context's handler rather than
            // picking.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null) { mCc.Handler.MouseDown(sender, e); }
                return;
            }

            object o = ((Sylenix.Graphics.Scene)mCc.Scene).PickSelect((uint)e.X, (uint)e.Y, (uint)PickDepth.ePD_NextDependencyLevel);
            // A click on empty space keeps the current picks.
            if (o == null) return;

            // In a double click the first click arrives with Clicks 1 and selects the connector
            // through the normal path below. The second arrives with Clicks 2 and, since select
            // mode is now on, lands here.
            if (mConSelectMode && e.Clicks == 2)
            {
                // A double click selects only that connector and starts MoveConnector.
                if (IsPickable(o))
                {
                    mCc.Selection.DisableChanges = false;
                    mCc.Selection.Clear();
                    mCc.Selection.Add(o);
                    // MouseDblClick pops this handler before starting MoveConnector.
                    mMouseDblClickHandler = new MouseEventHandler(MouseDblClick);
                    mCc.KbMHandlerStack.PushMouseDoubleClickHandler(mMouseDblClickHandler);
                }
                return;
            }

            if (IsPickable(o))
            {
                // Shift or Control adds to the picked connectors; any other click replaces them.
                if (!mConSelectMode || (Control.ModifierKeys != Keys.Shift && Control.ModifierKeys != Keys.Control))
                {
                    mCc.Selection.DisableChanges = false;
                    mCc.Selection.Clear();
                }
                mCc.Selection.Add(o);
                mConSelectMode = true;
            }
            else if (mConSelectMode && o.GetType() == typeof(NestedPart) && (o as NestedPart).ProcessStatus != ProcessStatus.Nested)
            {
                ClearSelection();
                mConSelectMode = false;
            }
        }

        public void MouseDblClick(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (mCc != null && mCc.KbMHandlerStack != null)
                {
                    mCc.KbMHandlerStack.PopMouseDoubleClickHandler();
                    mMouseDblClickHandler = null;
                }
                if (CommandHandler.GetInstance() != null)
                {
                    CommandHandler.GetInstance().CommandExe(new MoveConnector());
                }
            }
        }

        public void KeyDown(object sender, KeyEventArgs e)
        {
            // Keys that KeyStroke does not consume are forwarded to the context's handler.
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
            if (keyData == Keys.Delete)
            {
                // The delete command runs only if connectors are picked and
                // DeleteObject<Connector> accepts the context.
                if (mConSelectMode && CommandHandler.GetInstance() != null
                    && DeleteObject<Connector>.CanBeExecuted(mCc))
                {
                    if (CommandHandler.GetInstance().CommandExe(new DeleteObject<Connector>()))
                    {
                        // Select mode and the selection are reset only when the delete command
                        // reports success.
                        mConSelectMode = false;
                        ClearSelection();
                    }
                }
                // Delete is always consumed so it never deletes other objects.
                return true;
            }
            return false;
        }

        /// <summary>
        /// These fields double as markers of which handlers are on the stack.
        /// </summary>
        System.Windows.Forms.MouseEventHandler mMouseMoveHandler;
        System.Windows.Forms.MouseEventHandler mMouseLMouseDownHandler;
        System.Windows.Forms.MouseEventHandler mMouseDblClickHandler;
        System.Windows.Forms.KeyEventHandler mKeyDownHandler;
    }
}

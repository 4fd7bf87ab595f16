/*
 * Runs an interactive mode in which left-clicking a processed nested part generates its primary
 * support structure with the current SupportStructureConfig. Outside mConSelectMode, PreExecute
 * records the selected nested parts in mParts and stores the context. It also pushes mouse-move,
 * mouse-down and key-down handlers and saves the selection's DisableChanges flag. PostExecute
 * restores the part selection and that flag, then pops each handler still set. A left press on a
 * processed part pushes a temporary mouse-up handler. On release, that handler pops itself, picks
 * again and generates only if the release lands on a processed part. Execute does nothing and
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using qualaRen.AppLogic;
using valneVex.Commands;
using valneVex.Components;

using Sylenix.Dental;
using Sylenix.Graphics;
using Sylenix.Geo;

using landaRex;
using System.Windows.Forms;
using Sylenix.Utils;

namespace qualaRen.Commands
{
    public class SetSupportStructure : valneVex.Commands.Command
    {
        /// <summary>
        /// Handler fields double as flags: PostExecute pops a stack entry only for the handlers
        /// that are non-null.
        /// </summary>
        private System.Windows.Forms.KeyEventHandler mKeyDownHandler = null;
        private System.Windows.Forms.KeyEventHandler mKeyUpHandler = null;
        private MouseEventHandler mMouseMoveHandler = null;
        private MouseEventHandler mMouseLMouseDownHandler = null;
        /// <summary>
        /// Non-null only between a left press on a processed part and its release.
        /// </summary>
        private MouseEventHandler mMouseLMouseUpHandler = null;
        /// <summary>
        /// Nested parts captured from the selection at start; ResetPartSelection restores exactly
        /// these.
        /// </summary>
        private List<NestedPart> mParts = new List<NestedPart>();
        /// <summary>
        /// When true, PreExecute only restores the part selection instead of registering handlers,
        /// and LMouseDown ignores double clicks.
        /// </summary>
        private bool mConSelectMode = false;
        /// <summary>
        /// Holds the DisableChanges value read in PreExecute so that PostExecute can restore it.
        /// </summary>
        private bool mSelectionChangesDisabled = false;
        /// <summary>
        /// Passed to each support generation, so a call to UpdateParameters affects all later
        /// clicks.
        /// </summary>
        private SupportStructureConfig mSupportParameters = null;

        /// <summary>
        /// SetSupportStructure
        /// </summary>
        public SetSupportStructure(SupportStructureConfig supportParameters)
            : base()
        {
            mSupportParameters = supportParameters;

            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;  //just select the parts to process LS support
            mCanSelectionBeChanged = true;

            SetInformationMessages();

        }


        /// <summary>
        /// sets supportparameters
        /// </summary>
        /// <param name="supportParameters">supportparameters</param>
        public void UpdateParameters(SupportStructureConfig supportParameters)
        {
            mSupportParameters = supportParameters;

        }

        private void SetInformationMessages()
        {
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage = "Click on parts to generate a beautiful looking ls support structure.";
        }

        public static string GetLabel(CommandContext cc)
        {
            return ("SetSupportStructure");
        }

        /// <summary>
        /// GetValidCommandsInContext
        /// </summary>
        /// <param name="cc"></param>
        /// <returns></returns>
        public override List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            List<Type> restrict = base.GetValidCommandsInContext(cc);

            return restrict;
        }


        /// <summary>
        /// CanBeExecuted
        /// </summary>
        /// <param name="commandContext"></param>
        /// <returns></returns>

        public static bool CanBeExecuted(CommandContext cc)
        {
            // Any non-null context is enough; an empty selection does not block the command.
            if (cc == null)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// PreExecute
        /// </summary>
        /// <param name="commandContext"></param>
        /// <returns></returns>
        public override bool PreExecute(CommandContext cc)
        {
            // In this mode no handlers are pushed; the saved part selection is restored and change
            // events are muted.
            if (mConSelectMode == true)
            {
                ResetPartSelection(true);
                mCc.Selection.EnableSelectionChangedEvent = false;
                return true;
            }
            else
            {
                // Without a scene there is nothing to pick, so the command does not start.
                if (cc.Scene == null)
                {
                    return false;
                }
                if (cc.Selection.Size >= 1)
                {
                    Object[] selection = cc.Selection.GetObjects();
                    foreach (Object o in selection)
                    {
                        // The exact type comparison means subclasses of NestedPart are not
                        // collected.
                        if (o.GetType() == typeof(NestedPart))
                        {
                            mParts.Add(o as NestedPart);
                        }
                    }
                }

                // Stored before the handlers are pushed, because every handler reads mCc.
                mCc = cc;

                mMouseMoveHandler = new MouseEventHandler(MouseMove);
                cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);

                mMouseLMouseDownHandler = new MouseEventHandler(LMouseDown);
                cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);

                mKeyDownHandler = new System.Windows.Forms.KeyEventHandler(KeyDown);
                cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);
                mSelectionChangesDisabled = cc.Selection.DisableChanges;
                mCc.Selection.EnableSelectionChangedEvent = false; //otherwise each time a frame is generated when generatePart is called
                mCc.Selection.DisableChanges = false;
                return true;
            }


        }


        /// <summary>
        /// Clears the selection, re-adds the parts from mParts and then locks it. Without force it
        /// acts only when a free connector is selected. Returns whether the reset was done.
        /// </summary>
        private bool ResetPartSelection(bool force)
        {
            if (StatusUtil.IsAtLeastOneFreeObjectSelected<Connector>(mCc) == false && force == false)
            {
                return false;
            }

            // Changes must be allowed to clear and re-add, and events stay muted so the rebuild
            // fires no selection-changed events.
            mCc.Selection.DisableChanges = false;
            mCc.Selection.EnableSelectionChangedEvent = false;
            mCc.Selection.Clear();
            if (mParts != null && mParts.Count > 0)
            {
                foreach (NestedPart n in mParts)
                {
                    mCc.Selection.Add(n);
                }
            }
            // Ends with changes locked and events on; PostExecute afterwards overwrites
            // DisableChanges with the saved value.
            mCc.Selection.DisableChanges = true;
            mCc.Selection.EnableSelectionChangedEvent = true;
            return true;
        }
        /// <summary>
        /// PostExecute
        /// </summary>
        /// <param name="commandContext"></param>
        public override void PostExecute(CommandContext cc)
        {
            // The selection is restored before the saved flag is applied, because the reset itself
            // sets DisableChanges to true.
            ResetPartSelection(true);
            mCc.Selection.DisableChanges = mSelectionChangesDisabled;
            mCc.Selection.EnableSelectionChangedEvent = true;
            // Each pop matches a push made in PreExecute or LMouseDown; the null checks keep the
            // stack balanced for handlers that were never pushed.
            if (this.mMouseMoveHandler != null)
            {
                cc.KbMHandlerStack.PopMouseMoveHandler();
            }
            mMouseMoveHandler = null;

            if (this.mMouseLMouseDownHandler != null)
            {
                cc.KbMHandlerStack.PopMouseDownHandler();
            }
            mMouseLMouseDownHandler = null;
            // Still set only if a press on a processed part was not followed by a left release.
            if (this.mMouseLMouseUpHandler != null)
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
        /// Execute
        /// </summary>
        /// <param name="commandContext"></param>

        public override bool Execute(CommandContext cc)
        {
            return false;
        }
        /// <summary>
        /// Gives hover feedback only: one cursor over a nested part and another elsewhere. Nothing
        /// happens while the right button is held.
        /// </summary>
        public void MouseMove(Object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                Sylenix.Graphics.Scene scene = (mCc.Scene as Scene);
                Object o = scene.PickSelect((UInt32)e.X, (UInt32)e.Y, 4u);
                if (o == null)
                {
                    this.SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);

                }
                else if (o.GetType() == typeof(NestedPart))
                {
                    this.SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "PointOutCursor.cur"), e);
                }
                else
                {
                    this.SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
                }
            }
        }
        public void LMouseDown(Object sender, MouseEventArgs e)
        {
            // Non-left buttons are forwarded to the context's handler, so its behaviour for them
            // is kept.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                {
                    mCc.Handler.MouseDown(sender, e);
                }
                return;
            }
            else
            {
                if (mConSelectMode == true && e.Clicks == 2)
                {
                    return;
                }
                Sylenix.Graphics.Scene scene = (mCc.Scene as Scene);
                Object o = scene.PickSelect((UInt32)e.X, (UInt32)e.Y, (UInt32)Scene.SceneObject.Part);
                if (o == null)
                {
                    return;
                }
                if (o.GetType() == typeof(NestedPart))
                {
					// Unprocessed parts push no mouse-up handler, so releasing over them does
					// nothing.
					if ((o as NestedPart).ProcessStatus != ProcessStatus.NOT_PROCESSED)
					{
						mMouseLMouseUpHandler = new MouseEventHandler(LMouseUp);
						mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);
					}
                }
            }

        }

        //Mouse Left UP

        public void LMouseUp(Object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                {
                    mCc.Handler.MouseUp(sender, e);
                }
                return;
            }
            else
            {
                // Pops itself first so each press yields at most one generation, and clears the
                // field so PostExecute does not pop it again.
                mCc.KbMHandlerStack.PopMouseUpHandler();
                mMouseLMouseUpHandler = null;
                UInt32 clicked_screen_x = (UInt32)e.X;
                UInt32 clicked_screen_y = (UInt32)e.Y;
                Sylenix.Graphics.Scene scene = (mCc.Scene as Scene);
                // Picks again at the release point, so releasing over a different processed part
                // generates that part instead.
                Object o = scene.PickSelect(clicked_screen_x, clicked_screen_y, (UInt32)Scene.SceneObject.Part);
                NestedPart part = o as NestedPart;
				// Also requires a Part behind the nested part before generating.
				if (part != null && part.ProcessStatus != ProcessStatus.NOT_PROCESSED && part.Part != null)
                {
                    try
                    {
                        // The wait cursor is shown during generation and removed by the using
                        // block even if generation throws.
                        using (WaitCursor wc = WaitCursor.Show())
                        {
	                		part.GeneratePrimarySupportStructure(mSupportParameters);
                        }
                    }
                    catch (Exception ex)
                    {
						// The error is shown but the command stays active, so the next click can
						// try again.
						LocString ls = new LocString("Msg_Title_Error", "Error");
						Globals.ShowMessageBox(ex.Message, ls.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
                }
            }
        }

        /// <summary>
        /// KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void KeyDown(Object sender, KeyEventArgs e)
        {
            // Keys that KeyStroke does not consume are forwarded to the context handler.
            if (KeyStroke(e.KeyData) == false)
            {
                if (mCc.Handler != null)
                {
                    mCc.Handler.KeyDown(sender, e);
                }
            }
        }


        /// <summary>
        /// KeyStroke
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>

        public override bool KeyStroke(Keys keyData)
        {
            // Delete is always reported as handled, so it never reaches the context handler while
            // this command is active.
            if (keyData == Keys.Delete)
            {
                if (mConSelectMode == true)
                {

                    CommandHandler handler = CommandHandler.GetInstance();
                }
                return true;

            }
            return false;
        }

    }
}

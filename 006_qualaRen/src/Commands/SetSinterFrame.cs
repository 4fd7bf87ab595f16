/*
 * Interactive command that builds sinter frames on nested parts when the user clicks them with the
 * left mouse button. PreExecute remembers the selected nested parts and pushes mouse-move,
 * mouse-down and key-down handlers. A left press over a processed part, or over a frame of one,
 * pushes a one-shot mouse-up handler. The release picks the object again and either creates a
 * frame inside an undo transaction or selects the clicked frame. The Delete key removes the
 * selected frame, and Escape (or Enter, when so configured) ends the command; PostExecute restores
 * the remembered part selection and selection flags and pops each handler that is still set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Utils;

using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Windows.Dialogs;
using landaRex;

namespace qualaRen.Commands
{
    public class SetSinterFrame : Command
    {
        #region Variables

        /// <summary>
        /// Handler delegates are kept so PostExecute knows which entries this command pushed onto
        /// the handler stack and must pop; a null field means nothing is pushed for that event.
        /// </summary>
        private KeyEventHandler mKeyDownHandler;
        private KeyEventHandler mKeyUpHandler;
        private MouseEventHandler mMouseMoveHandler;
        private MouseEventHandler mMouseLMouseDownHandler;
        private MouseEventHandler mMouseLMouseUpHandler;
        private MouseEventHandler mMouseDblClickHandler;

        /// <summary>
        /// When true, PreExecute collects no parts and pushes no handlers; it only restores the
        /// part selection and switches the selection-changed event off. KeyStroke clears it after a
        /// delete.
        /// </summary>
        private bool mConSelectMode = false;
        /// <summary>
        /// DisableChanges state of the selection when the command started; PostExecute writes it
        /// back after its own selection changes.
        /// </summary>
        private bool mSelectionChangesDisabled;

        /// <summary>
        /// Frame dimensions are passed unchanged to NestedPart.CreateSinterFrame on each creating
        /// click; they are set by the constructors and UpdateParameters.
        /// </summary>
        private double mWallThickness = 0;
        private double mBaseHeight = 0;
        private double mBaseExtendedWidth = 0;
        private double mSupportPlateThickness = 0;
        private double mSupportPlateCenterOffset = 0;

        /// <summary>
        /// Nested parts that were selected when PreExecute ran; ResetPartSelection puts them back
        /// into the selection after a frame has been selected or deleted.
        /// </summary>
        List<NestedPart> mParts = new List<NestedPart>();

        #endregion

        #region Methods

        /// <summary>
        /// Takes the frame dimensions from the caller; commandEndOnReturn decides whether Enter
        /// ends the command in KeyStroke in addition to Escape.
        /// </summary>
        public SetSinterFrame(bool commandEndOnReturn, double _wallThickness, double _baseHeight, double _baseExtendedWidth, double _supportPlateThickness, double _supportPlateCenterOffset)
        {
            mCommandEndOnReturn = commandEndOnReturn;

            mWallThickness = _wallThickness;
            mBaseHeight = _baseHeight;
            mBaseExtendedWidth = _baseExtendedWidth;
            mSupportPlateThickness = _supportPlateThickness;
            mSupportPlateCenterOffset = _supportPlateCenterOffset;

            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;

            mCanSelectionBeChanged = true;

            // Called from both constructors so the prompt and error text exist before the command
            // starts.
            SetInformationMessages();
        }

        /// <summary>
        /// Uses a wall thickness and base height of 1 and zero for the extended width and both
        /// support plate values; mCommandEndOnReturn is not assigned here.
        /// </summary>
        public SetSinterFrame()
        {
            mWallThickness = 1;
            mBaseHeight = 1D;
            mBaseExtendedWidth = 0;
            mSupportPlateThickness = 0;
            mSupportPlateCenterOffset = 0;

            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;

            mCanSelectionBeChanged = true;

            SetInformationMessages();
        }

        #region Status messages for the command

        /// <summary>
        /// Fills the shared command message with the error text and the prompt shown while the
        /// command waits for a click, and asks for immediate display updates.
        /// </summary>
        private void SetInformationMessages()
        {
            // Set update management of status message
            commandMessage.UpdateImmediately = true;

            // Define variable input strings
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_SetSinterFrame_ErrorMessage", "Parameterisation for sinter frame is not suitable.");
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_SetSinterFrame_MainMessage", "Click on part to create sinter frame.");
        }

        #endregion

        #region Update/Validate parameters

        /// <summary>
        /// Update the command's parameters.
        /// </summary>
        /// <param name="_wallThickness">Wall thickness.</param>
        /// <param name="_baseHeight">Base height.</param>
        /// <param name="_baseExtendedWidth">Extended width of the base.</param>
        /// <param name="_supportPlateThickness">Support plate thickness.</param>
        /// <param name="_supportPlateCenterOffset">Center offset of the support plate.</param>
        public void UpdateParameters(double _wallThickness, double _baseHeight, double _baseExtendedWidth, double _supportPlateThickness, double _supportPlateCenterOffset)
        {
            // Only the stored values change; they take effect on the next frame created in
            // LMouseUp, and frames already built are not touched.
            mWallThickness = _wallThickness;
            mBaseHeight = _baseHeight;
            mBaseExtendedWidth = _baseExtendedWidth;
            mSupportPlateThickness = _supportPlateThickness;
            mSupportPlateCenterOffset = _supportPlateCenterOffset;
        }

        #endregion

        #region Command controller methods

        /// <summary>
        /// Gets a list of commands which can be excuted in the current context.
        /// </summary>
        /// <param name="cc">Command context.</param>
        /// <returns>List of commands, that can be executed.</returns>
        public override List<Type> GetValidCommandsInContext(CommandContext cc)
        {
            // Adds frame deletion to the base list so DeleteObject<SinterFrame> may run while this
            // command is active, as KeyStroke does on the Delete key.
            List<Type> allowedCmds = base.GetValidCommandsInContext(cc);
            allowedCmds.Add(typeof(DeleteObject<SinterFrame>));
            return allowedCmds;
        }

        public override bool PreExecute(CommandContext cc)
        {
            // This path reads mCc, so it relies on an earlier run having stored the context.
            if (mConSelectMode)
            {
                ResetPartSelection(true);
                mCc.Selection.EnableSelectionChangedEvent = false;
                return true;
            }

            // Without a scene there is nothing to pick, so the command refuses to start.
            if (cc.Scene == null)
                return false;

            if (cc.Selection.Size >= 1)
            {
                object[] keys = cc.Selection.GetObjects();
                foreach (object key in keys)
                {
                    // Exact type comparison: objects of types derived from NestedPart are not
                    // collected, and any non-part objects are dropped once ResetPartSelection
                    // runs.
                    if (key.GetType() == typeof(NestedPart))
                    {
                        mParts.Add(key as NestedPart);
                    }
                }
            }

            // Stored before the handlers are pushed because every handler and ResetPartSelection
            // read the context from mCc.
            mCc = cc;

            // MouseMove handler
            mMouseMoveHandler = new MouseEventHandler(MouseMove);
            cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);

            // Mouse left down handler
            mMouseLMouseDownHandler = new MouseEventHandler(LMouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);

            // KeyDown handler
            mKeyDownHandler = new KeyEventHandler(KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);

            // prepare selection handling
            mSelectionChangesDisabled = cc.Selection.DisableChanges;
            mCc.Selection.EnableSelectionChangedEvent = false;
            mCc.Selection.DisableChanges = false;

            return true;
        }

        /// <summary>
        /// Replaces the selection with the stored nested parts. Without force it acts only when at
        /// least one free SinterFrame is selected and returns false otherwise; with force it always
        /// clears and reselects, returning true. An empty mParts leaves the selection empty.
        /// </summary>
        private bool ResetPartSelection(bool force)
        {

            if (!StatusUtil.IsAtLeastOneFreeObjectSelected<Sylenix.Dental.SinterFrame>(mCc) && !force) return false;

            // Changes must be allowed first, because LMouseUp locks the selection after it selects
            // a frame.
            mCc.Selection.DisableChanges = false;
            mCc.Selection.Clear();
            if (mParts != null && mParts.Count > 0)
            {
                foreach (NestedPart part in mParts)
                {
                    mCc.Selection.Add(part);
                }
            }

            return true;

        }

        public override void PostExecute(CommandContext cc)
        {
            // Clear selection marker
            ResetPartSelection(true);
            // Restored after ResetPartSelection, which always unlocks the selection, so the lock
            // state from before the command is what remains.
            mCc.Selection.DisableChanges = mSelectionChangesDisabled;
            mCc.Selection.EnableSelectionChangedEvent = true;

            // Pop Mouse handlers
            if (mMouseMoveHandler != null)
                cc.KbMHandlerStack.PopMouseMoveHandler();
            mMouseMoveHandler = null;
            if (mMouseLMouseDownHandler != null)
                cc.KbMHandlerStack.PopMouseDownHandler();
            mMouseLMouseDownHandler = null;
            // The mouse-up handler is still set when a left press over a part or frame had no left
            // release before the command ended.
            if (mMouseLMouseUpHandler != null)
                cc.KbMHandlerStack.PopMouseUpHandler();
            mMouseLMouseUpHandler = null;

            // Pop Keyboard handlers
            if (mKeyDownHandler != null)
                cc.KbMHandlerStack.PopKeyDownHandler();
            mKeyDownHandler = null;
            if (mKeyUpHandler != null)
                cc.KbMHandlerStack.PopKeyUpHandler();
            mKeyUpHandler = null;

            if (mMouseDblClickHandler != null)
                cc.KbMHandlerStack.PopMouseDoubleClickHandler();
            mMouseDblClickHandler = null;
        }

        public override bool Execute(CommandContext cc)
        {
            // All work happens in the handlers pushed by PreExecute; Execute only reports success,
            // and the command is ended from KeyStroke.
            return true;
        }
        #endregion

        #region event handling

        /*************************************************************
         * Event Handling
         *************************************************************/
        public void MouseMove(object sender, MouseEventArgs e)
        {
            // Right-button moves leave the cursor as it is. Otherwise the object under the pointer
            // is picked, and a pointing cursor is shown only over a nested part; no hit, a sinter
            // frame and any other object all get the same other cursor.
            if (e.Button != MouseButtons.Right)
            {
                object match = (mCc.Scene as Scene).PickSelect((uint)e.X, (uint)e.Y, 4);
                if (match == null)
                {
                    this.SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
                    return;
                }
                // we hover over a nestedpart
                if (match.GetType() == typeof(Sylenix.Dental.NestedPart))
                {
                    this.SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "PointOutCursor.cur"), e);
                    return;
                }
                if (match.GetType() == typeof(Sylenix.Dental.SinterFrame))
                {
                    this.SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
                    return;
                }
                this.SetCursor(PathUtil.GetCursor("..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\"), e);
            }
        }

        public void LMouseDown(object sender, MouseEventArgs e)
        {
            // Buttons other than left go to the context's default handler, if there is one, so
            // they keep their usual behaviour.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                    mCc.Handler.MouseDown(sender, e);
                return;
            }

            object obj = (mCc.Scene as Scene).PickSelect((uint)e.X, (uint)e.Y, 2);
            // nothing found
            if (obj == null)
                return;

            NestedPart np = obj as NestedPart;
            if (np != null)
            {
                // Only a nested part that has a part, is not deleted and has been processed arms a
                // mouse-up handler; the frame is built on release, not on press, and a press over
                // anything else arms nothing.
                if (np.Part != null && !np.IsDeleted() && np.ProcessStatus != ProcessStatus.Unprocessed)
                {
                    mMouseLMouseUpHandler = new MouseEventHandler(LMouseUp);
                    mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);
                }
                return;
            }

            Sylenix.Dental.SinterFrame frame = obj as Sylenix.Dental.SinterFrame;
            if (frame != null)
            {
                // A frame is only armed when it and its nested part pass the same checks as a
                // directly clicked part.
                if (!frame.IsDeleted() && frame.NestedPart != null && frame.NestedPart.Part != null && !frame.NestedPart.IsDeleted() && frame.NestedPart.ProcessStatus != ProcessStatus.Unprocessed)
                {
                    mMouseLMouseUpHandler = new MouseEventHandler(LMouseUp);
                    mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);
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

            // The handler pops itself first, so each armed press yields one release. The object is
            // then picked at the release position, so the action applies to whatever is under the
            // pointer then, or to nothing if that is empty.
            mCc.KbMHandlerStack.PopMouseUpHandler();
            mMouseLMouseUpHandler = null;

            uint pickX = (uint)e.X;
            uint pickY = (uint)e.Y;

            object obj = (mCc.Scene as Scene).PickSelect(pickX, pickY, 2);

            // check if nested part
            NestedPart np = obj as Sylenix.Dental.NestedPart;
            if (np != null)
            {
                if (np.Part != null && !np.IsDeleted() && np.ProcessStatus != ProcessStatus.Unprocessed)
                {
                    // A part without preparation lines is refused with an error box before any
                    // undo transaction is opened.
                    if (np.Part.CountElementPrepLines() == 0)
                    {
                        LocString title = new LocString("Msg_Title_Error", "Error");
                        Globals.ShowMessageBox(
                            MultiLanguageUtil.TranslateStringID("Command_SinterFrame_Msg_EnterMarginLine", "Please enter preparation curve(s) before creating a sinter frame!"),
                            new object[] { title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error });
                        return;
                    }
                    // Creation runs inside an undo transaction: a non-null frame commits it, while
                    // a null result or an exception rolls it back, so a failed attempt is undone.
                    mCc.Model.GetUndoManager().StartTransaction();
                    try
                    {
                        Sylenix.Dental.SinterFrame createdSinterFrame = null;
                        // Filled by CreateSinterFrame through ref and only read when no frame
                        // comes back.
                        int resultCode = 0;
                        using (valneVex.Components.WaitCursor.Show())
                        {
                            createdSinterFrame = np.CreateSinterFrame(mWallThickness, mBaseHeight, mBaseExtendedWidth, mSupportPlateThickness, mSupportPlateCenterOffset, ref resultCode);
                        }

                        if (createdSinterFrame != null)
                        {
                            mCc.Model.GetUndoManager().CommitTransaction();
                        }
                        else
                        {
                            mCc.Model.GetUndoManager().RollbackTransaction();

                            commandMessage.MessageType = CommandMessage.MessageTypeEnum.Information;
                            string commandMessageString = string.Empty;

                            // Maps the failure code to a message; a code not covered by these
                            // cases leaves the string empty, and then no message box appears.
                            switch ((Sylenix.Dental.frameConstrInfo)resultCode)
                            {
                                case Sylenix.Dental.frameConstrInfo.notSuccessful:
                                    commandMessageString = MultiLanguageUtil.TranslateStringID("Command_SetSinterFrame_ErrorMessage", "Could not create sinter frame.");
                                    break;

                                case Sylenix.Dental.frameConstrInfo.noBlank:
                                    commandMessageString = MultiLanguageUtil.TranslateStringID("Command_SetSinterFrame_NoBlank", "No blank selected.");
                                    break;

                                case Sylenix.Dental.frameConstrInfo.tooFewElements:
                                    commandMessageString = MultiLanguageUtil.TranslateStringID("Command_SetSinterFrame_TooFewElements", "Number of part elements is not sufficient.");
                                    break;

                                case Sylenix.Dental.frameConstrInfo.millOutline:
                                    commandMessageString = MultiLanguageUtil.TranslateStringID("Command_SetSinterFrame_MillOutline", "Milling Outline is not suitable for sinter frame.");
                                    break;

                                case Sylenix.Dental.frameConstrInfo.falseParameter:
                                    commandMessageString = MultiLanguageUtil.TranslateStringID("Command_SetSinterFrame_FalseParameter", "Parameterisation is not suitable for sinter frame.");
                                    break;
                            }

                            if (!commandMessageString.Equals(string.Empty))
                            {
                                LocString title = new LocString("Msg_Title_Error", "Error");
                                Globals.ShowMessageBox(
                                    commandMessageString,
                                    new object[] { title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error });
                            }

                        }

                    }
                    catch (Exception ex)
                    {
                        // Exceptions from creation are caught here so the transaction is rolled
                        // back and the exception text is shown to the user.
                        mCc.Model.GetUndoManager().RollbackTransaction();
                        LocString title = new LocString("Msg_Title_Error", "Error");
                        Globals.ShowMessageBox(
                            ex.Message,
                            new object[] { title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error });
                    }
                }
                return;
            }

            Sylenix.Dental.SinterFrame frame = obj as Sylenix.Dental.SinterFrame;
            if (frame != null)
            {
                if (!frame.IsDeleted() && frame.NestedPart != null && frame.NestedPart.Part != null && !frame.NestedPart.IsDeleted() && frame.NestedPart.ProcessStatus != ProcessStatus.Unprocessed)
                {
                    // Selecting a frame: changes are unlocked, the selection is replaced by this
                    // frame alone without raising the changed event, and then it is locked again,
                    // so the Delete key acts on this frame.
                    mCc.Selection.DisableChanges = false;
                    mCc.Selection.EnableSelectionChangedEvent = false;
                    mCc.Selection.Clear();
                    mCc.Selection.Add(frame);
                    mCc.Selection.DisableChanges = true;
                    mCc.Selection.EnableSelectionChangedEvent = true;

                }
            }

        }

        public void MouseDblClick(object sender, MouseEventArgs e)
        {

        }

        public void KeyDown(object sender, KeyEventArgs e)
        {

            // Keys that KeyStroke does not consume go to the context's default handler; Escape and
            // Enter pass through as well, since KeyStroke returns false after ending the command.
            if (!KeyStroke(e.KeyData))
                if (mCc.Handler != null)
                    mCc.Handler.KeyDown(sender, e);
        }

        public override bool KeyStroke(Keys keyData)
        {

            // Delete is always consumed, even when no frame can be deleted. After a delete, the
            // selection goes back to the stored nested parts and mConSelectMode is cleared.
            if (keyData == Keys.Delete)
            {
                // delete currently selected sinter frame
                if (CommandHandler.GetInstance() != null && DeleteObject<SinterFrame>.CanBeExecuted(mCc))
                {
                    CommandHandler.GetInstance().CommandExe(new DeleteObject<SinterFrame>());
                    mConSelectMode = false;
                    ResetPartSelection(true);
                }
                return true;
            }
            else if (keyData == Keys.Escape || (mCommandEndOnReturn && keyData == Keys.Enter))
            {
                // Finish command
                FireCommandEnded();
            }
            // Reached for Escape, Enter and any other key alike, so the caller forwards them.
            return false;
        }

        #endregion

        #endregion

    }
}

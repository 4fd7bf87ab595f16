/*
 * Dental editing commands that share one lifecycle: static GetLabel and CanBeExecuted decide
 * whether a command is offered, PreExecute repeats those checks, Execute or the pushed input
 * handlers do the work, and FireCommandEnded reports completion. Scale correction and
 * user-defined-area category use modal dialogs. Support pin editing is interactive: it pushes
 * mouse and keyboard handlers onto the context's handler stack and holds an undo transaction open
 * from mouse press to mouse release. Screw channel merging requires both selected channels to lie
 * on one part. Region generation is a template whose subclasses each pass a different mode string
 * to GenerateBiteSplintParameters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Windows.Dialogs;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Utils;
using GRV10;
using InfoBox;

namespace qualaRen.Commands
{
    //////////////////////////////////////////////////////////////////////

    public class SetViewToOppositeMarginLineInsertDirection : SetViewToMarginLineInsertDirection
    {
        /// <summary>
        /// Passes true to the base constructor, which supplies the view rotation, and only replaces
        /// the message texts; UpdateImmediately is off, so the success or error text is not pushed
        /// while the command runs.
        /// </summary>
        public SetViewToOppositeMarginLineInsertDirection()
            : base(true)
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_SetViewToOppInsertDirection_ErrorMessage", "Could not rotate view to opposite insertion direction of preparation line.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_SetViewToOppInsertDirection_MainMessage", "View rotated to opposite insertion direction of preparation line.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.Info;
        }

        /// <summary>
        /// Declared with new because static members cannot be overridden, so only callers that
        /// resolve the label through this type get this text.
        /// </summary>
        public static new string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Prep_SetViewToInsertDirOpp", "Rotate view to opposite insertion direction");
        }
    };

    //////////////////////////////////////////////////////////////////////

    public class SetPartScaleCorrection : Command
    {
        /// <summary>
        /// No lock, error or success text is set, so only the message type is configured.
        /// </summary>
        public SetPartScaleCorrection()
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.Info;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Command_SetPartScaleCorrection", "Set scale correction from part");
        }

        /// <summary>
        /// A null context or model is rejected before the selection query, so StatusUtil never sees
        /// a context without a model; more than one selected part also gives false.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (cc == null || cc.Model == null)
            {
                return false;
            }
            if (!StatusUtil.IsExactlyOneFreeObjectSelected<NestedPart>(cc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Repeats the enabling checks at run time so that Execute can rely on exactly one selected
        /// part.
        /// </summary>
        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the part's current correction, shows its X component in a dialog and, on OK,
        /// writes the entered value to all three axes; Cancel ends the command and still returns
        /// true, while an exception shows a message box, switches the message to Error and returns
        /// false.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            try
            {
                NestedPart nPart = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);
                if (nPart == null)
                {
                    return false;
                }

                Vector3d correction = nPart.GetScaleCorrection();
                // A part without a stored correction is shown as 0, and confirming that dialog
                // stores (0, 0, 0).
                if (correction == null)
                {
                    correction = new Vector3d(0.0, 0.0, 0.0);
                }

                using (GenericDataDialog dlg = new GenericDataDialog(GetLabel(cc), false, true))
                {
                    CustomNumericUpDownControl scaling = (CustomNumericUpDownControl)
                        dlg.DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("Math_Scaling", "Scaling"), "", typeof(CustomNumericUpDownControl), "", Globals.CustomTableLayoutPanelRowHeight, true);

                    scaling.ValMode = CustomNumericUpDownControl.ValidationMode.DecimalPositive;

                    // The number of decimal places follows the scale code settings, so the dialog
                    // rounds to the same precision the scale codes use.
                    scaling.DecimalPlaces = ScaleCodeManager.ScaleCodeDecimalPlaces();
                    scaling.Minimum = (decimal)0.0;
                    // The upper bound is a 28-digit decimal literal that fits below
                    // decimal.MaxValue, so the range is in effect limited only by the validation
                    // mode, which rejects negative input.
                    scaling.Maximum = 9999999999999999999999999999m;
                    scaling.Increment = (decimal)0.01;
                    // Only X is edited: a stored (1.02, 1.03, 1.04) opens the dialog at 1.02, and
                    // pressing OK without changes sets all three axes to 1.02.
                    scaling.Value = (decimal)correction.X;
                    dlg.DataPanel.ControlWithInitFocus = scaling;

                    if (dlg.ShowDialog(Globals.GetApplicationForm()) == DialogResult.OK)
                    {
                        double dCorrection = (double)scaling.Value;
                        nPart.SetScaleCorrection(dCorrection, dCorrection, dCorrection);
                    }
                    else
                    {
                        // Cancel is not a failure: the command ends normally and the part is left
                        // untouched.
                        FireCommandEnded();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                LocString errorTitle = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, errorTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
                return false;
            }

            FireCommandEnded();
            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
        }
    };

    //////////////////////////////////////////////////////////////////////

    public class MoveSLMSupportPin : Move
    {
        /// <summary>
        /// The selected support structure, captured in PreExecute; its NestedPart is what the edit
        /// control works on.
        /// </summary>
        protected SLMSupportStructure mSLMSS = null;
        /// <summary>
        /// Owned by this command: created and attached in PreExecute, and detached and disposed in
        /// PostExecute or Dispose. It is set to null when an edit cannot start, which stops all
        /// later handler work.
        /// </summary>
        protected SLMSupportPinEditControl mSLMSupportPinEditControl = null;
        /// <summary>
        /// Guards Dispose(bool) so that the edit control and the base class are released only once,
        /// whether Dispose or the finalizer runs first.
        /// </summary>
        private bool mHasBeenDisposed = false;

        public MoveSLMSupportPin()
        {
            // Object tooltips are on, and the instruction text is refreshed immediately so the
            // user sees it while clicking.
            mShowObjectToolTipInformation = true;
            commandMessage.UpdateImmediately = true;
            commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID("Command_Move_SLMSupportPin", "Click on point of preparation curve, hold and move for refinement - Click middle mouse button to delete point.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.Info;
        }

        public static new string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_SLMSupportPin_Edit", "Edit support pin");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            // A null context goes straight to StatusUtil here, because no separate null check
            // comes first.
            if (!StatusUtil.IsExactlyOneFreeObjectSelected<SLMSupportStructure>(cc))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Besides the enabling check, this needs a scene and an owning part that is not Processed;
        /// it then builds the edit control and pushes four handlers. The mouse-up handler is pushed
        /// later, only while a left-button drag is in progress.
        /// </summary>
        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }

            if (cc.Scene == null)
            { 
                return false;
            }

            mSLMSS = StatusUtil.ExactlyOneFreeObjectSelected<SLMSupportStructure>(cc);
            mCc = cc;

            if (mSLMSS != null)
            {
                NestedPart nPartLower = mSLMSS.NestedPart;

                // Structures with no part, or whose part has already been processed, are refused,
                // so the command never starts on them.
                if ((nPartLower == null) || (nPartLower.ProcessStatus == ProcessStatus.Processed))
                {
                    return false;
                }

                mSLMSupportPinEditControl = new SLMSupportPinEditControl(nPartLower, mSLMSS, (Scene)cc.Scene);
                mSLMSupportPinEditControl.Size = 0.5;
                mSLMSupportPinEditControl.AttachToScene();
            }

            // Every push here has a matching pop in PostExecute, guarded by the same field being
            // non-null, so the stack is returned to the state it had before the command.
            mMouseMoveHandler = new MouseEventHandler(this.MouseMove);
            cc.KbMHandlerStack.PushMouseMoveHandler(mMouseMoveHandler);
            mMouseLMouseDownHandler = new MouseEventHandler(this.LMouseDown);
            cc.KbMHandlerStack.PushMouseDownHandler(mMouseLMouseDownHandler);
            mKeyDownHandler = new KeyEventHandler(this.KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler);
            mKeyUpHandler = new KeyEventHandler(this.KeyUp);
            cc.KbMHandlerStack.PushKeyUpHandler(mKeyUpHandler);

            // Paired with the removal at the start of PostExecute; without it, the handler would
            // keep the command alive after it ends.
            cc.Selection.Changed += Selection_Changed;

            return true;
        }

        /// <summary>
        /// Teardown order: stop listening for selection changes, remove temporary drawables from
        /// the scene, optionally cancel, release the edit control, then pop only the handlers this
        /// command still holds.
        /// </summary>
        public override void PostExecute(CommandContext cc)
        {
            cc.Selection.Changed -= Selection_Changed;
            if (mTmpEnts != null)
            {
                // Entries that are not Drawable are skipped but still cleared from the list with
                // the rest.
                foreach (Object obj in mTmpEnts)
                {
                    Drawable d = obj as Drawable;
                    if (d != null)
                    {
                        ((Scene)cc.Scene).RemoveEntity(d);
                        d.Dispose();
                        d = null;
                    }
                }
                mTmpEnts.Clear();
            }

            // Cancel runs only when interrupt means cancel and the edit control still exists;
            // after a failed StartModify the control is already null, so nothing is cancelled.
            if (mCancelOnInterrupt)
            {
                if (mSLMSupportPinEditControl != null)
                {
                    CancelCommand();
                }
            }

            if (mSLMSupportPinEditControl != null)
            {
                mSLMSupportPinEditControl.DetachFromScene();
                mSLMSupportPinEditControl.Dispose();
            }
            mSLMSupportPinEditControl = null;

            // Popping a handler that was never pushed would remove an entry another command owns,
            // so each pop depends on its field; the mouse-up field is non-null only if a drag was
            // interrupted before the button was released.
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
        }

        /// <summary>
        /// Without the left button the cursor only highlights nearby pins (tolerance 4); with it
        /// held, the active pin is dragged. Window coordinates are cast to uint for the control.
        /// </summary>
        public override void MouseMove(object sender, MouseEventArgs e)
        {
            if (mSLMSupportPinEditControl != null)
            {
                if (e.Button != MouseButtons.Left)
                {
                    mSLMSupportPinEditControl.Hover((uint)e.X, (uint)e.Y, 4);
                }
                else
                {
                    mSLMSupportPinEditControl.Modify((uint)e.X, (uint)e.Y);
                }
            }
        }

        /// <summary>
        /// The middle button tries to erase a point under its own transaction: commit if erased,
        /// otherwise roll back and let panning or rotation take the click. If neither takes it, the
        /// click falls through to the non-left branch and reaches the general handler. A left press
        /// opens the drag transaction that LMouseUp closes.
        /// </summary>
        public override void LMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                if (mSLMSupportPinEditControl != null)
                {
                    mCc.Model.GetUndoManager().StartTransaction();
                    try
                    {
                        // Erasing uses the same tolerance of 4 as hovering, so a point that is
                        // highlighted can be erased.
                        if (mSLMSupportPinEditControl.ErasePoint((uint)e.X, (uint)e.Y, 4))
                        {
                            mCc.Model.GetUndoManager().CommitTransaction();
                            return;
                        }
                        else mCc.Model.GetUndoManager().RollbackTransaction();

                        if (mCc.ModelView.Handler.Panning(e) || mCc.ModelView.Handler.Rotating(e))
                        {
                            return;
                        }
                    }
                    catch
                    {
                        mCc.Model.GetUndoManager().RollbackTransaction();
                    }
                }
            }

            // All non-left buttons, including a middle click that erased nothing and was not used
            // for view navigation, go to the context's default handler.
            if (e.Button != MouseButtons.Left)
            {
                if (mCc.Handler != null)
                {
                    mCc.Handler.MouseDown(sender, e);
                }
                return;
            }

            // The mouse-up handler is pushed before StartModify, so the failure path below must
            // pop it again to keep the stack balanced.
            mMouseLMouseUpHandler = new MouseEventHandler(this.LMouseUp);
            mCc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);

            if (mSLMSupportPinEditControl != null)
            {
                // This transaction stays open through every MouseMove Modify call and is committed
                // in LMouseUp, so one whole drag becomes a single undo step.
                mCc.Model.GetUndoManager().StartTransaction();
                try
                {
                    // When nothing can be picked at the click position, the transaction is rolled
                    // back, the control is detached and dropped, and the command ends; PostExecute
                    // then skips the cancel and the detach because the field is null.
                    if (!mSLMSupportPinEditControl.StartModify((uint)e.X, (uint)e.Y, 4))
                    {
                        mCc.Model.GetUndoManager().RollbackTransaction();
                        if (mMouseLMouseUpHandler != null)
                        {
                            mCc.KbMHandlerStack.PopMouseUpHandler();
                        }
                        mMouseLMouseUpHandler = null;
                        mSLMSupportPinEditControl.DetachFromScene();
                        mSLMSupportPinEditControl = null;
                        FireCommandEnded();
                    }
                }
                catch
                {
                    mCc.Model.GetUndoManager().RollbackTransaction();
                }
            }
        }

        /// <summary>
        /// Pairs with the left press: pops the temporary mouse-up handler, lets the control finish
        /// the drag, then commits the transaction opened in LMouseDown, or rolls it back if
        /// finishing throws. Other buttons go to the default handler.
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

            if (mMouseLMouseUpHandler != null)
            {
                mCc.KbMHandlerStack.PopMouseUpHandler();
            }
            mMouseLMouseUpHandler = null;
 
            try
            {
                if (mSLMSupportPinEditControl != null)
                {
                    mSLMSupportPinEditControl.EndModify((uint)e.X, (uint)e.Y);
                }
                mCc.Model.GetUndoManager().CommitTransaction();
            }
            catch
            {
                mCc.Model.GetUndoManager().RollbackTransaction();
            }
            // Set after the drag ends, whichever way the transaction closed.
            mAnythingCommitted = true;
        }

        /// <summary>
        /// Key presses are handed to the default handler unchanged; this command acts only on key
        /// release.
        /// </summary>
        public override void KeyDown(object sender, KeyEventArgs e)
        {
            if (mCc.Handler != null)
            {
                mCc.Handler.KeyDown(sender, e);
            }
        }

        /// <summary>
        /// Delete acts on release, not on press, and removes the current pin through the edit
        /// control; it does nothing once the control has been dropped.
        /// </summary>
        public override void KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (mSLMSupportPinEditControl != null)
                {
                    mSLMSupportPinEditControl.DeletePin();
                }
            }
        }

        /// <summary>
        /// Escape ends the command and is reported as consumed; any other key returns false so that
        /// other handlers can process it.
        /// </summary>
        public override bool KeyStroke(Keys key)
        {
            if (key == Keys.Escape)
            {
                FireCommandEnded();
                return true;
            }

            return false;
        }

        #region IDisposable Members

        /// <summary>
        /// The finalizer passes false, so the edit control is not touched from the finalizer
        /// thread; only the base cleanup runs.
        /// </summary>
        ~MoveSLMSupportPin()
        {
            Dispose(false);
        }

        /// <summary>
        /// After explicit disposal the finalizer is suppressed, since nothing is left for it to
        /// release.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Once mHasBeenDisposed is set, repeated calls return at once. A true flag also disposes
        /// the edit control, and base.Dispose receives the same flag.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (mSLMSupportPinEditControl != null)
                {
                    mSLMSupportPinEditControl.Dispose();
                    mSLMSupportPinEditControl = null;
                }
            }

            mHasBeenDisposed = true;

            base.Dispose(disposing);
        }
        #endregion
    };

    //////////////////////////////////////////////////////////////////////

    public class SetPreplineTypeUserDefArea : SetPreplineType
    {
        /// <summary>
        /// Selects the prep line type this command applies through the base class.
        /// </summary>
        public SetPreplineTypeUserDefArea()
        {
            mSetType = PrepLineType.UserDefArea;
        }

        /// <summary>
        /// The stable identifier of this command.
        /// </summary>
        public override string GetCommandIdentifier()
        {
            return "PrepTypeUserDefArea";
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Dental_UserDefArea", "User-defined area");
        }

        /// <summary>
        /// Adds a check on top of the base conditions: hyperDENT.cl must return true for "uareas",
        /// or the command is unavailable.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (!SetPreplineType.CanBeExecuted(cc))
            {
                return false;
            }

            if (!hyperDENT.cl("uareas"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only when the command is available and the one selected prep line already has the
        /// user-defined-area type; no selection or more than one gives false.
        /// </summary>
        public static bool IsCommandGoalActive(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }

            PrepLine prepline = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);
            if (prepline == null)
            {
                return false;
            }
            else
                return (prepline.Type == PrepLineType.UserDefArea);


        }

        /// <summary>
        /// When mPrep is set, a category dialog runs inside an undo transaction first. OK stores
        /// the category and commits, then the type is set; Cancel rolls back and ends the command
        /// without changing the type. With no mPrep, only the type is set.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            try
            {
                if (mPrep != null)
                {
                    mModel.GetUndoManager().StartTransaction();
                    using (GenericDataDialog dialog = new GenericDataDialog(MultiLanguageUtil.TranslateStringID("Dental_UserDefArea", "User-defined area"), (int)Math.Round((double)Globals.StandardDataPanelWidth), (int)(Globals.StandardDataPanelLabelColumnWidth / 2), 0, false, true))
                    {
                        using (Globals.SetFormIcon(dialog, "ShowSelectionEditPanel.bmp"))
                        {

                            CustomNumericUpDownControl categoryControl = (CustomNumericUpDownControl)
                                dialog.DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("General_Category", "Category"),
                                string.Empty, typeof(CustomNumericUpDownControl), (decimal)mPrep.Category,
                                Globals.CustomTableLayoutPanelRowHeight, true);
                            // If the row cannot be created, no dialog appears, the empty
                            // transaction is committed, and execution goes on to set the type.
                            if (categoryControl != null)
                            {
                                // The category must be an integer from 1 to 1,000,000, so an
                                // existing category of 0 cannot be confirmed unchanged.
                                categoryControl.Minimum = 1;
                                categoryControl.Maximum = 1000000;

                                DialogResult result = DialogUtil.ShowModalDialog(dialog, Globals.GetApplicationForm());

                                if (result == DialogResult.OK)
                                {
                                    // The decimal is cast to int, which truncates toward zero; an
                                    // entry of 3.7 would be stored as 3.
                                    mPrep.Category = (int)categoryControl.Value;                                  
                                }
                                else
                                {
                                    mModel.GetUndoManager().RollbackTransaction();
                                    FireCommandEnded();
                                    return true;
                                }
                            }
                        }
                    }
                    mModel.GetUndoManager().CommitTransaction();
                }
            }
            catch (Exception e)
            {
                // Errors from the dialog or the category assignment roll back the category change
                // and end the command with false; the type is not changed.
                mModel.GetUndoManager().RollbackTransaction();
                LocString errorTitle = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, errorTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                FireCommandEnded();
                return false;
            }

            return ExecuteSetPrepLineType(cc);
        }

    };

    //////////////////////////////////////////////////////////////////////

    public class SetPreplineTypeToothpocket : SetPreplineType
    {
        /// <summary>
        /// Selects the tooth pocket type that ExecuteSetPrepLineType applies.
        /// </summary>
        public SetPreplineTypeToothpocket()
        {
            mSetType = PrepLineType.Toothpocket;
        }

        public override string GetCommandIdentifier()
        {
            return "PrepTypeToothpocket";
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Dental_Toothpocket", "Tooth pocket");
        }

        /// <summary>
        /// Unlike the user-defined area, this type needs no check beyond the base conditions.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (!SetPreplineType.CanBeExecuted(cc))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Active only when exactly one prep line is selected and it is already a tooth pocket.
        /// </summary>
        public static bool IsCommandGoalActive(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }

            PrepLine prepline = StatusUtil.ExactlyOneFreeObjectSelected<PrepLine>(cc);
            if (prepline == null)
            {
                return false;
            }
            else
                return (prepline.Type == PrepLineType.Toothpocket);
        }

        /// <summary>
        /// No dialog: the type is applied directly.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            return ExecuteSetPrepLineType(cc);
        }
    };


    //////////////////////////////////////////////////////////////////////

    public class MergeScrewChannels : Command
    {
        /// <summary>
        /// The lookup ID is "...", so the result depends on how that ID resolves, with "Merge screw
        /// channels" as the fallback text.
        /// </summary>
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("...", "Merge screw channels");
        }

        /// <summary>
        /// Requires model and view, exactly two selected channels that GetScrewChannels accepts
        /// (both on the same part), and neither of them angled.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (cc == null || cc.Model == null || cc.ModelView == null)
            {
                return false;
            }

            List<ScrewChannel> channels = GetScrewChannels(cc);
            if (channels == null || channels.Count == 0)
            {
                return false;
            }
            if (channels.Count != 2)
            {
                return false;
            }
            if (channels[0].IsAngledScrewChannel || channels[1].IsAngledScrewChannel)
            {
                return false;
            }

            return true;
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Execution trusts PreExecute for the two-channel and non-angled rules. It finds the part
        /// holding the first channel and asks that part to merge the list; errors show a box and
        /// still end with true.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            try
            {
                List<ScrewChannel> channels = GetScrewChannels(cc);
                if (channels == null || channels.Count == 0)
                {
                    FireCommandEnded();
                    return false;
                }

                NestedPart[] nPartList = cc.Model.GetParts();
                NestedPart nPart = null;

                // The break leaves only the inner loop, so the scan continues over all parts and
                // the last part found holding channels[0] wins.
                foreach (NestedPart nP in nPartList)
                {
                    if (nP != null && nP.Part != null)
                    {
                        ScrewChannel[] channelsOnPart = nP.Part.GetAllScrewChannels();
                        if (channelsOnPart != null && channelsOnPart.Length > 0)
                        {
                            foreach (ScrewChannel channelOnPart in channelsOnPart)
                            {
                                if (channelOnPart != null && channelOnPart == channels[0])
                                {
                                    nPart = nP;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (nPart == null || nPart.Part == null)
                {
                    FireCommandEnded();
                    return false;
                }

                nPart.MergeScrewChannels(channels);
                FireCommandEnded();
                return true;
            }
            catch (Exception e)
            {
                LocString errorTitle = new LocString("Msg_Title_Error", "Error");
                // This overload takes InformationBox enums, unlike the other error boxes here,
                // which use MessageBox enums.
                Globals.ShowMessageBox(e.Message, errorTitle.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
            }
            FireCommandEnded();
            return true;
        }

        /// <summary>
        /// Returns the selected channels only if every non-null one is found on some part and all
        /// of them are on the same part; otherwise returns null. For example, A and B both on part
        /// P returns [A, B]; A on P and B on Q returns null; a channel on no part returns null.
        /// </summary>
        private static List<ScrewChannel> GetScrewChannels(CommandContext cc)
        {
            List<ScrewChannel> channels = StatusUtil.AtLeastOneFreeObjectSelected<ScrewChannel>(cc);
            if (channels == null || channels.Count == 0)
            {
                return null;
            }

            NestedPart[] nPartList = cc.Model.GetParts();
            NestedPart nPart = null;

            foreach (ScrewChannel channel in channels)
            {
                if (channel != null)
                {
                    NestedPart nPartTmp = null;
                    
                    foreach (NestedPart nP in nPartList)
                    {
                        if (nP != null && nP.Part != null)
                        {
                            ScrewChannel[] channelsOnPart = nP.Part.GetAllScrewChannels();
                            if (channelsOnPart != null && channelsOnPart.Length > 0)
                            {
                                foreach (ScrewChannel channelOnPart in channelsOnPart)
                                {
                                    if (channelOnPart != null && channelOnPart == channel)
                                    {
                                        nPartTmp = nP;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // A selected channel that no part holds makes the whole selection invalid.
                    if (nPartTmp == null)
                    {
                        return null;
                    }

                    // The first channel that is found fixes the reference part; every later
                    // channel must resolve to that same part.
                    if (nPart == null)
                    {
                        nPart = nPartTmp;
                    }
                    else if (nPartTmp != nPart)
                    {
                        return null;
                    }
                }
            }

            return channels;
        }
    };


    /// <summary>
    /// Template for region generation. Subclasses supply only GenerateData, and all of them inherit
    /// this label and these enabling rules.
    /// </summary>
    public class GenerateRegions : Command
    {
        public GenerateRegions()
        {
            // Interruptible, and an interrupt does not cancel it.
            mCanBeInterrupted = true;     
            mCancelOnInterrupt = false;
        }
        
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("...", "Set bite splint parameters");
        }

        /// <summary>
        /// Unavailable while an operation window is open. That check does not use the context, so
        /// it comes before the null check.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }

            if (cc == null)
            {
                return false;
            }

            if (!StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>(cc))
            {
                return false;
            }

            return true;
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }

            mCc = cc;
            return true;
        }

        /// <summary>
        /// Runs GenerateData once per selected part, pairing each part with the first selected prep
        /// line whose ID matches one of that part's prep lines, or null if none matches. Only the
        /// last part's result is returned: parts returning true and then false give false.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            bool generatedData = false;
            try
            {
                List<NestedPart> selParts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);
                if (selParts != null)
                {
                    foreach (NestedPart nPart in selParts)
                    {
                        if (nPart != null && nPart.Part != null)
                        {
                           
                            PrepLine selprep = null;
                            // The selected prep lines are queried again for each part, so every
                            // part picks its own match from the same selection.
                            List<PrepLine> allprep = StatusUtil.AtLeastOneFreeObjectSelected<PrepLine>(cc);
                            if (allprep != null)
                            {
                                foreach (PrepLine prep in allprep)
                                {
                                    if (prep != null)
                                    {

                                        List<PrepLine> prepLines = new List<PrepLine>(nPart.Part.GetPrepLines());
                                        if (prepLines != null)
                                        {
                                            foreach (PrepLine prepline in prepLines)
                                            {
                                                if (prepline != null && prepline.ID == prep.ID)
                                                {
                                                    selprep = prepline;
                                                    break;
                                                }
                                            }
                                        }

                                        // Stops at the first selected prep line that has a match
                                        // on this part; later selected lines are ignored for it.
                                        if(selprep!=null)
                                        break;
                                    }
                                }
                            }

                            generatedData = GenerateData(nPart, selprep);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                LocString errorTitle = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(e.Message, errorTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            FireCommandEnded();
            return generatedData;
        }

        public override void PostExecute(CommandContext cc)
        {
        }

        /// <summary>
        /// The base generates nothing and reports false, so using GenerateRegions directly always
        /// returns false.
        /// </summary>
        protected virtual bool GenerateData(NestedPart nPart, PrepLine selprep)
        {
            return false;
        }



        
    };

    /// <summary>
    /// Bite splint regions: passes the "BiteSplint" mode.
    /// </summary>
    public class GenerateBiteSplintRegions : GenerateRegions
    {
      
        protected override bool GenerateData(NestedPart nPart, PrepLine preSelectedPrep)
        {
            return nPart.GenerateBiteSplintParameters(preSelectedPrep, "BiteSplint");
        }

    };

    /// <summary>
    /// Passes the "BiteSplintToothGaps" mode to the same part routine.
    /// </summary>
    public class GenerateBiteSplintToothGapsRegions : GenerateRegions
    {

        protected override bool GenerateData(NestedPart nPart, PrepLine preSelectedPrep)
        {
            return nPart.GenerateBiteSplintParameters(preSelectedPrep, "BiteSplintToothGaps");
        }

    };

    /// <summary>
    /// Passes the "FullDenture" mode.
    /// </summary>
    public class GenerateFullDentureRegions : GenerateRegions
    {

        protected override bool GenerateData(NestedPart nPart, PrepLine preSelectedPrep)
        {
            return nPart.GenerateBiteSplintParameters(preSelectedPrep, "FullDenture");
        }

    };

    /// <summary>
    /// Passes the "CClipXYRegionFromMesh" mode.
    /// </summary>
    public class CClipXYRegionFromMesh : GenerateRegions
    {

        protected override bool GenerateData(NestedPart nPart, PrepLine preSelectedPrep)
        {
            return nPart.GenerateBiteSplintParameters(preSelectedPrep, "CClipXYRegionFromMesh");
        }

    };

    /// <summary>
    /// Passes the "CEquatorlinesFromMesh" mode.
    /// </summary>
    public class CEquatorlinesFromMesh : GenerateRegions
    {

        protected override bool GenerateData(NestedPart nPart, PrepLine preSelectedPrep)
        {
            return nPart.GenerateBiteSplintParameters(preSelectedPrep, "CEquatorlinesFromMesh");
        }

    };

    /// <summary>
    /// Passes the "COffset2dPolyline" mode; like its siblings, it differs from them only in this
    /// string.
    /// </summary>
    public class COffset2dPolyline : GenerateRegions
    {

        protected override bool GenerateData(NestedPart nPart, PrepLine preSelectedPrep)
        {
            return nPart.GenerateBiteSplintParameters(preSelectedPrep, "COffset2dPolyline");
        }

    };


};

/*
 * Lets the user change the type of the selected free nested parts through a dialog. CanBeExecuted,
 * which PreExecute reuses, requires that no operation window is showing and that at least one free
 * NestedPart is selected. Execute fetches those parts again and shows ChangeObjectTypeDialog
 * modally. On OK it fills the success text with the first part's type. Any exception is shown in
 * an error box, and on every path the command ends and returns true.
 */
using System;
using System.Collections.Generic;

using Sylenix.Dental;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Windows.Dialogs;
using Sylenix.Utils;

namespace qualaRen.Commands
{
    public class ChangePartType : Command
    {
        /// <summary>
        /// Passed straight to the dialog; it stays true unless the second constructor supplies
        /// another value.
        /// </summary>
        private bool mInitWithDisabledApply;

        public ChangePartType()
        {
            mInitWithDisabledApply = true;
            commandMessage.UpdateImmediately = false;

            commandMessage.LockMessage = MultiLanguageUtil.TranslateStringID("Command_General_Locked", "Part is locked - please unlock.");
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_ChangePartType_ErrorMessage", "Could not change part type.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_ChangePartType_MainMessage", "Changed part type to '[p1]'.");
            // Starts as the dummy type, and Execute changes it only to error, so a completed
            // change keeps this type.
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.commandMessage_Dummy;
        }

        /// <summary>
        /// Chains to the default constructor first, so the messages are set before the flag is
        /// overwritten.
        /// </summary>
        public ChangePartType(bool initWithDisabledApply) : this()
        {
            mInitWithDisabledApply = initWithDisabledApply;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Dialog_ChangePartType", "Change type");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
                return false;

            return StatusUtil.IsAtLeastOneFreeObjectSelected<NestedPart>(cc);
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
                return false;

            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                List<NestedPart> freeObjects = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);
                // A null or empty list skips the dialog entirely but still reaches
                // FireCommandEnded.
                if (freeObjects != null && freeObjects.Count > 0)
                {
                    using (ChangeObjectTypeDialog dlg = new ChangeObjectTypeDialog(freeObjects, mInitWithDisabledApply))
                    {
                        using (valneVex.Globals.SetFormIcon(dlg, "ChangePartType.bmp"))
                        {
                            // Restores the stored placement under the key changeObjectTypeDialog.
                            // The width is the standard data panel width rounded to an integer,
                            // and the label column is half the standard label column width.
                            DialogUtil.InitDialogPositionAndSize("changeObjectTypeDialog", dlg, -1, -1, (int)Math.Round((double)valneVex.Globals.StandardDataPanelWidth), (int)(valneVex.Globals.StandardDataPanelLabelColumnWidth * 0.5f));

                            System.Windows.Forms.DialogResult result = DialogUtil.ShowModalDialog(dlg, Globals.GetApplicationForm());
                            // Saved before the result is checked, so position and size persist
                            // after Cancel as well.
                            DialogUtil.SaveDialogPositionAndSize("changeObjectTypeDialog", dlg);
                            if (result == System.Windows.Forms.DialogResult.OK)
                            {
                                //Update single object result message.
                                LocString msg = new LocString(commandMessage.SuccessMessage);
                                // For a part type named T, the lookup uses the ID Dental_T with T
                                // as fallback, giving "Changed part type to 'T'." Only the first
                                // part's type is used, even when several parts are selected.
                                msg.InsertParameter("p1", MultiLanguageUtil.TranslateStringID("Dental_" + freeObjects[0].Part.Type, freeObjects[0].Part.Type.ToString()));
                                // Replaces the stored template, including its [p1] placeholder,
                                // with the filled text.
                                commandMessage.SuccessMessage = msg.GetString();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LocString locTitle = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(e.Message, new object[] { locTitle.GetString(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error });
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.commandMessage_Error;
            }

            FireCommandEnded();

            return true;
        }
    }
}

// Language Support
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;
using System;
using System.Collections.Generic;
using System.Text;
using Sylenix.Dental;
using InfoBox;

namespace qualaRen.Commands
{
    /// <summary>
    /// Class SetPartLock.
    /// </summary>
    public class SetPartLock : Command
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SetPartLock()
        {
            // Sets the localized message texts once per instance, so that Execute can later
            // overwrite SuccessMessage with a version naming the part.
            SetInformationMessages();
        }

        /// <summary>
        /// SuccessMessage holds the unlock text and SupportMessage holds the lock text. Both
        /// contain a '[p1]' placeholder that Execute fills with a part name.
        /// </summary>
        private void SetInformationMessages()
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_SetPartLock_ErrorMessage", "Could not change part lock.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_SetPartLock_MainMessage", "Part '[p1]' unlocked.");
            commandMessage.SupportMessage = MultiLanguageUtil.TranslateStringID("Command_SetPartLock_SupportMessage", "Part '[p1]' locked.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.UserRemark;
        }

        /// <summary>
        /// GetLabel.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns>System.String.</returns>
        public static String GetLabel(CommandContext cc)
        {
            // Picks the menu text from the same test that Execute uses to choose between unlocking
            // and locking, so the label always matches the action that will run.
            if (AreSelectedPartsLocked(cc))
            {
                return MultiLanguageUtil.TranslateStringID("Menu_Part_RemoveLock", "Remove part lock");
            }
            else
            {
                return MultiLanguageUtil.TranslateStringID("Menu_Part_Lock", "Lock part");
            }
        }

        /// <summary>
        /// GetIconName.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns>System.String.</returns>
        public static String GetIconName(CommandContext cc)
        {
            // Returns an icon name for the opposite state: "SetPartUnlock" when the selection
            // counts as locked, and "SetPartLock" otherwise.
            if (AreSelectedPartsLocked(cc))
            {
                return "SetPartUnlock";
            }
            else
            {
                return "SetPartLock";
            }
        }

        /// <summary>
        /// Determines whether this instance can be executed the specified cc.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns><c>true</c> if this instance can be executed; otherwise, <c>false</c>.</returns>
        public static bool CanBeExecuted(CommandContext cc)
        {
            // Blocks the command while an operation window is open.
            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }

            // Selected entries that are null or deleted are skipped. Only live parts take part in
            // the checks below.
            List<NestedPart> selectedParts = StatusUtil.AtLeastOneObjectSelected<NestedPart>(cc);
            NestedPart part = null;

            foreach (NestedPart nestedPart in selectedParts)
            {
                if (nestedPart != null && !nestedPart.IsDeleted())
                {
                    // One system-locked part anywhere in the selection disables the command for
                    // the whole selection.
                    if (nestedPart.GetSystemLocked()) return false;
                    // The first live part becomes the reference. Each later part must match it on
                    // whether its ProcessStatus is Unprocessed. For example, one Unprocessed part
                    // plus one part in any other status returns false, so a mixed selection can
                    // never be toggled.
                    if (part == null) part = nestedPart;
                    else if (part.ProcessStatus == ProcessStatus.Unprocessed && nestedPart.ProcessStatus != ProcessStatus.Unprocessed ||
                        part.ProcessStatus != ProcessStatus.Unprocessed && nestedPart.ProcessStatus == ProcessStatus.Unprocessed) return false;
                }
            }
            // Returns false when the selection has no live part, for example when every selected
            // part is deleted.
            if (part == null) return false;

            return true;
        }

        /// <summary>
        /// Determines whether [are selected parts locked] [the specified cc].
        /// </summary>
        /// <param name="cc">The cc.</param>
        /// <returns><c>true</c> if [are selected parts locked] [the specified cc]; otherwise, <c>false</c>.</returns>
        public static bool AreSelectedPartsLocked(CommandContext cc)
        {
            // The short-circuit runs CanBeExecuted first, which guarantees the list has at least
            // one entry before [0] is read. Because CanBeExecuted also forces all live parts to
            // agree on Unprocessed versus not, the first element's status is taken for the whole
            // selection. The selection counts as locked exactly when that status is Unprocessed.
            return CanBeExecuted(cc) && StatusUtil.AtLeastOneObjectSelected<NestedPart>(cc)[0].ProcessStatus == ProcessStatus.Unprocessed;
        }
        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <param name="cc">The cc.</param>
        /// <returns>System.String.</returns>
        public static string GetTitle(CommandContext cc)
        {
            // Returns an empty title when the command cannot run. Otherwise it uses the same
            // string IDs as GetLabel, only with a shorter fallback text for removing the lock.
            if (CanBeExecuted(cc))
            {
                if (AreSelectedPartsLocked(cc))
                {
                    return MultiLanguageUtil.TranslateStringID("Menu_Part_RemoveLock", "Remove lock");
                }
                else
                {
                    return MultiLanguageUtil.TranslateStringID("Menu_Part_Lock", "Lock part");
                }
            }
            return "";
        }

        /// <summary>
        /// Always call at start of Execute.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns><c>true</c> if this instance can be executed; otherwise, <c>false</c>.</returns>
        public override bool PreExecute(CommandContext cc)
        {
            // The context is stored only after the executability check passes, so a rejected call
            // leaves mCc untouched.
            if (!CanBeExecuted(cc))
            {
                return false;
            }
            mCc = cc;
            return true;
        }

        /// <summary>
        /// PostExecute.
        /// </summary>
        /// <param name="cc">The command context.</param>
        public override void PostExecute(CommandContext cc)
        {

        }

        /// <summary>
        /// Execute.
        /// </summary>
        /// <param name="cc">The command context.</param>
        /// <returns><c>true</c> if this instance can be executed; otherwise, <c>false</c>.</returns>
        public override bool Execute(CommandContext cc)
        {
            try
            {
                InformationBoxResult result;
                // The branch is re-evaluated at execution time from the current selection, not
                // from the label shown earlier.
                if (AreSelectedPartsLocked(cc))
                {
                    // The object array supplies the dialog title, a Yes/No button set and a
                    // question icon.
                    result = valneVex.Globals.ShowMessageBox(
                        MultiLanguageUtil.TranslateStringID("Form_Dialog_UnlockParts","Remove the lock from the selected parts?"),
                        new object[] { MultiLanguageUtil.TranslateStringID("Msg_Title_Warning","Warning"), InformationBoxButtons.YesNo, InformationBoxIcon.Question });
                    // Answering No changes no part and no message, but the command still ends
                    // below.
                    if (result == InformationBoxResult.Yes)
                    {
                        int unlockedParts = 0;
                        string partname = string.Empty;
                        List<NestedPart> selectedParts = StatusUtil.AtLeastOneObjectSelected<NestedPart>(cc);
                        foreach (NestedPart nestedPart in selectedParts)
                        {
                            if (nestedPart != null && !nestedPart.IsDeleted())
                            {
                                // A part counts as unlocked if either its tool-path flag or its
                                // user lock was cleared. Both flags are reset independently, so a
                                // part with only tool paths is also reported as unlocked.
                                bool unlocked = false;
                                if (nestedPart.GetToolPathsExist())
                                {
                                    nestedPart.SetToolPathsExist(false);
                                    unlocked = true;
                                }
                                if (nestedPart.GetUserLocked())
                                {
                                    nestedPart.SetUserLocked(false);
                                    unlocked = true;
                                }
                                if (unlocked)
                                {
                                    // Only the name of the last changed part is kept. That name is
                                    // used solely when exactly one part changed.
                                    partname = nestedPart.Part.Name;
                                    unlockedParts++;
                                }
                            }
                        }

                        // For example, one changed part named "A" turns "Part '[p1]' unlocked."
                        // into "Part 'A' unlocked.".
                        if (unlockedParts == 1 && partname != string.Empty)
                        {
                            LocString s = new LocString(commandMessage.SuccessMessage);
                            s.InsertParameter("p1", partname);
                            commandMessage.SuccessMessage = s.GetString();                            
                        }

                        else if (unlockedParts > 1)
                        {
                            // With two or more changed parts, the generic plural text replaces the
                            // template. With zero changed parts, neither branch runs and the
                            // message stays as set in SetInformationMessages.
                            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_SetPartLock_MainMessageMultiple", "Parts unlocked.");
                        }
                    }
                }
                else
                {
                    result = valneVex.Globals.ShowMessageBox(
                        MultiLanguageUtil.TranslateStringID("Form_Dialog_LockParts", "Lock the selected parts to prevent modification?"),
                        new object[] { MultiLanguageUtil.TranslateStringID("Msg_Title_Warning", "Warning"), InformationBoxButtons.YesNo, InformationBoxIcon.Question });
                    if (result == InformationBoxResult.Yes)
                    {
                        int lockedParts = 0;
                        string partname = string.Empty;
                        List<NestedPart> selectedParts = StatusUtil.AtLeastOneObjectSelected<NestedPart>(cc);
                        foreach (NestedPart nestedPart in selectedParts)
                        {
                            if (nestedPart != null && !nestedPart.IsDeleted())
                            {
                                // Every live selected part is locked and counted, including parts
                                // that were already user-locked.
                                nestedPart.SetUserLocked(true);
                                partname = nestedPart.Part.Name;
                                lockedParts++;
                            }
                        }

                        if (lockedParts == 1 && partname != string.Empty)
                        {
                            // The lock template is read from SupportMessage, but the filled text
                            // is written to SuccessMessage, the same field the unlock path writes
                            // to.
                            LocString s = new LocString(commandMessage.SupportMessage);
                            s.InsertParameter("p1", partname);
                            commandMessage.SuccessMessage = s.GetString();
                        }
                        else if (lockedParts > 1)
                        {
                            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_SetPartLock_SupportMessageMultiple", "Parts locked.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialogs or part calls is shown in an error box with its
                // message, and the command message type is switched to Error.
                LocString s = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(ex.Message, new object[] { s.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
            }
            // The command ends on every path: confirmed, declined or failed. Execute returns true
            // in each case.
            FireCommandEnded();
            return true;
        }

    }
}

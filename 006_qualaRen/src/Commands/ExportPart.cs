/*
 * Exports the selected part by letting the user choose an export script file and then a target
 * folder, and passing both to a PartExporter. CanBeExecuted enables the menu only when no
 * operation window is open, the "fileExportPartVisible" setting is not false, and exactly one free
 * NestedPart is selected whose part has an empty CodeId. PreExecute applies the same checks again.
 * Execute shows the two dialogs in order and stores each choice in AppGlobals, so the next run
 * starts from it. Cancelling either dialog ends the command as a success, and any exception is
 * shown in a message box and ends it as an error.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Windows.Dialogs;

namespace qualaRen.Commands
{
    /// <summary>
    /// This command exports a part via a script file into a folder.
    /// </summary>
    [CommandLabel("GetLabel")] // Get voice command and report label from this function...
    [CanBeExecuted("CanBeExecuted")] // Get enable/disable menu via this function...
    public class ExportPart : Command
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExportPart()
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID(
                    "Command_ExportPart_ErrorMessage",
                    "Could not export part."
                );
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID(
                    "Command_ExportPart_MainMessage",
                    "Part exported."
                );
            // The message type starts as Input. Execute later switches it to Success or Error
            // before FireCommandEnded reports the result.
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.Input;
        }


        /// <summary>
        /// Menu label of the command
        /// </summary>
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID(
                "Menu_Part_Export",
                "Export part");
        }

        /// <summary>
        /// Determines if the command can be executed in the given context.
        /// </summary>
        /// <param name="cc">Command context</param>
        /// <returns></returns>
        public static bool CanBeExecuted(CommandContext cc)
        {
            // The setting only hides the command when it is present and false; if it was never set
            // (null), the command stays available.
            if (StatusUtil.OperationWindowShowing()) return false;
            // Only show menu if related to activated 'visibility' property of the command.
            if (((AppGlobals) AppGlobals.Instance()).GetValue("fileExportPartVisible") != null)
                if (!((bool)((AppGlobals) AppGlobals.Instance()).GetValue("fileExportPartVisible")))
                    return false;

            // The command needs exactly one part: with two selected parts, Count is 2 and ret is
            // false.
            List <NestedPart> parts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);
            bool ret = parts.Count == 1;
            // Only parts whose CodeId is the empty string qualify, so a part with any code of
            // length 1 or more is rejected.
            if (ret)
                ret = parts[0].Part.CodeId().Length == 0;
            return ret;
        }

        /// <summary>
        /// Function used to check the command prior to execution.
        /// </summary>
        /// <param name="cc">Command context.</param>
        /// <returns>True if pre-execute prolog finished successfully.</returns>
        public override bool PreExecute(CommandContext cc)
        {
            // These are the same checks the menu uses, repeated when the command starts, so
            // Execute only runs with exactly one qualifying part.
            if (!CanBeExecuted(cc)) return false;

            return true;
        }

        /// <summary>
        /// Post execute function.
        /// </summary>
        /// <param name="cc"></param>
        public override void PostExecute(CommandContext cc)
        {
        }

        /// <summary>
        /// Open file dialog and export the first selected part.
        /// </summary>
        /// <param name="cc">Command context.</param>
        /// <returns>False, if the command execution was interrupted, true otherwise.</returns>
        public override bool Execute(CommandContext cc)
        {
            try
            {
                List<NestedPart> parts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);
                if (parts.Count == 0)
                {
                    // With nothing selected, Execute returns false and no dialog is opened.
                    return false;
                }
                // Index 0 is the only element, because CanBeExecuted required exactly one part.
                NestedPart theLastActivePart = parts[0];
                if (theLastActivePart == null) return false;

                string pathname;
                string folderPath;

                OpenFileDialog openFileDialog = new OpenFileDialog();
                try
                {
                    // `as string` yields null when the value is missing or is not a string, and
                    // the dialog then opens with no preset file name.
                    pathname = ((AppGlobals) AppGlobals.Instance()).GetValue("lastUsedExportPartScript") as string;
                    openFileDialog.FileName = pathname;
                    openFileDialog.Filter = "Export script file (*.fmscr)|*.fmscr";
                    openFileDialog.FilterIndex = 1;
                    openFileDialog.RestoreDirectory = true;
                    // Cancel is not an error: the main form is reactivated, the message type is
                    // set to Success, and the command ends and returns true before the folder
                    // dialog is shown.
                    if (valneVex.Windows.Dialogs.DialogUtil.ShowModalDialog(openFileDialog, Globals.GetApplicationForm()) !=
                        DialogResult.OK)
                    {
                        Globals.GetApplicationForm().Activate();
                        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
                        FireCommandEnded();
                        return true;
                    }

                    // The dialog keeps its single-selection default, so the chosen script is the
                    // first entry of FileNames.
                    string[] fileNames = openFileDialog.FileNames;
                    pathname = fileNames[0];
                    ((AppGlobals) AppGlobals.Instance()).SetValue("lastUsedExportPartScript", pathname);
                }
                finally
                {
                    // The finally block disposes the dialog on every path, including the early
                    // return after Cancel.
                    if (openFileDialog != null)
                        ((IDisposable)openFileDialog).Dispose();
                }

                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                try
                {
                    // The folder is remembered under its own key, separate from the script path,
                    // so each dialog restores its own last choice.
                    folderPath = ((AppGlobals) AppGlobals.Instance()).GetValue("lastUsedExportPartFolder") as string;
                    folderBrowserDialog.SelectedPath = folderPath;
                    if (valneVex.Windows.Dialogs.DialogUtil.ShowModalDialog(folderBrowserDialog, Globals.GetApplicationForm()) !=
                        DialogResult.OK)
                    {
                        Globals.GetApplicationForm().Activate();
                        commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
                        FireCommandEnded();
                        return true;
                    }
                    folderPath = folderBrowserDialog.SelectedPath;
                    ((AppGlobals) AppGlobals.Instance()).SetValue("lastUsedExportPartFolder", folderPath);
                }
                finally
                {
                    if (folderBrowserDialog != null)
                        ((IDisposable)folderBrowserDialog).Dispose();
                }

                // The export uses four inputs: the model, the part, the script path and the
                // folder.
                PartExporter exporter = new PartExporter(cc.Model, theLastActivePart, pathname, folderPath);
                try
                {
                    exporter.DoExport();
                    // Success is recorded only when DoExport returns without throwing. An
                    // exception skips this line and goes to the catch block below, after the
                    // finally block has disposed the exporter.
                    commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
                }
                finally
                {
                    if (exporter != null)
                        exporter.Dispose();
                }
            }
            catch (Exception e)
            {
                // The message box shows the exception text as its body and the localized "Error"
                // string as its title.
                LocString errorMsg = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(e.Message, new object[] { errorMsg.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand });
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
            }
            // After both success and a caught exception, Execute ends the command here and returns
            // true. Only the empty-selection case returns false.
            FireCommandEnded();
            return true;
        }
    }
}

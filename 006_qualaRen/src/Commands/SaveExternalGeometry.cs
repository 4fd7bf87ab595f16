using System;
using System.IO;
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
    /// This command asks for a 3d format and then saves the external geometry of the selected screw channel to a file.
    /// </summary>
    [CommandLabel("GetLabel")] // Get voice command and report label from this function...
    [CanBeExecuted("CanBeExecuted")] // Get enable/disable menu via this function...
    public class SaveExternalGeometry : Command
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SaveExternalGeometry()
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID(
                    "Command_..._ErrorMessage",
                    "Could not export external geometry."
                );
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID(
                    "Command_..._MainMessage",
                    "External geometry exported."
                );
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.Input;
        }


        /// <summary>
        /// Menu label of the command.
        /// </summary>
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID(
                "Menu_..._Export",
                "Export external geometry");
        }

        /// <summary>
        /// Determines if the command can be executed in the given context.
        /// </summary>
        /// <param name="cc">Command context</param>
        /// <returns></returns>
        public static bool CanBeExecuted(CommandContext cc)
        {
            // Enabled only for exactly one free screw channel that has external geometry to save.
            ScrewChannel sc = StatusUtil.ExactlyOneFreeObjectSelected<ScrewChannel>(cc);
            if (sc == null || sc.ExternalGeometry == null) return false;

            return true;
        }

        /// <summary>
        /// Function used to check the command prior to execution.
        /// </summary>
        /// <param name="cc">Command context.</param>
        /// <returns>True if pre-execute prolog finished successfully.</returns>
        public override bool PreExecute(CommandContext cc)
        {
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
        /// Open file dialog and save external geometry of the selected screw channel.
        /// </summary>
        /// <param name="cc">Command context.</param>
        /// <returns>False, if the command execution was interrupted, true otherwise.</returns>
        public override bool Execute(CommandContext cc)
        {
            try
            {
                ScrewChannel sc = StatusUtil.ExactlyOneFreeObjectSelected<ScrewChannel>(cc);
                // Returns without FireCommandEnded when the selection has gone, unlike the cancel
                // path below.
                if (sc == null || sc.ExternalGeometry == null) return false;

                string pathname;

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                try
                {

                    string directory =
                        ((AppGlobals) AppGlobals.Instance()).GetValue("lastUsedSaveExternalGeometryFolder") as string;
                    // Falls back to the interface geometry folder when no save folder has been
                    // remembered yet or it no longer exists.
                    if (!Directory.Exists(directory))
                    {
                        directory =
                            ((AppGlobals) AppGlobals.Instance()).GetValue("lastUsedInterfaceGeometryFolder") as string;
                    }
                    // The initial folder is set only when it exists. Otherwise the dialog's
                    // default is used.
                    if (Directory.Exists(directory))
                    {
                        saveFileDialog.InitialDirectory = directory;
                    }
                    // The geometry's own name is offered as the default file name.
                    saveFileDialog.FileName = sc.ExternalGeometry.Name;
                    saveFileDialog.Filter = Globals.InterfaceGeoFileFilter();
                    saveFileDialog.FilterIndex = 1;
                    saveFileDialog.RestoreDirectory = true;
                    // A cancelled dialog is not an error. The command ends and reports true.
                    if (valneVex.Windows.Dialogs.DialogUtil.ShowModalDialog(saveFileDialog, Globals.GetApplicationForm()) !=
                        DialogResult.OK)
                    {
                        FireCommandEnded();
                        return true;
                    }

                    // The dialog allows a single name only, so the first entry is the chosen path.
                    string[] fileNames = saveFileDialog.FileNames;
                    pathname = fileNames[0];
                    // remember last folder used for saving geometry objects
                    ((AppGlobals) AppGlobals.Instance()).SetValue("lastUsedSaveExternalGeometryFolder",
                                                                  Path.GetDirectoryName(saveFileDialog.FileName));
                }
                finally
                {
                    // Disposed in finally, so the dialog is released even if reading the globals
                    // throws.
                    if (saveFileDialog != null)
                        ((IDisposable)saveFileDialog).Dispose();
                }

                PartSaver saver = new PartSaver(sc.ExternalGeometry, pathname);
                // The saver is disposed even when DoSave throws. The exception then reaches the
                // outer catch.
                try
                {
                    saver.DoSave();
                    // Set to success only after DoSave returns without throwing.
                    commandMessage.MessageType = CommandMessage.MessageTypeEnum.Success;
                }
                finally
                {
                    if ((object) saver != null)
                        saver.Dispose();
                }
            }
            catch (Exception e)
            {
                LocString errorMsg = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(e.Message, new object[] { errorMsg.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand });
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
            }
            FireCommandEnded();
            return true;
        }
    }
}

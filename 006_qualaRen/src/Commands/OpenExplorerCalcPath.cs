using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using landaRex;

namespace qualaRen.Commands
{
    /// <summary>
    /// This command opens the windows explorer in the "calculation" folder inside the selected part's project folder.
    /// </summary>
    [CommandLabel("GetLabel")] // Get voice command and report label from this function...
    [CanBeExecuted("CanBeExecuted")] // Get enable/disable menu via this function...
    public class OpenExplorerCalcPath : Command
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public OpenExplorerCalcPath()
        {
            commandMessage.UpdateImmediately = false;
        }

        /// <summary>
        /// Menu label of the command.
        /// </summary>
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID(
                "CalcMerge_Selection_FolderCalculation",
                "Open calculation output folder");
        }

        /// <summary>
        /// Determines if the command can be executed in the given context.
        /// </summary>
        /// <param name="cc">Command context</param>
        /// <returns></returns>
        public static bool CanBeExecuted(CommandContext cc)
        {
            // A null context or model means nothing can be selected, so the menu entry is
            // disabled.
            if (cc == null || cc.Model == null) return false;


            NestedPart part = StatusUtil.ExactlyOneObjectSelected<NestedPart>(cc);

            // if there is no nested part or the nested part has no part -> no project folder can be found
            if (part == null || part.Part == null || part.ToolPathFolder == null || part.ToolPathFolder.Equals(String.Empty)) 
                return false;

            // Test if the calculation folder exists or not. If not (or if not tool path exists at all) -> cannot open empty explorer window
            String calcFolderPath = PathUtil.GetParentFolderPath(part.ToolPathFolder);
            // Disabled when no tool paths exist or the folder is gone, so Explorer never opens
            // somewhere empty or wrong.
            if (!part.GetToolPathsExist() || !Directory.Exists(calcFolderPath)) return false;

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
        /// Open Explorer window in calculation folder.
        /// </summary>
        /// <param name="cc">Command context.</param>
        /// <returns>False, if the command execution was interrupted, true otherwise.</returns>
        public override bool Execute(CommandContext cc)
        {
            try
            {
                // The selection is read again because it may have changed after CanBeExecuted ran.
                NestedPart activePart = StatusUtil.ExactlyOneObjectSelected<NestedPart>(cc);

                if (activePart == null || activePart.Part == null)
                {
                    FireCommandEnded();
                    return false;
                }

                String calcFolderPath = PathUtil.GetParentFolderPath(activePart.ToolPathFolder);
                if (!activePart.GetToolPathsExist() || !Directory.Exists(calcFolderPath))
                {
                    FireCommandEnded();
                    return false;
                }
                // The path is quoted so that folders with spaces reach Explorer as a single
                // argument.
                Process.Start("explorer.exe", "\"" + calcFolderPath + "\"");
            }
            catch (Exception e)
            {
                // Errors are shown to the user and marked on the command message rather than
                // thrown. The command still ends.
                LocString errorMsg = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(e.Message, new object[] { errorMsg.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Hand });
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.Error;
            }
            FireCommandEnded();
            return true;
        }
    }
}

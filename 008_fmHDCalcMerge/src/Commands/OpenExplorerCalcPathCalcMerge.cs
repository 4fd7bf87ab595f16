using System;
using System.Collections.Generic;
using System.Diagnostics;
using Sylenix.Utils;
using fmHDCalcMerge.UserControls;
using valneVex.AppLogic;
using valneVex.Commands;

namespace fmHDCalcMerge.Commands
{
   /// <summary>
   /// Low Level command implementation for opening calculation path in explorer.
   /// </summary>
   public class OpenExplorerCalcPathCalcMerge : Command
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      public OpenExplorerCalcPathCalcMerge()
         : base()
      {
      }

      /// <summary>
      /// Gets the label for the command.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>The command label.</returns>
      public static string GetLabel(CommandContext cc)
      {
         return MultiLanguageUtil.TranslateStringID("CalcMerge_MergeInteraction_Folder", "Open calculation output folder");
      }

      /// <summary>
      /// Ascertains whether the command can be run in the current context.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>True if the command can be executed.</returns>
      public static bool CanBeExecuted(CommandContext cc)
      {
         List<CalculationInstance> selectedFolders = fmHDCalcMerge.DataModels.ProjectLogic.GetSelectedProjectListObjects();
         // Enabled only when exactly one entry is selected, since only one folder can be opened.
         if (selectedFolders == null || selectedFolders.Count != 1)
         {
            return false;
         }
         return true;
      }

      /// <summary>
      /// Executes the command logic.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>True if the command executed successfully.</returns>
      public override bool Execute(CommandContext cc)
      {
         try
         {
            CalcDataGridView calcProjectView = Globals.GetCalcProjectView();
            if (calcProjectView != null)
            {
               // Reads the selection from the grid again and opens the first entry.
               List<CalculationInstance> objects = calcProjectView.SelectedObjects;
               if (objects != null && objects.Count > 0 && objects[0] != null)
               {
                  Process process = new Process();
                  process.StartInfo.FileName = "explorer.exe";
                  // The path is quoted so explorer treats a directory with spaces as one argument.
                  process.StartInfo.Arguments = "\"" + objects[0].DateDirectory + "\"";
                  process.Start();
               }
            }
         }
         catch (Exception exc)
         {
            // A failed process start is shown as an error message and does not propagate.
            LocString locMsgTitle = new LocString("Msg_Title_Error", "Error");
            valneVex.Globals.ShowMessageBox(exc.Message, locMsgTitle.GetString(),
               InfoBox.InformationBoxButtons.OK,
               InfoBox.InformationBoxIcon.Error);
         }

         FireCommandEnded();
         return true;
      }
   }
}

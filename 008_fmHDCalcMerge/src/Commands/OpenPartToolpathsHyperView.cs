using System;
using System.Collections.Generic;
using Sylenix.Dental;
using Sylenix.Utils;
using fmHDCalcMerge.DataModels;
using valneVex.AppLogic;
using valneVex.Commands;

namespace fmHDCalcMerge.Commands
{
   /// <summary>
   /// Low Level command implementation for opening the toolpaths in HyperVIEW.
   /// </summary>
   public class OpenPartToolpathsHyperView : Command
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      public OpenPartToolpathsHyperView()
         : base()
      {
         // The command may be interrupted, and an interruption does not cancel it.
         mCanBeInterrupted = true;
         mCancelOnInterrupt = false;
      }

      /// <summary>
      /// Gets the label for the command.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>The command label.</returns>
      public static string GetLabel(CommandContext cc)
      {
         return MultiLanguageUtil.TranslateStringID("Menu_Part_ShowToolpaths", "Show toolpaths");
      }

      /// <summary>
      /// Ascertains whether the command can be run in the current context.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>True if the command can be executed.</returns>
      public static bool CanBeExecuted(CommandContext cc)
      {  // one would be selected
         List<CalculationInstance> selectedFiles = fmHDCalcMerge.DataModels.ProjectLogic.GetSelectedProjectListObjects();
         // Needs exactly one selected entry, whose output folder gets opened in the viewer.
         if (selectedFiles == null || selectedFiles.Count != 1)
         {
            return false;
         }

         return true;
      }

      /// <summary>
      /// Pre-execution code.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>True if PreExecute completed successfully.</returns>
      public override bool PreExecute(CommandContext cc)
      {
         // The selection is checked again right before running in case it changed.
         if (!CanBeExecuted(cc))
         {
            return false;
         }

         return true;
      }

      /// <summary>
      /// Post-execution code.
      /// </summary>
      /// <param name="cc">The command context.</param>
      public override void PostExecute(CommandContext cc)
      {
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
            List<CalculationInstance> fileList = fmHDCalcMerge.DataModels.ProjectLogic.GetSelectedProjectListObjects();
            // Only the first selected entry is used; an empty or null selection does nothing.
            if (fileList != null && fileList.Count > 0 && fileList[0] != null)
            {
               // Launches the viewer with the entry's DateDirectory as its folder.
               hyperDENT.LaunchHyperVIEW(fileList[0].DateDirectory);
            }
         }
         catch (Exception exc)
         {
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

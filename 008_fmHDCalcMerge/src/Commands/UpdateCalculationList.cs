using System;
using Sylenix.Utils;
using fmHDCalcMerge.DataModels;
using valneVex.AppLogic;
using valneVex.Commands;

namespace fmHDCalcMerge.Commands
{
   /// <summary>
   /// Low level command implementation for updating the calculations in the merging list.
   /// </summary>
   public class UpdateCalculationList : Command
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      public UpdateCalculationList()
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
         return MultiLanguageUtil.TranslateStringID("CalcMerge_UpdateCalcList", "Update calculation list");
      }

      /// <summary>
      /// Ascertains whether the command can be run in the current context.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>True if the command can be executed.</returns>
      public static bool CanBeExecuted(CommandContext cc)
      {  // cannot be executed while calculation's running
         // Refreshing is blocked while a merge runs, because it would rebuild the list the merge
         // was started from.
         if (CalculationMerger.IsCalculationActive)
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
            // Reloads the list data; any failure is shown to the user, and the command still ends
            // normally.
            ProjectLogic.UpdateProjectListData();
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

using System;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Utils;
using fmHDCalcMerge.DataModels;
using CalculationMerger = fmHDCalcMerge.DataModels.CalculationMerger;
using valneVex.AppLogic;
using valneVex.Commands;

namespace fmHDCalcMerge.Commands
{
   /// <summary>
   /// Low level command implementation for adding a calculation to the merging list.
   /// </summary>
   public class AddCalculationToList : Command
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      public AddCalculationToList()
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
         return MultiLanguageUtil.TranslateStringID("CalcMerge_Selection_AddCalculation", "Add calculation");
      }

      /// <summary>
      /// Ascertains whether the command can be run in the current context.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>True if the command can be executed.</returns>
      public static bool CanBeExecuted(CommandContext cc)
      {  // cannot be executed while calculation's running
         // Adding to the list is blocked while a merge runs, because the merge works on the
         // checked entries of that list.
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
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
               // The remembered folder is used only if it still exists; otherwise the global
               // calculation path is tried, and if neither applies the dialog keeps its own
               // default start folder.
               if (AppGlobalsCalcMerge.Instance() != null
                  && AppGlobalsCalcMerge.Instance().GetValue("openFileDialogAddCalc_Directory") != null
                  && !((string)AppGlobalsCalcMerge.Instance().GetValue("openFileDialogAddCalc_Directory")).Equals(string.Empty)
                  && System.IO.Directory.Exists((string)AppGlobalsCalcMerge.Instance().GetValue("openFileDialogAddCalc_Directory")))
               {
                  openFileDialog.InitialDirectory = (string)AppGlobalsCalcMerge.Instance().GetValue("openFileDialogAddCalc_Directory");
               }
               else if (AppGlobals.Instance() != null
                  && AppGlobals.Instance().GetValue("calculationpath") != null
                  && !((string)AppGlobals.Instance().GetValue("calculationpath")).Equals(string.Empty)
                  && System.IO.Directory.Exists((string)AppGlobals.Instance().GetValue("calculationpath")))
               {
                  openFileDialog.InitialDirectory = (string)AppGlobals.Instance().GetValue("calculationpath");
               }
               openFileDialog.Filter = MultiLanguageUtil.TranslateStringID("CalcMerge_Selection_InfoFileFilter", "Calculation info file")
                  + " (*.xml)|*.xml";
               openFileDialog.FilterIndex = 1;

               if (valneVex.Windows.Dialogs.DialogUtil.ShowModalDialog(openFileDialog, Globals.GetApplicationForm()) == DialogResult.OK)
               {
                  // The chosen file goes to the list first, so if adding it throws, the folder is
                  // not remembered for the next time.
                  ProjectLogic.AddProjectListData(openFileDialog.FileName);
                  if (AppGlobalsCalcMerge.Instance() != null)
                  {
                     // Stores the folder of the picked file so the next add starts there.
                     AppGlobalsCalcMerge.Instance().SetValue("openFileDialogAddCalc_Directory", System.IO.Path.GetDirectoryName(openFileDialog.FileName));
                  }
               }
            }
         }
         catch (Exception exc)
         {
            // Any failure, including a bad info file, is shown to the user instead of propagating.
            LocString locMsgTitle = new LocString("Msg_Title_Error", "Error");
            valneVex.Globals.ShowMessageBox(exc.Message, locMsgTitle.GetString(),
               InfoBox.InformationBoxButtons.OK,
               InfoBox.InformationBoxIcon.Error);
         }

         // The end event fires on every path, including after an error was shown, so the command
         // framework is always released.
         FireCommandEnded();
         return true;
      }
   }
}

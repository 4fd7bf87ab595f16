using System;
using System.Collections.Generic;
using Sylenix.Dental;
using Sylenix.Utils;
using fmHDCalcMerge.DataModels;
using CalculationMerger = fmHDCalcMerge.DataModels.CalculationMerger;
using fmHDCalcMerge.UserControls;
using valneVex.AppLogic;
using valneVex.Commands;
using landaRex;

namespace fmHDCalcMerge.Commands
{
   /// <summary>
   /// Low Level command implementation for merging calculations.
   /// </summary>
   public class MergeCalculations : Command
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      public MergeCalculations()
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
         return MultiLanguageUtil.TranslateStringID("CalcMerge_MergeCalculations", "Merge calculations");
      }

      /// <summary>
      /// Get the commands that can be run across this one.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>A list of command types.</returns>
      public override List<Type> GetValidCommandsInContext(CommandContext cc)
      {
         List<Type> retval = base.GetValidCommandsInContext(cc);

         // Refreshing the list is allowed while this command is active.
         retval.Add(typeof(UpdateCalculationList));

         return retval;
      }

      /// <summary>
      /// Ascertains whether the command can be run in the current context.
      /// </summary>
      /// <param name="cc">The command context.</param>
      /// <returns>True if the command can be executed.</returns>
      public static bool CanBeExecuted(CommandContext cc)
      {  // calculation's running or not enough selected in merge list
         if (CalculationMerger.IsCalculationActive)
         {
            return false;
         }

         List<CalculationInstance> fileList = ProjectLogic.GetCheckedProjectListObjects();
         // A merge needs at least two checked entries; with zero or one it is disabled.
         if (fileList == null || fileList.Count < 2)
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
         // The same rules are checked again just before running, since the state may have changed
         // after the menu was enabled.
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
            CalcMergeInteraction mergeInteraction = Globals.GetApplicationForm() != null ? Globals.GetApplicationForm().MergeInteraction : null;
            if (mergeInteraction == null)
            {  // not valid
               // Returns without FireCommandEnded when there is no merge interaction.
               return false;
            }

            // clear text output
            mergeInteraction.ClearMessageOutput();

            string blankName = mergeInteraction.BlankName;
            // An empty name stops the merge and puts focus back in the name box so the user can
            // type one.
            if (blankName == null || blankName.Equals(string.Empty))
            {
               LocString locMsgTitle = new LocString("Msg_Title_Error", "Error");
               valneVex.Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("CalcMerge_MergeInteraction_EnterName", "Enter blank name for merged calculations."),
                  locMsgTitle.GetString(),
                  InfoBox.InformationBoxButtons.OK,
                  InfoBox.InformationBoxIcon.Error);
               mergeInteraction.SetFocusOnTextBoxMergeName();
               FireCommandEnded();
               return false;
            }

            // The name is only checked as a folder under the calculation path; if that setting is
            // null the check is skipped.
            if (AppGlobals.Instance().GetValue("calculationpath") != null)
            {
               try
               {
                  string sTargetDirectory = System.IO.Path.Combine((string)AppGlobals.Instance().GetValue("calculationpath"), blankName);
                  // Path.Combine throws on characters it rejects, and a path the utility rejects
                  // throws here too; both end up in the same invalid characters message.
                  if (!PathUtil.IsPathValid(sTargetDirectory))
                  {
                     throw new System.ArgumentException();
                  }
               }
               catch (System.Exception)
               {
                  LocString locMsgTitle = new LocString("Msg_Title_Error", "Error");
                  valneVex.Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("CalcMerge_MergeInteraction_InvalidNameChars", "Invalid characters in name."),
                     locMsgTitle.GetString(),
                     InfoBox.InformationBoxButtons.OK,
                     InfoBox.InformationBoxIcon.Error);
                  mergeInteraction.SetFocusOnTextBoxMergeName();
                  FireCommandEnded();
                  return false;
               }
            }

            // The checked list is read again here because it may have changed between PreExecute
            // and now.
            List<CalculationInstance> fileList = ProjectLogic.GetCheckedProjectListObjects();
            if (fileList == null || fileList.Count < 2)
            {
               FireCommandEnded();
               return false;
            }

            string errorMsg;
            // The form is told that a calculation started only when the merger accepts the job;
            // errorMsg is not shown here.
            if (CalculationMerger.MergeCalculations(fileList, blankName, out errorMsg))
            {
               fmHDCalcMergeForm aForm = Globals.GetApplicationForm();
               if (aForm != null)
               {
                  aForm.OnCalculationStarted();
               }
            }
            else
            {
               FireCommandEnded();
               return false;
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

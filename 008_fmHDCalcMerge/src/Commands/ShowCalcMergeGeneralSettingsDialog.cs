/*
 * Opens the calc-merge settings object from AppGlobalsCalcMerge.Instance() in a property grid
 * dialog and edits it inside a transaction, committing on OK and rolling back otherwise. The
 * dialog's size and position are read before showing and written back afterwards under the shared
 * "settingsDialog" key in that same settings object. Once the dialog closes, a true
 * "restartrequired" setting produces a warning box. Two icon overrides give the category whose
 * translated name is Miscellaneous its own icon. Any exception inside Execute is shown in an error
 * box, and the command then fires its ended event and returns true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Sylenix.Dental;
using Sylenix.Utils;
using qualaRen;
using qualaRen.Commands;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Windows.Dialogs;
using landaRex;

namespace fmHDCalcMerge.Commands
{
   /// <summary>
   /// Low level command for showing the general settings dialog.
   /// </summary>
   public class ShowCalcMergeGeneralSettingsDialog : ShowPropertySettingDialog
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      public ShowCalcMergeGeneralSettingsDialog()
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
         return MultiLanguageUtil.TranslateStringID("Menu_Settings_General", "General...");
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
            Sylenix.Dental.Properties instance = AppGlobalsCalcMerge.Instance();
            // If either the settings object or the context is null, no dialog is shown, and the
            // command still ends and returns true.
            if (instance != null && cc != null)
            {
               // The wait cursor covers building the dialog and is disposed by hand before the
               // dialog is shown; the using statement disposes it once more at block end.
               using (WaitCursor waitCursor = WaitCursor.Show())
               {
                  // The model is passed only when cc.Model is a DomainModel; any other model type
                  // becomes null through the as cast.
                  using (PropertyGridDialog propertyGridDialog = new PropertyGridDialog(instance,
                                                                                        "Form_Settings_General",
                                                                                        "General settings",
                                                                                        cc.Model != null ? cc.Model as DomainModel : null,
                                                                                        true,
                                                                                        false,
                                                                                        false,
                                                                                        false,
                                                                                        false,
                                                                                        null,
                                                                                        valneVex.PropertyGridBasePanel.CategoryFilter.CATEGORIES_ALL,
                                                                                        null))
                  {
                     using (valneVex.Globals.SetFormIcon(propertyGridDialog, "ShowCalcMergeGeneralSettingsDialog.bmp"))
                     {
                        waitCursor.Dispose();
                        // Shares the "settingsDialog" key and settings object with the save call
                        // after the dialog closes, so the two calls work as a pair.
                        DialogUtil.InitDialogPositionAndSize("settingsDialog",
                                                                  propertyGridDialog,
                                                                  -1, -1,
                                                                  valneVex.Globals.StandardBigDialogWidth,
                                                                  valneVex.Globals.StandardBigDialogHeight,
                                                                  AppGlobalsCalcMerge.Instance(), false);
                        InitCategoryIcons(propertyGridDialog);
                        
                        // The transaction starts only after setup and just before the dialog
                        // opens, so it holds exactly the edits made in the grid until the user's
                        // choice decides them.
                        instance.StartTransaction();
                        try
                        {
                           // Any result other than OK, such as Cancel or closing the window,
                           // discards the grid edits.
                           if (DialogUtil.ShowModalDialog(propertyGridDialog, Globals.GetApplicationForm()) != System.Windows.Forms.DialogResult.OK)
                           {
                              instance.RollbackTransaction();
                           }
                           else
                           {
                              instance.CommitTransaction();
                           }
                        }
                        finally
                        {
                           instance.RollbackTransaction();
                        }
                        // Runs after the transaction block, so the layout is stored whether the
                        // edits were kept or discarded.
                        DialogUtil.SaveDialogPositionAndSize("settingsDialog",
                                                                  propertyGridDialog,
                                                                  AppGlobalsCalcMerge.Instance());
                        // The null check guards the unboxing cast: a missing key shows no warning,
                        // while a stored value that is not a bool throws and ends up in the error
                        // box below.
                        if (instance.GetValue("restartrequired") != null)
                        {
                           bool isRestartRequired = (bool)instance.GetValue("restartrequired");
                           if (isRestartRequired)
                           {
                              LocString title = new LocString("Msg_Title_Warning", "Warning");
                              LocString warning = new LocString("Msg_RestartRequired", "These changes require a restart of the application.\n\nPlease save your changes, close and restart hyperDENT");
                              valneVex.Globals.ShowMessageBox(warning.GetString(), title.GetString(),
                                                                     InfoBox.InformationBoxButtons.OK,
                                                                     InfoBox.InformationBoxIcon.Warning);
                           }
                        }
                     }
                  }
               }
            }

         }
         catch (Exception exc)
         {
            // Reports any failure, from dialog creation to the transaction or the restart check,
            // with the exception text.
            LocString locMsgTitle = new LocString("Msg_Title_Error", "Error");
            valneVex.Globals.ShowMessageBox(exc.Message, locMsgTitle.GetString(),
               InfoBox.InformationBoxButtons.OK,
               InfoBox.InformationBoxIcon.Error);
         }

         FireCommandEnded();
         return true;
      }

      /// <summary>
      /// The "miscellaneous" key must match the name GetCategoryIconEvent passes to
      /// GetCategoryIcon.
      /// </summary>
      protected override Dictionary<string, Bitmap> GetImages()
      {
         return new Dictionary<string, Bitmap>{
                                                   {"miscellaneous", LoadPreFilteredIcon("miscellaneous.png")}
                                       };

      }

      /// <summary>
      /// The match uses the translated category name, so it follows the current UI language; every
      /// other category, and a null or empty name, gets null and shows no icon.
      /// </summary>
      protected override Image GetCategoryIconEvent(valneVex.PropertyGridBasePanel.CategoryItem cItem)
      {
         if (cItem != null && cItem.ItemName != null && !cItem.ItemName.Equals(string.Empty)
            && cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID("Setup_cat_misc", "Miscellaneous")))
         {
            return GetCategoryIcon("miscellaneous");
         }
         return null;
      }
   }
}

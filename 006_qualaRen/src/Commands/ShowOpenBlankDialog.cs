/*
 * Lets the user choose a blank for the current model. When ModelDatabaseManager reports content
 * and hyperDENT.cl allows it, OpenBlankDialog opens in LoadBlank mode, with its window position
 * and size restored and saved under "projectfilesDialog". In every other case
 * NewBlankDialogNoBlankAdmin is shown instead. Afterwards the main form's background text is
 * updated, errors are shown in an error box, and the command signals its end and returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using valneVex.Commands;

using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Windows.Dialogs;
using InfoBox;
using valneVex.Components;

namespace qualaRen.Commands
{
    public class ShowOpenBlankDialog : Command
    {
        public ShowOpenBlankDialog()
        {
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;
        }

        #region Static methods
		
        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank", "Choose blank");
        }
        
        /// <summary>
        /// Blocked while an operation window is showing or a system lock is present; otherwise
        /// available.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {

            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }

            if (StatusUtil.IsSystemLockPresent(cc))
            {
                return false;
            }

            return true;
        }
        
        #endregion

        public override List<System.Type> GetValidCommandsInContext(CommandContext cc)
        {
            // The base list of commands allowed while this one is active is extended with
            // LoadBlank and the three project save commands.
            List<System.Type> validCommands = base.GetValidCommandsInContext(cc);

            // All commands that are good for open blank (not running command specific for the current command
            validCommands.Add(typeof(LoadBlank));
            validCommands.Add(typeof(SaveProject));
            validCommands.Add(typeof(SaveProjectAs));
            validCommands.Add(typeof(SaveProjectCopy));

            return validCommands;
        }


        #region Command implementation

        public override bool Execute(CommandContext cc)
        {
            fmHyperDentForm frm = Globals.GetApplicationForm();
            if (frm != null)
            {
                if (cc != null && cc.Model != null && cc.ModelView != null)
                {
                    try
                    {
                        // The result of hyperDENT.cl decides whether the blank dialog may be used;
                        // when it is false, the fallback dialog below opens even if the database
                        // has content.
                        bool allowChangeBlank = hyperDENT.cl("");  // allow left side
                        ModelDatabaseManager mdm = new ModelDatabaseManager();
                        bool blankDialogShown = false;

                        // Only a true result from ContainsAnything, called with the shown
                        // arguments, can lead to OpenBlankDialog.
                        if (mdm.ContainsAnything(false, null, false, null, false, 0, 0, false, null))
                        {
                            if (allowChangeBlank)
                            {

                                using (OpenBlankDialog obd = new OpenBlankDialog(cc.Model, OpenBlankDialog.LoadMode.LoadBlank))
                                {
                                    using (Globals.SetFormIcon(obd, "ShowOpenBlankDialog.bmp"))
                                    {
                                        DialogUtil.InitDialogPositionAndSize("projectfilesDialog", obd, -1, -1, Globals.StandardBigDialogWidth, Globals.StandardBigDialogHeight);
                                        DialogUtil.ShowModalDialog(obd, frm);
                                        DialogUtil.SaveDialogPositionAndSize("projectfilesDialog", obd);
                                    }
                                }

                                blankDialogShown = true;
                            }
                        }

                        // Reached when the database check returned false or the blank dialog was
                        // not allowed.
                        if (!blankDialogShown)
                        {
                            using (NewBlankDialogNoBlankAdmin obd = new NewBlankDialogNoBlankAdmin(cc.Model))
                            {
                                using (Globals.SetFormIcon(obd, "ShowOpenBlankDialog.bmp"))
                                {
                                    DialogUtil.ShowModalDialog(obd, frm);
                                }
                            }
                        }

                        // The background text is refreshed after either dialog closes, whatever
                        // its result.
                        frm.UpdateBackgroundText();
                    }
                    catch (Exception e)
                    {
                        LocString ls = new LocString("Msg_Title_Error", "Error");
                        Globals.ShowMessageBox(e.Message, new object[]{ls.GetString(),
                                                                    InformationBoxButtons.OK,
                                                                    InformationBoxIcon.Error});
                    }
                }
            }
            base.FireCommandEnded();
            return true;
        }
 
        #endregion
	}
}

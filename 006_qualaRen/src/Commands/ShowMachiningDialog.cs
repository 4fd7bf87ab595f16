/*
 * Shows the machining selection dialog for the current model. When the user confirms with OK, it
 * refreshes the project type view, the main form's background text, the scene zoom and the UI
 * builder. It is offered only while no operation window is open and no system lock is present, and
 * it ends itself once the dialog closes.
 */
using System.Windows.Forms;
using valneVex.Commands;
using valneVex.AppLogic;

using Sylenix.Graphics;

using landaRex;
using valneVex.Components;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Utils;
using valneVex;


using valneVex.Windows.Dialogs;

namespace qualaRen.Commands
{
    /// <summary>
    /// Opens a dialog, where machining can be selected.
    /// </summary>
    public class ShowMachiningDialog : Command
    {
        #region Methods

        public ShowMachiningDialog()
        {
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;
        }


        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Dialog_Machining", "Select machining");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
                return false;
            if (StatusUtil.IsSystemLockPresent(cc))
                return false;

            return true;
        }


        public override bool Execute(CommandContext cc)
        {
            fmHyperDentForm frmMain = Globals.GetApplicationForm();
            // Without the main form, a model or a model view, the dialog is skipped, but the
            // command still ends below.
            if (frmMain != null && cc != null && cc.Model != null && cc.ModelView != null)
            {
                using (SelectMachiningDialog machiningDialog = new SelectMachiningDialog(cc.Model))
                {
                    using (Globals.SetFormIcon(machiningDialog, "ShowMachiningDialog.bmp"))
                    {
                        DialogResult dialogResult = DialogUtil.ShowModalDialog(machiningDialog, Globals.GetApplicationForm());
                        // Cancel skips all refreshes; only OK triggers the updates, in this order.
                        if (dialogResult == DialogResult.OK)
                        {
                            qualaRen.AppLogic.EventResponses.UpdateProjectTypeView();

                            if (frmMain != null)
                                frmMain.UpdateBackgroundText();
                            if (cc.ModelView.Handler.Scene != null)
                                (cc.ModelView.Handler.Scene as Scene).ZoomAll();
                            Globals.UIBuilderUpdate();
                        }
                    }
                }
            }

            FireCommandEnded();
            return true;
        }
        #endregion

    }
}

/*
 * Lets the user choose the laser sintering machine type in a modal dialog with one combo box.
 * Execute lists each known machine type by name and preselects the one whose name equals the
 * current machine's name. It shows the dialog at its remembered position and, on OK with a valid
 * choice, stores a new LSMachine built from the chosen type as the current machine. The command
 * ends after the dialog closes, whatever the result.
 */
using System;
using System.Windows.Forms;

using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Windows.Dialogs;

using landaRex;

using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using Sylenix.Utils;

namespace qualaRen.Commands
{
    /// <summary>
    /// Opens a dialog, where machining can be selected for Laser Sintering Devices.
    /// </summary>
    public class ShowLSMachiningDialog : Command
    {
        #region Methods

        public ShowLSMachiningDialog()
        {
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("LaserSintering_SelectLSMachine", "Select laser sintering machining");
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
            // The dialog and its icon are disposed by the using blocks; the label column is half
            // the standard label width.
            using (GenericDataDialog lsMachiningDlg = new GenericDataDialog(MultiLanguageUtil.TranslateStringID("LaserSintering_SelectLSMachine", "Select laser sintering machining"), (int)Math.Round(Globals.StandardDataPanelWidth), (int)(Globals.StandardDataPanelLabelColumnWidth / 2.0f), 0, false, true))
            {
                using (Globals.SetFormIcon(lsMachiningDlg, "ShowLSMachiningDialog.png"))
                {
                    string[] lsTypes = null;
                    LSMachineType[] machineTypes = LSMachineTypeSet.GetAll();
                    if (machineTypes != null && machineTypes.Length > 0)
                    {
                        // Names are built index for index with machineTypes, and a null entry
                        // shows as "-", so a combo index maps straight back to a machine type; for
                        // example, types [A, null, B] give the entries "A", "-", "B".
                        lsTypes = new string[machineTypes.Length];
                        for (int i = 0; i < machineTypes.Length; i++)
                        {
                            LSMachineType lsType = machineTypes[i];
                            lsTypes[i] = (lsType != null) ? lsType.Name : "-";
                        }
                    }
                    else
                        lsTypes = new string[] { };

                    ComboBox cmbLSType = lsMachiningDlg.DataPanel.CreateDataRow(MultiLanguageUtil.TranslateStringID("Milling_Machine", "Machine"), "",
                        typeof(ComboBox), lsTypes, Globals.CustomTableLayoutPanelRowHeight, true) as ComboBox;
                    if (cmbLSType != null)
                    {
                        // Starts with no selection. The loop does not stop at a match, so with
                        // duplicate names the last one is selected; with no match, or no current
                        // machine, nothing is preselected.
                        cmbLSType.SelectedIndex = -1;
                        LSMachine currentMachine = qualaRen.AppLogic.EventResponses.CurrentLSMachine;
                        if (currentMachine != null && machineTypes != null)
                        {
                            for (int i = 0; i < machineTypes.Length; i++)
                            {
                                LSMachineType currentMachineType = machineTypes[i];
                                if (currentMachineType != null && currentMachineType.Name == currentMachine.Name)
                                    cmbLSType.SelectedIndex = i;
                            }
                        }

                        // Position is restored before and saved after showing, under the same key.
                        DialogUtil.InitDialogPosition("lsMachiningDialog", lsMachiningDlg, (int)Math.Round(Globals.StandardDataPanelWidth), (int)(Globals.StandardDataPanelLabelColumnWidth / 2.0f));
                        DialogResult dialogResult = DialogUtil.ShowModalDialog(lsMachiningDlg, Globals.GetApplicationForm());
                        DialogUtil.SaveDialogPosition("lsMachiningDialog", lsMachiningDlg);

                        // Cancel, no selection or an index beyond the type list leave the current
                        // machine unchanged.
                        if ((dialogResult == DialogResult.OK) && (cmbLSType.SelectedIndex >= 0) && cmbLSType.SelectedIndex < machineTypes.Length)
                        {
                            qualaRen.AppLogic.EventResponses.CurrentLSMachine = new LSMachine(machineTypes[cmbLSType.SelectedIndex]);
                        }
                    }
                }
            }
            // Reached on every path, including a missing combo box, so the command always ends.
            FireCommandEnded();
            return true;
        }
        #endregion
    }
}

/*
 * Extends the generic settings panel with printing and exporting of the profiles selected in
 * profileOLV. Print builds graphical groups through PrintObjects, wraps them with GetPrintTitle in
 * a SettingsPrintDocument and prints after the user confirms the print dialog, or shows an error
 * when there is nothing to print. Export asks for a target file and collects the objects behind
 * the selected list items. If ExportValidation accepts them, each is written through Export into
 * one HDDBExport file, and any exception is shown as an error message.
 */
using Sylenix.Dental;
using Sylenix.Utils;
using qualaRen.Settings.Print;
using valneVex;
using valneVex.AppLogic;
using valneVex.Settings.Panels;
using valneVex.Windows.Dialogs;
using landaRex;
using static landaRex.fmPrintUtil;
using InfoBox;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace qualaRen.Settings.Panels
{
    public class SettingsBasePanel : GenericSettingsBasePanel
    {
        private System.ComponentModel.IContainer components = null;
        
        public SettingsBasePanel()
            : base()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }
               
        #region Control Events
        
        protected override void buttonPrint_Click(object sender, EventArgs e)
        {
            // With no selection there is nothing to print, so no dialog opens and no message
            // appears.
            if (profileOLV.SelectedIndices.Count == 0) {
                return;
            }

            SettingsPrintDocument pd = null;
            //Prepare output grahics
            GraphicalGroups myGraphicalGroups = PrintObjects();

            //if there is at least a part or the form on this panel
            if (myGraphicalGroups != null && 
                myGraphicalGroups.Count > 0 &&
                myGraphicalGroups.IsGroupEmpty(0) == false)
            {
                // Reached only when at least one group exists and the first group is not empty.
                pd = new SettingsPrintDocument(myGraphicalGroups, GetPrintTitle());
                using (PrintDialog dialog = new PrintDialog())
                {
                    // The document takes the application-wide page and printer settings before the
                    // dialog shows them.
                    pd.DefaultPageSettings = Globals.GetAppPrintPageSettings();
                    pd.PrinterSettings = Globals.GetAppPrinterSettings();
                    dialog.Document = (PrintDocument)pd;

                    // Printing happens only on OK; cancelling leaves the document unprinted.
                    if (DialogUtil.ShowModalDialog(dialog, (this)) == DialogResult.OK)
                    {
                        pd.Print();
                    }
                }
            }
            else
            {
                // Shown both when PrintObjects returns no groups and when the first group is
                // empty.
                valneVex.Globals.ShowMessageBox(
                    MultiLanguageUtil.TranslateStringID(
                            "Form_Dialog_PrintSetting_NoPrint", "Nothing to print"),
                    new object[] {
					MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
                    InformationBoxButtons.OK,
                    InformationBoxIcon.Error
                });
            }
        }

        protected override void buttonExport_Click(object sender, EventArgs e)
        {

            // Any missing list or empty selection returns before a file dialog appears.
            if (profileOLV == null ||
                profileOLV.GetItemCount() == 0 ||
                profileOLV.Objects == null ||
                profileOLV.SelectedObjects == null ||
                profileOLV.SelectedIndices == null ||  
                profileOLV.SelectedIndices.Count == 0)
            {
                return;
            }

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = Globals.SettingExportFilter();
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;
            // Starts in the folder stored under lastUsedExportFolder when that value is a string;
            // otherwise the dialog picks its own start folder.
            String initialFolder = AppGlobals.Instance().GetValue("lastUsedExportFolder") as String;
            if (initialFolder != null)
                saveFileDialog1.InitialDirectory = initialFolder;

            if (DialogUtil.ShowModalDialog(saveFileDialog1, (this)) != DialogResult.OK)
            {
                return;
            }

            AppGlobals.Instance().SetValue("lastUsedProjectFolder", Path.GetDirectoryName(saveFileDialog1.FileName));
                        
            String exportFileName = saveFileDialog1.FileName;
            List<object> objectsToExport = new List<object>();
            // Each selected object is cast to ProfileItem, so an object of another type would
            // throw; entries without an ItemObject are skipped.
            foreach (ProfileItem item in profileOLV.SelectedObjects)
            {
                if (item != null && item.ItemObject != null)
                {
                    objectsToExport.Add(item.ItemObject);
                }
            }

            // ExportValidation, given the file name and the collected objects, decides whether
            // anything is written.
            if (ExportValidation(exportFileName, objectsToExport))
            {
                HDDBExport hdDbExport = new HDDBExport();

                try
                {
                    // The file stays open across the loop so that all objects go into one export
                    // file.
                    hdDbExport.OpenFile(exportFileName, true);

                    foreach (Object exportObject in objectsToExport)
                    {
                        if (exportObject != null)
                            Export(hdDbExport, exportObject);

                    }

                    hdDbExport.CloseFile();
                }
                catch (Exception exc)
                {
                    // The file is closed on failure too, and the exception message is then shown
                    // under a localized Error title.
                    hdDbExport.CloseFile();

                    LocString msmTitle = new LocString("Msg_Title_Error", "Error");

                    valneVex.Globals.ShowMessageBox(exc.Message, new object[]{msmTitle.GetString(),
                        InformationBoxButtons.OK,
                        InformationBoxIcon.Error});
                }
            }
        }
        #endregion

        
        #region Standard Code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();

            this.AutoScaleMode = AutoScaleMode.Font;
        }
        
        
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Releases the container created in InitializeComponent before base cleanup runs.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
    }
}

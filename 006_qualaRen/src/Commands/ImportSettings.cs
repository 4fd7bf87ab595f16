/*
 * Imports settings objects from a file the user picks and shows what happened to each of them.
 * Execute runs the whole flow: a file dialog that opens in the last-used folder, one or two yes/no
 * questions that choose the import mode, and HDDBImport under a wait cursor. A read-only grid then
 * lists the type, name and status of every imported object. mMaxTextWidth links the row loop to
 * gridView_SizeChanged, which keeps the last column fitted. Any exception is shown in an error
 * box, and the command ends in every case.
 */
using System;
using System.Text;

using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using Sylenix.Utils;
using Sylenix.Dental;

using valneVex.Commands;
using valneVex;
using valneVex.AppLogic;
using valneVex.Windows.Dialogs;
using valneVex.Components;

using landaRex;
using InfoBox;


namespace qualaRen.Commands
{
    public class ImportSettings : Command
    {
        /// <summary>
        /// Widest status column seen while rows were filled; used as the target width on resize. It
        /// is never reset, so it carries over between runs of the same instance.
        /// </summary>
        private int mMaxTextWidth;

        /// <summary>
        /// The message type starts as NORMAL and is switched to IMPORTEXPORT after an import or to
        /// WARNING on error.
        /// </summary>
        public ImportSettings() : base()
        {
            commandMessage.UpdateImmediately = false;
            commandMessage.ErrorMessage = MultiLanguageUtil.TranslateStringID("Command_ImportSettings_ErrorMessage", "Could not import settings.");
            commandMessage.SuccessMessage = MultiLanguageUtil.TranslateStringID("Command_ImportSettings_MainMessage", "Settings imported.");
            commandMessage.MessageType = CommandMessage.MessageTypeEnum.NORMAL;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_MacroInterpreter_ImportSettings", "Import settings");
        }

        /// <summary>
        /// Refused while an operation window is showing or without a context; PreExecute uses the
        /// same check.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
                return false;

            if (cc == null)
                return false;

            return true;
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
                return false;

            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
        }

        /// <summary>
        /// Returns true and fires command-ended even when the dialog is cancelled or the import
        /// throws.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {
            try
            {
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Filter = Globals.SettingImportFilter();
                    openFileDialog.RestoreDirectory = true;

                    // Fixed width passed to every cell insert below.
                    int TextWidth = 200;
                    // The dialog opens in the folder stored under lastUsedExportFolder, and the
                    // folder of the chosen file is written back under the same key.
                    string folder = Sylenix.Dental.AppGlobals.Instance().GetValue("lastUsedExportFolder") as string;
                    if (folder != null)
                        openFileDialog.InitialDirectory = folder;

                    if (DialogUtil.ShowModalDialog(openFileDialog, Globals.GetApplicationForm()) == DialogResult.OK)
                    {
                        AppGlobals.Instance().SetValue("lastUsedExportFolder", Path.GetDirectoryName(openFileDialog.FileName));

                        // Yes means objects are overwritten and no second question is asked. No
                        // leads to a second question that decides whether modified existing
                        // objects are copied.
                        InformationBoxResult resultOverwrite = Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_Dialog_ImportSettings_Overwrite", "Overwrite existing objects?"),
                            new object[] { MultiLanguageUtil.TranslateStringID("Form_Dialog_ImportSettings", "Import settings"), 
                            InformationBoxButtons.YesNo, InformationBoxIcon.Question });

                        HDDBImport import = null;
                        using (valneVex.Components.WaitCursor waitCursor = valneVex.Components.WaitCursor.Show())
                        {
                            import = new HDDBImport(openFileDialog.FileName);

                            //when user decides to overwrite, then doublicates don't have to be handled
                            if (resultOverwrite == InformationBoxResult.Yes)
                                import.ImportObjects(true);
                            else
                            {
                                InformationBoxResult resultClone = Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_Dialog_ImportSettings_Clone", "Copy existing modified objects?"),
                                    new object[] { MultiLanguageUtil.TranslateStringID("Form_Dialog_ImportSettings", "Import settings"), 
                                        InformationBoxButtons.YesNo, InformationBoxIcon.Question });
                                if (resultClone == InformationBoxResult.Yes)
                                    import.ImportObjects(false, true);
                                else
                                    import.ImportObjects(false, false);
                            }
                        }

                        // Reached only when the import returned without throwing.
                        commandMessage.MessageType = CommandMessage.MessageTypeEnum.IMPORTEXPORT;

                        using (OptimizedDataGridView gridView = new OptimizedDataGridView())
                        {
                            //general settings
                            gridView.AllowUserToAddRows = false;
                            gridView.AllowUserToOrderColumns = false;
                            gridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                            gridView.MultiSelect = false;
                            gridView.ReadOnly = true;
                            gridView.RowTemplate.ReadOnly = true;
                            gridView.AllowUserToResizeColumns = true;
                            gridView.AllowUserToResizeRows = false;
                            gridView.RowHeadersVisible = false;
                            gridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                            gridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;

                            //add columns
                            gridView.Columns.Add("columnType", MultiLanguageUtil.TranslateStringID("General_Type", "Type"));
                            gridView.Columns.Add("columnName", MultiLanguageUtil.TranslateStringID("General_Name", "Name"));
                            gridView.Columns.Add("columnStatus", MultiLanguageUtil.TranslateStringID("General_Status", "Status"));

                            // row holds the object count, and i walks from zero up to it. Each
                            // object adds one row, and because AllowUserToAddRows is false,
                            // Rows.Count - 1 is that new row.
                            for (uint row = import.NrOfImportedObjects(), i = 0; i < row; i++)
                            {
                                object obj = import.ImportedObjectAt(i);
                                ImportStatus stat = import.ImportedStatusAt(i);

                                gridView.Rows.Add(1);

                                //add values
                                ControlUtil.InsertDataCellAdjustColumnWidth(gridView, "columnType", gridView.Rows.Count - 1, GetObjectTypeName(obj), 10, TextWidth);
                                ControlUtil.InsertDataCellAdjustColumnWidth(gridView, "columnName", gridView.Rows.Count - 1, GetObjectName(obj), 10, TextWidth);
                                ControlUtil.InsertDataCellAdjustColumnWidth(gridView, "columnStatus", gridView.Rows.Count - 1, GetStatusText(stat), 10, TextWidth);

                                // Column 2 is the status column added above.
                                if (mMaxTextWidth < gridView.Columns[2].Width)
                                   mMaxTextWidth = gridView.Columns[2].Width;
                            }

                            // The handler is attached before the size is set, so the size
                            // assignments below can already trigger it.
                            gridView.SizeChanged += new EventHandler(gridView_SizeChanged);
                            // The grid is sized to the sum of its visible columns, and to all
                            // visible rows plus the header.
                            gridView.Width = gridView.Columns.GetColumnsWidth(DataGridViewElementStates.Visible);
                            gridView.Height = gridView.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + gridView.ColumnHeadersHeight;
                            // Multi-select is enabled only after all rows are filled.
                            gridView.MultiSelect = true;

                            using (ControlViewDialog dlg = new ControlViewDialog(MultiLanguageUtil.TranslateStringID("Form_Dialog_ImportedSettings", "Imported settings"), gridView, false, false, new System.Drawing.Size(0, 500), ControlViewDialog.ControlViewDialogType.OK))
                            {
                                using (System.Drawing.Icon icon = Globals.SetFormIcon(dlg, "ShowImportSettingsDialog.png"))
                                {
                                    DialogUtil.ShowModalDialog(dlg, Globals.GetApplicationForm());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception's message goes into an error box and the message type becomes
                // WARNING. Execution then continues to FireCommandEnded.
                LocString cap = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(ex.Message, new object[] { cap.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error });
                commandMessage.MessageType = CommandMessage.MessageTypeEnum.WARNING;
            }


            this.FireCommandEnded();

            return true;
        }


        /// <summary>
        /// Any status other than the three existing cases, including a value added later, reads as
        /// a new object.
        /// </summary>
        private string GetStatusText(ImportStatus stat)
        {
            if (stat == ImportStatus.ExistingIdentical)
                return MultiLanguageUtil.TranslateStringID("Setting_ImportStatus_ExistingUnchanged", "Existing object identical to imported object");

            if (stat == ImportStatus.ExistingUpdated)
                return MultiLanguageUtil.TranslateStringID("Setting_ImportStatus_ExistingUpdated", "Existing object overwritten with imported object");

            if (stat == ImportStatus.ExistingDifferent)
                return MultiLanguageUtil.TranslateStringID("Setting_ImportStatus_ExistingNotUpdated", "Existing object different to imported object but unchanged");

            return MultiLanguageUtil.TranslateStringID("Setting_ImportStatus_NewObject", "New object created");
        }


        private string GetObjectName(object obj)
        {
            if (obj == null)
                return "";

            // Settings objects (Properties) show their "name" value; unknown types an empty name.
            if (obj is Properties)
                return (obj as Properties).GetValue("name").ToString();

            // Exact type match, so subclasses of MillStrategyProfile fall through to an empty
            // name.
            if (obj.GetType() == typeof(MillStrategyProfile))
                return (obj as MillStrategyProfile).Name;

            return "";
        }

        /// <summary>
        /// Translated under "Type_" plus the class name, falling back to the bare class name; a
        /// MillStrategyProfile is looked up as Type_MillStrategyProfile.
        /// </summary>
        private string GetObjectTypeName(object obj)
        {
            if (obj == null)
                return "";

            return MultiLanguageUtil.TranslateStringID("Type_" + obj.GetType().Name, obj.GetType().Name);
        }

        /// <summary>
        /// On each resize the last column is fitted again to the view, using the widest status
        /// width recorded while rows were filled.
        /// </summary>
        private void gridView_SizeChanged(object sender, EventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (grid != null)
                ControlUtil.AdjustRightColumnWidthToView(sender as DataGridView, mMaxTextWidth, 3, -1, grid.Columns[grid.Columns.Count - 1]);
        }

    }
}

/*
 * Dialog for editing logging settings: the logging on/off switch, the root log level, and a list
 * of per-namespace topic entries, each with its own enabled flag and level. The constructor builds
 * the designer controls, loads images and translated texts, creates the topic list view, fills
 * every control from LogSettings, and then syncs which controls are enabled. Edits to topics
 * change the LogClass objects held by the list view in place. SaveSettings writes the switch, the
 * root level and the topic list back into LogSettings and persists them, but the dialog never
 * calls it itself. The list view's layout state is kept in AppGlobals between dialog instances: it
 * is restored when the list is built and stored on dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Sylenix.Dental;
using valneVex.AppLogic;
using valneVex.Components;
using Sylenix.Utils;
using landaRex;
using InterfaceListView;

namespace valneVex.Windows.Dialogs
{
    public partial class LogSettingsDialog : Form
    {
        #region members

        /// <summary>
        /// Created in InitializeLabels and released in Dispose; it stays null until
        /// InitializeLabels runs.
        /// </summary>
        private ToolTip mToolTip;

        #endregion

        #region methods

        public LogSettingsDialog()
        {
            // Must run first, because every later step sets properties on the designer-created
            // controls.
            this.InitializeComponent();
            Globals.SetLabelFont(this);

            this.InitializeImages();
            this.InitializeLabels();
            // Must precede InitializeSettings, which adds the stored topics to mClassesOLV.
            this.InitializeOLVs();
            this.InitializeSettings();
            // Setting Checked in InitializeSettings raises CheckedChanged only when the value
            // actually changes, so the handler is called directly to make the combo and the topics
            // panel match the loaded state in every case.
            this.checkBoxLogEnabled_CheckedChanged(this.checkBoxLogEnabled, new EventArgs());
        }

        private void InitializeImages()
        {
            ControlUtil.InsertButtonImage(this.buttonOutFolder, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonOpen, true));
            ControlUtil.InsertButtonImage(this.buttonAddClass, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonAdd, true));
            // The enable-all and disable-all buttons get overlay variants of the set/not-set
            // bitmaps, resolved through Globals.GetOverlayImageName.
            ControlUtil.InsertButtonImage(this.buttonEnableAll, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.GetOverlayImageName("..\\..\\config\\Images\\", "set_big.bmp"), true));
            ControlUtil.InsertButtonImage(this.buttonDisableAll, PathUtil.GetBitmap("..\\..\\config\\Images\\", Globals.GetOverlayImageName("..\\..\\config\\Images\\", "notSet_big.bmp"), true));
        }

        private void InitializeLabels()
        {
            // Replaces the designer texts with strings looked up by id, so the designer values
            // only show if this step is skipped.
            this.Text = MultiLanguageUtil.TranslateStringID("Menu_Extras_LogSettings", "Log settings");
            this.btnOK.Text = MultiLanguageUtil.TranslateStringID("General_OK", "OK");
            this.btnCancel.Text = MultiLanguageUtil.TranslateStringID("General_Cancel", "Cancel");
            this.labelOutFolder.Text = MultiLanguageUtil.TranslateStringID("Logging_OpenOutFolder", "Open log output folder");
            this.labelLogEnabled.Text = MultiLanguageUtil.TranslateStringID("Logging_LoggingEnabled", "Logging enabled");
            this.labelBaseLogLevel.Text = MultiLanguageUtil.TranslateStringID("Logging_BaseLogLevel", "Base log level");
            this.groupBoxClasses.Text = MultiLanguageUtil.TranslateStringID("Logging_AddTopics", "Additional topics");

            this.mToolTip = ControlUtil.CreateCommonToolTip();
            this.mToolTip.SetToolTip(this.buttonOutFolder, MultiLanguageUtil.TranslateStringID("General_Open", "Open"));
            this.mToolTip.SetToolTip(this.buttonAddClass, MultiLanguageUtil.TranslateStringID("Logging_AddTopicEntry", "Add topic entry"));
            this.mToolTip.SetToolTip(this.buttonEnableAll, MultiLanguageUtil.TranslateStringID("Logging_EnableAll", "Enable all"));
            this.mToolTip.SetToolTip(this.buttonDisableAll, MultiLanguageUtil.TranslateStringID("Logging_DisableAll", "Disable all"));
        }

        private void InitializeOLVs()
        {
            // Built in code rather than by the designer, and placed in column 0 of the topics
            // panel, left of the 32-pixel button column.
            this.mClassesOLV = new SettingEditableObjectListView();
            this.mClassesOLV.Dock = DockStyle.Fill;
            this.mClassesOLV.Name = "classesOLV";
            this.mClassesOLVColumnIcon = new OLVColumn();
            this.mClassesOLVColumnNamespace = new OLVColumn();
            this.mClassesOLVColumnLevel = new OLVColumn();
            this.tableLayoutPanelAddClasses.Controls.Add(this.mClassesOLV, 0, 0);
            this.mClassesOLV.AllColumns.Add(this.mClassesOLVColumnIcon);
            this.mClassesOLV.AllColumns.Add(this.mClassesOLVColumnNamespace);
            this.mClassesOLV.AllColumns.Add(this.mClassesOLVColumnLevel);
            this.mClassesOLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.mClassesOLVColumnIcon, this.mClassesOLVColumnNamespace, this.mClassesOLVColumnLevel });
            this.mClassesOLV.EmptyListMsg = MultiLanguageUtil.TranslateStringID("Logging_Topics_EmptyListMessage", "No additional topics available");

            // The icon column is bound to "Enabled", the aspect name classesOLV_CellEditStarting
            // checks to toggle the flag. The string converter blanks the text so that only the
            // set/not-set image shows.
            this.mClassesOLVColumnIcon.AspectName = "Enabled";
            this.mClassesOLVColumnIcon.HeaderTextAlign = HorizontalAlignment.Center;
            this.mClassesOLVColumnIcon.Groupable = false;
            this.mClassesOLVColumnIcon.Sortable = false;
            this.mClassesOLVColumnIcon.Text = "";
            this.mClassesOLVColumnIcon.TextAlign = HorizontalAlignment.Center;
            this.mClassesOLVColumnIcon.Width = 22;
            this.mClassesOLVColumnIcon.MinimumWidth = 22;
            this.mClassesOLVColumnIcon.MaximumWidth = 22;
            this.mClassesOLVColumnIcon.AspectToStringConverter = (object x) => { return String.Empty; };
            this.mClassesOLVColumnIcon.AspectGetter = (object x) => { if (x == null) { return null; } return GetEnabledIcon(x as LogClass); };
            this.mClassesOLVColumnIcon.ImageGetter = (object row) => { if (row == null) { return null; } return GetEnabledIcon(row as LogClass); };

            // Free-text column for the topic name; SaveSettings later rewrites "::" separators in
            // whatever is typed here.
            this.mClassesOLVColumnNamespace.AspectName = "Name";
            this.mClassesOLVColumnNamespace.HeaderTextAlign = HorizontalAlignment.Center;
            this.mClassesOLVColumnNamespace.Text = MultiLanguageUtil.TranslateStringID("Logging_Namespace", "Namespace");
            this.mClassesOLVColumnNamespace.TextAlign = HorizontalAlignment.Left;
            this.mClassesOLVColumnNamespace.MinimumWidth = 50;
            this.mClassesOLVColumnNamespace.Width = 100;
            this.mClassesOLVColumnNamespace.IsEditable = true;
            this.mClassesOLVColumnNamespace.FillsFreeSpace = true;
            this.mClassesOLVColumnNamespace.FillsFreeLastColumnSpace = true;

            // Displays the row's DisplayName, but edits go through the combo built in
            // classesOLV_CellEditStarting; both edit handlers key on the aspect name "Level".
            this.mClassesOLVColumnLevel.AspectName = "Level";
            this.mClassesOLVColumnLevel.HeaderTextAlign = HorizontalAlignment.Center;
            this.mClassesOLVColumnLevel.IsTileViewColumn = true;
            this.mClassesOLVColumnLevel.Text = MultiLanguageUtil.TranslateStringID("General_Level", "Level");
            this.mClassesOLVColumnLevel.TextAlign = HorizontalAlignment.Left;
            this.mClassesOLVColumnLevel.MinimumWidth = 180;
            this.mClassesOLVColumnLevel.Width = 180;
            this.mClassesOLVColumnLevel.MaximumWidth = 180;
            this.mClassesOLVColumnLevel.IsEditable = true;
            this.mClassesOLVColumnLevel.AspectGetter = (object x) => { return ((LogClass)x).DisplayName; };

            // Layout is restored only when an AppGlobals instance exists, and it is read from the
            // same key that Dispose writes.
            if (AppGlobals.Instance() != null)
            {
                this.mClassesOLV.RestoreStateFromString((string)AppGlobals.Instance().GetValue("logsettings_classesOLV_state"));
            }
            this.mClassesOLV.CellEditStarting += new CellEditEventHandler(this.classesOLV_CellEditStarting);
            this.mClassesOLV.CellEditFinishing += new CellEditEventHandler(this.classesOLV_CellEditFinishing);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape closes the form and reports the key as handled, so the dialog ends without
            // the OK result that btnOK sets.
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        private void buttonOutFolder_Click(object sender, EventArgs e)
        {
            // The wait cursor is disposed by the using block once Explorer has been started on the
            // folder returned by LogSettings.GetLogAppDirPath.
            using (Components.WaitCursor.Show())
            {
                System.Diagnostics.Process.Start("explorer.exe", LogSettings.GetLogAppDirPath());
            }
        }

        private void checkBoxLogEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The null checks matter when the constructor calls this handler directly. Unchecking
            // disables the root-level combo and the whole topics panel, including the list and its
            // three buttons.
            if (this.checkBoxLogEnabled != null)
            {
                Boolean check = this.checkBoxLogEnabled.Checked;
                if (this.comboBoxLogLevel != null)
                {
                    this.comboBoxLogLevel.Enabled = check;
                }
                if (this.tableLayoutPanelAddClasses != null)
                {
                    this.tableLayoutPanelAddClasses.Enabled = check;
                }
            }
        }

        /// <summary>
        /// The root level is read from the combo only in SaveSettings, so no action is needed on
        /// selection.
        /// </summary>
        private void comboBoxLogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void buttonAddClass_Click(object sender, EventArgs e)
        {
            if (this.mClassesOLV != null)
            {
                // A new row starts enabled, with the fixed name "fm" and default(LogLevel); the
                // user then renames it in the Namespace column.
                this.mClassesOLV.AddObject(new LogClass("fm", true, default(LogLevel)));
            }
        }

        private void buttonEnableAll_Click(object sender, EventArgs e)
        {
            // Only rows whose flag actually changes are updated and refreshed, and null rows are
            // skipped.
            if ((this.mClassesOLV != null) && (this.mClassesOLV.Objects != null))
            {
                foreach (LogClass classRow in this.mClassesOLV.Objects)
                {
                    if ((classRow != null) && (!classRow.Enabled))
                    {
                        classRow.Enabled = true;
                        this.mClassesOLV.RefreshObject(classRow);
                    }
                }
            }
        }

        private void buttonDisableAll_Click(object sender, EventArgs e)
        {
            // Mirror of buttonEnableAll_Click: it clears the flag on every enabled row and redraws
            // only those rows.
            if ((this.mClassesOLV != null) && (this.mClassesOLV.Objects != null))
            {
                foreach (LogClass classRow in this.mClassesOLV.Objects)
                {
                    if ((classRow != null) && (classRow.Enabled))
                    {
                        classRow.Enabled = false;
                        this.mClassesOLV.RefreshObject(classRow);
                    }
                }
            }
        }

        private void classesOLV_CellEditStarting(object sender, CellEditEventArgs e)
        {
            // With no cell value the default editor proceeds untouched.
            if (e.Value == null)
            {
                return;
            }

            // Clicking to edit the icon column flips Enabled and cancels the edit, so the icon
            // acts as a toggle with no editor shown.
            if (e.Column.AspectName == "Enabled")
            {
                (e.RowObject as LogClass).Enabled = !(e.RowObject as LogClass).Enabled;
                e.Cancel = true;
                this.mClassesOLV.RefreshObject(e.RowObject as LogClass);
            }

            // Replaces the default editor with a drop-down list of all LogClass.LogClasses()
            // entries. The entry whose Level equals the row's Level is preselected; if none match,
            // the combo opens with no selection and classesOLV_CellEditFinishing leaves the row's
            // Level unchanged.
            if (e.Column.AspectName == "Level")
            {
                ComboBox cb = new ComboBox();
                cb.Bounds = e.CellBounds;
                cb.Font = ((ObjectListView)sender).Font;
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                List<LogClass> classes = LogClass.LogClasses();
                if ((classes != null) && (classes.Count > 0))
                {
                    cb.Items.AddRange(classes.ToArray());
                }
                foreach (var c in classes)
                {
                    if ((c != null) && (c.Level == (e.RowObject as LogClass).Level))
                    {
                        cb.SelectedItem = c;
                        break;
                    }
                }
                cb.SelectedIndexChanged += cb_SelectedIndexChanged;
                cb.GotFocus += cb_GotFocus;

                e.Control = cb;
            }
        }

        /// <summary>
        /// Opening the list on focus means one click on the cell already shows the choices.
        /// </summary>
        private void cb_GotFocus(object sender, EventArgs e)
        {
            (sender as ComboBox).DroppedDown = true;
        }

        /// <summary>
        /// After a pick, this closes the list and hands focus back to the list view.
        /// </summary>
        void cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            (sender as ComboBox).DroppedDown = false;
            this.mClassesOLV.Focus();
        }

        private void classesOLV_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            // The chosen entry's Level is copied into the row object, and the edit is then
            // cancelled even when nothing was picked, so the list view never writes the combo
            // value through the "Level" aspect itself. Other columns, such as Namespace, get
            // default handling.
            if (e.Column.AspectName == "Level")
            {
                if ((e.Control != null) && (e.Control is ComboBox))
                {
                    ComboBox cb = e.Control as ComboBox;
                    if ((cb.SelectedItem != null) && (cb.SelectedItem is LogClass))
                    {
                        (e.RowObject as LogClass).Level = (cb.SelectedItem as LogClass).Level;
                        this.mClassesOLV.RefreshObject(e.RowObject);
                    }
                }
                e.Cancel = true;
            }
        }

        private Bitmap GetEnabledIcon(LogClass logClass)
        {
            // A null row gets the not-set icon, the same as a disabled one.
            if ((logClass != null) && (logClass.Enabled))
            {
                return ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imageSet, true);
            }
            return ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imageNotSet, true);
        }

        private void InitializeSettings()
        {
            // Setting this may raise CheckedChanged, which only toggles control enabling.
            this.checkBoxLogEnabled.Checked = LogSettings.GetLoggingEnabled();

            // The root combo lists the LogRootClasses entries and selects the one whose Level
            // equals GetRootLogLevel. If none matches, nothing is selected and SaveSettings then
            // leaves the root level as it is.
            List<LogClass> rootlevel = LogClass.LogRootClasses();
            if ((rootlevel != null) && (rootlevel.Count > 0))
            {
                this.comboBoxLogLevel.Items.AddRange(rootlevel.ToArray());

                LogLevel globalLogLevel = LogSettings.GetRootLogLevel();
                foreach (var c in rootlevel)
                {
                    if ((c != null) && (c.Level == globalLogLevel))
                    {
                        this.comboBoxLogLevel.SelectedItem = c;
                        break;
                    }
                }
            }

            List<LogClass> classes = LogSettings.GetLogClasses();
            if ((classes != null) && (classes.Count > 0))
            {
                this.mClassesOLV.AddObjects(classes);
            }
        }

        /// <summary>
        /// save settings
        /// </summary>
        public void SaveSettings()
        {
            // The enabled flag is always written, but the root level only when the combo holds a
            // LogClass selection.
            LogSettings.SetLoggingEnabled(this.checkBoxLogEnabled.Checked);
            if ((this.comboBoxLogLevel.SelectedItem != null) && (this.comboBoxLogLevel.SelectedItem is LogClass))
            {
                LogSettings.SetRootLogLevel((this.comboBoxLogLevel.SelectedItem as LogClass).Level);
            }
            List<LogClass> list = new List<LogClass>();
            if (this.mClassesOLV.Objects != null)
            {
                foreach (var v in this.mClassesOLV.Objects)
                {
                    if (v != null)
                    {
                        // The rename changes the row object itself; for example, a name "a::b"
                        // becomes "a.b" both in the saved list and in the list view.
                        LogClass c = v as LogClass;
                        if (c != null)
                        {
                            // replace '::' by '.'
                            c.Name = c.Name.Replace("::", ".");
                            list.Add(c);
                        }
                    }
                }
            }
            // The collected list replaces the stored topics as a whole, so rows removed from the
            // view disappear from the settings; SaveSettings then persists everything.
            LogSettings.SetLogClasses(list);
            LogSettings.SaveSettings();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stores the list view layout under the key that InitializeOLVs restores from, so
                // the next dialog reopens with the same column setup; this happens only on an
                // explicit dispose.
                if ((AppGlobals.Instance() != null) && (this.mClassesOLV != null))
                {
                    AppGlobals.Instance().SetValue("logsettings_classesOLV_state", this.mClassesOLV.SaveStateAsString());
                }
                if (this.mToolTip != null)
                {
                    this.mToolTip.RemoveAll();
                    this.mToolTip.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}

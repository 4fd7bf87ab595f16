/*
 * Hosts the calculation merge main window. The constructor turns command-line options into global
 * settings and a pre-check project list, sets up localization, builds a four-panel split layout,
 * and attaches menus and toolbars from XML definitions. Checking grid rows goes through
 * ProjectLogic and is then pushed to the merge info and interaction panels. Start and end events
 * from the shared CommandHandler disable and re-enable the menu and toolbars, and calculation
 * start and end lock the panels and refresh the list. Window position, maximised state and
 * splitter ratios are restored from AppGlobalsCalcMerge on load and saved back on close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


using InfoBox;

using Sylenix.Dental;
using Sylenix.Utils;

using fmIB = valneVex;

using fmHDCalcMerge.Commands;
using fmHDCalcMerge.DataModels;
using fmHDCalcMerge.UserControls;

using Globals = fmHDCalcMerge.Globals;
using Color = System.Drawing.Color;


namespace fmHDCalcMerge
{
    /// <summary>
    /// The calculation merge main form.
    /// </summary>
    public class fmHDCalcMergeForm : fmIB.valneVexForm
    {
    

        #region Local variables declaration

        System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip hDCalcMergeMainMenuStrip;
        fmIB.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        fmIB.Components.CustomSplitContainer splitContainerContent;
        fmIB.Components.CustomTableLayoutPanel CustomTableLayoutPanelProjects;
        fmIB.Components.CustomSplitContainer splitContainerData;
        CalcSourceView calcSourceView;
        /// <summary>
        /// Returns null until InitializeComponent has created calcSourceView, so callers check for
        /// null before using the grid.
        /// </summary>
        public CalcDataGridView CalculationList
        {
            get
            {
                if (calcSourceView == null)
                    return null;
                return calcSourceView.CalculationList;
            }
        }
        CalcSelectionInfo calcSelectionInfo;
        fmIB.Components.CustomSplitContainer splitContainerMerge;
        CalcMergeInfo calcMergeInfo;
        CalcMergeInteraction calcMergeInteraction;
        public CalcMergeInteraction MergeInteraction { get { return calcMergeInteraction; } }

        /// <summary>
        /// Transparent marks "not yet captured": the grid's default row colors are copied in on the
        /// first row formatting pass, so unchecked valid rows can be restored to them later.
        /// </summary>
        Color DGV_BackColor = Color.Transparent;
        Color DGV_SelectionBackColor = Color.Transparent;

        #endregion

        #region Main form constructor

        /// <summary>
        /// Constructor for CalcMerge Main form.
        /// </summary>
        /// <param name="args">Array of parameters from the command line.</param>
        public fmHDCalcMergeForm(string[] args)
        {
            try
            {
                // Registered first so that any InfoBox text shown during the rest of construction
                // is already routed through the multi-language translator.
                InfoBox.TranslationHelperInfoBox.TranslationInfoBoxEvent += new InfoBox.TranslationHelperInfoBox.TranslationInfoBoxEventHandler(External_TranslationEvent);

                SetAssemblies();

                if (AppGlobals.Instance() != null)
                {
                    if (AppGlobals.Instance().OverlayId() != null)
                        Sylenix.Utils.LocString.SetOverlayId(AppGlobals.Instance().OverlayId());
                    AppGlobals.Instance().FieldChanged += new Sylenix.Dental.FieldChangedHandler(globals_FieldChanged);
                }

                if (AppGlobalsCalcMerge.Instance() != null)
                    AppGlobalsCalcMerge.Instance().FieldChanged += new Sylenix.Dental.FieldChangedHandler(globalsCalcMerge_FieldChanged);

                // Always assigned to ProjectLogic.PreCheckFolders after parsing, even when empty
                // or when args is null.
                List<string> projectPreCheckFilenames = new List<string>();

                if (args != null)
                {
                    // Option prefixes are matched case-insensitively. The argument must be
                    // strictly longer than the prefix, so a bare "-preCheck:" or "-s:" with no
                    // payload is ignored.
                    int preCheckOptionLenth = ("-preCheck:").Length;
                    int setOptionLength = ("-s:").Length;

                    foreach (string arg in args)
                    {
                        if (arg == null || arg.Equals(string.Empty))
                            continue;

                        if (arg.Length > preCheckOptionLenth &&
                            landaRex.StringUtil.EqualsNonCaseSensitive(arg.Substring(0, preCheckOptionLenth), "-preCheck:"))
                        {
                            // a check for a project list was given in the console ....
                            string precheckFilesString = arg.Substring(preCheckOptionLenth);

                            // Projects are expected to be separated by ';' ....
                            // Currently we have no chance to read these filenames between quotes 
                            // because of the before mentioned character.
                            string[] projectnames = landaRex.StringUtil.SeperateString(precheckFilesString, ';');

                            if (projectnames != null)
                            {
                                foreach (string projectname in projectnames)
                                {
                                    if (projectname == null || projectname.Equals(String.Empty))
                                        continue;

                                    projectPreCheckFilenames.Add(projectname);
                                }
                            }
                            continue;
                        }

                        if (arg.Length > setOptionLength &&
                            landaRex.StringUtil.EqualsNonCaseSensitive(arg.Substring(0, setOptionLength), "-s:"))
                        {
                            // set an global parameter,
                            // <key>:<value> separated by ':'
                            char[] separatorArg = { ':' };
                            // "-s:key:value" splits into three parts: the prefix, the key and the
                            // value. For "-s:path:C:\data" the split gives "-s", "path", "C" and
                            // "\data", and the loop below joins parts from index 2 on back into
                            // "C:\data".
                            string[] keypair = arg.Split(separatorArg);
                            if (keypair.Length >= 3)
                            {
                                if (keypair.Length > 3)
                                {
                                    // put the entries together again, if the value
                                    // contains the separator char,
                                    string pathvalue = keypair[2];
                                    for (int i = 3; i < keypair.Length; ++i)
                                    {
                                        pathvalue += ':' + keypair[i];
                                    }
                                    keypair[2] = pathvalue;
                                }
                                AppGlobals.Instance().SetValue(keypair[1], keypair[2]);
                                continue;
                            }
                            else
                            {
                                // Fewer than three parts, e.g. "-s:key", only records the
                                // command-line error code. Parsing continues with the next
                                // argument.
                                ExitCode.LastErrorCode = ExitCode.EXC_CMDLINE();
                                // we can not stop here, because this is
                                // before localization initialization ...
                            }
                        }
                    }
                }

                ProjectLogic.PreCheckFolders = projectPreCheckFilenames;

                #region Initialize localization support

                // The ".." steps count from the assembly's file name, so the first one only
                // removes the file name. For C:\App\bin\fm.exe the folder resolves to
                // C:\App\config\Language\.
                string resFileLoc = System.IO.Path.Combine(
                    System.Reflection.Assembly.GetExecutingAssembly().Location,
                    @"..\..\config\Language\");
                // Read after the arguments are parsed, so a "-s:language:..." option takes effect
                // for this run.
                string selectedLanguage = AppGlobals.Instance().GetValue("language").ToString();
                fmIB.AppLogic.MultiLanguageUtil.SetLanguage(resFileLoc, "language.loc", selectedLanguage);

                this.Font = System.Drawing.SystemFonts.MessageBoxFont;

                #endregion

                // Creates the panels and subscribes the grid events. It must run before
                // InitializeUIComponent, which attaches toolbars and the context menu to these
                // panels.
                this.InitializeComponent();

                hyperDENT.ExternalInitialize();

                this.InitializeUIComponent();

                // Runs after the menu strip and toolbars are attached, so their texts are
                // translated as well.
                fmIB.AppLogic.MultiLanguageUtil.TranslateCtrl(this);

                hyperDENT.AutoCleanup();
            }
            catch (Exception) // here we have to catch all possible exceptions
            {
                // Ends the splash screen before rethrowing, so a failed start does not leave it
                // open. The exception itself still propagates to the caller.
                fmIB.Windows.Splash.SplashScreen.EndSplashScreen(0, this); // make sure splash screen is gone
                throw;
            }
        }

        #endregion

        #region Command support

        public override valneVex.Commands.CommandContext GetCommandContext()
        {
            // A new context wrapping the current Model is built on every call.
            return new fmIB.Commands.CommandContext(Model);
        }

        #endregion

        #region InfoBox support

        /// <summary>
        /// Translate String from InfoBox
        /// This event is registered in the constructor of this class.
        /// </summary>
        /// <param name="stringID">string ID</param>
        /// <param name="defaultText">Default Text</param>
        /// <returns>Translated String</returns>
        private string External_TranslationEvent(string stringID, string defaultText)
        {
            return fmIB.AppLogic.MultiLanguageUtil.TranslateStringID(stringID, defaultText);
        }

        #endregion

        #region Global setup

        private void SetAssemblies()
        {
            List<System.Reflection.Assembly> assemblies = new List<System.Reflection.Assembly>();
            assemblies.Add(System.Reflection.Assembly.GetExecutingAssembly());
            // The executing assembly, the base form's assembly and the hyperDENT form assembly are
            // published together as the project assemblies.
            assemblies.Add(this.GetAssembly());
            assemblies.Add(qualaRen.fmHyperDentForm.GetAssemblyHD());
            fmIB.Globals.ProjectAssemblies = assemblies;
        }

        private void globals_FieldChanged(object sender, string name)
        {
            AppGlobals globals = sender as AppGlobals;
            if (globals == null)
                return;
        }

        private void globalsCalcMerge_FieldChanged(object sender, string name)
        {
            // Reacts only to the two filter settings, whose names are compared case-insensitively.
            // Any other changed field is ignored.
            AppGlobalsCalcMerge globalsCM = sender as AppGlobalsCalcMerge;
            if (globalsCM == null)
                return;

            if (landaRex.StringUtil.EqualsNonCaseSensitive(name, "calcdatafilter") ||
                landaRex.StringUtil.EqualsNonCaseSensitive(name, "calcdatafiltertimespan"))
            {
                // Fire the update event ...
                if (fmIB.Commands.CommandHandler.GetInstance() != null)
                {
                    // The list refresh runs as a command through the shared handler, so it also
                    // triggers the CommandStarted and CommandEnded UI locking.
                    fmIB.Commands.CommandHandler.GetInstance().CommandExe(
                        new Commands.UpdateCalculationList());
                }
            }
        }

        #endregion

        #region Graphical User Interface setup

        /// <summary>
        /// Setup GUI & Load data.
        /// </summary>
        private void InitializeUIComponent()
        {
            this.SetTitle();
            this.Icon = fmHDCalcMerge.Globals.imBmpAppCalcMergeIcon;

            Sylenix.Utils.Logger logger = new Sylenix.Utils.Logger("fmHDCalcMerge.fmHDCalcMergeForm.InitializeUIComponent");

            logger.Log_Trace("Create UIToolBuilder object - begin", "fmHDCalcMergeForm.cs", 159, "fmHDCalcMerge.fmHDCalcMergeForm.InitializeUIComponent()");

            // Menus and shortcuts come from these two XML files. The named strips and menus
            // requested below must be defined there.
            uiToolBuilder = new fmIB.AppLogic.UIToolBuilder("fmMenuSettingsCalcMerge.xml", "fmShortcutSettingsCalcMerge.xml");

            logger.Log_Trace("Create UIToolBuilder object - end", "fmHDCalcMergeForm.cs", 161, "fmHDCalcMerge.fmHDCalcMergeForm.InitializeUIComponent()");

            hDCalcMergeMainMenuStrip = uiToolBuilder.GetMenuStrip("mainMenuCM");
            // The menu strip is renamed to the name the lorleria uses for its main strip.
            hDCalcMergeMainMenuStrip.Name = "InterfaceBaseMainToolStrip";
            this.MainMenuStrip = hDCalcMergeMainMenuStrip;
            // Walks the top-level menu items and recurses into their drop-down items.
            CheckMenuEntriesForLicence(hDCalcMergeMainMenuStrip.Items);
            // Added after InitializeComponent has cleared and refilled Controls, so the menu strip
            // is not removed again.
            this.Controls.Add(hDCalcMergeMainMenuStrip);

            if (calcSourceView != null)
            {
                // Toolbars and the context menu are only attached when their host controls exist,
                // which InitializeComponent guarantees on the normal path.
                calcSourceView.ToolbarCalcSource = uiToolBuilder.GetToolStrip("calcListToolbar");

                if (calcSourceView.CalculationList != null)
                {
                    // this is the calculation list context menu ....
                    calcSourceView.CalculationList.ContextMenuCalcGrid = uiToolBuilder.GetContextMenu("calcListContextMenu");
                }
            }

            if (calcMergeInteraction != null)
            {
                calcMergeInteraction.ToolbarCalcMerge = uiToolBuilder.GetToolStrip("calcMergeToolbar");
            }
        }

        /// <summary>
        /// Initialize additional controls like data grid views.
        /// </summary>
        private void InitializeAdditionalControls()
        {
            this.InitializeProjectDGV();
        }

        /// <summary>
        /// Initializes the datagrid view and sets the cell click and the context menu events.
        /// </summary>
        private void InitializeProjectDGV()
        {
            if (CalculationList == null)
                return;

            // Grid events are wired here, during InitializeComponent, right after the source view
            // and its grid are constructed.
            CalculationList.GridUpdateEvent += new CalcDataGridView.GridUpdateEventHandler(DGV_GridUpdateEvent);
            CalculationList.DGV_RowFormattingEvent += new CalcDataGridView.DGV_RowFormattingHandler(DGV_RowFormatting);
            CalculationList.DGV_DataRowCheckedEvent += new CalcDataGridView.DGV_DataRowCheckedHandler(DGV_DataRowChecked);
            CalculationList.BlankSelectedEvent += new CalcDataGridView.BlankSelectedEventHandler(DGV_BlankSelectedEvent);
        }
        /// <summary>
        /// A blank selection is forwarded to both the source view and the selection info panel with
        /// the same list.
        /// </summary>
        private void DGV_BlankSelectedEvent(List<CalculationInstance> selObj)
        {
            if (calcSourceView != null)
                calcSourceView.ObjectsSelected(selObj);
            if (calcSelectionInfo != null)
                calcSelectionInfo.ObjectsSelected(selObj);
        }

        public void UpdateDataFromCheckedItems()
        {
            // The checked calculations are fetched from ProjectLogic, not from this grid, and that
            // single list is handed to both merge panels.
            List<CalculationInstance> checkedProjectObjs = ProjectLogic.GetCheckedProjectListObjects();

            if (calcMergeInfo != null)
                calcMergeInfo.ObjectsChecked(checkedProjectObjs);
            if (calcMergeInteraction != null)
                calcMergeInteraction.ObjectsChecked(checkedProjectObjs);

            // Refreshes the menu and toolbar state after the checked set has changed.
            this.UpdateUIBuilder();
        }

        /// <summary>
        /// Set the background and foreground color of the grid based on the properties
        /// of the given object.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        /// <param name="row">The related data grid view row.</param>
        private void DGV_RowFormatting(DataGridViewCellFormattingEventArgs e, DataGridViewRow row)
        {
            if (DGV_BackColor == Color.Transparent)
                DGV_BackColor = row.DefaultCellStyle.BackColor;
            if (DGV_SelectionBackColor == Color.Transparent)
                DGV_SelectionBackColor = row.DefaultCellStyle.SelectionBackColor;

            // Priority order: checked rows are green, valid unchecked rows get the captured
            // default colors, and rows ProjectLogic reports as invalid are gray.
            if (CalculationList != null && CalculationList.IsObjectChecked(e.RowIndex))
            {
                row.DefaultCellStyle.BackColor = Color.PaleGreen;
                row.DefaultCellStyle.SelectionBackColor = Color.MediumSeaGreen;
            }
            else
            if (ProjectLogic.IsProjectValidInCollection(e.RowIndex))
            {
                row.DefaultCellStyle.BackColor = DGV_BackColor;
                row.DefaultCellStyle.SelectionBackColor = DGV_SelectionBackColor;
            }
            else
            {
                row.DefaultCellStyle.BackColor = Color.LightGray;
                row.DefaultCellStyle.SelectionBackColor = Color.LightSteelBlue;
            }
        }

        /// <summary>
        /// currentCheckState is the state before the click. Its negation is applied to the clicked
        /// row and to every other selected valid row, so a multi-row selection toggles together.
        /// </summary>
        private void DGV_DataRowChecked(bool currentCheckState, DataGridViewRow checkedRow, DataGridViewSelectedRowCollection selectedRows)
        {
            if (CalculationList == null || checkedRow == null)
                return;

            // Clicks on rows that are not valid in the collection change nothing and do not
            // refresh the merge panels.
            if (!ProjectLogic.IsProjectValidInCollection(checkedRow.Index))
                return;

            // the checkbox was clicked
            // change the check state of all selected rows to same check state 

            CalculationList.CheckDataRow(checkedRow, !currentCheckState);
            // Filtering runs once after the clicked row and again after the other selected rows
            // have changed.
            ProjectLogic.FilterProjectListData();

            if (selectedRows != null)
            {
                foreach (DataGridViewRow row in selectedRows)
                {
                    if (row != null && row != checkedRow &&
                        ProjectLogic.IsProjectValidInCollection(row.Index))
                    {
                        CalculationList.CheckDataRow(row, !currentCheckState); // row.Cells[0].Value is a boolean !
                    }
                }
            }
            ProjectLogic.FilterProjectListData();

            // Pushes the new checked set to the merge info and interaction panels and updates the
            // UI builder.
            UpdateDataFromCheckedItems();
        }

        /// <summary>
        /// Occurs when the grid is updated.
        /// </summary>
        private void DGV_GridUpdateEvent()
        {
            // Raised by the grid; the list data is rebuilt from ProjectLogic.
            ProjectLogic.UpdateProjectListData();
        }

        /// <summary>
        /// Sets the title of the MainForm with additional infos 
        /// </summary>
        public void SetTitle()
        {
            string title = Globals.TranslatedAppName;
            // The "(Non commercial version)" suffix is appended whenever hyperDENT.cl returns
            // false for "hyperDENTCommercial".
            if (!Sylenix.Dental.hyperDENT.cl("hyperDENTCommercial"))
                title += " " + fmIB.AppLogic.MultiLanguageUtil.TranslateStringID("General_NoComm", "(Non commercial version)");
            this.Text = title;
        }

        private void CheckMenuEntriesForLicence(ToolStripItemCollection itemCollection)
        {
            if (itemCollection == null)
                return;

            foreach (object obj in itemCollection)
            {
                if (obj == null || !(obj is ToolStripMenuItem))
                    continue;

                ToolStripMenuItem menuItem = obj as ToolStripMenuItem;
                if (menuItem == null)
                    continue;

                CheckMenuEntriesForLicence(menuItem.DropDownItems);
            }
        }

        #endregion

        #region GUI - Event support

        /// <summary>
        /// Occurs when the main form loads.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        override protected void valneVexForm_Load(object sender, EventArgs e)
        {
            // The window cannot be resized below 450 by 320. 1024 by 768 is passed as the size to
            // use when no saved dialog geometry exists.
            this.MinimumSize = new System.Drawing.Size(450, 320);
            fmIB.Windows.Dialogs.DialogUtil.InitDialogPositionAndSize(
                "mainformDialog", this, -1, -1, 1024, 768, AppGlobalsCalcMerge.Instance(), false);

            // and maximised ...
            bool maximised = false;
            if (AppGlobalsCalcMerge.Instance() != null)
            {
                object o = AppGlobalsCalcMerge.Instance().GetValue("mainformMaximised");
                if (o != null)
                    maximised = (bool)o;
            }
            this.WindowState = maximised ? FormWindowState.Maximized : FormWindowState.Normal;

            // initialize the splitter distances ...
            InitSplitterDistance(splitContainerContent, "splitContainerRatio_Main");
            // Splitter ratios are applied here, after the window size and state are restored, so
            // the proportions are taken from the restored dimensions. The same keys are used in
            // CloseAllContents.
            InitSplitterDistance(splitContainerData, "splitContainerRatio_CalcList");
            InitSplitterDistance(splitContainerMerge, "splitContainerRatio_MergeOutput");
            if (calcMergeInfo != null)
                InitSplitterDistance(calcMergeInfo.MergeInfoSplitter, "splitContainerRatio_MergeCalc");

            if (fmIB.Commands.CommandHandler.GetInstance() != null)
            {
                // Subscribed once per load. These handlers lock and unlock the menu and toolbars
                // around every command run by the shared handler.
                fmIB.Commands.CommandHandler.GetInstance().CommandRunningEvent += new fmIB.Commands.CommandHandler.CommandRunning(CommandStarted);
                fmIB.Commands.CommandHandler.GetInstance().CommandIdleEvent += new fmIB.Commands.CommandHandler.CommandIdle(CommandEnded);
            }

            // The first fill of the calculation list happens at the end of load, once the event
            // wiring is complete.
            ProjectLogic.UpdateProjectListData();
        }

        /// <summary>
        /// Occurs when the main form is resized.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        override protected void valneVexForm_Resize(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Is responsible to access User Controls and close all of them synchronously.
        /// </summary>
        /// <remarks>
        /// CloseAllContents is required to ensure that all resources are correctly disposed.
        /// It will access all used user controls and close them 
        /// - is overridable and can be used to create user defined code to free added resources.
        /// - is a simple callback, mandatory for valneVexForm_FormClosing
        /// </remarks>
        override protected void CloseAllContents()
        {
            #region CloseAllContents

            //close user contols
            if (CalculationList != null)
                CalculationList.SaveColumnDisplayOrder();
            // Column order and panel state are saved before the splitter ratios, all while the
            // controls are still alive.
            if (calcSelectionInfo != null)
                calcSelectionInfo.OnClosing();
            if (calcMergeInfo != null)
                calcMergeInfo.OnClosing();

            // set proportions of splitter ...
            ReleaseSplitterDistance(splitContainerContent, "splitContainerRatio_Main");
            // Stores each current splitter position as a ratio under the same key that Load reads.
            ReleaseSplitterDistance(splitContainerData, "splitContainerRatio_CalcList");
            ReleaseSplitterDistance(splitContainerMerge, "splitContainerRatio_MergeOutput");
            if (calcMergeInfo != null)
                ReleaseSplitterDistance(calcMergeInfo.MergeInfoSplitter, "splitContainerRatio_MergeCalc");

            fmIB.Windows.Dialogs.DialogUtil.SaveDialogPositionAndSize("mainformDialog", this, AppGlobalsCalcMerge.Instance());
            if (AppGlobalsCalcMerge.Instance() != null)
            {
                // Saved separately from position and size, because the maximised flag is read back
                // on its own in Load.
                AppGlobalsCalcMerge.Instance().SetValue("mainformMaximised", this.WindowState == FormWindowState.Maximized);
            }
            #endregion
        }

        /// <summary>
        /// Close the applications using escape.
        /// </summary>
        /// <param name="msg">The message that is sent to a window or control.</param>
        /// <param name="keyData">One of the Keys values that represents the key to process.</param>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form, which goes through the normal closing path and its
            // confirmation dialog.
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true; // because we handled this one
            }
            else
                if (uiToolBuilder != null && uiToolBuilder.CheckForShortcuts(keyData))
                    return true;
                else
                    return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Asks the user if he really wants to exit the CalcMerge.
        /// </summary>
        /// <returns>True if the application should close otherwise false.</returns>
        protected override bool ShowFormClosingDialog()
        {
            InfoBox.InformationBoxResult result = fmIB.Globals.ShowMessageBox(
                fmIB.AppLogic.MultiLanguageUtil.TranslateStringID(
                "CalcMerge_Exit",
                "Are you sure you want to exit Calculation Merge?"),
                Globals.TranslatedAppName,
                InfoBox.InformationBoxButtons.YesNo,
                InfoBox.InformationBoxIcon.Question);

            // Only an explicit Yes closes the window; No or any other result keeps it open.
            if (result != InfoBox.InformationBoxResult.Yes)
                return false;

            return true;
        }

        #endregion

        #region Splitter distance init and release

        private void InitSplitterDistance(SplitContainer splitContainer, string propName)
        {
            if (splitContainer == null || propName == null || propName == string.Empty)
                return;

            // 0.5 is used when no ratio is stored. In that case Tag stays unset, so a double-click
            // also resets the splitter to the middle.
            double proportion = 0.5;  // default
            if (AppGlobalsCalcMerge.Instance() != null &&
                AppGlobalsCalcMerge.Instance().GetValue(propName) != null)
            {
                // The stored value is unboxed as double. The property's default value is kept in
                // Tag as the target of a double-click reset.
                proportion = (double)AppGlobalsCalcMerge.Instance().GetValue(propName);
                PropertyInfo propInfo = AppGlobalsCalcMerge.Instance().GetInfo(propName);
                if (propInfo != null)
                    splitContainer.Tag = propInfo.DefaultValue;
            }

            // distance is calculated from the boarder which is in the center
            int width_or_height = splitContainer.Orientation == Orientation.Horizontal ?
                splitContainer.Height : splitContainer.Width;
            // Horizontal orientation stacks the panels, so height is used; vertical uses width.
            // For example, a width of 1000 and a ratio of 0.3 put the splitter at 300.
            splitContainer.SplitterDistance = (int)(width_or_height * proportion);
            // Each call adds this handler once. It resets the splitter to the value stored in Tag.
            splitContainer.MouseDoubleClick += new MouseEventHandler(splitContainer_MouseDoubleClick);
        }

        private void ReleaseSplitterDistance(SplitContainer splitContainer, string propName)
        {
            if (splitContainer == null || propName == null || propName == string.Empty)
                return;

            int width_or_height = splitContainer.Orientation == Orientation.Horizontal ?
                splitContainer.Height : splitContainer.Width;
            // The inverse of InitSplitterDistance: a splitter at 300 in a 1000-pixel container is
            // stored as 0.3.
            double proportion = ((double)splitContainer.SplitterDistance) / width_or_height;

            if (AppGlobalsCalcMerge.Instance() != null)
                AppGlobalsCalcMerge.Instance().SetValue(propName, proportion);
        }

        void splitContainer_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (sender == null)
                return;
            SplitContainer splitContainer = sender as SplitContainer;
            if (splitContainer != null)
            {
                // Tag holds the default ratio set in InitSplitterDistance, or null; null falls
                // back to the middle. A non-double Tag would fail this cast.
                double proportion = splitContainer.Tag != null ? (double)splitContainer.Tag : 0.5;
                int width_or_height = splitContainer.Orientation == Orientation.Horizontal ?
                splitContainer.Height : splitContainer.Width;
                splitContainer.SplitterDistance = (int)(width_or_height * proportion);
            }
        }

        #endregion

        #region Miscellaneous

        private void CommandStarted(fmIB.Commands.Command cmd)
        {
            // Commands marked DirectExec leave the UI enabled. Only other commands lock the menu
            // and toolbars.
            if (cmd == null || cmd.DirectExec)
                return;

            // disable all controls
            if (hDCalcMergeMainMenuStrip != null &&
                hDCalcMergeMainMenuStrip.Enabled == true)
            {
                hDCalcMergeMainMenuStrip.Enabled = false;
            }

            // Disable all control over the UIToolBuilder
            if (uiToolBuilder != null)
                uiToolBuilder.CommandStarted(cmd);
        }

        private void CommandEnded(fmIB.Commands.Command cmd)
        {
            // The menu is re-enabled only when the handler has no current command left, so it
            // stays locked while another command is still active.
            if (fmIB.Commands.CommandHandler.GetInstance() == null ||
                fmIB.Commands.CommandHandler.GetInstance().CurrentCommand == null)
            {
                // enable all controls
                if (hDCalcMergeMainMenuStrip != null &&
                    hDCalcMergeMainMenuStrip.Enabled == false)
                {
                    hDCalcMergeMainMenuStrip.Enabled = true;
                }
            }

            // Enable all controls over the UIToolBuilder
            if (uiToolBuilder != null)
                uiToolBuilder.CommandEnded();
        }

        public void OnCalculationStarted()
        {
            // Locks all four panels for the length of a calculation. OnCalculationEnded reverses
            // this.
            this.EnableUIManipulation(false);
        }

        public void OnCalculationEnded()
        {
            this.EnableUIManipulation(true);
            // Fire the update event ...
            if (fmIB.Commands.CommandHandler.GetInstance() != null)
            {
                // After unlocking, the list is reloaded through a command, then all checks are
                // cleared and the filter is reapplied, so no calculation stays checked from the
                // finished run.
                fmIB.Commands.CommandHandler.GetInstance().CommandExe(
                    new Commands.UpdateCalculationList());
            }
            ProjectLogic.ClearCheckedCalculationItems();
            ProjectLogic.FilterProjectListData();
        }

        private void EnableUIManipulation(bool enable)
        {
            if (calcSourceView != null)
                calcSourceView.EnableUIManipulation(enable);
            if (calcSelectionInfo != null)
                calcSelectionInfo.EnableUIManipulation(enable);
            if (calcMergeInfo != null)
                calcMergeInfo.EnableUIManipulation(enable);
            if (calcMergeInteraction != null)
                calcMergeInteraction.EnableUIManipulation(enable);
        }

        #endregion

        #region Clean up on exit or error

        /// <summary>
        /// Unsubscribe events such as modelDataChanged and others.
        /// </summary>
        /// <param name="disposing">Dispose or not.</param>
        override protected void Dispose(bool disposing)
        {
            #region Dispose

            // The flag makes repeated Dispose calls skip the work, including the base call.
            if (!this.mHasBeenDisposed)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                    if (AppGlobals.Instance() != null)
                    {
                        // Removes the handlers from the global singletons, which would otherwise
                        // keep references to this form after it closes.
                        AppGlobals.Instance().FieldChanged -= new Sylenix.Dental.FieldChangedHandler(globals_FieldChanged);
                    }
                    if (AppGlobalsCalcMerge.Instance() != null)
                        AppGlobalsCalcMerge.Instance().FieldChanged -= new Sylenix.Dental.FieldChangedHandler(globalsCalcMerge_FieldChanged);
                }
                base.Dispose(disposing);
                // Set after base.Dispose, so the flag is only recorded once the base cleanup has
                // run.
                this.mHasBeenDisposed = true;
            }
            #endregion
        }

        #endregion

        #region Component Designer generated code - sets the main form of the HD_CalcMerge

        /// <summary>
        /// Method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.splitContainerContent = new valneVex.Components.CustomSplitContainer();
            this.CustomTableLayoutPanelProjects = new valneVex.Components.CustomTableLayoutPanel();
            this.splitContainerData = new valneVex.Components.CustomSplitContainer();
            this.calcSourceView = new fmHDCalcMerge.UserControls.CalcSourceView();
            this.calcSelectionInfo = new fmHDCalcMerge.UserControls.CalcSelectionInfo();
            this.splitContainerMerge = new valneVex.Components.CustomSplitContainer();
            this.calcMergeInfo = new fmHDCalcMerge.UserControls.CalcMergeInfo();
            this.calcMergeInteraction = new fmHDCalcMerge.UserControls.CalcMergeInteraction();
            this.CustomTableLayoutPanelProjects.SuspendLayout();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Controls.Add(this.splitContainerContent, 0, 0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 1;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.TabIndex = 0;
            // 
            // splitContainerContent
            // 
            this.splitContainerContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerContent.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.splitContainerContent.BorderStyle = BorderStyle.FixedSingle;
            this.splitContainerContent.SplitterWidth = 8;
            this.splitContainerContent.Panel1.Controls.Add(this.CustomTableLayoutPanelProjects);
            this.splitContainerContent.Panel1MinSize = 40;
            this.splitContainerContent.Panel2.Controls.Add(this.splitContainerMerge);
            this.splitContainerContent.Panel2MinSize = 40;
            this.splitContainerContent.FixedPanel = System.Windows.Forms.FixedPanel.None;
            // 
            // CustomTableLayoutPanelProjects
            // 
            this.CustomTableLayoutPanelProjects.ColumnCount = 1;
            this.CustomTableLayoutPanelProjects.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelProjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelProjects.Controls.Add(this.splitContainerData, 0, 0);
            this.CustomTableLayoutPanelProjects.Name = "CustomTableLayoutPanelProjects";
            this.CustomTableLayoutPanelProjects.RowCount = 1;
            this.CustomTableLayoutPanelProjects.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelProjects.TabIndex = 0;
            // 
            // splitContainerData
            // 
            this.splitContainerData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerData.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerData.SplitterWidth = 8;
            this.splitContainerData.Panel1.Controls.Add(calcSourceView);
            this.splitContainerData.Panel1MinSize = 40;
            this.splitContainerData.Panel2.Controls.Add(calcSelectionInfo);
            this.splitContainerData.Panel2MinSize = 40;
            this.splitContainerData.FixedPanel = System.Windows.Forms.FixedPanel.None;
            calcSourceView.Dock = System.Windows.Forms.DockStyle.Fill;
            calcSelectionInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // splitContainerMerge
            // 
            this.splitContainerMerge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMerge.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerMerge.SplitterWidth = 8;
            this.splitContainerMerge.Panel1.Controls.Add(calcMergeInfo);
            this.splitContainerMerge.Panel1MinSize = 40;
            this.splitContainerMerge.Panel2.Controls.Add(calcMergeInteraction);
            this.splitContainerMerge.Panel2MinSize = 40;
            this.splitContainerMerge.FixedPanel = System.Windows.Forms.FixedPanel.None;
            calcMergeInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            calcMergeInteraction.Dock = System.Windows.Forms.DockStyle.Fill;
            //
            this.InitializeAdditionalControls();
            // 
            // fmHDCalcMergeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Clear();
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "fmHDCalcMergeForm";
            this.Text = "Calculation Merge";
            this.CustomTableLayoutPanelProjects.ResumeLayout(false);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

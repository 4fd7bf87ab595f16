using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The settings of the programs (one instance per process, file "AppGlobals.xml", see
    /// PersistentProperties). The folder settings default to folders below the suite's config
    /// folder (beside the bin folder of the programs) or below the system temp folder; a folder
    /// setting that still has its default value is created when missing.
    /// </summary>
    public class AppGlobals : PersistentProperties
    {
        private const string Misc = "Setup_cat_misc|Miscellaneous";
        private const string LoadWizard = "Setup_cat_loadwizard|Load wizard";
        private const string ProjectMan = "Setup_cat_projectman|Project management";
        private const string PartTracking = "Setup_cat_Parttracking|Part tracking";
        private const string Consistency = "Setup_cat_consistencychecks|Consistency checks";
        private const string Calculation = "Setup_cat_calculation|Calculation";
        private const string Postprocessing = "Setup_cat_postprocessing|Postprocessing";
        private const string Navigation = "Setup_cat_Navigation|Navigation";
        private const string Display = "Setup_cat_display|Display";
        private const string Connectors = "Setup_cat_connectors|Connector behaviour";
        private const string Print = "Setup_PrintSettings|Print settings";
        private const string NewBlanks = "Form_Settings_BlankAdmin_NewBlanks|New blanks";
        private const string SavedBlanks = "Form_Settings_BlankAdmin_SavedBlanks|Saved blanks";
        private const string Hidden = null;

        private static AppGlobals sInstance;
        private static MissingDirectoryData sLastMissDirectory;

        private static readonly string[] sDirectories =
            { "configdbpath", "temppath", "fixturespath", "cycledirectory", "cyclelocalizationdirectory",
              "calculationpath", "partstatmanagerpath", "implantinterfacespath" };

        private AppGlobals() : base("AppGlobals.xml")
        {
            string config = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(AppGlobals).Assembly.Location), "..", "config"));
            string temp = Path.Combine(Global.SystemTempDir(), "Sylenix");

            // The settings of a category stand together: the settings dialogs list a category where it starts.
            Define("configdbpath", "directory", Path.Combine(config, "Database"), ProjectMan, "Setup_dbpath", "Database directory");
            Define("temppath", "directory", temp, ProjectMan, "Setup_temppath", "Temporary directory");
            Define("fixturespath", "directory", Path.Combine(config, "Fixtures"), ProjectMan, "Setup_fixturespath", "Fixtures directory");
            Define("implantinterfacespath", "directory", Path.Combine(config, "ImplantInterfaces"), ProjectMan, "Setup_implantinterfacespath", "Implant interfaces directory");
            Define("savemodelauto", "int", 0, ProjectMan);
            Define("keepSavedProjectImage", "bool", false, ProjectMan);
            Define("screenshotbeforecalc", "bool", false, ProjectMan);
            Define("screenshotwidth", "int", 800, ProjectMan);
            Define("screenshotheight", "int", 600, ProjectMan);
            Define("ls_laserSinteringEnabled", "bool", true, ProjectMan);
            Define("cycledirectory", "directory", Path.Combine(config, "Cycles"), Calculation, "Setup_cycledir", "Cycle directory");
            Define("cyclelocalizationdirectory", "directory", Path.Combine(config, "Cycles", "Localization"), Calculation, "Setup_cyclelocdir", "Cycle localization directory");
            Define("calculationpath", "directory", Path.Combine(temp, "Calculations"), Calculation, "Setup_calcpath", "Calculation/Output directory");
            Define("forceSinglePartCalculation", "bool", false, Calculation);
            Define("exitappaftercalc", "bool", false, Calculation);
            Define("partstatmanagerpath", "directory", Path.Combine(config, "PartStatus"), PartTracking, "Setup_partstatmanagerpath", "Part status directory");

            Define("language", "string", "english", Misc, "Setup_language", "Language");
            Define("nrundosteps", "int", 20, Misc);
            Define("nrDecimalDigits", "int", 2, Misc);
            Define("usedevview", "bool", false, Misc);
            Define("toolTip_ShowInformation", "bool", true, Misc);
            Define("txtCopyDelimiter", "string", "\\t", Misc);
            Define("restartrequired", "bool", false, Hidden);
            Define("overlayid", "string", "", Hidden);
            Define("internaloverlayid", "string", "", Hidden);

            Define("wizardmode", "bool", false, LoadWizard);
            Define("adjustdirection", "int", 0, LoadWizard);
            Define("identifyparts", "int", 0, LoadWizard);
            Define("tiltpart", "bool", false, LoadWizard);
            Define("selecttemplate", "bool", false, LoadWizard);
            Define("setconnectors", "int", 0, LoadWizard);
            Define("showsetconnectorsdialog", "bool", false, LoadWizard);
            Define("autonesting", "bool", false, LoadWizard);
            Define("disallowFreeModelFiles", "bool", false, LoadWizard);

            Define("showPartWarningsCalculation", "bool", true, Consistency);

            Define("printAutoAfterCalc", "bool", false, Postprocessing);

            Define("zoomMouseKeyBindings", "int", 0, Navigation);
            Define("rotateMouseKeyBindings", "int", 0, Navigation);
            Define("panMouseKeyBindings", "int", 1, Navigation);
            Define("navIncrementRotate", "double", 15.0, Navigation);
            Define("navIncrementTranslate", "double", 1.0, Navigation);
            Define("enableGraphicTilting", "bool", true, Navigation);
            Define("partMoveInMainViewsOnly", "bool", false, Navigation);

            Define("bgllcolor", "color", System.Drawing.Color.FromArgb(160, 170, 185), Display);
            Define("bglrcolor", "color", System.Drawing.Color.FromArgb(160, 170, 185), Display);
            Define("bgulcolor", "color", System.Drawing.Color.FromArgb(235, 238, 242), Display);
            Define("bgurcolor", "color", System.Drawing.Color.FromArgb(235, 238, 242), Display);
            Define("foregrtextcolor", "color", System.Drawing.Color.Black, Display);
            Define("foregrtextsize", "int", 10, Display);
            Define("selobjcolor", "color", System.Drawing.Color.Orange, Display);
            Define("editobjcolor", "color", System.Drawing.Color.Yellow, Display);
            Define("outlinetopcolor", "color", System.Drawing.Color.Blue, Display);
            Define("outlinebottomcolor", "color", System.Drawing.Color.Red, Display);
            Define("renderingmultisamples", "int", 4, Display);
            Define("usebackgroundimage", "bool", false, Display);
            Define("backgroundimagetransparency", "double", 0.0, Display);
            Define("backgroundimagesizing", "int", 0, Display);
            Define("backgroundimagealignment", "int", 0, Display);
            foreach (string s in new[] { "info", "machinename", "fixturename", "blankname", "blankextid", "blankcharge",
                                         "blankrotation", "blanktype", "blankmaterial", "blankscaling" })
                Define("showforegroundtext" + s, "bool", true, Display);
            Define("showforegroundprojecttypeinfo", "bool", true, Display);
            Define("showInfoBottomStatusBar", "bool", true, Display);
            Define("showViewVectorBottomStatusBar", "bool", true, Display);
            Define("showHDmessagesInTopInfo", "bool", true, Display);
            Define("statusTopStatusBarLayout", "bool", false, Display);
            Define("statusTopToolbarShowLogo", "bool", true, Display);

            Define("screwchannelconnectoroperationsvisible", "bool", true, Connectors);
            Define("sinteringpinoperationsvisible", "bool", true, Connectors);

            foreach (string s in new[] { "Blank", "BlankColor", "BlankGeo", "BlankMaterial", "BlankType", "Fixture", "Machine",
                                         "OverallTools", "PartInfo", "PartPath", "PartTemplate", "PartTools", "PartType",
                                         "PartUserInfo", "ProjInfo" })
                Define("printDisplay" + s, "bool", true, Print);
            Define("printPartSelAll", "bool", true, Print);
            Define("printPartSelBlankWithToolp", "bool", false, Print);
            Define("printPartSelProjWithToolp", "bool", false, Print);
            Define("printUsePartGroupMargin", "bool", false, Print);
            Define("printDefaultFontSize", "double", 10.0, Print);

            foreach (string s in new[] { "Display", "DisplayAutoNaming", "DisplayScalingInput", "ForceScalingInput", "Filter",
                                         "SwitchScalingInputToDataGroup", "ShowSelectionAndID_Layout", "BlankIDCodeInput_Layout",
                                         "CaseIDCodeInput_Layout", "DisplayedData_Color", "DisplayedData_Geometry",
                                         "DisplayedData_Material", "SelectFilters_Color", "SelectFilters_Geometry",
                                         "SelectFilters_Height", "SelectFilters_Material" })
                Define("newBlanks_" + s, "bool", true, NewBlanks);
            Define("savedBlank_Activate", "bool", false, SavedBlanks);
            foreach (string s in new[] { "AutoNamingParams_BlankType", "AutoNamingParams_Date", "AutoNamingParams_Geometry",
                                         "AutoNamingParams_Indexing", "AutoNamingParams_Indexing_Sequential",
                                         "AutoNamingParams_Material", "BlankIDParams_Charge", "BlankIDParams_ExtID",
                                         "DisplayedData_BlankType", "DisplayedData_Color", "DisplayedData_Fixture",
                                         "DisplayedData_Height", "DisplayedData_Machinetool", "DisplayedData_Material",
                                         "DisplayedData_Scalefactors", "Filter", "SearchFilters_EmptyBlanks", "SearchFilters_Name",
                                         "SelectFilters_BlankType", "SelectFilters_Color", "SelectFilters_Height",
                                         "SelectFilters_Material" })
                Define("savedBlanks_" + s, "bool", true, SavedBlanks);

            // Which settings pages and buttons the installation offers.
            foreach (string s in new[] { "materialEdit", "materialCreateDel", "machineEdit", "machineCreateDel", "machineEditDefault",
                                         "toolEdit", "toolCreateDel", "blankTypeEdit", "blankTypeCreateDel", "geometryEdit",
                                         "geometryCreateDel", "templateEdit", "millStrategySettingEdit", "connectorSettingEdit",
                                         "sinterPinSettingEdit", "partInfoSetupEdit", "fileExportPartVisible",
                                         "opButtonTiltingVisible", "partButtonSetInfoVisible", "partToolBarShowInMain",
                                         "statusCloseWithoutSaveButtonVisible", "statusSaveAndCloseButtonVisible",
                                         "tiltRotationLockVisible", "tiltingMachineAxisVisible", "tiltingMaxAngleVisible",
                                         "enableToolBarMovable" })
                Define(s, "bool", true, Hidden);

            // State the programs keep between runs.
            foreach (string s in new[] { "lastUsedProjectFolder", "lastUsedPartFolder", "lastUsedSavePartFolder", "lastUsedExportFolder",
                                         "lastUsedExportPartFolder", "lastUsedExportPartScript", "lastUsedInterfaceGeometryFolder",
                                         "lastUsedSaveExternalGeometryFolder", "loadBlankDialogSortingColumnName",
                                         "loadBlankDialogSortingType", "loadPartDialogSortingColumnName", "loadPartDialogSortingType",
                                         "logsettings_classesOLV_state", "parttypesettings_userPartTypeOLV_state",
                                         "command_triggered", "lastcmd_triggered", "defaultmachine", "margin_overpress",
                                         "printPagePaperName", "printPagePaperSource" })
                Define(s, "string", "", Hidden);
            foreach (string s in new[] { "lastUsedProjectFilter", "lastUsedPartFilter", "lastUsedSavePartFilter",
                                         "lastUsedInterfaceGeometryFilter", "newBlanks_SelectionAndID_LastUsed", "savedBlank_LastIndex",
                                         "defaultSizeMeasureCoord", "printPageMarginLeft", "printPageMarginRight",
                                         "printPageMarginTop", "printPageMarginBottom" })
                Define(s, "int", 0, Hidden);
            Define("printDialogWidth", "int", 800, Hidden);
            Define("printDialogHeight", "int", 600, Hidden);
            Define("blankRotationStepSize", "int", 5, Hidden);
            Define("tiltingMaxAngleLastEntered", "int", 20, Hidden);
            Define("tiltingMaxAngleUpperBound", "int", 90, Hidden);
            Define("findScrewChannelMeshRoughness", "int", 0, Hidden);
            Define("findScrewChannelMinCylinderLength", "double", 1.0, Hidden);
            Define("featureDetectPreplineModifyInnerOffset", "double", 0.0, Hidden);
            Define("millingDirFineAdjustStepAngle", "double", 1.0, Hidden);
            foreach (string s in new[] { "Left", "Right", "Top", "Bottom" })
                Define("DockPanelDocking" + s + "Portion", "double", 0.25, Hidden);
            foreach (string s in new[] { "defaultShowPreview", "printPageLandscape", "tiltingLockAxis", "tiltingLockToAxis",
                                         "tiltingUseYAxis", "tiltingUseNegAxis" })
                Define(s, "bool", s == "defaultShowPreview", Hidden);

            // Where the main window docks its windows ("<window>DockType": Standard, with
            // "<window>DockState", or PanelType_Splitted, with "<window>PanelType", "DockStyle" and
            // "DockProportion") and places its tool strips ("<strip>": T, B, L or R for the panel,
            // "<strip>_Row" and "<strip>_Index" for the place in it). The tool strips of the top
            // fit one row; the view strip stands at the right.
            foreach (string s in new[] { "objectPanelDockContent", "partMessageDockContent", "calculationOutputDockContent" })
            {
                Define(s + "DockType", "string", "Standard", Hidden);
                Define(s + "DockState", "string", "DockLeft", Hidden);
            }
            Define("partMessageDockContentPanelType", "string", "", Hidden);
            Define("partMessageDockContentDockStyle", "string", "", Hidden);
            Define("partMessageDockContentDockProportion", "double", 0.5, Hidden);
            string[,] strips = { { "InterfaceBaseMainToolStrip", "T", "0", "0" }, { "ObjectToolStrip", "T", "0", "1" },
                                 { "PartListToolStrip", "T", "0", "2" }, { "HyperDentOperationToolStrip", "T", "0", "3" },
                                 { "InterfaceBaseViewingToolStrip", "R", "0", "0" } };
            for (int i = 0; i < strips.GetLength(0); i++)
            {
                Define(strips[i, 0], "string", strips[i, 1], Hidden);
                Define(strips[i, 0] + "_Row", "int", int.Parse(strips[i, 2]), Hidden);
                Define(strips[i, 0] + "_Index", "int", int.Parse(strips[i, 3]), Hidden);
            }

            Load();
            CheckConfigDirectories(false);
        }

        public static AppGlobals Instance()
        {
            if (sInstance == null)
                sInstance = new AppGlobals();
            return sInstance;
        }

        /// <summary>
        /// Writes the settings and drops the instance; the next Instance() reads them again.
        /// </summary>
        public void FinalRelease()
        {
            Save();
            if (sInstance == this)
                sInstance = null;
        }

        /// <summary>
        /// The id of the installation's overlay (its own menu files and texts), null for none.
        /// </summary>
        public string OverlayId()
        {
            string id = GetValue("overlayid") as string;
            return string.IsNullOrEmpty(id) ? null : id;
        }

        public string InternalOverlayId()
        {
            string id = GetValue("internaloverlayid") as string;
            return string.IsNullOrEmpty(id) ? null : id;
        }

        /// <summary>
        /// The name of the running program (its assembly name).
        /// </summary>
        public string AppName()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            return entry != null ? entry.GetName().Name : string.Empty;
        }

        public string AppVersion()
        {
            Assembly entry = Assembly.GetEntryAssembly() ?? typeof(AppGlobals).Assembly;
            return entry.GetName().Version.ToString();
        }

        /// <summary>
        /// The installed programs are the running ones; no other installation record exists to
        /// compare them with.
        /// </summary>
        public static bool CheckInstalledVersion()
        {
            return true;
        }

        #region configured folders

        /// <summary>
        /// The folder setting found missing by the last check, with the user's answer once set;
        /// null when all folders exist.
        /// </summary>
        public static MissingDirectoryData LastMissDirectory()
        {
            return sLastMissDirectory;
        }

        public static void SetLastMissDirectory(MissingDirectoryData data)
        {
            sLastMissDirectory = data;
        }

        /// <summary>
        /// Checks the folder settings in turn. The answer recorded for a missing folder is applied
        /// first (default or chosen folder). A folder setting with its default value is created
        /// when missing; any other missing folder is recorded (LastMissDirectory) and a
        /// DirectoryNotFoundException is thrown.
        /// </summary>
        public void CheckConfigDirectories()
        {
            CheckConfigDirectories(true);
        }

        private void CheckConfigDirectories(bool throwOnMissing)
        {
            MissingDirectoryData answer = sLastMissDirectory;
            sLastMissDirectory = null;
            foreach (string name in sDirectories)
            {
                string defaultPath = (string)GetInfo(name).DefaultValue;
                if (answer != null && answer.PropName == name)
                {
                    if (answer.Behavior == MissingDirectoryBehavior.SetFromDefault)
                        SetValue(name, defaultPath);
                    else if (answer.Behavior == MissingDirectoryBehavior.SetFromSelected && answer.SelectedPath != null)
                        SetValue(name, answer.SelectedPath);
                }
                string path = GetValue(name) as string;
                if (string.IsNullOrEmpty(path))
                    SetValue(name, path = defaultPath);
                if (Directory.Exists(path))
                    continue;
                if (path == defaultPath)
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                        continue;
                    }
                    catch (Exception)
                    {
                    }
                }
                sLastMissDirectory = new MissingDirectoryData(name, path, defaultPath);
                if (throwOnMissing)
                    throw new DirectoryNotFoundException(string.Format("Configuration path '{0}' ({1}) not found.", path, name));
                return;
            }
        }

        #endregion
    }
}

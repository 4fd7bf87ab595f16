/*
 * Keeps a grid of calculation entries in step with calculation folders on disk and tracks which
 * entries fit the context set by the checked ones. UpdateProjectListData rebuilds the grid from
 * CalculationReader plus folders the user added by hand, then restores the earlier selection and
 * check marks by matching DateDirectory strings. Each add or check call ends by calling
 * FilterProjectListData, which rebuilds the shared static list of entries that match the checked
 * context. IsProjectValidInCollection reads that list for each row index. All state is static and
 * shared, and every method reaches the grid through Globals.GetCalcProjectView and returns early
 * when it is null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


using landaRex;


using valneVex;

using valneVex.AppLogic;

namespace fmHDCalcMerge.DataModels
{
    using Globals = fmHDCalcMerge; // Globals.Globals below is the class fmHDCalcMerge.Globals
    /// <summary>
    /// Static helper class with no instance state: the grid control owns the entries, and the
    /// fields below hold only lists and a flag that outlive a rebuild.
    /// </summary>
    public class ProjectLogic
    {
        #region FIELDS 

        /// <summary>
        /// Folder paths given before the first rebuild; only the first UpdateProjectListData reads
        /// them, to check and select the matching rows.
        /// </summary>
        private static List<string> mPreCheckFolders = null;
        /// <summary>
        /// Filled by FilterProjectListData and read by IsProjectValidInCollection; an empty list
        /// means no filter, so every row counts as valid.
        /// </summary>
        private static List<CalculationInstance> mCalcInstancesValidInContext = null;
        /// <summary>
        /// Date directories added through AddProjectListData; they are read again and reinserted on
        /// every full rebuild so they survive ClearGridData.
        /// </summary>
        private static List<string> mManualAddedFolders = null;

        /// <summary>
        /// True until the first UpdateProjectListData finishes; it is cleared in the finally block,
        /// so it is cleared even when that run throws.
        /// </summary>
        private static bool mIsFirstUpdate = true;

        #endregion

        #region PROPERTIES 

        /// <summary>
        /// The setter stores the caller's list reference as given; null or empty means nothing is
        /// pre-checked.
        /// </summary>
        public static List<string> PreCheckFolders
        {
            get { return mPreCheckFolders; }
            set { mPreCheckFolders = value; }
        }

        /// <summary>
        /// Created lazily, so this getter never returns null and callers can Add to it directly.
        /// </summary>
        public static List<string> ManualAddedFolders
        {
            get
            {
                if (mManualAddedFolders == null)
                {
                    mManualAddedFolders = new List<string>();
                }
                return mManualAddedFolders;
            }
        }

        #endregion

        #region STATIC METHODS

        /// <summary>
        /// Full rebuild of the grid. Order matters: capture state, clear, insert disk entries,
        /// insert manual entries, filter, restore checks and selection, then notify and sort in
        /// finally.
        /// </summary>
        public static void UpdateProjectListData()
        {
            fmHDCalcMerge.UserControls.CalcDataGridView calcDataGridView = Globals.Globals.GetCalcProjectView();

            if (calcDataGridView != null)
            {
                try
                {
                    // Stops the grid from repainting during the rebuild; the call with IntPtr.Zero
                    // in finally releases the lock.
                    valneVex.Globals.LockWindowUpdate(calcDataGridView.Handle);

                    // Selection and checks are taken before ClearGridData discards them; the new
                    // rows are new objects, so they are later matched by DateDirectory, not by
                    // reference.
                    List<CalculationInstance> selectedObjects = calcDataGridView.SelectedObjects;
                    List<CalculationInstance> checkedObjects = ProjectLogic.GetCheckedProjectListObjects();

                    if (mCalcInstancesValidInContext == null)
                    {
                        mCalcInstancesValidInContext = new List<CalculationInstance>();
                    }
                    // Emptied so that IsProjectValidInCollection treats every row as valid while
                    // the grid is refilled.
                    mCalcInstancesValidInContext.Clear();

                    // clear all listed entries
                    calcDataGridView.ClearGridData();

                    // init column with default values for the first update
                    if (mIsFirstUpdate)
                    {
                        // gets cleared upon clearing grid data before => so it has to be initialized again, from model settings
                        calcDataGridView.InitializeColumnSize();
                    }

                    // calculationList will be null if the calc folder does not exist
                    List<CalculationInstance> calculationList = CalculationReader.ReadCalculations(null);
                    // A null list only skips the disk entries; manual folders are still read
                    // below.
                    if (calculationList != null)
                    {
                        foreach (CalculationInstance calcInst in calculationList)
                        {
                            // check for invalid item - should not be there
                            if (calcInst != null)
                            {
                                calcDataGridView.InsertCalculationInstance(calcInst);
                            }
                        }
                    }

                    // Each manual folder is read from disk again; a folder that no longer yields a
                    // calculation is skipped but stays in ManualAddedFolders.
                    if (ProjectLogic.ManualAddedFolders != null && ProjectLogic.ManualAddedFolders.Count > 0)
                    {
                        foreach (string manualFolder in ProjectLogic.ManualAddedFolders)
                        {
                            if (manualFolder != null && !manualFolder.Equals(String.Empty))
                            {
                                CalculationInstance calcInst = CalculationReader.ReadCalculationFromDateDirectory(manualFolder, false);
                                if (calcInst != null)
                                {
                                    calcDataGridView.InsertCalculationInstance(calcInst);
                                }
                            }
                        }
                    }

                    // Runs after every row is inserted, because the filter walks the full grid
                    // list and the currently checked rows.
                    ProjectLogic.FilterProjectListData();

                    // On the first run column widths are set up and only PreCheckFolders decide
                    // the checks; later runs restore what the user had.
                    if (mIsFirstUpdate)
                    {
                        calcDataGridView.SaveLastColumnWidth();
                        calcDataGridView.InitializeRightColumnWidth();

                        calcDataGridView.ClearSelection();
                        if (ProjectLogic.PreCheckFolders != null && ProjectLogic.PreCheckFolders.Count > 0)
                        {
                            // Passing true also selects each pre-checked row; that overload
                            // refilters and notifies the application form itself.
                            ProjectLogic.CheckCalculationItems(ProjectLogic.PreCheckFolders, true);
                        }
                    }
                    else
                    {
                        // select last selected
                        ProjectLogic.SelectCalculationItems(selectedObjects);
                        // Checks are restored after the selection; CheckCalculationItems then
                        // refilters, so the context list matches the restored checks.
                        ProjectLogic.CheckCalculationItems(checkedObjects);
                    }
                }
                finally
                {
                    // Sits in finally, so the form is told about the checked items even when
                    // reading throws part way.
                    if (Globals.Globals.GetApplicationForm() != null)
                    {
                        Globals.Globals.GetApplicationForm().UpdateDataFromCheckedItems();
                    }

                    calcDataGridView.SortUpdate();

                    // Cleared even after an exception, so a failed first run does not repeat the
                    // first-run column setup next time.
                    mIsFirstUpdate = false;

                    valneVex.Globals.LockWindowUpdate(IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// Adds one calculation from the path of a file inside its date directory; that directory
        /// is the key used for duplicates and for ManualAddedFolders.
        /// </summary>
        public static void AddProjectListData(string calcInfoFilePath)
        {
            // A null or empty path is ignored without any message.
            if (calcInfoFilePath == null || calcInfoFilePath.Equals(String.Empty))
            {
                return;
            }

            fmHDCalcMerge.UserControls.CalcDataGridView calcDataGridView = Globals.Globals.GetCalcProjectView();
            if (calcDataGridView != null)
            {
                // read from calcInfoFilepath
                string folderPath = Path.GetDirectoryName(calcInfoFilePath);
                // Path.GetDirectoryName gives null for a root path and an empty string for a bare
                // file name; both end the call.
                if (folderPath == null || folderPath.Equals(String.Empty))
                {
                    return;
                }

                // check for duplicate date dir
                List<CalculationInstance> checkCalcList = ProjectLogic.GetProjectListObjects();
                // Duplicate test is an exact, case-sensitive string compare, so "C:\Calc\D1" and
                // "c:\calc\d1" count as different entries.
                if (checkCalcList != null && checkCalcList.Count > 0)
                {
                    foreach (CalculationInstance checkCalcInst in checkCalcList)
                    {
                        if (checkCalcInst != null && checkCalcInst.DateDirectory != null && checkCalcInst.DateDirectory.Equals(folderPath))
                        {
                            // The existing row is selected before the message box so the user sees
                            // which entry is already listed.
                            ProjectLogic.SelectCalculationItem(checkCalcInst);
                            valneVex.Globals.ShowMessageBox
                                (
                                    MultiLanguageUtil.TranslateStringID("CalcMerge_Reader_CalcExists", "Calculation is already available in list."),
                                    Globals.Globals.TranslatedAppName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation
                                );
                            return;
                        }
                    }
                }

                // A null result adds nothing and shows no message from this method.
                CalculationInstance calcInst = CalculationReader.ReadCalculationFromDateDirectory(folderPath, true);
                if (calcInst != null)
                {
                    // Recorded so UpdateProjectListData reads this folder again after clearing the
                    // grid.
                    ProjectLogic.ManualAddedFolders.Add(calcInst.DateDirectory);
                    calcDataGridView.InsertCalculationInstance(calcInst);
                    ProjectLogic.SelectCalculationItem(calcInst);

                    // Refilters so the context list includes the new row when it matches the
                    // checked context.
                    ProjectLogic.FilterProjectListData();
                }
            }
        }

        /// <summary>
        /// Adds each path in turn; every duplicate shows its own message box, and the rest of the
        /// list still goes on.
        /// </summary>
        public static void AddProjectListData(List<string> calcInfoFilePaths)
        {
            if (calcInfoFilePaths == null || calcInfoFilePaths.Count == 0)
            {
                return;
            }
            foreach (string infoFilePath in calcInfoFilePaths)
            {
                if (infoFilePath != null && !infoFilePath.Equals(String.Empty))
                {
                    ProjectLogic.AddProjectListData(infoFilePath);
                }
            }
        }

        /// <summary>
        /// Rebuilds mCalcInstancesValidInContext from all rows against the checked rows; it changes
        /// no checks or selection itself.
        /// </summary>
        public static void FilterProjectListData()
        {
            fmHDCalcMerge.UserControls.CalcDataGridView calcDataGridView = Globals.Globals.GetCalcProjectView();
            if (calcDataGridView != null)
            {
                // get checked instances in context: they define the filter
                // based on machine tool and ncs, with or without simulation
                if (mCalcInstancesValidInContext == null)
                {
                    mCalcInstancesValidInContext = new List<CalculationInstance>();
                }
                mCalcInstancesValidInContext.Clear();

                // The checked rows define the context; with none checked, every row with a machine
                // tool is in context.
                List<CalculationInstance> checkedCalcList = ProjectLogic.GetCheckedProjectListObjects();

                // go thru all user entries and filter them out for later display
                List<CalculationInstance> otherCalcList = ProjectLogic.GetProjectListObjects();
                if (otherCalcList != null)
                {
                    foreach (CalculationInstance otherCalcInst in otherCalcList)
                    {
                        // check for invalid item - should not be there
                        if (otherCalcInst != null && otherCalcInst.Machinetool != null)
                        {
                            bool isInContext = true;
                            // Only the first non-null checked row is compared: the break below
                            // ends the loop after it, whatever the result.
                            if (checkedCalcList != null && checkedCalcList.Count > 0)
                            {
                                isInContext = false;
                                foreach (CalculationInstance checkedCalcInst in checkedCalcList)
                                {
                                    if (checkedCalcInst != null)
                                    {
                                        bool equalResult = true;
                                        // Machine tools match when Name or Value is equal.
                                        // Example: checked Name M1 and Value V1 against other Name
                                        // M1 and Value V2 gives a match on Name.
                                        equalResult = equalResult && (checkedCalcInst.Machinetool != null && otherCalcInst.Machinetool != null ? checkedCalcInst.Machinetool.Name.Equals(otherCalcInst.Machinetool.Name) || checkedCalcInst.Machinetool.Value.Equals(otherCalcInst.Machinetool.Value) : false);
                                        // Only the first NCSS entry of each side is compared; a
                                        // side with no entries gets null.
                                        NCSCalcInfo checkedNCSSInfo = checkedCalcInst.NCSS != null && checkedCalcInst.NCSS.Count > 0 ? checkedCalcInst.NCSS[0] : null;
                                        NCSCalcInfo otherNCSSInfo = otherCalcInst.NCSS != null && otherCalcInst.NCSS.Count > 0 ? otherCalcInst.NCSS[0] : null;

                                        // With a null on either side the row is out of context.
                                        // Example: machine tools match and the checked row has
                                        // NCSS[0] N1 but the other has none, so it is excluded.
                                        equalResult = equalResult && (checkedNCSSInfo != null && otherNCSSInfo != null ? checkedNCSSInfo.Equals(otherNCSSInfo) : false);

                                        isInContext = equalResult;
                                        break;
                                    }
                                }
                            }

                            if (isInContext)
                            {
                                mCalcInstancesValidInContext.Add(otherCalcInst);
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Tells whether the row at a grid index belongs to the current context.
        /// </summary>
        public static bool IsProjectValidInCollection(int itemIndex)
        {
            fmHDCalcMerge.UserControls.CalcDataGridView calcDataGridView = Globals.Globals.GetCalcProjectView();

            // An empty list means no filter, so every index, even one out of range, returns true;
            // this includes the case where rows are checked but none matched.
            if (mCalcInstancesValidInContext == null || mCalcInstancesValidInContext.Count == 0)
            {
                return true;
            }

            // A missing grid or an index outside 0 to Objects.Count - 1 returns false once a
            // filter is active.
            if (calcDataGridView != null && (itemIndex >= 0) && (itemIndex < calcDataGridView.Objects.Count))
            {
                object rowObject = calcDataGridView.GetModelObject(itemIndex);
                if (rowObject != null)
                {
                    CalculationInstance thisCalcInst = rowObject as CalculationInstance;
                    if (thisCalcInst != null)
                    {
                        foreach (CalculationInstance checkedCalcInst in mCalcInstancesValidInContext)
                        {
                            // Reference equality: the row object must be the very instance that
                            // FilterProjectListData added, so the filter must run again after any
                            // rebuild.
                            if (checkedCalcInst != null && checkedCalcInst == thisCalcInst)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Never returns null: it returns the grid's Objects list when there is one, otherwise a
        /// new empty list.
        /// </summary>
        public static List<CalculationInstance> GetProjectListObjects()
        {
            fmHDCalcMerge.UserControls.CalcDataGridView calcDataGridView = Globals.Globals.GetCalcProjectView();

            List<CalculationInstance> itemList = new List<CalculationInstance>();
            if (calcDataGridView != null && calcDataGridView.Objects != null)
            {
                itemList = calcDataGridView.Objects;
            }
            return itemList;
        }

        /// <summary>
        /// Selects every row whose DateDirectory equals that of calcInst, after clearing the old
        /// selection; null selects the first entry instead.
        /// </summary>
        public static void SelectCalculationItem(CalculationInstance calcInst)
        {
            fmHDCalcMerge.UserControls.CalcDataGridView calcDataGridView = Globals.Globals.GetCalcProjectView();
            if (calcDataGridView == null) return;

            if (calcInst != null)
            {
                calcDataGridView.ClearSelection();

                List<CalculationInstance> projectList = ProjectLogic.GetProjectListObjects();
                foreach (CalculationInstance projectCalcInst in projectList)
                {
                    if (projectCalcInst != null)
                    {
                        if (calcInst.DateDirectory.Equals(projectCalcInst.DateDirectory))
                        {
                            // select in ListView
                            calcDataGridView.SelectDataRow(projectCalcInst, true);
                        }
                    }
                }
            }
            else
            {
                calcDataGridView.SelectFirstEntry();
            }
        }

        /// <summary>
        /// Replaces the selection with all rows matching any DateDirectory in calcList; a null or
        /// empty list selects the first entry.
        /// </summary>
        public static void SelectCalculationItems(List<CalculationInstance> calcList)
        {
            fmHDCalcMerge.UserControls.CalcDataGridView calcDataGridView = Globals.Globals.GetCalcProjectView();
            if (calcDataGridView == null) return;

            if (calcList != null && calcList.Count > 0)
            {
                calcDataGridView.ClearSelection();
                List<CalculationInstance> projectList = ProjectLogic.GetProjectListObjects();
                foreach (CalculationInstance calcInst in calcList)
                {
                    if (calcInst != null && projectList != null && projectList.Count > 0)
                    {
                        foreach (CalculationInstance projectCalcInst in projectList)
                        {
                            if (projectCalcInst != null)
                            {
                                if (projectCalcInst.DateDirectory.Equals(calcInst.DateDirectory))
                                {
                                    // select new entry in ListView
                                    calcDataGridView.SelectDataRow(projectCalcInst, true);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                calcDataGridView.SelectFirstEntry();
            }
        }

        /// <summary>
        /// Never returns null: it falls back to a new empty list when the grid or its
        /// CheckedObjects is missing.
        /// </summary>
        public static List<CalculationInstance> GetCheckedProjectListObjects()
        {
            fmHDCalcMerge.UserControls.CalcDataGridView calcDataGridView = Globals.Globals.GetCalcProjectView();

            List<CalculationInstance> itemList = new List<CalculationInstance>();
            if (calcDataGridView != null && calcDataGridView.CheckedObjects != null)
            {
                itemList = calcDataGridView.CheckedObjects;
            }
            return itemList;
        }

        /// <summary>
        /// Returns the grid's SelectedObjects, or a new empty list when the grid is missing or its
        /// CheckedObjects is null.
        /// </summary>
        public static List<CalculationInstance> GetSelectedProjectListObjects()
        {
            fmHDCalcMerge.UserControls.CalcDataGridView calcDataGridView = Globals.Globals.GetCalcProjectView();

            List<CalculationInstance> itemList = new List<CalculationInstance>();
            if (calcDataGridView != null && calcDataGridView.CheckedObjects != null)
            {
                itemList = calcDataGridView.SelectedObjects;
            }
            return itemList;
        }

        /// <summary>
        /// Adds check marks to rows whose DateDirectory matches an entry in calcList; rows already
        /// checked stay checked.
        /// </summary>
        public static void CheckCalculationItems(List<CalculationInstance> calcList)
        {
            fmHDCalcMerge.UserControls.CalcDataGridView calcDataGridView = Globals.Globals.GetCalcProjectView();
            if (calcDataGridView == null) return;

            if (calcList != null && calcList.Count > 0)
            {
                List<CalculationInstance> projectList = ProjectLogic.GetProjectListObjects();
                foreach (CalculationInstance calcInst in calcList)
                {
                    if (calcInst != null && projectList != null && projectList.Count > 0)
                    {
                        foreach (CalculationInstance projectCalcInst in projectList)
                        {
                            if (projectCalcInst != null)
                            {
                                if (projectCalcInst.DateDirectory.Equals(calcInst.DateDirectory))
                                {
                                    // check item in ListView
                                    calcDataGridView.CheckDataRow(projectCalcInst, true);
                                }
                            }
                        }
                    }
                }
            }
            // filter and notify update
            ProjectLogic.FilterProjectListData();
            if (Globals.Globals.GetApplicationForm() != null)
            {
                Globals.Globals.GetApplicationForm().UpdateDataFromCheckedItems();
            }
        }

        /// <summary>
        /// Checks rows found from folder paths that lie under a date directory; each row's
        /// DateDirectory is compared with PathUtil.GetParentFolderPath of the folder.
        /// </summary>
        public static void CheckCalculationItems(List<string> folderList, bool select)
        {
            fmHDCalcMerge.UserControls.CalcDataGridView calcDataGridView = Globals.Globals.GetCalcProjectView();
            if (calcDataGridView == null) return;

            if (folderList != null && folderList.Count > 0)
            {
                // folerList gives items per date dir so that below the date dir needs to be found
                // and the whole calculation in date dir needs to be checked
                List<CalculationInstance> projectList = ProjectLogic.GetProjectListObjects();
                foreach (string folder in folderList)
                {
                    if (folder != null && !folder.Equals(String.Empty) && projectList != null && projectList.Count > 0)
                    {
                        foreach (CalculationInstance projectCalcInst in projectList)
                        {
                            if (projectCalcInst != null)
                            {
                                if (projectCalcInst.DateDirectory.Equals(landaRex.PathUtil.GetParentFolderPath(folder)))
                                {
                                    // check item in ListView
                                    calcDataGridView.CheckDataRow(projectCalcInst, true);
                                    // When select is true, matching rows are added to the
                                    // selection without clearing the existing one first.
                                    if (select)
                                    {
                                        calcDataGridView.SelectDataRow(projectCalcInst, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // filter and notify update
            ProjectLogic.FilterProjectListData();
            if (Globals.Globals.GetApplicationForm() != null)
            {
                Globals.Globals.GetApplicationForm().UpdateDataFromCheckedItems();
            }
        }

        /// <summary>
        /// Removes all check marks. Unlike CheckCalculationItems, it does not refilter
        /// mCalcInstancesValidInContext or notify the application form.
        /// </summary>
        public static void ClearCheckedCalculationItems()
        {
            fmHDCalcMerge.UserControls.CalcDataGridView calcDataGridView = Globals.Globals.GetCalcProjectView();
            if (calcDataGridView == null) return;

            calcDataGridView.ClearCheckedDataRows();
        }
     
        #endregion

    }
}

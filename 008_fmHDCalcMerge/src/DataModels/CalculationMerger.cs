/*
 * Sets up and starts a merge of several CalculationInstance objects into one calculation. It first
 * builds a folder chain under the configured "calculationpath": a blankName folder holding an
 * "hdcalcfldr" marker file, then a time-stamped folder, then a checksum-named folder inside it. It
 * saves the combined project sketch, hands each instance's DateDirectory to the external merger
 * kept in mCalcMerger, and relays that merger's status and messages to the application form. The
 * static helpers set IndexMerge on parts and tools that share a Name, copy those indices to
 * toolpaths, and then order toolpaths. GetMergedParts and GetMergedTools must run before
 * AssignMappedIdxs, which must run before GetMergedToolPaths.
 */
using fmHDCalcMerge.UserControls;
using qualaRen;
using qualaRen.API;
using qualaRen.Commands;
using valneVex;
using valneVex.AppLogic;
using landaRex;
using Sylenix.Dental;
using Sylenix.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace fmHDCalcMerge.DataModels
{
    /// <summary>
    /// Every member is static, so all callers share one merger and one activity flag.
    /// </summary>
    public class CalculationMerger
    {
        /// <summary>
        /// Holds the merger started by the latest MergeCalculations call. Each new call disposes it
        /// and replaces it.
        /// </summary>
        private static Sylenix.Dental.CalculationMerger mCalcMerger = null;

        /// <summary>
        /// Only status events change this flag: Running sets it and Done clears it.
        /// MergeCalculations never sets it itself, so it stays false until the merger reports
        /// Running.
        /// </summary>
        private static bool mIsCalculationActive = false;
        public static bool IsCalculationActive { get { return mIsCalculationActive; } }

        /// <summary>
        /// Starts combining the calculations into a single merged calculation.
        /// </summary>
        public static bool MergeCalculations(List<CalculationInstance> calcsToMerge, string blankName, out string outDatePath)
        {
            // init
            outDatePath = string.Empty;
            // Returns before any folder is touched, and outDatePath stays empty.
            if (calcsToMerge == null || calcsToMerge.Count == 0)
                // nothing to do here
                return false;
            // Without an application form, the method returns false and creates nothing.
            fmHDCalcMergeForm calcMergeForm = Globals.GetApplicationForm();
            if (calcMergeForm == null)
            {
                return false;
            }

            // If "calculationpath" is unset, newBlankPath stays empty. Directory.Exists("") is
            // false, so the directory error below is shown with an empty path.
            string newBlankPath = string.Empty;
            string datePath = string.Empty;
            string tpPath = string.Empty;

            // make sure that the calculation directory exists
            if (AppGlobals.Instance().GetValue("calculationpath") != null)
            {
                // create a temp name to use as a folder name
                if (blankName == null || blankName.Equals(string.Empty))
                {
                    // With no blankName given, one is made from the CRC-32 of a new GUID's text,
                    // written as an unsigned decimal number. This generated name is also the one
                    // later passed to the merger's constructor.
                    Guid newGuid = Guid.NewGuid();
                    string guidName = newGuid.ToString();
                    uint checkSum = Crc32.Crc32FromString(guidName);

                    blankName = checkSum.ToString();
                }

                // The folder is calculationpath\blankName. An existing folder of that name is
                // reused rather than treated as an error.
                string blankNamePath = Path.Combine((string)AppGlobals.Instance().GetValue("calculationpath"), blankName);
                newBlankPath = blankNamePath;

                // create blank name folder in between the calculation folder and the Date and Time folder
                if (!Directory.Exists(blankNamePath))
                    Directory.CreateDirectory(blankNamePath);
            }

            // verify folders were created
            if (!Directory.Exists(newBlankPath))
            {
                // The LocString key selects localized text, with the formatted English text as
                // fallback. InsertParameter fills the "Dir" placeholder.
                LocString msg = new LocString("Msg_ECreateDir", string.Format("Error creating directory '{0}'", newBlankPath));
                msg.InsertParameter("Dir", newBlankPath);

                LocString title = new LocString("Msg_Title_Error", "Error");

                valneVex.Globals.ShowMessageBox(msg.GetString(), title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);


                return false;
            }

            // create a marker file to signal that the calculation was just created
            string filePath = Path.Combine(newBlankPath, "hdcalcfldr");
            try
            {
                // File.Create returns an open stream, and Dispose closes it at once, so only an
                // empty marker file remains. Any exception, such as a denied path, ends the method
                // with an error box and false.
                File.Create(filePath).Dispose();
            }
            catch
            {
                LocString msg = new LocString("Msg_ECreateFile", "Error creating file '[File]'");
                msg.InsertParameter("File", filePath);

                LocString title = new LocString("Msg_Title_Error", "Error");

                valneVex.Globals.ShowMessageBox(msg.GetString(), title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }

            // make sure that the date folder does not already exist
            int dupFolderCnt = 0;
            // The first pass uses no suffix, the second appends "_2", the third "_3", and so on,
            // until the name is free. "H" gives the hour without a leading zero, so 9:30 ends in
            // "_930" and 14:05 in "_1405". DateTime.Now is read again on each pass, so the time
            // part can change between tries.
            do
            {
                dupFolderCnt++;
                string appendText = dupFolderCnt > 1 ? '_' + dupFolderCnt.ToString() : string.Empty;
                datePath = Path.Combine(newBlankPath, DateTime.Now.ToString("yyyyMMdd_Hmm") + appendText);
            } while (Directory.Exists(datePath));

            // create folders
            if (!Directory.Exists(datePath))
            {
                // The folder is created only after the loop has found a name no folder uses.
                Directory.CreateDirectory(datePath);

                // verify the folders were created
                if (!Directory.Exists(datePath))
                {
                    LocString msg = new LocString("Msg_ECreateDir", string.Format("Error creating directory '{0}'", datePath));
                    msg.InsertParameter("Dir", datePath);

                    LocString title = new LocString("Msg_Title_Error", "Error");

                    valneVex.Globals.ShowMessageBox(msg.GetString(), title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
            }

            // outDatePath is set only once the dated folder exists. Every earlier return leaves it
            // empty.
            outDatePath = datePath;

            // make sure that the pp folder does not already exist
            do
            {
                // Each pass draws a fresh GUID checksum as the folder name inside datePath, and
                // repeats until that name is not taken.
                string tmpGuidName = Guid.NewGuid().ToString();
                uint tmpChecksum = Crc32.Crc32FromString(tmpGuidName);
                tpPath = Path.Combine(datePath, tmpChecksum.ToString());
            } while (Directory.Exists(tpPath));

            // create folder
            Directory.CreateDirectory(tpPath);

            // verify the folders were created
            if (!Directory.Exists(tpPath))
            {
                LocString msg = new LocString("Msg_ECreateDir", string.Format("Error creating directory '{0}'", tpPath));
                msg.InsertParameter("Dir", tpPath);

                LocString title = new LocString("Msg_Title_Error", "Error");

                valneVex.Globals.ShowMessageBox(msg.GetString(), title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }

            //-------------------------------------------------------
            //  Merge Images
            //-------------------------------------------------------
            Image mergedImage = GetMergedImage(calcsToMerge);
            // If no merged image comes back, nothing is saved and the merge still goes ahead. The
            // sketch goes into datePath, not into tpPath.
            if (mergedImage != null)
            {
                mergedImage.Save(Path.Combine(datePath, CreateProjectSketchFile.FileName));

                // save screenshot
                bool doScreenshot = false;
                // A missing "screenshotbeforecalc" setting means no screenshot. The cast throws if
                // the stored value is not a bool.
                if (AppGlobals.Instance() != null && AppGlobals.Instance().GetValue("screenshotbeforecalc") != null)
                {
                    doScreenshot = (bool)AppGlobals.Instance().GetValue("screenshotbeforecalc");
                }

                if (doScreenshot)
                {
                    // The screenshot is the same merged sketch image, saved as "screen" plus the
                    // extension from CreateProjectScreenshotFile.GetImageFormat().
                    mergedImage.Save(Path.Combine(datePath, "screen" + CreateProjectScreenshotFile.GetImageFormat()));
                }
            }

            //-------------------------------------------------------
            //  Merge Calculations
            //-------------------------------------------------------
            if (mCalcMerger != null)
            {
                // Disposing the previous merger before replacing it keeps only one live instance
                // in the static field.
                mCalcMerger.Dispose();
            }

            // The merger receives blankName, which may be the generated checksum name, and
            // datePath as its output location. Null list entries add nothing.
            mCalcMerger = new Sylenix.Dental.CalculationMerger(blankName, datePath);
            foreach (CalculationInstance calc in calcsToMerge)
            {
                if (calc != null)
                {
                    mCalcMerger.AddCalculation(calc.DateDirectory);
                }
            }
            // Handlers are attached before MergeCalculations is called, so the merger's status
            // changes reach MergerStatusChanged. Returning true means the folders exist and the
            // merge was started. Completion is reported through the Done status.
            mCalcMerger.MergerStatusChanged += MergerStatusChanged;
            mCalcMerger.MessageOutput += MessageOutput;
            mCalcMerger.MergeCalculations();

            return true;
        }

        /// <summary>
        /// Collects the non-null ProjectSketch of each non-null instance, in list order, and passes
        /// them to GraphicsUtil.MergeImages. If no sketch is found, an empty list is passed.
        /// </summary>
        public static Image GetMergedImage(List<CalculationInstance> calcsToMerge)
        {
            List<Image> images = new List<Image>();
            if (calcsToMerge != null && calcsToMerge.Count > 0)
            {
                foreach (CalculationInstance calc in calcsToMerge)
                {
                    if (calc != null && calc.ProjectSketch != null)
                    {
                        images.Add((Image)calc.ProjectSketch);
                    }
                }
            }

            return GraphicsUtil.MergeImages(images);
        }

        /// <summary>
        /// Returns only parts with CalcSuccess, with one entry per Name, matched case-sensitively
        /// across all instances. The first part with a Name takes the next IndexMerge, counting
        /// from 0. A later part with the same Name takes that IndexMerge but is not added. For
        /// example, instance A with parts [X, Y] and instance B with [Y, Z] give X=0, Y=1, Z=2, and
        /// B's Y also gets 1. The result is [X, A's Y, Z]. The input parts are changed in place,
        /// and failed parts keep their old IndexMerge.
        /// </summary>
        public static List<PartCalcInfo> GetMergedParts(List<CalculationInstance> calcsToMerge)
        {
            List<PartCalcInfo> parts = new List<PartCalcInfo>();

            if (calcsToMerge != null && calcsToMerge.Count > 0)
            {
                int partMergeIdx = 0;

                foreach (CalculationInstance calc in calcsToMerge)
                {
                    if (calc == null)
                        continue;

                    List<PartCalcInfo> groupParts = calc.Parts;
                    if (groupParts == null || groupParts.Count == 0)
                        continue;

                    foreach (PartCalcInfo part in groupParts)
                    {
                        if (part != null && part.CalcSuccess)
                        {
                            bool duplicated = false;

                            foreach (PartCalcInfo addedPart in parts)
                            {
                                // Only entries already in the result are compared, so the earliest
                                // instance in list order wins the shared index.
                                if (addedPart != null && addedPart.CalcSuccess && addedPart.Name.Equals(part.Name))
                                {
                                    part.IndexMerge = addedPart.IndexMerge;
                                    duplicated = true;
                                    break;
                                }
                            }

                            if (!duplicated)
                            {
                                part.IndexMerge = partMergeIdx;
                                partMergeIdx++;
                                parts.Add(part);
                            }
                        }
                    }
                }
            }

            return parts;
        }

        /// <summary>
        /// Works like GetMergedParts but has no CalcSuccess filter, so every non-null tool counts.
        /// For example, tools [T1, T2] and then [T2, T3] give T1=0, T2=1, T3=2, and the second T2
        /// is set to 1 and not returned.
        /// </summary>
        public static List<ToolCalcInfo> GetMergedTools(List<CalculationInstance> calcsToMerge)
        {
            List<ToolCalcInfo> tools = new List<ToolCalcInfo>();

            if (calcsToMerge != null && calcsToMerge.Count > 0)
            {
                int toolMergeIdx = 0;

                foreach (CalculationInstance calc in calcsToMerge)
                {
                    if (calc == null)
                        continue;

                    List<ToolCalcInfo> groupTools = calc.Tools;
                    if (groupTools == null || groupTools.Count == 0)
                        continue;

                    foreach (ToolCalcInfo tool in groupTools)
                    {
                        if (tool != null)
                        {
                            bool duplicated = false;

                            foreach (ToolCalcInfo addedTool in tools)
                            {
                                if (addedTool != null && addedTool.Name.Equals(tool.Name))
                                {
                                    tool.IndexMerge = addedTool.IndexMerge;
                                    duplicated = true;
                                    break;
                                }
                            }

                            if (!duplicated)
                            {
                                tool.IndexMerge = toolMergeIdx;
                                toolMergeIdx++;
                                tools.Add(tool);
                            }
                        }
                    }
                }
            }

            return tools;
        }

        /// <summary>
        /// Copies each toolpath's merged part and tool indices from the entries whose Index equals
        /// the toolpath's own PartIndex and ToolIndex. This must run after GetMergedParts and
        /// GetMergedTools have set IndexMerge. A part or tool dropped as a duplicate takes the
        /// IndexMerge of the kept entry with the same Name. A toolpath with no matching entry keeps its previous merge
        /// indices.
        /// </summary>
        public static void AssignMappedIdxs(List<CalculationInstance> calcsToMerge)
        {
            if (calcsToMerge != null && calcsToMerge.Count > 0)
            {
                foreach (CalculationInstance calc in calcsToMerge)
                {
                    if (calc == null)
                        continue;

                    foreach (ToolpathCalcInfo tp in calc.Toolpaths)
                    {
                        if (tp != null)
                        {
                            // part idx map
                            foreach (PartCalcInfo part in calc.Parts)
                            {
                                // Index values are looked up only within the same instance's Parts
                                // and Tools lists. If several entries share an Index, the first
                                // one wins.
                                if (part != null && tp.PartIndex == part.Index)
                                {
                                    tp.PartMergeIndex = part.IndexMerge;
                                    break;
                                }
                            }

                            // tool idx map
                            foreach (ToolCalcInfo tool in calc.Tools)
                            {
                                if (tool != null && tp.ToolIndex == tool.Index)
                                {
                                    tp.ToolMergeIndex = tool.IndexMerge;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups toolpaths into one stack per PartMergeIndex. The SortedDictionary keeps the keys
        /// in ascending order. The list is walked backwards, so each stack's top holds that part's
        /// earliest toolpath in input order. For example, [a(p0), b(p1), c(p0)] gives key 0 with a
        /// on top of c, and key 1 with b. Null entries are skipped.
        /// </summary>
        public static SortedDictionary<int, Stack<ToolpathCalcInfo>> SplitToolpathCalcInfoToPartIDs(List<ToolpathCalcInfo> toolpathsToSplit)
        {
            var mapByPartIdxAndToolList = new SortedDictionary<int, Stack<ToolpathCalcInfo>>();

            if (toolpathsToSplit != null && toolpathsToSplit.Count > 0)
            {
                for (int i = toolpathsToSplit.Count - 1; i >= 0; i--)
                {
                    ToolpathCalcInfo tp = toolpathsToSplit[i];
                    if (tp == null)
                        continue;

                    // After this Add, TryGetValue always finds the stack.
                    if (!mapByPartIdxAndToolList.ContainsKey(tp.PartMergeIndex))
                    {
                        mapByPartIdxAndToolList.Add(tp.PartMergeIndex, new Stack<ToolpathCalcInfo>());
                    }

                    Stack<ToolpathCalcInfo> tpStack;
                    if (mapByPartIdxAndToolList.TryGetValue(tp.PartMergeIndex, out tpStack))
                    {
                        tpStack.Push(tp);
                    }
                }
            }

            return mapByPartIdxAndToolList;
        }

        /// <summary>
        /// Builds the output one toolpath at a time from the top entries of the per-part stacks.
        /// After the first pick, the next toolpath is the first candidate that matches the last
        /// one's ToolMergeIndex, else its FrameID, else its PartMergeIndex, else simply the first
        /// candidate. For example, take part 0 as [a(tool 0), c(tool 1)] and part 1 as [b(tool 1)],
        /// with distinct FrameIDs. The result is a (first pick), then c (same part), then b (same
        /// tool as c).
        /// </summary>
        public static List<ToolpathCalcInfo> GetMergedToolPaths(List<ToolpathCalcInfo> toolpathsToSort)
        {
            var mergedToolPaths = new List<ToolpathCalcInfo>();

            var toolPathsMapByPartIdxAndToolList = SplitToolpathCalcInfoToPartIDs(toolpathsToSort);

            if (toolPathsMapByPartIdxAndToolList != null && toolPathsMapByPartIdxAndToolList.Keys != null && toolPathsMapByPartIdxAndToolList.Values != null)
            {
                ToolpathCalcInfo lastAddedTP = null;
                // Repeats while any stack still holds an entry. Each successful pick removes one
                // entry through RemoveJobFromMap.
                while (HasValidValues(toolPathsMapByPartIdxAndToolList))
                {
                    // get the sorted toolpaths for the top layer of each key
                    List<ToolpathCalcInfo> topToolpaths = GetSortedTopToolPaths(toolPathsMapByPartIdxAndToolList, 
                        lastAddedTP == null ? -1 : lastAddedTP.PartMergeIndex);

                    if (topToolpaths != null && topToolpaths.Count > 0)
                    {
                        bool foundNextTP = false;

                        // match the tool index of the last job
                        if (lastAddedTP != null)
                        {
                            foreach (ToolpathCalcInfo tp in topToolpaths)
                            {
                                if (tp != null && tp.ToolMergeIndex == lastAddedTP.ToolMergeIndex)
                                {
                                    mergedToolPaths.Add(tp);
                                    lastAddedTP = tp;
                                    RemoveJobFromMap(toolPathsMapByPartIdxAndToolList, tp);

                                    foundNextTP = true;
                                    break;
                                }
                            }

                            if (foundNextTP)
                                continue;

                            // match the incremental ID of the last job
                            foreach (ToolpathCalcInfo tp in topToolpaths)
                            {
                                if (tp != null && tp.FrameID == lastAddedTP.FrameID)
                                {
                                    mergedToolPaths.Add(tp);
                                    lastAddedTP = tp;
                                    RemoveJobFromMap(toolPathsMapByPartIdxAndToolList, tp);

                                    foundNextTP = true;
                                    break;
                                }
                            }

                            if (foundNextTP)
                                continue;

                            // Each part contributes at most one candidate, so this pass takes the
                            // top of the last toolpath's own part stack if it still has entries.
                            foreach (ToolpathCalcInfo tp in topToolpaths)
                            {
                                if (tp != null && tp.PartMergeIndex == lastAddedTP.PartMergeIndex)
                                {
                                    mergedToolPaths.Add(tp);
                                    lastAddedTP = tp;
                                    RemoveJobFromMap(toolPathsMapByPartIdxAndToolList, tp);

                                    foundNextTP = true;
                                    break;
                                }
                            }

                            if (foundNextTP)
                                continue;
                        }

                        // nothing matches; get the first tool path
                        foreach (ToolpathCalcInfo tp in topToolpaths)
                        {
                            if (tp != null)
                            {
                                mergedToolPaths.Add(tp);
                                lastAddedTP = tp;
                                RemoveJobFromMap(toolPathsMapByPartIdxAndToolList, tp);

                                break;
                            }
                        }
                    }
                }
            }

            return mergedToolPaths;
        }

        /// <summary>
        /// Returns true as soon as any stack has a count above zero. A null stored in a stack
        /// counts as an entry.
        /// </summary>
        public static bool HasValidValues(SortedDictionary<int, Stack<ToolpathCalcInfo>> tpMap)
        {
            if (tpMap == null || tpMap.Keys == null || tpMap.Values == null)
                return false;

            foreach (int key in tpMap.Keys)
            {
                Stack<ToolpathCalcInfo> value;
                if (tpMap.TryGetValue(key, out value))
                {
                    if (value != null && value.Count > 0)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Takes the top of every non-empty stack, in ascending key order. When lastKeyValue is 0
        /// or more, the candidates are reordered: those with PartMergeIndex at or above
        /// lastKeyValue come first, and the rest follow in key order. For example, keys 0, 1, 2
        /// with lastKeyValue 1 give [1, 2, 0]. Null tops are kept only when no reordering happens.
        /// </summary>
        public static List<ToolpathCalcInfo> GetSortedTopToolPaths(
            SortedDictionary<int, Stack<ToolpathCalcInfo>> tpMap, int lastKeyValue)
        {
            List<ToolpathCalcInfo> tps = new List<ToolpathCalcInfo>();

            if (tpMap == null || tpMap.Keys == null || tpMap.Values == null)
                return tps;

            foreach (int key in tpMap.Keys)
            {
                Stack<ToolpathCalcInfo> value;
                if (tpMap.TryGetValue(key, out value))
                {
                    if (value != null && value.Count > 0)
                    {
                        tps.Add(value.Peek());
                    }
                }
            }

            if (lastKeyValue >= 0)
            {
                var baseList = new List<ToolpathCalcInfo>();
                if (tps != null && tps.Count > 0)
                {
                    foreach (ToolpathCalcInfo tp in tps)
                    {
                        // Comparing PartMergeIndex with lastKeyValue works like comparing keys,
                        // because the stacks were grouped by that same index.
                        if (tp != null && tp.PartMergeIndex >= lastKeyValue)
                        {
                            baseList.Add(tp);
                        }
                    }
                }

                // just to make sure that the list in not empty or ill-formed
                // in case the lastKeyValue is out of range
                if (tps != null && tps.Count > 0)
                {
                    foreach (ToolpathCalcInfo tp in tps)
                    {
                        if (tp != null && !baseList.Contains(tp))
                        {
                            baseList.Add(tp);
                        }
                    }
                }

                tps = baseList;
            }

            return tps;
        }

        /// <summary>
        /// Only stack tops are inspected, in key order. A null top that the scan passes is popped.
        /// The first top whose Value equals jobToRemove.Value is popped, and the scan stops there.
        /// The match is by Value, not by reference, so a different top with an equal Value can be
        /// popped instead.
        /// </summary>
        public static void RemoveJobFromMap(SortedDictionary<int, Stack<ToolpathCalcInfo>> tpMap, ToolpathCalcInfo jobToRemove)
        {
            if (tpMap == null || tpMap.Keys == null || tpMap.Values == null || jobToRemove == null)
                return;

            foreach (int key in tpMap.Keys)
            {
                Stack<ToolpathCalcInfo> value;
                if (tpMap.TryGetValue(key, out value))
                {
                    if (value != null && value.Count > 0)
                    {
                        ToolpathCalcInfo tpPeeked = value.Peek();
                        if (tpPeeked == null)
                        {
                            value.Pop();
                        }
                        else if (tpPeeked.Value.Equals(jobToRemove.Value))
                        {
                            value.Pop();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the merger's text to the form's MergeInteraction at CalculatorTrace level.
        /// Serious messages go out as SeriousError, and all others as Information. If there is no
        /// form or no interaction, the message is dropped.
        /// </summary>
        private static void MessageOutput(object pSender, string message, bool overwrite, bool serious)
        {
            CalcMergeInteraction calcMergeInt = Globals.GetApplicationForm() != null ? Globals.GetApplicationForm().MergeInteraction : null;
            if (calcMergeInt == null)
            {
                return;
            }

            MsgSeverity severity = MsgSeverity.Information;
            if (serious)
            {
                severity = MsgSeverity.SeriousError;
            }

            calcMergeInt.MessageOutput(pSender, message, overwrite, MsgLevel.CalculatorTrace, severity);
        }

        /// <summary>
        /// Updates mIsCalculationActive and prints a localized status line for each state. Running
        /// first clears the output, and Done also calls OnCalculationEnded on the form.
        /// NotInitialized and unlisted states change nothing here. UIBuilderUpdate runs for every
        /// status, even when no form is present.
        /// </summary>
        private static void MergerStatusChanged(object pSender, MergerStatus mStatus)
        {
            CalcMergeInteraction calcMergeInt = Globals.GetApplicationForm() != null ? Globals.GetApplicationForm().MergeInteraction : null;

            switch (mStatus)
            {
                case MergerStatus.Done:
                    mIsCalculationActive = false;

                    if (calcMergeInt != null)
                    {
                        calcMergeInt.MessageOutput(pSender, MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_CalcDone", "Calculation done."), false, MsgLevel.CalculatorTrace, MsgSeverity.Information);
                    }

                    fmHDCalcMergeForm form = Globals.GetApplicationForm();
                    if (form != null)
                    {
                        form.OnCalculationEnded();
                    }

                    break;
                case MergerStatus.Resumed:
                    if (calcMergeInt != null)
                    {
                        calcMergeInt.MessageOutput(pSender, MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_CalcResumed", "Calculation resumed..."), false, MsgLevel.CalculatorTrace, MsgSeverity.Information);
                    }
                    break;
                case MergerStatus.Running:
                    mIsCalculationActive = true;

                    if (calcMergeInt != null)
                    {
                        calcMergeInt.ClearMessageOutput();
                        calcMergeInt.MessageOutput(pSender, MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_CalcStarted", "Calculation started..."), false, MsgLevel.CalculatorTrace, MsgSeverity.Information);
                    }
                    break;
                case MergerStatus.Paused:
                    if (calcMergeInt != null)
                    {
                        calcMergeInt.MessageOutput(pSender, MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths_CalcPaused", "Calculation paused..."), false, MsgLevel.CalculatorTrace, MsgSeverity.Information);
                    }
                    break;
                case MergerStatus.NotInitialized:
                    break;
                default:
                    break;
            }

            // notify
            valneVex.Globals.UIBuilderUpdate();
        }
    }
}

/*
 * Starts the external fmHDCalcMerge.exe found in the same folder as the running assembly, passing
 * the application language as a command-line switch. Arguments collect in mStartParameters. The
 * PreSelection subclass first appends a quoted list of the selected parts' toolpath folders, then
 * calls the base Execute, which adds the language switch and launches the process. A missing
 * folder, a missing executable and any exception are shown in an error box, and the command ends
 * either way.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using valneVex.Commands;
using valneVex.AppLogic;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex;

using InfoBox;

namespace qualaRen.Commands
{
    public class StartHDCalcMerge : Command
    {
        /// <summary>
        /// Shared argument buffer: subclasses append to it before the base Execute adds the
        /// language and passes the whole text to Process.Start.
        /// </summary>
        protected StringBuilder mStartParameters;

		public StartHDCalcMerge()
        {
            mStartParameters = new StringBuilder();
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("CalcMerge_StartHDCalcMerge", "Calculation Merge ...");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            return true;
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                // Folder of the executing assembly, so the helper program is looked up beside it
                // rather than in the working directory.
                string assemblyCurrentDir = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
                if (assemblyCurrentDir.Length > 0 && Directory.Exists(assemblyCurrentDir))
                {
                    string exePath = Path.Combine(assemblyCurrentDir, "fmHDCalcMerge.exe");
                    if (exePath.Length > 0 && File.Exists(exePath))
                    {
                        // transfer language to merger
                        if (AppGlobals.Instance() != null)
                        {
                            // Only a string value is forwarded; any other type, or no value, means
                            // no language switch.
                            object language = AppGlobals.Instance().GetValue("language");

                            if (language != null && language is string)
                            {
                                // A space separates the switch from any arguments a subclass
                                // appended earlier.
                                if (mStartParameters.Length > 0)
                                { ; mStartParameters.Append(" "); }
                                mStartParameters.Append("-s:language:");
                                mStartParameters.Append(language as string);
                            }
                        }

                        // The started process is not kept or waited on.
                        Process.Start(exePath, mStartParameters.ToString());
                    }
                    else
                    {
                        // The path is both formatted into the default text and inserted as the
                        // File parameter.
                        LocString locFEx = new LocString("Msg_EFileNotFound", String.Format("File '{0}' not found!", exePath));
                        locFEx.InsertParameter("File", exePath);
                        LocString locError = new LocString("Msg_Title_Error", "Error");
                        valneVex.Globals.ShowMessageBox(locFEx.GetString(), locError.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
                    }
                }
                else
                {
                    LocString locFEx = new LocString("Msg_EDirNotFound", String.Format("Directory '{0}' not found!", assemblyCurrentDir));
                    locFEx.InsertParameter("Dir", assemblyCurrentDir);
                    LocString locError = new LocString("Msg_Title_Error", "Error");
                    valneVex.Globals.ShowMessageBox(locFEx.GetString(), locError.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                LocString locError = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(ex.Message, locError.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
            }

            // Also reached after errors, so the command always ends and reports true.
            FireCommandEnded();
            return true;
        }
    }

    public class StartHDCalcMerge_PreSelection : StartHDCalcMerge
    {
		public StartHDCalcMerge_PreSelection()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("CalcMerge_StartHDCalcMerge_PreSelection", "Open in Calculation Merge ...");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            // Enabled only when at least one selected part has toolpaths.
            List<NestedPart> parts = GetSelectedPartsWithToolpaths(cc);

            return parts != null && parts.Count > 0;
        }

        public override bool Execute(CommandContext cc)
        {
            List<NestedPart> parts = GetSelectedPartsWithToolpaths(cc);
            // Returns without ending the command or starting the process when the selection no
            // longer has parts with toolpaths.
            if (parts == null || parts.Count == 0) { return false; }

            // preCheck
            if (mStartParameters.Length > 0)
            { ; mStartParameters.Append(" "); }
            // The opening quote comes before the switch name, so the switch and all its folders
            // form one argument even when paths contain spaces. Each folder is followed by ';':
            // folders A and B give "-preCheck:A;B;", followed by the language switch. Parts with a
            // null or empty ToolPathFolder are skipped, though the quotes are still written.
            mStartParameters.Append("\"");
            mStartParameters.Append("-preCheck:");
            char delim = ';';
            foreach (NestedPart part in parts)
            {
                if (part != null)
                {
                    string fullFilePath = part.ToolPathFolder;
                    if (fullFilePath != null && !fullFilePath.Equals(string.Empty))
                    {
                        mStartParameters.Append(fullFilePath);
                        mStartParameters.Append(delim);
                    }
                }
            }
            mStartParameters.Append("\"");

            return base.Execute(cc);
        }

        /// <summary>
        /// Keeps the selected parts whose GetToolPathsExist is true, in selection order, and
        /// returns an empty list rather than null when none match.
        /// </summary>
        private static List<NestedPart> GetSelectedPartsWithToolpaths(CommandContext cc)
        {
            List<NestedPart> parts = new List<NestedPart>();
            List<NestedPart> selectedParts = StatusUtil.AtLeastOneObjectSelected<NestedPart>(cc);
            if (selectedParts != null && selectedParts.Count > 0)
            {
                foreach (NestedPart part in selectedParts)
                {
                    if (part != null && part.GetToolPathsExist())
                    {
                        parts.Add(part);
                    }
                }
            }

            return parts;
        }
    }
}

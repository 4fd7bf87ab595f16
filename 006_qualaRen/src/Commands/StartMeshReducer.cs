/*
 * Starts the external fmMeshReducer.exe from the running assembly's folder and keeps the started
 * process in mProcess. Arguments collect in mStartParameters, and Execute adds the application
 * language switch last. The PreSelection subclass first adds a quoted path to the single selected
 * part's model file, then calls the base Execute. Afterwards it subscribes to the process's Exited
 * event when a process was started. A missing folder, a missing executable and exceptions are
 * shown in error boxes.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using qualaRen;

using valneVex.Commands;
using valneVex.AppLogic;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex;

using InfoBox;

namespace qualaRen.Commands
{
    public class StartMeshReducer : Command
    {
        /// <summary>
        /// Result of Process.Start; it stays null if the launch was skipped or threw.
        /// </summary>
        protected Process mProcess;

        /// <summary>
        /// Shared argument buffer: subclasses append to it before the base Execute adds the
        /// language switch and launches.
        /// </summary>
        protected StringBuilder mStartParameters;

		public StartMeshReducer()
        {
            mStartParameters = new StringBuilder();
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("MeshReducer_MeshReducerDots", "STL Reducer ...");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            return true;
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                string assemblyCurrentDir = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
                if (assemblyCurrentDir.Length > 0 && Directory.Exists(assemblyCurrentDir))
                {
                    string exePath = Path.Combine(assemblyCurrentDir, "fmMeshReducer.exe");
                    if (exePath.Length > 0 && File.Exists(exePath))
                    {
                        // transfer language to reducer
                        if (AppGlobals.Instance() != null)
                        {
                            object language = AppGlobals.Instance().GetValue("language");

                            // Only a string value is forwarded, as -s:language: followed by the
                            // value; otherwise the program starts without it.
                            if (language != null && language is string)
                            {
                                if (mStartParameters.Length > 0)
                                { ; mStartParameters.Append(" "); }
                                mStartParameters.Append("-s:language:");
                                mStartParameters.Append(language as string);
                            }
                        }

                        // The process is kept so a subclass can attach to its events after the
                        // base Execute returns.
                        mProcess = Process.Start(exePath, mStartParameters.ToString());
                    }
                    else
                    {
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

            // Ends the command and returns true whether or not the program started.
            FireCommandEnded();
            return true;
        }
    }

    public class StartMeshReducer_PreSelection : StartMeshReducer
    {
		public StartMeshReducer_PreSelection()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("MeshReducer_MeshReducerDots_PreSelection", "Open in STL Reducer ...");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            // Enabled only when exactly one free NestedPart is selected.
            return StatusUtil.IsExactlyOneFreeObjectSelected<NestedPart>(cc);
        }

        public override bool Execute(CommandContext cc)
        {
            NestedPart selectedPart = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(cc);
            // Returns false without ending the command when the part or its Part is gone.
            if (selectedPart == null || selectedPart.Part == null) { return false; }

            if (mStartParameters.Length > 0)
            { ; mStartParameters.Append(" "); }
            // The path is ModelPath followed directly by ModelFilename with no separator added, so
            // ModelPath must already end with one. Quotes keep spaces intact; for example, C:\m\
            // and a.stl give -path:"C:\m\a.stl".
            mStartParameters.Append("-path:\"");
            mStartParameters.Append(selectedPart.Part.ModelPath);
            mStartParameters.Append(selectedPart.Part.ModelFilename);
            mStartParameters.Append("\"");

            // The language switch lands after the path because the base Execute appends it.
            bool result = base.Execute(cc);

            if (mProcess != null)
            {
                mProcess.Exited += new EventHandler(Process_Exited);
            }

            return result;
        }

        private void Process_Exited(object sender, EventArgs e)
        {
        }
    }
}

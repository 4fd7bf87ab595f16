/*
 * Starts an external program that sits next to the running assembly and hands it a generated macro
 * file listing the mesh paths of the parts to load. CallHD validates the list and finds the
 * executable, then asks GenTempMacroLoadParts for the macro. That method writes two XML files: an
 * inner one with a loadparts list, and an outer one whose setasyncmacrofile entry points at the
 * inner file. It returns the outer path, or null on failure. CallHD passes that path as the only
 * argument and then blocks its thread, and every failure is shown in a modal error box instead of
 * being returned or thrown.
 */
using InfoBox;
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Windows;
using System.IO;
using System.Diagnostics;
using landaRex;
using System.Xml;
using Sylenix.Utils;
using zalviNor;
using System.Threading;

namespace ThreeSConnect.DataHandling
{
    using zalviNor.DataBinding;

    public class HyperDentCaller
    {
        /// <summary>
        /// Returns without any message when the list is null or empty. Every other check that fails
        /// ends in an error box, and nothing is reported back to the caller either way.
        /// </summary>
        public static void CallHD(List<PartItem> partsToLoad)
        {
            if ((partsToLoad != null) && (partsToLoad.Count > 0))
            {
                // The executable is looked up in the folder of the assembly containing this code,
                // not in the current working directory, so the two must be deployed side by side.
                string callingAssemblyPath = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
                if ((callingAssemblyPath.Length > 0) && Directory.Exists(callingAssemblyPath))
                {
                    string fullProgramPath = Path.Combine(callingAssemblyPath, "fmHyperDent.exe");
                    if ((fullProgramPath.Length > 0) && File.Exists(fullProgramPath))
                    {
                        string macroPath = GenTempMacroLoadParts(partsToLoad);
                        // A null result means GenTempMacroLoadParts has already shown its own
                        // error box. The user then gets a second file-not-found box here, and the
                        // program is still started, only without a macro.
                        if ((macroPath != null) && !macroPath.Equals(string.Empty) && File.Exists(macroPath))
                        {
                            #region "call hyperDENT with param"
                            // The macro path is wrapped in double quotes so that a temp path
                            // containing spaces reaches the program as a single argument.
                            Process.Start(fullProgramPath, "\"" + macroPath + "\"");

                            // sleep 8,5 secs to wait for hyperDENT to execute macro (maybe not optimal solution!)
                            Thread.Sleep(8500);
                            #endregion
                        }
                        else
                        {
                            Sylenix.Utils.LocString msg = new Sylenix.Utils.LocString("Msg_EFileNotFound", string.Format("File '{0}' not found!", macroPath));
                            msg.InsertParameter("File", macroPath);
                            Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                            CustomMessageBox.ShowMessageBox(msg.GetString(), title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                            Process.Start(fullProgramPath);
                        }
                    }
                    else
                    {
                        // The executable is missing from the assembly folder, so no macro is
                        // generated and nothing is started.
                        Sylenix.Utils.LocString msg = new Sylenix.Utils.LocString("Msg_EFileNotFound", string.Format("File '{0}' not found!", fullProgramPath));
                        msg.InsertParameter("File", fullProgramPath);
                        Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                        CustomMessageBox.ShowMessageBox(msg.GetString(), title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                    }
                }
                else
                {
                    Sylenix.Utils.LocString msg = new Sylenix.Utils.LocString("Msg_EDirNotFound", string.Format("Directory [Dir] not found!", callingAssemblyPath));
                    msg.InsertParameter("Dir", callingAssemblyPath);
                    Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                    CustomMessageBox.ShowMessageBox(msg.GetString(), title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                }
            }
        }

        #region "Private methods"

        /// <summary>
        /// Builds both macro files and returns the path of the outer one. The inner file must be
        /// saved before the outer one is built, because the outer file stores only the inner file's
        /// full path. An exception while building or saving either document is shown to the user
        /// and turns into a null result.
        /// </summary>
        private static string GenTempMacroLoadParts(List<PartItem> partsToLoad)
        {
            string macroPath = string.Empty;

            #region "generate macro that can load parts with absolute paths"
            XmlDocument macroDocument1 = new XmlDocument();
            try
            {
                // create new xml document
                XmlDeclaration declaration1 = macroDocument1.CreateXmlDeclaration("1.0", "UTF-8", null);
                macroDocument1.AppendChild(declaration1);
                XmlNode taskListNode1 = macroDocument1.CreateElement("CAMOrder");
                macroDocument1.AppendChild(taskListNode1);
                XmlNode loadpartsNode = macroDocument1.CreateElement("loadparts");
                // Null entries are skipped. An empty list still yields a loadparts element without
                // file children, so the inner macro is always a complete document.
                if ((partsToLoad != null) && (partsToLoad.Count > 0))
                {
                    foreach (PartItem partItem in partsToLoad)
                    {
                        if (partItem != null)
                        {
                            XmlNode fileNode = macroDocument1.CreateElement("file");
                            // MeshFilePath is written exactly as stored on the part, so a relative
                            // path stays relative in the macro.
                            fileNode.InnerText = partItem.MeshFilePath;
                            loadpartsNode.AppendChild(fileNode);
                        }
                    }
                }
                taskListNode1.AppendChild(loadpartsNode);
            }
            catch (Exception ex)
            {
                Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                CustomMessageBox.ShowMessageBox(ex.Message, title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                return null;
            }

            // save the document to temp (this will be called asynchron)
            string uniqueID11 = System.Guid.NewGuid().ToString();
            // The file name is the text of Crc32FromString applied to a fresh GUID string, giving
            // a number followed by .hdmacro, so repeated calls normally write to different files.
            string uniqueID21 = Sylenix.Utils.Crc32.Crc32FromString(uniqueID11).ToString();
            string pathToTempDir1 = Sylenix.Utils.Global.SystemTempDir();
            // The inner macro goes into the parent folder of the temp directory, while the outer
            // macro at the end of this method goes into the temp directory itself.
            string writePathMacro1 = Path.Combine(landaRex.PathUtil.GetParentFolderPath(pathToTempDir1), uniqueID21 + ".hdmacro");
            try
            {
                macroDocument1.Save(writePathMacro1);
            }
            catch (Exception)
            {
                Sylenix.Utils.LocString msg = new Sylenix.Utils.LocString("Msg_EWriteFile", string.Format("Error writing file [File]", writePathMacro1));
                msg.InsertParameter("File", writePathMacro1);
                Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                CustomMessageBox.ShowMessageBox(msg.GetString(), title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                return null;
            }
            #endregion

            #region "create macro to call the previously generated macro"
            XmlDocument macroDocument = new XmlDocument();
            try
            {
                // create new xml document
                XmlDeclaration declaration = macroDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
                macroDocument.AppendChild(declaration);
                XmlNode taskListNode = macroDocument.CreateElement("CAMOrder");
                macroDocument.AppendChild(taskListNode);
                XmlNode execNode = macroDocument.CreateElement("setasyncmacrofile");
                XmlNode macroPathNode = macroDocument.CreateElement("file");
                // The inner file's full path is the only content of the outer macro, so the outer
                // file is useless if the inner one is removed before the program reads it.
                macroPathNode.InnerText = writePathMacro1;
                execNode.AppendChild(macroPathNode);
                taskListNode.AppendChild(execNode);
            }
            catch (Exception ex)
            {
                Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                CustomMessageBox.ShowMessageBox(ex.Message, title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                return null;
            }

            // save the document
            string uniqueID1 = System.Guid.NewGuid().ToString();
            string uniqueID2 = Sylenix.Utils.Crc32.Crc32FromString(uniqueID1).ToString();
            // macroPath is assigned only here, so every earlier exit returns null and its empty
            // starting value is never returned.
            macroPath = Path.Combine(pathToTempDir1, uniqueID2 + ".hdmacro");
            try
            {
                macroDocument.Save(macroPath);
            }
            catch (Exception)
            {
                Sylenix.Utils.LocString msg = new Sylenix.Utils.LocString("Msg_EWriteFile", string.Format("Error writing file [File]", macroPath));
                msg.InsertParameter("File", macroPath);
                Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                CustomMessageBox.ShowMessageBox(msg.GetString(), title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.ERROR);
                return null;
            }
            #endregion

            return macroPath;
        }
        #endregion
    }
}

/*
 * Runs a macro written as XML: the command elements under a camorder root run one at a time, and
 * each is dispatched by its case-insensitive element name to a handler. The handler reads the
 * element's child elements or attributes and acts on the form's model, mostly by building a
 * command object and passing it to the form's CommandExe. Load or SetCommand set the form and the
 * cursor node, then Resume walks the sibling elements, broadcasting start and end status messages
 * around each command when the form has a pipe manager. A calculate or waitforcalculationend
 * command stops the walk, and a later Resume continues once the form reports no calculations in
 * progress. Handlers write a text result into a shared field that is reset before each command,
 * and when the walk completes, that result is handed to a waiting thread through a monitor on the
 * RequestResult object.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Threading;

using Sylenix.Utils;
using Sylenix.Dental;
using Sylenix.Geo;

using valneVex.Commands;
using landaRex;

using qualaRen.Commands;
using qualaRen.API;

namespace qualaRen
{
    /// <summary>
    /// Holds one macro run at a time: the loaded document, a cursor to the next command, and the
    /// pause and result-reporting state that Resume, Execute and Calculate share. Load and
    /// SetCommand reassign the form and the cursor, but flags such as DeleteMacrofileAfterExec stay
    /// as they were set.
    /// </summary>
    public class MacroInterpreter
    {
        /// <summary>
        /// Reused by every Load call on this instance; the commands are the children of its
        /// camorder element, so the document must stay referenced while xmlNode points into it.
        /// </summary>
        private XmlDocument xmlDocument = new XmlDocument();
        /// <summary>
        /// Cursor to the next command to run, not the one that is running: Resume moves it on
        /// before calling Execute, so a command that pauses the run leaves it on the following
        /// sibling, and null means the macro is finished.
        /// </summary>
        private XmlNode xmlNode;
        /// <summary>
        /// Form the commands act on; Resume dereferences it without a check, so Load or SetCommand
        /// must set it first. Sub-interpreters receive this field rather than the form argument
        /// passed to Execute.
        /// </summary>
        private fmHyperDentForm hdform;
        /// <summary>
        /// Path of the macro file, or null when the run started through SetCommand; LoadParts
        /// resolves paths that start with a dot against its directory, and Resume deletes it when
        /// DeleteMacrofileAfterExec is set.
        /// </summary>
        private string mLoadFile;
        private bool mContinueExecution = true;
        private bool mDeleteAfterExec;
        /// <summary>
        /// Object a waiting thread is blocked on; Resume holds its monitor for the whole run and
        /// pulses it when the macro finishes, while Calculate hands it over and clears this field.
        /// </summary>
        private RequestResult mResultSync;
        /// <summary>
        /// Set by the calculate and waitforcalculationend commands to end the current Resume loop
        /// after that command; the next Resume clears it only once the form reports no calculations
        /// in progress.
        /// </summary>
        private bool mResumeAfterCalculationEnd;
        /// <summary>
        /// Interpreter for a file started by execmacrofile; Resume resumes it before continuing its
        /// own commands, so a nested macro paused on a calculation is picked up again on the
        /// parent's next Resume.
        /// </summary>
        private MacroInterpreter mSubInterpreter;
        /// <summary>
        /// Text result of the most recent command, cleared to an empty string before each one, so
        /// after a run it holds only what the last executed command wrote, for example the
        /// loadedparts list.
        /// </summary>
        private string mResult;

        public MacroInterpreter()
        {
        }

        /// <summary>
        /// True while the cursor still points at a command, which after Resume returns means the
        /// run was paused rather than finished.
        /// </summary>
        public bool CommandsPending
        {
            get
            {
                if (xmlNode != null)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Resume sets it to true at the start of every loop iteration and to false when a run
        /// pauses; the finally block of Resume reads it to tell a paused run from a finished one.
        /// </summary>
        public bool ContinueExecution
        {
            get { return mContinueExecution; }
            set { mContinueExecution = value; }
        }

        public bool DeleteMacrofileAfterExec
        {
            get { return mDeleteAfterExec; }
            set { mDeleteAfterExec = value; }
        }

        /// <summary>
        /// Must be assigned before the run starts if the caller is to receive a result, because
        /// Load and SetCommand start Resume straight away.
        /// </summary>
        public RequestResult ResultSync
        {
            get { return mResultSync; }
            set { mResultSync = value; }
        }

        private MacroInterpreter SubInterpreter
        {
            get { return mSubInterpreter; }
            set { mSubInterpreter = value; }
        }

        private string Result
        {
            get { return mResult; }
            set { mResult = value; }
        }

        /// <summary>
        /// Runs commands from the cursor until the list ends or a command asks to wait for a
        /// calculation. The monitor on mResultSync is entered first and released in the finally
        /// block, so a thread waiting on it sees no result until the run finishes or pauses.
        /// Calculate may release the monitor early, which is why the finally block tests
        /// mResultSync again instead of relying on this first test.
        /// </summary>
        public void Resume()
        {
            if (mResultSync != null)
                Monitor.Enter(mResultSync);

            try
            {
                // The nested macro continues before the rest of this one does; its own Resume ends
                // with its own MacroEnded call.
                if (SubInterpreter != null)
                    SubInterpreter.Resume();

                // A run paused on a calculation stays paused while the form still reports
                // calculations in progress; ContinueExecution false skips the loop and keeps
                // mResultSync for the next call. Example: calculate pauses the run, and a Resume
                // that arrives while the calculation is still running executes nothing; a later
                // Resume after it finishes clears the flag and continues.
                if (mResumeAfterCalculationEnd && hdform.CalculationsInProgress())
                {
                    ContinueExecution = false;
                }
                else
                {
                    mResumeAfterCalculationEnd = false;
                    ContinueExecution = true;
                }

                while (xmlNode != null && ContinueExecution)
                {
                    mResumeAfterCalculationEnd = false;
                    ContinueExecution = true;
                    if (hdform.PipeManager != null)
                    {
                        StatusMessage m = new StatusMessage("macrocommandstart");
                        m.AddParam("name", xmlNode.Name);
                        hdform.PipeManager.SendBroadcastMessage(m.ToXML());
                    }
                    // The cursor moves on before Execute runs, so a command that pauses the run or
                    // throws still leaves the next sibling as the resume point.
                    XmlNode node = xmlNode;
                    xmlNode = xmlNode.NextSibling;
                    // Cleared for each command so that a handler which writes nothing leaves an
                    // empty result instead of the previous command's text.
                    Result = "";
                    try
                    {
                        // Any exception from a handler is swallowed here, so one failing command
                        // does not stop the macro, and the end message below is still sent.
                        Execute(node, hdform);
                    }
                    catch
                    {
                    }
                    if (hdform.PipeManager != null)
                    {
                        StatusMessage m = new StatusMessage("macrocommandend");
                        m.AddParam("name", node.Name);
                        hdform.PipeManager.SendBroadcastMessage(m.ToXML());
                    }
                    // The flag is checked after the command, so the pausing command itself always
                    // completes; the loop then exits with the cursor on the command that follows
                    // it.
                    if (mResumeAfterCalculationEnd == true)
                        ContinueExecution = false;
                }

                // Runs on every Resume call, including one that only pauses, because the commands
                // are already held in memory by then; a null path or a failing delete is ignored.
                if (DeleteMacrofileAfterExec)
                {
                    try
                    {
                        File.Delete(mLoadFile);
                    }
                    catch
                    {
                    }
                }

            }
            finally
            {
                // The result is published only when the run is complete, meaning it is not paused
                // and no command is left. Example: a macro that ends with loadmachinetool sets
                // String to the tool name and wakes every thread waiting on the object.
                if (ContinueExecution && xmlNode == null && mResultSync != null)
                {
                    mResultSync.String = Result != null ? Result : "";
                    Monitor.PulseAll(mResultSync);
                }

                // mResultSync is read again here because Calculate may already have exited the
                // monitor and set the field to null, and exiting a monitor that is not held would
                // throw.
                if (mResultSync != null)
                {
                    Monitor.Exit(mResultSync);
                }

                // A finished run drops the sync object and the result so that a later macro does
                // not report into them; a paused run keeps both for the Resume that completes it.
                if (ContinueExecution)
                {
                    mResultSync = null;
                    Result = null;
                }

                // Called on every return, whether the run paused or finished, and also when the
                // loop itself throws, because it sits in the finally block.
                hdform.MacroEnded();
            }

        }

        /// <summary>
        /// Starts a run from a single given node and its following siblings instead of from a file;
        /// mLoadFile is not changed here.
        /// </summary>
        public void SetCommand(XmlNode commandNode, fmHyperDentForm form)
        {
            hdform = form;
            xmlNode = commandNode;
            if (xmlNode != null)
                Resume();
        }

        /// <summary>
        /// Loads the XML file and looks for the camorder element among the document's top-level
        /// nodes, skipping nodes before it such as an XML declaration. Example: for &lt;?xml
        /// ...?&gt;&lt;camorder&gt;&lt;newproject/&gt;&lt;calculate/&gt;&lt;/camorder&gt; the
        /// cursor starts at newproject. The run starts at once when camorder has children, and an
        /// XmlDocument.Load failure propagates to the caller.
        /// </summary>
        public void Load(string file, fmHyperDentForm form)
        {
            hdform = form;
            mLoadFile = file;
            xmlDocument.Load(mLoadFile);
            xmlNode = xmlDocument.FirstChild;
            // The name comparison ignores case, so CamOrder and CAMORDER are both accepted.
            while (!StringUtil.EqualsNonCaseSensitive(xmlNode.Name, "camorder"))
                xmlNode = xmlNode.NextSibling;
            if (xmlNode != null)
                xmlNode = xmlNode.FirstChild;
            if (xmlNode != null)
                Resume();
        }

        /// <summary>
        /// Dispatches one command by its case-insensitive element name, and an unknown name does
        /// nothing. Each handler receives the node and the form and reports through Result. The
        /// waitforcalculationend command only sets the pause flag, and close calls the form's
        /// CloseFormImmediately directly.
        /// </summary>
        public void Execute(XmlNode node, fmHyperDentForm form)
        {
            // CamOrder macro file language

            string name = node.Name;

            // This test stands on its own rather than inside the else-if chain; the names differ,
            // so a setasyncmacrofile node still matches none of the branches below.
            if (StringUtil.EqualsNonCaseSensitive(name, "setasyncmacrofile"))
                SetAsyncMacrofile(node, form);
            if (StringUtil.EqualsNonCaseSensitive(name, "execmacrofile"))
                ExecMacrofile(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "openproject"))
                OpenProject(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "openblank"))
                OpenBlank(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "newproject"))
                NewProject(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "setprojectfile"))
                SetProjectFile(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "saveproject"))
                SaveProject(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "saveprojectcopy"))
                SaveProjectCopy(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "createprojectinfofile"))
                CreateProjectInfoFile(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "createblank"))
                CreateBlank(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "removeblank"))
                RemoveBlank(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "modifyblankscaling"))
                ModifyBlankScaling(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "clearselection"))
                ClearSelection(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "selectparts"))
                SelectParts(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "minimizeheight"))
                MinimizeHeight(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "lockparts"))
                LockParts(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "unlockparts"))
                UnlockParts(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "loadmachinetool"))
                LoadMachinetool(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "loadfixture"))
                LoadFixture(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "setsetting"))
                SetSetting(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "loadparts"))
                LoadParts(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "setbasetransformation"))
                SetBaseTransformation(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "settilttransformation"))
                SetTiltTransformation(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "setnestingtransformation"))
                SetNestingTransformation(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "rotatepartsforsingleconnect"))
                RotatePartsForSingleConnect(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "createdefaultconnectors"))
                CreateDefaultConnectors(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "createsingleconnectors"))
                CreateSingleConnectors(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "createsingleconnector"))
                CreateSingleConnector(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "createfreeconnector"))
                CreateFreeSingleConnector(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "createfreetraverse"))
                CreateFreeSingleTraverse(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "createsinglescrewchannelconnector"))
                CreateSingleScrewchannelConnector(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "assignproperty"))
                AssignProperty(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "calculate"))
                Calculate(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "waitforcalculationend"))
                mResumeAfterCalculationEnd = true;
            else if (StringUtil.EqualsNonCaseSensitive(name, "close"))
                form.CloseFormImmediately();
            else if (StringUtil.EqualsNonCaseSensitive(name, "zoomall"))
                ZoomAll(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "settemplate"))
                SetTemplate(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "deleteparts"))
                DeleteParts(node, form);
            else if (StringUtil.EqualsNonCaseSensitive(name, "showwindow"))
                ShowWindow(node, form);

        }

        // AsyncMacro
        public void SetAsyncMacrofile(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Stores the text of the last file child on the form's CheckMacrofile. With no file
            // child the property is set to null, and any exception, including one from the setter,
            // is ignored.
            string file = null;

            try
            {
                XmlNodeList fileNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in fileNodes)
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "file"))
                        file = node.InnerText;

                form.CheckMacrofile = file;
            }
            catch (Exception)
            {
            }
        }

        // ExecMacro
        public void ExecMacrofile(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Runs another macro file through a new sub-interpreter bound to this run's form,
            // using only the first file child. Load already runs the nested commands when camorder
            // has children, so the Resume that follows usually finds none left and only repeats
            // the end handling. If the nested macro pauses on a calculation, this interpreter's
            // Resume continues it. A missing or unreadable file is ignored.
            string file = null;

            try
            {
                XmlNodeList fileNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in fileNodes)
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "file"))
                    {
                        file = node.InnerText;
                        break;
                    }

                // The sub-interpreter is given no ResultSync, so its results never reach a waiting
                // thread; only this interpreter's own Result is reported.
                SubInterpreter = new MacroInterpreter();
                SubInterpreter.Load(file, hdform);
                SubInterpreter.Resume();

            }
            catch (Exception)
            {
            }

        }

        // NewProject
        public void NewProject(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Ignores the node and asks the form for a new model of the immediate project type.
            form.NewModel(ProjectType.immediate);
        }


        // SetProjectFile
        public void SetProjectFile(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Records the target name without writing anything, by sending a SaveProject command
            // with PerformSave false. The last file child wins, and without one SaveName is left
            // unset.
            string file = null;

            try
            {
                XmlNodeList fileNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in fileNodes)
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "file"))
                        file = node.InnerText;
            }
            catch (Exception)
            {
            }

            SaveProject cmd = new SaveProject();
            if (file != null)
                cmd.SaveName = file;
            cmd.PerformSave = false;

            form.CommandExe(cmd);
        }


        // SaveProject
        public void SaveProject(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Parses the node the same way as SetProjectFile, but the SaveProject command here
            // performs the save, with SaveName left unset when there is no file child.
            string file = null;

            try
            {
                XmlNodeList fileNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in fileNodes)
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "file"))
                        file = node.InnerText;
            }
            catch (Exception)
            {
            }

            SaveProject cmd = new SaveProject();
            if (file != null)
                cmd.SaveName = file;

            form.CommandExe(cmd);
        }

        // SaveProjectCopy
        public void SaveProjectCopy(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Works like SaveProject but issues SaveProjectCopy; the last file child, if there is
            // one, becomes SaveName.
            string file = null;

            try
            {
                XmlNodeList fileNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in fileNodes)
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "file"))
                        file = node.InnerText;
            }
            catch (Exception)
            {
            }

            SaveProjectCopy cmd = new SaveProjectCopy();
            if (file != null)
                cmd.SaveName = file;

            form.CommandExe(cmd);
        }

        // CreateProjectInfoFile
        public void CreateProjectInfoFile(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Issues CreateProjectInfoFile with the last file child as SaveName when one is given;
            // the command still runs when there is no file child.
            string file = null;

            try
            {
                XmlNodeList fileNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in fileNodes)
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "file"))
                        file = node.InnerText;
            }
            catch (Exception)
            {
            }

            CreateProjectInfoFile cmd = new CreateProjectInfoFile();
            if (file != null)
                cmd.SaveName = file;

            form.CommandExe(cmd);

        }

        // OpenProject
        public void OpenProject(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Opens the project named by the last file child; with no file child nothing happens.
            string file = null;

            try
            {
                XmlNodeList fileNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in fileNodes)
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "file"))
                        file = node.InnerText;
            }
            catch (Exception)
            {
            }

            if (file != null)
                form.OpenModel(file);

        }

        // OpenBlank
        public void OpenBlank(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Opens a model from the model database by blank. The file child holds the blank name,
            // not a path, and externalid holds the blank's external id. Items are scanned in order
            // and the first one matching either test is opened, with the name test run before the
            // external id test for each item. Example: with name A and id 7, where item 1 has id 7
            // and item 2 is named A, item 1 opens.
            string name = null;
            string externalId = null;

            try
            {
                XmlNodeList nameNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in nameNodes)
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "file"))
                        name = node.InnerText;
                    else if (StringUtil.EqualsNonCaseSensitive(node.Name, "externalid"))
                        externalId = node.InnerText;
            }
            catch (Exception)
            {
            }

            ModelDatabaseManager mdbm = new ModelDatabaseManager();
            ModelDatabaseManagerItem[] items = mdbm.GetAll(
                    false, null, false, null, false, 0, 0, false, null);
            string file;
            if (items != null)
            {
                file = null;
                foreach (ModelDatabaseManagerItem item in items)
                {
                    if (name != null && item.BlankName == name)
                        file = item.DatabaseFile;
                    else if (externalId != null && item.BlankExternalId == externalId)
                        file = item.DatabaseFile;
                    if (file != null)
                        break;
                }
                if (file != null)
                    form.OpenModel(file);
            }
        }

        // CreateBlank
        // leaves the Blank in the model.
        // Creates a Blank with a certain size but does not cut it.
        public void CreateBlank(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Creates a scaled blank of a named type and sets it on the model without cutting it.
            // Children are read in document order, so scalexy followed by scalex overrides X only:
            // scalexy 1.05 then scalex 1.1 gives 1.1, 1.05, 1. A number that fails to parse ends
            // the whole reading loop, leaving later children unread.
            string type = null;
            string name = null;
            string externalId = null;
            string charge = null;
            double scaleX = 1;
            double scaleY = 1;
            double scaleZ = 1;

            try
            {
                XmlNodeList children = cmdnode.ChildNodes;
                foreach (XmlNode child in children)
                    if (StringUtil.EqualsNonCaseSensitive(child.Name, "type"))
                        type = child.InnerText;
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "name"))
                        name = child.InnerText;
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "externalid"))
                        externalId = child.InnerText;
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "charge"))
                        charge = child.InnerText;
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "scalexy"))
                    {
                        scaleX = double.Parse(StringConverter.FormatUiDoubleString(child.InnerText)); scaleY = scaleX;
                    }
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "scalex"))
                        scaleX = double.Parse(StringConverter.FormatUiDoubleString(child.InnerText));
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "scaley"))
                        scaleY = double.Parse(StringConverter.FormatUiDoubleString(child.InnerText));
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "scalez"))
                        scaleZ = double.Parse(StringConverter.FormatUiDoubleString(child.InnerText));
             }
            catch (Exception)
            {
            }

            // set the BlankType
            BlankType blankType = null;
            // Type names are compared exactly, including case; an unknown type leaves blankType
            // null, and then no blank is created.
            if (type != null)
            {
                BlankTypeSet blankTypeSet = new BlankTypeSet();
                BlankType[] types = blankTypeSet.GetAll(form.Model);
                foreach (BlankType type1 in types)
                    if (type1.Name == type)
                    {
                        blankType = type1;
                        break;
                    }
            }
            // Factors that are zero, negative or below 0.001 fall back to 1, so scalez 0 or scalez
            // -2 gives an unscaled Z.
            if (scaleX < 0.001)
                scaleX = 1;
            if (scaleY < 0.001)
                scaleY = 1;
            if (scaleZ < 0.001)
                scaleZ = 1;

            // create the Blank (not for databasesave)
            if (blankType != null && form.mModelDatabase == null)
            {
                // This point is reached only with a known type and no model database open on the
                // form; a missing or empty name becomes dummy.
                if (name == null || name.Length == 0)
                    name = "dummy";
                Blank blank = new Blank(blankType, name);
                blank.SetScaleFactors(scaleX, scaleY, scaleZ);

                if (externalId != null)
                    blank.ExternalID = externalId;
                if (charge != null)
                    blank.Charge = charge;

                // set the Blank
                form.Model.SetBlank(blank);

                // The result names the type and the blank as two XML fragments with no root
                // element, for example <typename>T1</typename><name>dummy</name>.
                Result = "<typename>" + blank.Type.Name + "</typename>";
                Result += "<name>" + blank.Name + "</name>";
            }
        }

        // ModifyBlankScaling
        public void ModifyBlankScaling(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Rescales the model's current blank. Axes that are not given reset to 1 instead of
            // keeping the blank's present factor, so a lone scalez 2 gives 1, 1, 2. Parsing and
            // the fallback below 0.001 work as in CreateBlank, and nothing happens when the model
            // has no blank.
            double scaleX = 1;
            double scaleY = 1;
            double scaleZ = 1;

            try
            {
                XmlNodeList children = cmdnode.ChildNodes;
                foreach (XmlNode child in children)
                    if (StringUtil.EqualsNonCaseSensitive(child.Name, "scalexy"))
                    {
                        scaleX = double.Parse(StringConverter.FormatUiDoubleString(child.InnerText)); scaleY = scaleX;
                    }
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "scalex"))
                        scaleX = double.Parse(StringConverter.FormatUiDoubleString(child.InnerText));
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "scaley"))
                        scaleY = double.Parse(StringConverter.FormatUiDoubleString(child.InnerText));
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "scalez"))
                        scaleZ = double.Parse(StringConverter.FormatUiDoubleString(child.InnerText));
            }
            catch (Exception)
            {
            }

            if (scaleX < 0.001)
                scaleX = 1;
            if (scaleY < 0.001)
                scaleY = 1;
            if (scaleZ < 0.001)
                scaleZ = 1;

            Blank blank = form.Model.GetBlank();
            if (blank != null)
            {
                blank.SetScaleFactors(scaleX, scaleY, scaleZ);

                // Result uses the same typename and name fragments as CreateBlank.
                Result = "<typename>" + blank.Type.Name + "</typename>";
                Result = Result + "<name>" + blank.Name + "</name>";
            }

        }

        // RemoveBlank
        public void RemoveBlank(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Removes entries from the model database by blank name, by external id, or with
            // select set to all, where the all test ignores case. deleteproject and deleteoutput
            // are integers, and any nonzero value turns the option on; a non-numeric value ends
            // parsing, keeping the options read so far.
            string name = null;
            string externalId = null;
            string select = null;
            int deleteProj = 0;
            int deleteOut = 0;

            XmlNodeList nameNodes;
            try
            {
                nameNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in nameNodes)
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "name"))
                        name = node.InnerText;
                    else if (StringUtil.EqualsNonCaseSensitive(node.Name, "externalid"))
                        externalId = node.InnerText;
                    else if (StringUtil.EqualsNonCaseSensitive(node.Name, "select"))
                        select = node.InnerText;
                    else if (StringUtil.EqualsNonCaseSensitive(node.Name, "deleteproject"))
                        deleteProj = int.Parse(StringConverter.FormatUiIntString(node.InnerText));
                    else if (StringUtil.EqualsNonCaseSensitive(node.Name, "deleteoutput"))
                        deleteOut = int.Parse(StringConverter.FormatUiIntString(node.InnerText));
            }
            catch (Exception)
            {
            }

            ModelDatabaseManager mdbm = new ModelDatabaseManager();
            ModelDatabaseManagerItem[] items = mdbm.GetAll(
                    false, null, false, null, false, 0, 0, false, null);
            string file;
            if (items != null)
            {
                file = null;
                foreach (ModelDatabaseManagerItem item in items)
                {
                    if (name != null && item.BlankName == name)
                        file = item.DatabaseFile;
                    else if (externalId != null && item.BlankExternalId == externalId)
                        file = item.DatabaseFile;
                    else if (select != null && StringUtil.EqualsNonCaseSensitive(select, "all"))
                        file = item.DatabaseFile;
                    if (file != null)
                    {
                        // Removal from the manager happens before any file is deleted and does not
                        // depend on the deleteproject option.
                        mdbm.RemoveModelDatabase(file);
                        if (deleteOut != 0)
                        {
                            ModelDatabaseInfo mdi = new ModelDatabaseInfo(file);
                            string oname = mdi.BlankName;
                        }
                        if (deleteProj != 0)
                        {
                            // The open database is matched by file name only, so C:\a\x.db and
                            // D:\b\x.db count as the same file; the form's reference is cleared
                            // before the file is deleted.
                            if (form.mModelDatabase != null
                                && new FileInfo(form.mModelDatabase.Filename).Name
                                == new FileInfo(file).Name)
                            {
                                form.mModelDatabase = null;    // everything must be reloaded!
                            }
                            File.Delete(file);
                        }
                    }
                }
            }
        }

        // ClearSelection
        public void ClearSelection(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Sends SetSelection with a null Selection and does not read the node's children.
            SetSelection cmd = new SetSelection();
            cmd.Selection = null;

            form.CommandExe(cmd);
        }

        // SelectParts
        public void SelectParts(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Builds a selection from the children in document order and applies it with
            // SetSelection. Each name or property child adds the parts it matches, so several of
            // them form a union. An all or calculationready child adds its parts and then stops
            // reading, so children after it are ignored.
            string name = null;
            string propName = null;
            string propVal = null;

            ObjectSelection sel = new ObjectSelection();
            DomainModel model = form.Model;
            NestedPart[] parts = model.GetParts();

            try
            {
                XmlNodeList selNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in selNodes)
                {
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "all"))
                    {
                        foreach (NestedPart np in parts)
                            sel.Add(np);
                        break;  // end selection!
                    }
                    else if (StringUtil.EqualsNonCaseSensitive(node.Name, "calculationready"))
                    {
                        foreach (NestedPart np in parts)
                        {
                            // A part counts as calculation-ready when its status is calcMP or
                            // calcReady.
                            if (np.ProcessStatus == ProcessStatus.calcMP || np.ProcessStatus == ProcessStatus.calcReady)
                                sel.Add(np);
                        }
                        break;  // end selection!
                    }
                    else if (StringUtil.EqualsNonCaseSensitive(node.Name, "name"))
                    {
                        name = node.InnerText;
                        // Part names are compared exactly, including case, and parts without a
                        // Part are skipped.
                        if (name != null && name.Length != 0)
                            foreach (NestedPart np in parts)
                                if (np.Part != null && np.Part.Name == name)
                                    sel.Add(np);
                    }
                    else if (StringUtil.EqualsNonCaseSensitive(node.Name, "property"))
                    {
                        // The property name comes from the name attribute and the value from the
                        // element text, and both must be non-empty. A part is selected only when
                        // its user property is a string equal to that value, case included.
                        // Example: <property name="shade">A2</property> selects parts whose shade
                        // user property is the string A2.
                        XmlAttributeCollection attribs = node.Attributes;
                        foreach (XmlAttribute attrib in attribs)
                            if (StringUtil.EqualsNonCaseSensitive(attrib.Name, "name"))
                                propName = attrib.Value;
                        propVal = node.InnerText;
                        if (propName != null && propVal != null && propName.Length != 0 && propVal.Length != 0)
                        {
                            foreach (NestedPart np in parts)
                            {
                                Part p = np.Part;
                                if (p != null)
                                {
                                    Properties props = p.UserProperties;
                                    if (props != null)
                                    {
                                        string s = props.GetValue(propName) as string;
                                        if (s != null && s == propVal)
                                            sel.Add(np);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Runs even when parsing threw, applying whatever was gathered up to that point.
            SetSelection cmd = new SetSelection();
            cmd.Selection = sel;

            form.CommandExe(cmd);
        }

        //Delete Parts
        public void DeleteParts(XmlNode cmdnode, fmHyperDentForm form)
        {            
            // Marks parts deleted according to all, name or selected children, in document order.
            // Unlike SelectParts, name matching here ignores case, and a selected child reads the
            // global command context's selection. Each part goes through DeletePart, which skips
            // parts that are locked or already deleted.
            if (form != null && form.Model != null)
            {
                DomainModel model = form.Model;
                NestedPart[] parts = model.GetParts();
                try
                {
                    XmlNodeList selNodes = cmdnode.ChildNodes;
                    foreach (XmlNode node in selNodes)
                    {
                        node.Name.ToLower();
                        if (StringUtil.EqualsNonCaseSensitive(node.Name, "all"))
                        {
                            // A null parts array ends the processing of children.
                            if(parts == null)
                                break;
                            foreach (NestedPart np in parts)
                            {
                                if(np.Part != null)
                                    DeletePart(np, model);
                            }
                            break;  // end selection!
                        }
                        else if (StringUtil.EqualsNonCaseSensitive(node.Name, "name"))
                        {
                            string name = node.InnerText;
                            if (name != null && name.Length != 0 && parts != null)
                                foreach (NestedPart np in parts)
                                    if (np.Part != null && np.Part.Name.ToLower().Equals(name.ToLower()))
                                        DeletePart(np, model);
                        }
                        else if (StringUtil.EqualsNonCaseSensitive(node.Name, "selected"))
                        {
                            object[] curSelObjs = valneVex.Globals.GetCommandContext().Selection.GetObjects();
                            if (curSelObjs != null)
                            {
                                for (int i = 0; i < curSelObjs.Length; i++)
                                {
                                    // The exact runtime type must be NestedPart, so objects of a
                                    // derived type are not deleted.
                                    if(curSelObjs[i] != null && curSelObjs[i].GetType().Equals(typeof(NestedPart)))
                                        DeletePart(curSelObjs[i] as NestedPart, model);
                                }
                            }
                        }
                    }

                }
                catch (Exception)
                {
                }                
            }            
        }

        /// <summary>
        /// Deletes one part inside its own undo transaction and leaves deleted, user-locked and
        /// system-locked parts alone. If SetDeleted throws, the transaction is rolled back and the
        /// exception is not passed on.
        /// </summary>
        private void DeletePart(NestedPart nPart, DomainModel model) 
        {
            if (model == null || nPart == null ||
                    nPart.IsDeleted() || nPart.GetUserLocked() || nPart.GetSystemLocked())
                return;
            model.GetUndoManager().StartTransaction();
            try
            {
                // delete through markers
                nPart.SetDeleted();

                model.GetUndoManager().CommitTransaction();
            }
            catch
            {
                model.GetUndoManager().RollbackTransaction();
            }
        }

        // LockParts
        public void LockParts(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Locks parts chosen by all, name or property children, using the same selection rules
            // as SelectParts, including the stop after all. The user lock is always set, and
            // tplock="1" on the command element also calls SetToolPathsExist(true). The attribute
            // name and value are compared exactly, so TPLOCK or tplock="true" has no effect.
            bool setUserLock = true;
            bool setTPlock = false;
            {
                XmlAttributeCollection attribs = cmdnode.Attributes;
                foreach (XmlAttribute attrib in attribs)
                    if (attrib.Name == "tplock" && attrib.Value == "1")
                        setTPlock = true;
            }

            string name = null;
            string propName = null;
            string propVal = null;

            DomainModel model = form.Model;
            NestedPart[] parts = model.GetParts();

            try
            {
                XmlNodeList selNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in selNodes)
                {
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "all"))
                    {
                        foreach (NestedPart np in parts)
                        {
                            if (setUserLock)
                                np.SetUserLocked(true);
                            if (setTPlock)
                                np.SetToolPathsExist(true);
                        }
                        break;  // end selection!
                    }
                    else if (StringUtil.EqualsNonCaseSensitive(node.Name, "name"))
                    {
                        name = node.InnerText;
                        if (name != null && name.Length != 0)
                            foreach (NestedPart np in parts)
                                if (np.Part != null && np.Part.Name == name)
                                {
                                    if (setUserLock)
                                        np.SetUserLocked(true);
                                    if (setTPlock)
                                        np.SetToolPathsExist(true);
                                }
                    }
                    else if (StringUtil.EqualsNonCaseSensitive(node.Name, "property"))
                    {
                        XmlAttributeCollection attribs = node.Attributes;
                        foreach (XmlAttribute attrib in attribs)
                            if (StringUtil.EqualsNonCaseSensitive(attrib.Name, "name"))
                                propName = attrib.Value;
                        propVal = node.InnerText;
                        if (propName != null && propVal != null && propName.Length != 0 && propVal.Length != 0)
                        {
                            foreach (NestedPart np in parts)
                            {
                                Part p = np.Part;
                                if (p != null)
                                {
                                    Properties props = p.UserProperties;
                                    if (props != null)
                                    {
                                        string s = props.GetValue(propName) as string;
                                        if (s != null && s == propVal)
                                        {
                                            if (setUserLock)
                                                np.SetUserLocked(true);
                                            if (setTPlock)
                                                np.SetToolPathsExist(true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        // UnlockParts
        public void UnlockParts(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Reverses LockParts: by default both the user lock and the tool-path flag are
            // cleared. tplock="0" keeps the tool-path flag and userlock="0" keeps the user lock,
            // while any other value leaves the default. Example: <unlockparts
            // userlock="0"><all/></unlockparts> clears only the tool-path flag on every part.
            bool setUserUnlock = true;
            bool setTPunlock = true;
            {
                XmlAttributeCollection attribs = cmdnode.Attributes;
                foreach (XmlAttribute attrib in attribs)
                {
                    if (attrib.Name == "tplock" && attrib.Value == "0")
                        setTPunlock = false;
                    if (attrib.Name == "userlock" && attrib.Value == "0")
                        setUserUnlock = false;
                }
            }

            string name = null;
            string propName = null;
            string propVal = null;

            DomainModel model = form.Model;
            NestedPart[] parts = model.GetParts();

            try
            {
                XmlNodeList selNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in selNodes)
                {
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "all"))
                    {
                        foreach (NestedPart np in parts)
                        {
                            if (setUserUnlock)
                                np.SetUserLocked(false);
                            if (setTPunlock)
                                np.SetToolPathsExist(false);

                        }
                        break;  // end selection!
                    }
                    else if (StringUtil.EqualsNonCaseSensitive(node.Name, "name"))
                    {
                        name = node.InnerText;
                        if (name != null && name.Length != 0)
                            foreach (NestedPart np in parts)
                                if (np.Part != null && np.Part.Name == name)
                                {
                                    if (setUserUnlock)
                                        np.SetUserLocked(false);
                                    if (setTPunlock)
                                        np.SetToolPathsExist(false);
                                }
                    }
                    else if (StringUtil.EqualsNonCaseSensitive(node.Name, "property"))
                    {
                        XmlAttributeCollection attribs = node.Attributes;
                        foreach (XmlAttribute attrib in attribs)
                            if (StringUtil.EqualsNonCaseSensitive(attrib.Name, "name"))
                                propName = attrib.Value;
                        propVal = node.InnerText;
                        if (propName != null && propVal != null && propName.Length != 0 && propVal.Length != 0)
                        {
                            foreach (NestedPart np in parts)
                            {
                                Part p = np.Part;
                                if (p != null)
                                {
                                    Properties props = p.UserProperties;
                                    if (props != null)
                                    {
                                        string s = props.GetValue(propName) as string;
                                        if (s != null && s == propVal)
                                        {
                                            if (setUserUnlock)
                                                np.SetUserLocked(false);
                                            if (setTPunlock)
                                                np.SetToolPathsExist(false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        // LoadMachinetool
        public void LoadMachinetool(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Sets the model's machine tool by exact name and returns that name as the result. A
            // non-empty mdf child takes the first branch, so the name is matched only when mdf is
            // absent or empty.
            string name = null;
            string mdf = null;

            try
            {
                XmlNodeList children = cmdnode.ChildNodes;
                foreach (XmlNode child in children)
                    if (StringUtil.EqualsNonCaseSensitive(child.Name, "name"))
                        name = child.InnerText;
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "mdf"))
                        mdf = child.InnerText;
            }
            catch (Exception)
            {
            }

            Machinetool[] tools = MachinetoolSet.GetMachinetools();

            if (mdf != null && mdf.Length != 0)
            {
                mdf.ToLower();
                mdf.Replace('\\', '/');
                foreach (Machinetool tool in tools)
                {
                    string mdfile = tool.Name;
                }
            }
            else if (name != null && name.Length != 0)
            {
                foreach (Machinetool tool in tools)
                {
                    string tname = tool.Name;
                    // The first exact, case-sensitive match wins; with no match the model's tool
                    // and Result stay unchanged.
                    if (tname == name)
                    {
                        form.Model.SetMachinetool(tool);
                        Result = tname;
                        break;
                    }
                }
            }
        }

        // LoadFixture
        public void LoadFixture(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Creates a fixture of the named type, sets it on the model and returns the type name.
            // The name is matched exactly, and the first match wins.
            string name = null;

            try
            {
                XmlNodeList children = cmdnode.ChildNodes;
                foreach (XmlNode child in children)
                    if (StringUtil.EqualsNonCaseSensitive(child.Name, "name"))
                        name = child.InnerText;
            }
            catch (Exception)
            {
            }

            if (form.Model.GetMachinetool() == null)
                // loading fixture only after loading machinetool
                return;

            FixtureType[] types = FixtureTypeSet.GetAll();

            if (name != null && name.Length != 0)
            {
                foreach (FixtureType type in types)
                {
                    string tname = type.Name;
                    if (tname == name)
                    {
                        Fixture fix = new Fixture(type);
                        form.Model.SetFixture(fix);
                        Result = tname;
                        break;
                    }
                }
            }
        }

        // SetSetting
        public void SetSetting(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Sets an application setting from name and value children. Both must be non-empty,
            // and a name with no PropertyInfo is ignored.
            string name = null;
            string val = null;

            try
            {
                XmlNodeList children = cmdnode.ChildNodes;
                foreach (XmlNode child in children)
                    if (StringUtil.EqualsNonCaseSensitive(child.Name, "name"))
                        name = child.InnerText;
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "value"))
                        val = child.InnerText;
            }
            catch (Exception)
            {
            }

            if (name != null && name.Length != 0
                    && val != null && val.Length != 0)
            {
                // check known settings dirs, PropertyInfo Type=directory
                PropertyInfo pi = AppGlobals.Instance().GetInfo(name);
                if (pi != null)
                {
                    string type = pi.Type;
                    // Directory and file settings are stored as absolute paths, and only when the
                    // path exists. A relative value is resolved against the process's current
                    // directory through FullName, so the value out might be stored as D:\work\out.
                    // Settings of other types store the text unchanged.
                    if (type == "directory")
                    {
                        DirectoryInfo di = new DirectoryInfo(val);
                        if (di.Exists)
                            AppGlobals.Instance().SetValue(name, di.FullName);
                    }
                    else if (type == "file")
                    {
                        FileInfo fi = new FileInfo(val);
                        if (fi.Exists)
                            AppGlobals.Instance().SetValue(name, fi.FullName);
                    }
                    else
                        AppGlobals.Instance().SetValue(name, val);
                }
            }

        }

        // LoadParts
        public void LoadParts(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Loads each file or filename child as a part, adds it to the model and selects every
            // part this command loaded. Result lists each path that created a part, for example
            // <loadedparts><loaded>C:\m\p.stl</loaded></loadedparts>. A file that fails to load is
            // skipped by the inner catch and left out of the list.
            string file = null;

            try
            {
                ObjectSelection sel = new ObjectSelection();
                Result = "<loadedparts>";
                XmlNodeList selNodes = cmdnode.ChildNodes;
                foreach (XmlNode node in selNodes)
                {
                    file = null;
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "file") ||
                            StringUtil.EqualsNonCaseSensitive(node.Name, "filename"))
                        file = node.InnerText;
                    // file is cleared for each child, so only file and filename children load a
                    // part.
                    if (file != null)
                    {
                        try
                        {
                            // A path beginning with "." is combined with the directory of the
                            // macro file. For example, with the macro at C:\m\a.xml and file
                            // ".\p.stl", the path becomes C:\m\.\p.stl.
                            if (file.StartsWith(".") && mLoadFile != null)
                                file = Path.Combine(Path.GetDirectoryName(mLoadFile), file);
                            NestedPart np = null;
                            Part p = new Part(file);
                            if (p != null)
                            {
                                np = form.Model.AddPart(p);
                                Result += "<loaded>" + file + "</loaded>";
                            }

                            if (np != null)
                                sel.Add(np);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                Result += "</loadedparts>";

                SetSelection cmd = new SetSelection();
                cmd.Selection = sel;

                // The selection is sent even when no part loaded, in which case it is empty.
                form.CommandExe(cmd);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Parses an attribute through the UI double formatting and TryParse; a missing attribute
        /// or unparsable text returns false and sets value to 0.
        /// </summary>
        private bool ReadDoubleFromAttribute(XmlAttribute attrib, out double value)
        {
            double d = 0;
            if (attrib != null && attrib.Value != null
                    && double.TryParse(StringConverter.FormatUiDoubleString(attrib.Value), out d))
            {
                value = d;
                return true;
            }
            else
            {
                value = 0;
                return false;
            }
        }

        /// <summary>
        /// Fills a 4x4 matrix from attributes m00 to m33, named by row and then column. Rows 0 to 2
        /// are required, and the first missing or bad element returns false, leaving earlier
        /// elements already written. Row 3 is optional and defaults to 0 0 0 1. Example: an
        /// identity rotation with m03="5", m13="0", m23="2" and no row 3 gives a translation by (5,
        /// 0, 2).
        /// </summary>
        private bool ReadMatrixFromAttributes(
                XmlAttributeCollection attribs, Matrix3d m)
        {
            double d = 0;
            if (ReadDoubleFromAttribute(attribs["m00"], out d))
                m.SetElement(0, 0, d);
            else return false;
            if (ReadDoubleFromAttribute(attribs["m01"], out d))
                m.SetElement(0, 1, d);
            else return false;
            if (ReadDoubleFromAttribute(attribs["m02"], out d))
                m.SetElement(0, 2, d);
            else return false;
            if (ReadDoubleFromAttribute(attribs["m03"], out d))
                m.SetElement(0, 3, d);
            else return false;

            if (ReadDoubleFromAttribute(attribs["m10"], out d))
                m.SetElement(1, 0, d);
            else return false;
            if (ReadDoubleFromAttribute(attribs["m11"], out d))
                m.SetElement(1, 1, d);
            else return false;
            if (ReadDoubleFromAttribute(attribs["m12"], out d))
                m.SetElement(1, 2, d);
            else return false;
            if (ReadDoubleFromAttribute(attribs["m13"], out d))
                m.SetElement(1, 3, d);
            else return false;

            if (ReadDoubleFromAttribute(attribs["m20"], out d))
                m.SetElement(2, 0, d);
            else return false;
            if (ReadDoubleFromAttribute(attribs["m21"], out d))
                m.SetElement(2, 1, d);
            else return false;
            if (ReadDoubleFromAttribute(attribs["m22"], out d))
                m.SetElement(2, 2, d);
            else return false;
            if (ReadDoubleFromAttribute(attribs["m23"], out d))
                m.SetElement(2, 3, d);
            else return false;

            if (ReadDoubleFromAttribute(attribs["m30"], out d))
                m.SetElement(3, 0, d);
            else m.SetElement(3, 0, 0);
            if (ReadDoubleFromAttribute(attribs["m31"], out d))
                m.SetElement(3, 1, d);
            else m.SetElement(3, 1, 0);
            if (ReadDoubleFromAttribute(attribs["m32"], out d))
                m.SetElement(3, 2, d);
            else m.SetElement(3, 2, 0);
            if (ReadDoubleFromAttribute(attribs["m33"], out d))
                m.SetElement(3, 3, d);
            else m.SetElement(3, 3, 1);

            return true;
        }

        /// <summary>
        /// Reads x and y as required and z as optional with a default of 0, so x="1" y="2" gives
        /// (1, 2, 0). Returns false at the first missing or unparsable required coordinate.
        /// </summary>
        private bool ReadPointFromAttributes(
                XmlAttributeCollection attribs, Point3d p)
        {
            double d = 0;
            if (ReadDoubleFromAttribute(attribs["x"], out d))
                p.X = d;
            else return false;
            if (ReadDoubleFromAttribute(attribs["y"], out d))
                p.Y = d;
            else return false;
            if (ReadDoubleFromAttribute(attribs["z"], out d))
                p.Z = d;
            else
                p.Z = 0;

            return true;
        }

        // SetBaseTransformation
        public void SetBaseTransformation(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Applies the matrix held in the command element's attributes as the base
            // transformation through SetPartTransformation; a malformed matrix sends nothing.
            try
            {
                XmlAttributeCollection attribs = cmdnode.Attributes;
                Matrix3d mat = new Matrix3d();
                if (!ReadMatrixFromAttributes(attribs, mat))
                    // illegal format
                    return;
                SetPartTransformation cmd = new SetPartTransformation();
                cmd.MatrixMode = SetPartTransformation.MatrixModeEnum.BaseTransformation;
                cmd.Matrix = mat;

                form.CommandExe(cmd);
            }
            catch (Exception)
            {
            }
        }

        // SetTiltTransformation
        public void SetTiltTransformation(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Works like SetBaseTransformation but uses the tilt transformation mode.
            try
            {
                XmlAttributeCollection attribs = cmdnode.Attributes;
                Matrix3d mat = new Matrix3d();
                if (!ReadMatrixFromAttributes(attribs, mat))
                    // illegal format
                    return;
                SetPartTransformation cmd = new SetPartTransformation();
                cmd.MatrixMode = SetPartTransformation.MatrixModeEnum.TiltTransformation;
                cmd.Matrix = mat;

                form.CommandExe(cmd);
            }
            catch (Exception)
            {
            }
        }

        // SetNestingTransformation
        public void SetNestingTransformation(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Works like SetBaseTransformation but uses the nesting transformation mode.
            try
            {
                XmlAttributeCollection attribs = cmdnode.Attributes;
                Matrix3d mat = new Matrix3d();
                if (!ReadMatrixFromAttributes(attribs, mat))
                    // illegal format
                    return;
                SetPartTransformation cmd = new SetPartTransformation();
                cmd.MatrixMode = SetPartTransformation.MatrixModeEnum.NestingTransformation;
                cmd.Matrix = mat;

                form.CommandExe(cmd);
            }
            catch (Exception)
            {
            }
        }

        // RotatePartsForSingleConnect
        public void RotatePartsForSingleConnect(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Rotates parts toward the direction given by the directionid attribute: x, -x, y or
            // -y, case-insensitive. A missing attribute and any other value both mean positive X.
            try
            {
                XmlAttributeCollection attribs = cmdnode.Attributes;
                string directionid = "x";
                if (attribs["directionid"] != null)
                    directionid = attribs["directionid"].Value;

                RotatePartForSingleConnect.DirectionIdEnum did = RotatePartForSingleConnect.DirectionIdEnum.XPositive;
                if (StringUtil.EqualsNonCaseSensitive(directionid, "-x"))
                    did = RotatePartForSingleConnect.DirectionIdEnum.XNegative;
                else if (StringUtil.EqualsNonCaseSensitive(directionid, "x"))
                    did = RotatePartForSingleConnect.DirectionIdEnum.XPositive;
                else if (StringUtil.EqualsNonCaseSensitive(directionid, "-y"))
                    did = RotatePartForSingleConnect.DirectionIdEnum.YNegative;
                else if (StringUtil.EqualsNonCaseSensitive(directionid, "y"))
                    did = RotatePartForSingleConnect.DirectionIdEnum.YPositive;

                RotatePartForSingleConnect cmd = new RotatePartForSingleConnect();
                cmd.DirectionId = did;

                form.CommandExe(cmd);
            }
            catch (Exception)
            {
            }
        }

        // read source material connector profile from attributes
        // if one can't be found, use the standard material connector
        private ConnectorProfile ReadConnectorProfileFromAttribs(
                XmlAttributeCollection cmdattribs, fmHyperDentForm form)
        {
            // Chooses the connector profile for the connector commands. A non-empty profilename
            // attribute is matched exactly against all profiles, and if none matches, null is
            // returned with no fallback. Only when the attribute is absent or empty is the first
            // default profile for the model's material used. Null is returned when the model has
            // no material or no default profile, and every caller stops on null.
            ConnectorProfile ptmp = null;
            string profilename = "";
            if (cmdattribs["profilename"] != null)
                profilename = cmdattribs["profilename"].Value;

            if (profilename.Length != 0)
            {
                ConnectorProfileSet profileSet = new ConnectorProfileSet();
                ConnectorProfile[] profiles = profileSet.GetAll();
                foreach (ConnectorProfile profile in profiles)
                    if (profile != null && profile.Name == profilename)
                    {
                        ptmp = profile;
                        break;
                    }
            }
            else
            {
                Sylenix.Dental.Material mat = form.Model.GetMaterial();
                if (mat != null)
                {
                    ConnectorProfileSet profileSet = new ConnectorProfileSet();
                    ConnectorProfile[] profiles = profileSet.GetAll(mat);
                    if (profiles != null && profiles.Length > 0)
                        foreach (ConnectorProfile profile in profiles)
                            if (profileSet.IsADefault(profile))
                            {
                                ptmp = profile;
                                break;
                            }
                }
            }
            return ptmp;
        }


        // CreateDefaultConnectors
        public void CreateDefaultConnectors(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Sends SetDefaultConnectors with the chosen profile; when no profile is found nothing
            // happens and Result stays empty.
            try
            {
                XmlAttributeCollection attribs = cmdnode.Attributes;

                ConnectorProfile tmp = ReadConnectorProfileFromAttribs(attribs, form);
                if (tmp == null)
                    return;

                qualaRen.Commands.SetDefaultConnectors cmd = new qualaRen.Commands.SetDefaultConnectors();
                cmd.ConnectorProfile = tmp;

                form.CommandExe(cmd);
            }
            catch (Exception)
            {
            }
        }

        // CreateSingleConnectors
        public void CreateSingleConnectors(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Sends SetSingleConnector with one of the four axis directions. autoconnect defaults
            // to true and is read with bool.Parse, which accepts true or false in any case. Any
            // other text throws, so no command is sent and Result stays empty. Result becomes true
            // once the command is issued, whatever the command itself did.
            try
            {
                XmlAttributeCollection attribs = cmdnode.Attributes;

                // check if connects should be autoconnected
                bool autoconnect = true;
                if (attribs["autoconnect"] != null)
                    autoconnect = bool.Parse(attribs["autoconnect"].Value);

                // get direction
                string directionid = "x";
                if (attribs["directionid"] != null)
                    directionid = attribs["directionid"].Value;

                SetSingleConnector.DirectionIdEnum did =
                        SetSingleConnector.DirectionIdEnum.XPositive;
                if (StringUtil.EqualsNonCaseSensitive(directionid, "-x"))
                    did = SetSingleConnector.DirectionIdEnum.XNegative;
                else if (StringUtil.EqualsNonCaseSensitive(directionid, "x"))
                    did = SetSingleConnector.DirectionIdEnum.XPositive;
                else if (StringUtil.EqualsNonCaseSensitive(directionid, "-y"))
                    did = SetSingleConnector.DirectionIdEnum.YNegative;
                else if (StringUtil.EqualsNonCaseSensitive(directionid, "y"))
                    did = SetSingleConnector.DirectionIdEnum.YPositive;

                // get ConnectorProfile
                ConnectorProfile ptmp = ReadConnectorProfileFromAttribs(attribs, form);
                if (ptmp == null)
                    return;


                qualaRen.Commands.SetSingleConnector cmd = new qualaRen.Commands.SetSingleConnector();
                cmd.ConnectorProfile = ptmp;
                cmd.DirectionId = did;
                cmd.Autoconnect = autoconnect;

                form.CommandExe(cmd);
                Result = "true";
            }
            catch (Exception)
            {
            }
        }


        // CreateSingleConnector
        public void CreateSingleConnector(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Creates one connector between explicit start and end points in the FreeXY mode. Both
            // the start and end children must parse; otherwise Result is false and nothing is
            // sent. A later duplicate child overwrites both the point and its success flag. A
            // missing profile or an unparsable autoconnect returns with Result left empty.
            try
            {
                XmlAttributeCollection attribs = cmdnode.Attributes;

                // check if connects should be autoconnected
                bool autoconnect = true;
                if (attribs["autoconnect"] != null)
                    autoconnect = bool.Parse(attribs["autoconnect"].Value);

                // get direction
                SetSingleConnector.DirectionIdEnum did =
                        SetSingleConnector.DirectionIdEnum.FreeXY;

                // get ConnectorProfile
                ConnectorProfile ptmp = ReadConnectorProfileFromAttribs(attribs, form);
                if (ptmp == null)
                    return;

                XmlNodeList points = cmdnode.ChildNodes;
                Point3d s = new Point3d();
                Point3d e = new Point3d();
                bool success1 = false;
                bool success2 = false;
                foreach (XmlNode node in points)
                {
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "start"))
                    {
                        XmlAttributeCollection attribs1 = node.Attributes;
                        success1 = ReadPointFromAttributes(attribs1, s);
                    }
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "end"))
                    {
                        XmlAttributeCollection attribs1 = node.Attributes;
                        success2 = ReadPointFromAttributes(attribs1, e);
                    }
                }

                if (success1 && success2)
                {
                    qualaRen.Commands.SetSingleConnector cmd = new qualaRen.Commands.SetSingleConnector();
                    cmd.ConnectorProfile = ptmp;
                    cmd.DirectionId = did;
                    cmd.FreeStart = s;
                    cmd.FreeEnd = e;
                    cmd.Autoconnect = autoconnect;
                    form.CommandExe(cmd);
                    Result = "true";
                }
                else
                    Result = "false";
            }
            catch (Exception)
            {
            }
        }

        // CreateFreeSingleConnector
        public void CreateFreeSingleConnector(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Works like CreateSingleConnector but in the FreeXYZ mode. When a partname child
            // names an existing part, compared without case, the connector is created directly on
            // that part using the profile's size, angle, distance and cut values. Otherwise a
            // SetSingleConnector command is sent. When several parts share the name, the last one
            // in the parts array is used.
            try
            {
                XmlAttributeCollection attribs = cmdnode.Attributes;

                // check if connects should be autoconnected
                bool autoconnect = true;
                if (attribs["autoconnect"] != null)
                    autoconnect = bool.Parse(attribs["autoconnect"].Value);

                // get direction
                SetSingleConnector.DirectionIdEnum did =
                        SetSingleConnector.DirectionIdEnum.FreeXYZ;

                // get ConnectorProfile
                ConnectorProfile ptmp = ReadConnectorProfileFromAttribs(attribs, form);
                if (ptmp == null)
                    return;

                // Match NestedParts?
                XmlNodeList points = cmdnode.ChildNodes;
                Point3d s = new Point3d();
                Point3d e = new Point3d();
                bool success1 = false;
                bool success2 = false;
                NestedPart startNpart = null;
                DomainModel model = form.Model;
                NestedPart[] parts = model.GetParts();
                foreach (XmlNode node in points)
                {
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "start"))
                    {
                        XmlAttributeCollection attribs1 = node.Attributes;
                        success1 = ReadPointFromAttributes(attribs1, s);
                    }
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "end"))
                    {
                        XmlAttributeCollection attribs1 = node.Attributes;
                        success2 = ReadPointFromAttributes(attribs1, e);
                    }
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "partname"))
                    {
                        string name = node.InnerText;
                        if (name != null && name.Length != 0 && parts != null)
                            foreach (NestedPart np in parts)
                                if (np.Part != null && np.Part.Name.ToLower().Equals(name.ToLower()))
                                {
                                    startNpart = np;
                                }
                    }
                }
                
                if (success1 && success2)
                {
                    if (startNpart != null && model != null)
                    {
                        startNpart.CreateSingleConnector(model, s, e, true,
                                ptmp.Size, ptmp.Angle, ptmp.DistToPrep,
                                ptmp.CutDepthPercentage, ptmp.CutSafetyDistToPart, autoconnect);
                    }
                    else
                    {
                        qualaRen.Commands.SetSingleConnector cmd = new qualaRen.Commands.SetSingleConnector();
                        cmd.ConnectorProfile = ptmp;
                        cmd.DirectionId = did;
                        cmd.FreeStart = s;
                        cmd.FreeEnd = e;
                        cmd.Autoconnect = autoconnect;
                        form.CommandExe(cmd);
                    }
                    Result = "true";
                }
                else
                    Result = "false";
            }
            catch (Exception)
            {
            }
        }

        // CreateFreeSingleTraverse
        public void CreateFreeSingleTraverse(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Builds a traverse between two named parts: one connector on the start part running
            // from start to end, and one on the end part running from end to start, both without
            // autoconnect. Each connector is then linked to the other. All four children must
            // resolve, otherwise Result is false. If a connector creation returns null, the two
            // are not linked, but Result is still true.
            try
            {
                XmlAttributeCollection attribs = cmdnode.Attributes;

                // get ConnectorProfile
                ConnectorProfile ptmp = ReadConnectorProfileFromAttribs(attribs, form);
                if (ptmp == null)
                    return;

                // Match NestedParts (connwith)?
                XmlNodeList points = cmdnode.ChildNodes;
                Point3d s = new Point3d();
                Point3d e = new Point3d();
                bool success1 = false;
                bool success2 = false;
                NestedPart startNpart = null;
                NestedPart endNPart = null;
                DomainModel model = form.Model;
                NestedPart[] parts = model.GetParts();
                foreach (XmlNode node in points)
                {
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "start"))
                    {
                        XmlAttributeCollection attribs1 = node.Attributes;
                        success1 = ReadPointFromAttributes(attribs1, s);
                    }
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "end"))
                    {
                        XmlAttributeCollection attribs1 = node.Attributes;
                        success2 = ReadPointFromAttributes(attribs1, e);
                    }
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "partname_start"))
                    {
                        string name = node.InnerText;
                        if (name != null && name.Length != 0 && parts != null)
                            foreach (NestedPart np in parts)
                                if (np.Part != null && np.Part.Name.ToLower().Equals(name.ToLower()))
                                {
                                    startNpart = np;
                                }
                    }
                    if (StringUtil.EqualsNonCaseSensitive(node.Name, "partname_end"))
                    {
                        string name = node.InnerText;
                        if (name != null && name.Length != 0 && parts != null)
                            foreach (NestedPart np in parts)
                                if (np.Part != null && np.Part.Name.ToLower().Equals(name.ToLower()))
                                {
                                    endNPart = np;
                                }
                    }
                }

                if (success1 && success2 && startNpart != null && endNPart != null && model != null)
                {
                    Connector traverseStart = startNpart.CreateSingleConnector(model, s, e, true,
                            ptmp.Size, ptmp.Angle, ptmp.DistToPrep,
                            ptmp.CutDepthPercentage, ptmp.CutSafetyDistToPart, false);
                    Connector traverseEnd = endNPart.CreateSingleConnector(model, e, s, true,
                            ptmp.Size, ptmp.Angle, ptmp.DistToPrep,
                            ptmp.CutDepthPercentage, ptmp.CutSafetyDistToPart, false);

                    if(traverseStart != null && traverseEnd != null)
                    {
                        traverseStart.ConnectedWith = traverseEnd;
                        traverseEnd.ConnectedWith = traverseStart;
                    }

                    Result = "true";
                }
                else
                    Result = "false";
            }
            catch (Exception)
            {
            }
        }

        // CreateSingleScrewchannelConnector
        public void CreateSingleScrewchannelConnector(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Result reflects the boolean that CommandExe returns, and an exception also gives
            // false; only a missing profile returns before Result is set, leaving it empty.
            try
            {
                XmlAttributeCollection attribs = cmdnode.Attributes;

                // get ConnectorProfile
                ConnectorProfile ptmp = ReadConnectorProfileFromAttribs(attribs, form);
                if (ptmp == null)
                    return;

                SetSingleScrewchannelConnector cmd = new SetSingleScrewchannelConnector(ptmp);

                if (form.CommandExe(cmd))
                    Result = "true";
                else
                    Result = "false";

            }
            catch (Exception)
            {
                Result = "false";
            }
        }

        // AssignProperty
        public void AssignProperty(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Collects every property child into a single AssignProperty command, keyed by its
            // name attribute, with the element text as the value. key is reset for each child, so
            // children of other names and property children without a name attribute are skipped.
            // Empty text still adds the key with an empty value. A failure anywhere means no
            // command is sent.
            string key = null;
            string val = null;

            try
            {
                AssignProperty cmd = new AssignProperty();
                XmlNodeList children = cmdnode.ChildNodes;
                foreach (XmlNode child in children)
                {
                    key = null;
                    val = null;
                    if (StringUtil.EqualsNonCaseSensitive(child.Name, "property"))
                    {
                        XmlAttributeCollection attribs = child.Attributes;
                        foreach (XmlAttribute attrib in attribs)
                            if (StringUtil.EqualsNonCaseSensitive(attrib.Name, "name"))
                                key = attrib.Value;
                        val = child.InnerText;
                    }
                    if (key != null)
                        cmd.AddProperty(key, val);
                }
                form.CommandExe(cmd);
            }
            catch (Exception)
            {
            }
        }

        // MinimizeHeight
        public void MinimizeHeight(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Sends MinimizeHeight with an angle limit of 10 and a step of 1.0 unless the children
            // override them. rotaxis x or y, compared without case, selects the axis, and anything
            // else keeps no axis alignment. tiltaroundrotaxis and lockaxis are integers where any
            // nonzero value means true. A parse error leaves later children unread, but the
            // command is still sent with the values read so far.
            double angleLimit = 10;
            double angleStep = 1.0;
            ERotAxis rotAxis = ERotAxis.NoAxisAlignment;
            int tphtomatoken = 0;
            int lockaxis = 0;

            try
            {
                XmlNodeList children = cmdnode.ChildNodes;
                foreach (XmlNode child in children)
                    if (StringUtil.EqualsNonCaseSensitive(child.Name, "anglelimit"))
                        angleLimit = double.Parse(StringConverter.FormatUiDoubleString(child.InnerText));
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "anglestep"))
                        angleStep = double.Parse(StringConverter.FormatUiDoubleString(child.InnerText));
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "rotaxis"))
                    {
                        if (StringUtil.EqualsNonCaseSensitive(child.InnerText, "x"))
                            rotAxis = ERotAxis.AxisX;
                        else if (StringUtil.EqualsNonCaseSensitive(child.InnerText, "y"))
                            rotAxis = ERotAxis.AxisY;
                    }
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "tiltaroundrotaxis"))
                        tphtomatoken = int.Parse(StringConverter.FormatUiIntString(child.InnerText));
                    else if (StringUtil.EqualsNonCaseSensitive(child.Name, "lockaxis"))
                        lockaxis = int.Parse(StringConverter.FormatUiIntString(child.InnerText));
            }
            catch (Exception)
            {
            }

            // angleStep may be 0
            MinimizeHeight cmd = new MinimizeHeight(angleLimit, angleStep, rotAxis,
                    (tphtomatoken == 0)?false:true,
                    (lockaxis == 0)?false:true);

            form.CommandExe(cmd);
        }

        // Calculate
        public void Calculate(XmlNode cmdnode, fmHyperDentForm form)
        {
            // start to calculate
            CalculateToolpaths cmd = new CalculateToolpaths();
            // Requests the toolpath calculation as synchronous; mResumeAfterCalculationEnd then
            // pauses the run after this command.
            cmd.RunSynchron = true;

            // When a thread waits on mResultSync, the object goes to a PulseResultSink, the
            // monitor that Resume entered is released here, and the field is cleared. Resume's
            // finally block therefore neither exits the monitor again nor publishes Result, and
            // later commands in this run no longer report through it.
            if(mResultSync != null)
            {
                cmd.CommandResultSink = new PulseResultSink(mResultSync);
                Monitor.Exit(mResultSync);
                mResultSync = null;
            }

            // Set before the command runs and checked by Resume only after Execute returns, so the
            // loop stops after this command either way.
            mResumeAfterCalculationEnd = true;
            form.CommandExe(cmd);
        }

        // ZoomAll
        public void ZoomAll(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Sends a ZoomAll command; the children it reads are not used.
            try
            {
                XmlNodeList children = cmdnode.ChildNodes;
                ZoomAll cmd = new ZoomAll();
                form.CommandExe(cmd);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Assigns mill strategy templates, named by name children and matched without case, to the
        /// currently selected parts. A template is applied only when it suits both the current
        /// machine tool and the part's type. The tool check passes when the profile has no filter
        /// list or the model has no tool, or when any filter is null or has the tool's name. An
        /// empty filter list with a tool set fails the check. Example: filters M1, M2 with tool M2
        /// pass.
        /// </summary>
        public void SetTemplate(XmlNode cmdnode, fmHyperDentForm form)
        {
            try
            {
                if (form == null || cmdnode == null)
                    return;

                CommandContext cxt = form.GetCommandContext();
                if (cxt == null)
                    return;
                ObjectSelection selection = cxt.Selection;
                if (selection == null)
                    return;

                Machinetool curTool = null;
                if (cxt.Model != null)
                    curTool = cxt.Model.GetMachinetool();

                object[] selObjs = selection.GetObjects();
                if (selObjs == null)
                    return;

                MillStrategyProfileSet profileSet = new MillStrategyProfileSet();
                MillStrategyProfile[] profiles = profileSet.GetAll();

                DomainModel model = form.Model;
                NestedPart[] np = model.GetParts();

                XmlNodeList children = cmdnode.ChildNodes;
                foreach (XmlNode child in children)
                {
                    if (child != null && StringUtil.EqualsNonCaseSensitive(child.Name, "name"))
                    {
                        string templateName = child.InnerText;
                        MillStrategyProfile curProfile = null;
                        foreach (MillStrategyProfile profile in profiles)
                        {
                            if (profile != null && StringUtil.EqualsNonCaseSensitive(profile.Name, templateName))
                            {
                                curProfile = profile;
                                break;
                            }
                        }

                        if (curProfile != null)
                        {
                            //Checking if current machinetool fits the Template
                            bool isTemplateAssignableToTool = false;
                            Machinetool[] machinetoolFilters = curProfile.GetAllMachinetoolFilters();
                            if (machinetoolFilters != null && curTool != null)
                            {
                                foreach (Machinetool filter in machinetoolFilters)
                                {
                                    if (filter == null)
                                        isTemplateAssignableToTool = true;
                                    else if (filter.Name == curTool.Name)
                                        isTemplateAssignableToTool = true;

                                }

                            }
                            else
                                isTemplateAssignableToTool = true;

                            foreach (object selObj in selObjs)
                            {
                                if (selObj != null)
                                {
                                    NestedPart npart = selObj as NestedPart;
                                    if (npart != null)
                                    {
                                        // Selected objects that are not NestedParts are skipped.
                                        // An exception here ends the whole command through the
                                        // outer catch, and parts already processed keep their
                                        // assignment.
                                        bool isTemplateAssignablyToPart = curProfile.IsAssignableTo(MillTemplateType.PartTypeDependent(npart.Part.Type));
                                        if (isTemplateAssignablyToPart)
                                        {
                                            if (isTemplateAssignableToTool)
                                                npart.MillStrategy.Assign(curProfile);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        // ShowWindow
        private void ShowWindow(XmlNode cmdnode, fmHyperDentForm form)
        {
            // Node text of true, in any case and without surrounding spaces, shows the window; any
            // other text passes false.
            if (cmdnode == null || form == null)
                return;
            string b = cmdnode.InnerText;
            if (b != null)
                form.ShowWindow(b.ToLowerInvariant().Equals("true") ? true : false);
        }
    }
}

/*
 * StartCalculations runs on the caller's thread: it filters the parts, creates the dated folder,
 * captures the synchronization context, raises Init and starts a worker running Run. Run takes the
 * parts in order, writing one outline per part through WriteOutline and Move and recording each
 * result in the description built by Describe. It then saves calculationInfo.xml, sets Success and
 * hands the results to the parts before raising Ended. Suspend, Resume and Cancel talk to the
 * worker only through the shared gate mRunning and the flag mCancel, which the worker checks
 * before each part. CalculationPath and Success are written by the start and the worker and read
 * by the holder afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// Stands in for the engine's toolpath calculation (the engine is not in the tree). For the
    /// nested parts it is given it writes a calculation folder under the "calculationpath"
    /// setting, &lt;calculationpath&gt;/&lt;blank name&gt;/&lt;yyyyMMdd_Hmm[_n]&gt;, holding one folder per
    /// part with its toolpath file and the description calculationInfo.xml (see
    /// CalculationInfoFile). The toolpath of a part is a plain outline: the tool's centre runs
    /// around the part's bounding box, offset by the tool radius, on levels from the top of the
    /// box to its bottom, one tool radius apart. A part without a bounding box, or a calculation
    /// without a tool, fails. The work runs on a worker thread; the status, message and progress
    /// events are raised in the synchronization context of the caller of StartCalculations (on
    /// the worker thread when there is none). The results are handed to the parts (toolpaths
    /// exist, toolpath folder) just before Ended is raised.
    /// </summary>
    public class ModelCalculator : IDisposable
    {
        /// <summary>
        /// Feed in length units per minute: written as the F word of every G1 line and used to turn
        /// the cutting length into G1Time, e.g. 250 of G1 length gives 0.25 min, written 0:15.
        /// </summary>
        private const double FeedRate = 1000.0;
        /// <summary>
        /// Used only to turn the rapid length into G0Time, e.g. 500 of G0 length gives 0.1 min,
        /// written 0:06; it never appears in the NC text.
        /// </summary>
        private const double RapidRate = 5000.0;
        /// <summary>
        /// Height above the top of the bounding box at which each outline starts and ends with a
        /// rapid move.
        /// </summary>
        private const double SafetyDistance = 5.0;

        private readonly DomainModel mModel;
        private readonly string mModelDatabase;
        private readonly string mScreenDumpPathName;
        /// <summary>
        /// Gate of the worker: signalled means running. Suspend resets it, and the worker blocks on
        /// it at the start of each part.
        /// </summary>
        private readonly ManualResetEvent mRunning = new ManualResetEvent(true);
        private SynchronizationContext mContext;
        private Thread mWorker;
        /// <summary>
        /// Volatile because the holder's thread sets it while the worker reads it between parts.
        /// </summary>
        private volatile bool mCancel;
        /// <summary>
        /// Written by the worker at the end of Run, so it only describes the last start once Ended
        /// has been raised.
        /// </summary>
        private CalculationSuccess mSuccess = CalculationSuccess.Not;
        /// <summary>
        /// Set on the caller's thread before the worker starts, so handlers of Init already see the
        /// new folder.
        /// </summary>
        private string mCalculationPath = string.Empty;

        public event CalculationStatusChangedHandler CalculationStatusChanged;
        public event MessageOutputHandler MessageOutput;
        public event QuestionOutputHandler QuestionOutput;
        public event ProgressOutputHandler ProgressOutput;

        public ModelCalculator(DomainModel model, string modelDatabase, string screenDumpPathName)
        {
            mModel = model;
            mModelDatabase = modelDatabase;
            mScreenDumpPathName = screenDumpPathName;
        }

        /// <summary>
        /// Parameters to ask for before a calculation; the outline calculation takes none.
        /// </summary>
        public Properties PreCalculationParams
        {
            get { return null; }
        }

        public string PreCalculationParamsLabel
        {
            get { return new LocString("Form_Output_CalcToolPaths_PreCalcParams", "Calculation parameters").GetString(); }
        }

        public CalculationSuccess Success
        {
            get { return mSuccess; }
        }

        /// <summary>The calculation folder of the last start (empty before a start).</summary>
        public string CalculationPath
        {
            get { return mCalculationPath; }
        }

        public bool IsRunning
        {
            // False before the first start and after the worker has returned, so a new start is
            // refused only while a worker is alive.
            get { return mWorker != null && mWorker.IsAlive; }
        }

        /// <summary>
        /// Whether the parts can be calculated in the blank: a blank, a tool and at least one
        /// part with a bounding box are needed.
        /// </summary>
        public bool ExternalCanCalculateCheck(Blank blank, NestedPart[] parts, out string msg)
        {
            // The checks run in order and only the first problem is reported. A parts array
            // holding only nulls or entries without a Part counts as having no parts, and the tool
            // catalogue is consulted last.
            msg = string.Empty;
            if (blank == null)
                msg = new LocString("Msg_Calc_NoBlank", "No blank selected.").GetString();
            else if (parts == null || Array.FindAll(parts, p => p != null && p.Part != null).Length == 0)
                msg = new LocString("Msg_Calc_NoParts", "No parts to calculate.").GetString();
            else if (FindTool() == null)
                msg = new LocString("Msg_Calc_NoTool", "No tool available.").GetString();
            // A failed check is also sent as a serious message; from the caller's thread Raise
            // invokes the handler directly.
            if (msg.Length > 0)
                Output(msg, true);
            return msg.Length == 0;
        }

        public void StartCalculations(NestedPart[] parts)
        {
            // A start while the worker is alive is ignored, leaving the previous folder and result
            // in place.
            if (IsRunning)
                return;
            // Captured here so that Raise can send the worker's events back to this context.
            mContext = SynchronizationContext.Current;
            // A cancel or suspension left over from an earlier run would otherwise stop or block
            // the new worker at its first part.
            mCancel = false;
            mRunning.Set();
            // Only entries with a Part are kept; their count is the progress total and the basis
            // of Success.
            List<NestedPart> work = new List<NestedPart>();
            if (parts != null)
                foreach (NestedPart np in parts)
                    if (np != null && np.Part != null)
                        work.Add(np);
            // The folder is created even when no part remains, so an empty run still leaves a
            // dated folder.
            mCalculationPath = CreateCalculationFolder();
            // Raised directly on the caller's thread, because Raise only marshals calls made from
            // the worker.
            SetStatus(CalculationStatus.Init);
            mWorker = new Thread(() => Run(work));
            mWorker.IsBackground = true;
            mWorker.Start();
        }

        public void SuspendCalculations()
        {
            // WaitOne(0) tests the gate without blocking, so a second Suspend while already
            // suspended raises no event. The part being written still finishes; the worker stops
            // at its next WaitOne.
            if (IsRunning && mRunning.WaitOne(0))
            {
                mRunning.Reset();
                SetStatus(CalculationStatus.Suspended);
            }
        }

        public void ResumeCalculations()
        {
            // The worker is released from the gate, and Resumed is raised only when a suspension
            // was actually in effect.
            if (IsRunning && !mRunning.WaitOne(0))
            {
                mRunning.Set();
                SetStatus(CalculationStatus.Resumed);
            }
        }

        public void CancelCalculations()
        {
            // The gate is opened after the flag is set, so a worker blocked while suspended wakes,
            // sees the flag and leaves the loop. The worker still saves the file and raises Ended;
            // this method does not wait for it.
            mCancel = true;
            mRunning.Set();
        }

        /// <summary>
        /// The holder of the calculation has handled its end: the folder of the result is reported.
        /// </summary>
        public void ExternalEndCalculationEvent()
        {
            // The folder is reported for every outcome except Canceled, including Not and Error.
            if (mCalculationPath.Length > 0 && mSuccess != CalculationSuccess.Canceled)
                Output(mCalculationPath, false);
        }

        /// <summary>Asks the holder a question; without a listener the answer is Cancel.</summary>
        protected Answer Ask(string msg, Buttons buttons)
        {
            // Send and the direct call both run the handler before Raise returns, so the answer it
            // assigns is set when read below.
            Answer answer = Answer.Cancel;
            Raise(() => { QuestionOutputHandler h = QuestionOutput; if (h != null) answer = h(this, msg, buttons); });
            return answer;
        }

        private void Run(List<NestedPart> parts)
        {
            // This and the later events come from the worker and are sent to the captured context
            // when there is one.
            SetStatus(CalculationStatus.Started);
            // Maps each part that got a toolpath to its folder; the parts themselves are updated
            // only after the loop.
            Dictionary<NestedPart, string> done = new Dictionary<NestedPart, string>();
            try
            {
                // Looked up again on the worker; when it finds no tool, every part below is marked
                // failed.
                Tool tool = FindTool();
                XmlDocument info = Describe();
                XmlElement partList = CalculationInfoFile.Section(info, "parts");
                XmlElement toolpaths = CalculationInfoFile.Section(info, "toolpaths");
                // The only tool entry, index 0, to which every toolpath entry refers.
                if (tool != null)
                    CalculationInfoFile.Add(CalculationInfoFile.Section(info, "tools"), "tool", "index", 0, "id", tool.GetValue("number"),
                        "type", tool.Type, "name", tool.Name, "radius", tool.Diameter / 2.0);
                // The flag is tested before and after waiting at the gate, so a cancel issued
                // during a suspension stops the loop before the next part starts.
                for (int i = 0; i < parts.Count && !mCancel; i++)
                {
                    mRunning.WaitOne();
                    if (mCancel)
                        break;
                    NestedPart np = parts[i];
                    // Progress is one-based, e.g. 1 of 3 for the first part; the handler runs
                    // before the loop goes on, so it sees the current i.
                    Raise(() => { ProgressOutputHandler h = ProgressOutput; if (h != null) h(this, i + 1, parts.Count); });
                    Output(np.Part.Name, false);
                    // The folder is the one-based number with at least two digits plus the cleaned
                    // name, e.g. part 3 named "Crown A" gets "03_Crown A".
                    string folder = string.Format(CultureInfo.InvariantCulture, "{0:00}_{1}", i + 1, SafeName(np.Part.Name));
                    // The index in the description is zero-based, unlike the folder number.
                    XmlElement part = CalculationInfoFile.Add(partList, "part", "index", i, "name", np.Part.Name);
                    DescribeType(part, np.Part.Type);
                    XmlElement toolpath = tool != null ? WriteOutline(info, np, tool, folder, i) : null;
                    // A part fails when there is no tool or when WriteOutline finds no usable
                    // bounding box.
                    part.SetAttribute("calcstatus", toolpath != null ? "success" : "failed");
                    if (toolpath != null)
                    {
                        toolpaths.AppendChild(toolpath);
                        done[np] = Path.Combine(mCalculationPath, folder);
                    }
                    else
                    {
                        LocString failed = new LocString("Msg_Calc_PartFailed", "No toolpath for part [Part]");
                        failed.InsertParameter("Part", np.Part.Name);
                        Output(failed.GetString(), true);
                    }
                }
                // Saved on cancel too, holding only the parts handled before the loop stopped.
                CalculationInfoFile.Save(info, mCalculationPath);
                CopyScreenDump();
                // Cancel outranks the counts. Otherwise, e.g. 3 parts with 2 done give Partially,
                // 3 done give Successful, and 0 parts or 0 done give Not.
                mSuccess = mCancel ? CalculationSuccess.Canceled
                         : done.Count == parts.Count && done.Count > 0 ? CalculationSuccess.Successful
                         : done.Count > 0 ? CalculationSuccess.Partially : CalculationSuccess.Not;
            }
            catch (Exception ex)
            {
                // Error equals Not. The Error status is raised here and Ended follows below, and
                // parts finished before the exception are still handed over.
                mSuccess = CalculationSuccess.Error;
                Output(ex.Message, true);
                SetStatus(CalculationStatus.Error);
            }
            // Runs in the holder's context when one was captured, so the parts are changed on that
            // thread and before Ended.
            Raise(() =>
            {
                foreach (KeyValuePair<NestedPart, string> result in done)
                {
                    result.Key.ToolPathFolder = result.Value;
                    result.Key.SetToolPathsExist(true);
                }
            });
            SetStatus(CalculationStatus.Ended);
        }

        /// <summary>
        /// Writes the outline of a part into its folder and returns the toolpath entry, or null
        /// when the part has no bounding box.
        /// </summary>
        private XmlElement WriteOutline(XmlDocument info, NestedPart np, Tool tool, string folder, int index)
        {
            BoundingBox3d box = np.BoundingBox;
            // A box with zero width or depth fails the part; a box with zero height still gets a
            // single level at its top.
            if (box == null || box.Minimum == null || box.Maximum == null || box.Width <= 0 || box.Depth <= 0)
                return null;
            // The box is grown by the tool radius on each side, e.g. r 1 and X from 0 to 10 give
            // x0 -1 and x1 11.
            double r = tool.Diameter / 2.0;
            double x0 = box.Minimum.X - r, x1 = box.Maximum.X + r, y0 = box.Minimum.Y - r, y1 = box.Maximum.Y + r;
            // The step is at least 0.1, so a very small radius cannot stall the descending loop.
            double top = box.Maximum.Z, bottom = box.Minimum.Z, step = Math.Max(r, 0.1);
            StringBuilder nc = new StringBuilder();
            double g0 = 0, g1 = 0;
            // The first rapid goes to where the tool already stands, adding no length but writing
            // the opening G0 line.
            Point3d at = new Point3d(x0, y0, top + SafetyDistance);
            nc.AppendLine(string.Format(CultureInfo.InvariantCulture, "( {0} / {1} R{2} )", np.Part.Name, tool.Name, r));
            Move(nc, "G0", ref at, new Point3d(x0, y0, top + SafetyDistance), ref g0);
            // Levels fall by step, clamped to the bottom, so the last level lies exactly on the
            // bottom, e.g. top 10, bottom 7 and step 1.5 give levels 10, 8.5 and 7.
            for (double z = top; ; z = Math.Max(z - step, bottom))
            {
                // Each level starts with a straight feed down to its corner at x0, y0, from the
                // safety height or from the level above.
                Move(nc, "G1", ref at, new Point3d(x0, y0, z), ref g1);
                Move(nc, "G1", ref at, new Point3d(x1, y0, z), ref g1);
                Move(nc, "G1", ref at, new Point3d(x1, y1, z), ref g1);
                Move(nc, "G1", ref at, new Point3d(x0, y1, z), ref g1);
                Move(nc, "G1", ref at, new Point3d(x0, y0, z), ref g1);
                if (z <= bottom)
                    break;
            }
            // The final rapid returns to the start point above the box.
            Move(nc, "G0", ref at, new Point3d(x0, y0, top + SafetyDistance), ref g0);
            // Relative to the calculation folder; it becomes the text of the toolpath entry.
            string file = Path.Combine(folder, "toolpath.nc");
            Directory.CreateDirectory(Path.Combine(mCalculationPath, folder));
            File.WriteAllText(Path.Combine(mCalculationPath, file), nc.ToString());

            string[] frame = Frame();
            XmlElement tp = info.CreateElement("toolpath");
            // Each toolpath refers to tool 0 and coordinate system 0, and takes the part index as
            // its frame id.
            foreach (object[] a in new[] {
                new object[] { "partindex", index }, new object[] { "toolindex", 0 }, new object[] { "ncsindex", 0 },
                new object[] { "frameid", index }, new object[] { "frame_o", frame[0] }, new object[] { "frame_x", frame[1] },
                new object[] { "frame_y", frame[2] }, new object[] { "frame_z", frame[3] }, new object[] { "G0Length", g0 },
                new object[] { "G1Length", g1 }, new object[] { "G0Time", TimeSpan.FromMinutes(g0 / RapidRate) },
                new object[] { "G1Time", TimeSpan.FromMinutes(g1 / FeedRate) } })
                tp.SetAttribute((string)a[0], CalculationInfoFile.Format(a[1]));
            tp.InnerText = file;
            return tp;
        }

        private static void Move(StringBuilder nc, string code, ref Point3d at, Point3d to, ref double length)
        {
            // The straight distance of the move is added to the G0 or G1 total the caller passes
            // in.
            length += (to - at).Length;
            at = to;
            // Coordinates use at most three decimals in invariant format, e.g. "G1 X-1 Y-1 Z10
            // F1000"; only G1 lines carry the feed.
            nc.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} X{1:0.###} Y{2:0.###} Z{3:0.###}{4}", code, to.X, to.Y, to.Z,
                code == "G1" ? string.Format(CultureInfo.InvariantCulture, " F{0}", FeedRate) : string.Empty));
        }

        /// <summary>The description of the machine, fixture, blank and coordinate system.</summary>
        private XmlDocument Describe()
        {
            XmlDocument info = CalculationInfoFile.Create();
            XmlElement root = info.DocumentElement;
            // Attributes here come from the model; each of the machine tool, fixture and blank is
            // written only when the model has one.
            if (mModelDatabase != null)
                root.SetAttribute("project", mModelDatabase);
            Machinetool machine = mModel != null ? mModel.GetMachinetool() : null;
            if (machine != null)
                CalculationInfoFile.Add(root, "machinetool", "name", machine.Name).InnerText = machine.ID;
            Fixture fixture = mModel != null ? mModel.GetFixture() : null;
            if (fixture != null)
                CalculationInfoFile.Add(root, "fixture", "name", fixture.Name);
            Blank blank = mModel != null ? mModel.GetBlank() : null;
            if (blank != null)
            {
                BlankType type = blank.Type;
                // Missing names are written as empty attributes by Format; a missing geometry
                // gives height 0 and a missing material a length factor of 1.
                CalculationInfoFile.Add(root, "blank", "name", blank.Name, "charge", blank.Charge, "externalid", blank.ExternalID,
                    "typename", type != null ? type.Name : null,
                    "geotypename", type != null && type.Geom != null ? type.Geom.Name : null,
                    "materialname", blank.Mat != null ? blank.Mat.Name : null,
                    "height", type != null && type.Geom != null ? type.Geom.Height : 0.0,
                    "toolpathlengthfactor", blank.Mat != null ? blank.Mat.ToolpathLengthFactor : 1.0);
            }
            string[] frame = Frame();
            // The only coordinate system, index 0, to which every toolpath refers.
            CalculationInfoFile.Add(CalculationInfoFile.Section(info, "ncss"), "ncs", "index", 0, "o", frame[0], "x", frame[1], "y", frame[2], "z", frame[3]);
            return info;
        }

        /// <summary>
        /// The coordinate system the toolpaths are given in (the blank's, the world's): origin
        /// and axes as text.
        /// </summary>
        private static string[] Frame()
        {
            string[] frame = new string[4];
            // Origin at zero and the three unit axes, each converted to its text form.
            Point3d.DtConvert(out frame[0], new Point3d());
            Vector3d.DtConvert(out frame[1], new Vector3d(1, 0, 0));
            Vector3d.DtConvert(out frame[2], new Vector3d(0, 1, 0));
            Vector3d.DtConvert(out frame[3], new Vector3d(0, 0, 1));
            return frame;
        }

        /// <summary>
        /// A built-in part type is written as element and construction type (its identifier
        /// "element_construction"), a user-defined one by its identifier.
        /// </summary>
        private static void DescribeType(XmlElement part, IPartType type)
        {
            // A part without a type gets no type attributes.
            if (type == null)
                return;
            string id = type.IdentifierString ?? string.Empty;
            // A type counts as user-defined when it has a base identifier that differs from its
            // own identifier.
            if (type.BaseIdentifierString != null && id != type.BaseIdentifierString)
            {
                part.SetAttribute("usertype", id);
                return;
            }
            // The split is at the first underscore, e.g. "crown_anatomic" gives element "crown"
            // and construction "anatomic"; without an underscore the construction is empty.
            int split = id.IndexOf('_');
            part.SetAttribute("elementtype", split < 0 ? id : id.Substring(0, split));
            part.SetAttribute("constructiontype", split < 0 ? string.Empty : id.Substring(split + 1));
        }

        /// <summary>The tool of the calculation: the first tool of the catalogue with a diameter.</summary>
        private Tool FindTool()
        {
            // The first entry with a positive diameter wins, so the order of the catalogue decides
            // the tool.
            Tool[] tools = new ToolSet().GetAll(mModel);
            if (tools != null)
                foreach (Tool t in tools)
                    if (t != null && t.Diameter > 0)
                        return t;
            return null;
        }

        private string CreateCalculationFolder()
        {
            // Without this setting the folder goes under the system temp directory.
            string root = AppGlobals.Instance().GetValue("calculationpath") as string;
            Blank blank = mModel != null ? mModel.GetBlank() : null;
            // A blank that is missing or unnamed gets a numeric name from a CRC32 of a new GUID,
            // so each such run uses a fresh blank folder.
            string blankName = blank != null && !string.IsNullOrEmpty(blank.Name) ? SafeName(blank.Name)
                             : Crc32.Crc32FromString(Guid.NewGuid().ToString()).ToString(CultureInfo.InvariantCulture);
            string blankPath = Path.Combine(root ?? Global.SystemTempDir(), blankName);
            Directory.CreateDirectory(blankPath);
            // The marker is rewritten empty on every start.
            File.WriteAllText(Path.Combine(blankPath, CalculationInfoFile.FolderMarker), string.Empty);
            // The stamp has minute resolution and an hour without leading zero; a second start in
            // the same minute gets _2, then _3.
            string stamp = DateTime.Now.ToString("yyyyMMdd_Hmm", CultureInfo.InvariantCulture);
            string path = Path.Combine(blankPath, stamp);
            for (int n = 2; Directory.Exists(path); n++)
                path = Path.Combine(blankPath, stamp + "_" + n);
            Directory.CreateDirectory(path);
            return path;
        }

        private void CopyScreenDump()
        {
            // Copied as "screen" with the dump's extension, replacing an earlier copy.
            if (!string.IsNullOrEmpty(mScreenDumpPathName) && File.Exists(mScreenDumpPathName))
                File.Copy(mScreenDumpPathName, Path.Combine(mCalculationPath, "screen" + Path.GetExtension(mScreenDumpPathName)), true);
        }

        private static string SafeName(string name)
        {
            // Each invalid file name character becomes an underscore; a null or empty name gives
            // "part", also for blank names.
            StringBuilder sb = new StringBuilder(name ?? string.Empty);
            foreach (char c in Path.GetInvalidFileNameChars())
                sb.Replace(c, '_');
            return sb.Length > 0 ? sb.ToString() : "part";
        }

        private void SetStatus(CalculationStatus status)
        {
            Raise(() => { CalculationStatusChangedHandler h = CalculationStatusChanged; if (h != null) h(this, status); });
        }

        private void Output(string msg, bool serious)
        {
            Raise(() => { MessageOutputHandler h = MessageOutput; if (h != null) h(this, msg, false, serious); });
        }

        private void Raise(Action action)
        {
            // Calls from the worker are sent to the captured context and block it until the
            // handler returns; calls from any other thread run directly.
            if (mContext != null && Thread.CurrentThread == mWorker)
                mContext.Send(_ => action(), null);
            else
                action();
        }

        public void Dispose()
        {
            // The cancel wakes a suspended worker. It is joined only without a context, because
            // with one the worker may be blocked in Send waiting for this very thread.
            CancelCalculations();
            Thread worker = mWorker;
            if (worker != null && mContext == null && worker != Thread.CurrentThread)
                worker.Join();
            GC.SuppressFinalize(this);
        }
    }
}

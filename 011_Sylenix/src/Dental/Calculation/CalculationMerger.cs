using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// Stands in for the engine's merge of toolpath calculations (the engine is not in the
    /// tree): it reads the calculation folders it is given and writes into the target folder one
    /// calculation of the same format holding all their parts. A part name met again in a later
    /// calculation is skipped (the first wins), as are parts whose calculation failed; tools are
    /// joined by name, coordinate systems by value; the toolpath files of the parts taken are
    /// copied and their toolpaths kept in calculation order. The machine tool, fixture and blank
    /// come from the first calculation, the blank under the merger's name. The merge runs on a
    /// worker thread; its events are raised in the synchronization context of the caller of
    /// MergeCalculations (on the worker thread when there is none).
    /// </summary>
    public class CalculationMerger : IDisposable
    {
        private readonly string mName;
        private readonly string mDatePath;
        private readonly List<string> mCalculations = new List<string>();
        private SynchronizationContext mContext;
        private Thread mWorker;

        public event MergerStatusChangedHandler MergerStatusChanged;
        public event MessageOutputHandler MessageOutput;

        public CalculationMerger(string name, string datePath)
        {
            mName = name;
            mDatePath = datePath;
        }

        public MergerStatus Status { get; private set; }

        /// <summary>Adds the folder of a calculation (the folder holding calculationInfo.xml).</summary>
        public void AddCalculation(string dateDirectory)
        {
            if (!string.IsNullOrEmpty(dateDirectory))
                mCalculations.Add(dateDirectory);
        }

        public void MergeCalculations()
        {
            if (mWorker != null)
                return;
            mContext = SynchronizationContext.Current;
            mWorker = new Thread(Run);
            mWorker.IsBackground = true;
            mWorker.Start();
        }

        private void Run()
        {
            SetStatus(MergerStatus.Running);
            try
            {
                Merge();
            }
            catch (Exception ex)
            {
                Output(ex.Message, true);
            }
            SetStatus(MergerStatus.Done);
        }

        private void Merge()
        {
            Directory.CreateDirectory(mDatePath);
            XmlDocument merged = CalculationInfoFile.Create();
            XmlElement parts = CalculationInfoFile.Section(merged, "parts");
            XmlElement tools = CalculationInfoFile.Section(merged, "tools");
            XmlElement ncss = CalculationInfoFile.Section(merged, "ncss");
            XmlElement toolpaths = CalculationInfoFile.Section(merged, "toolpaths");
            Dictionary<string, int> partNames = new Dictionary<string, int>();
            Dictionary<string, int> toolNames = new Dictionary<string, int>();
            Dictionary<string, int> systems = new Dictionary<string, int>();
            bool first = true;

            foreach (string folder in mCalculations)
            {
                XmlDocument calc;
                try
                {
                    calc = CalculationInfoFile.Load(folder);
                }
                catch (Exception ex)
                {
                    Output(folder + ": " + ex.Message, true);
                    continue;
                }
                Output(folder, false);
                XmlElement root = calc.DocumentElement;
                if (first)
                {
                    foreach (string single in new[] { "machinetool", "fixture", "blank" })
                        if (root[single] != null)
                            merged.DocumentElement.PrependChild(merged.ImportNode(root[single], true));
                    if (merged.DocumentElement["blank"] != null)
                        merged.DocumentElement["blank"].SetAttribute("name", mName);
                    first = false;
                }

                Dictionary<int, int> partMap = new Dictionary<int, int>();
                foreach (XmlElement part in Children(root, "parts"))
                {
                    string name = part.GetAttribute("name");
                    if (part.GetAttribute("calcstatus") != "success" || partNames.ContainsKey(name))
                        continue;
                    int index = partNames.Count;
                    partNames[name] = index;
                    partMap[CalculationInfoFile.IntAttribute(part, "index")] = index;
                    XmlElement copy = (XmlElement)parts.AppendChild(merged.ImportNode(part, true));
                    copy.SetAttribute("index", CalculationInfoFile.Format(index));
                }
                Dictionary<int, int> toolMap = Join(Children(root, "tools"), tools, toolNames, t => t.GetAttribute("name"));
                Dictionary<int, int> ncsMap = Join(Children(root, "ncss"), ncss, systems,
                    n => n.GetAttribute("o") + "|" + n.GetAttribute("x") + "|" + n.GetAttribute("y") + "|" + n.GetAttribute("z"));

                foreach (XmlElement tp in Children(root, "toolpaths"))
                {
                    int part;
                    if (!partMap.TryGetValue(CalculationInfoFile.IntAttribute(tp, "partindex"), out part))
                        continue;
                    XmlElement copy = (XmlElement)toolpaths.AppendChild(merged.ImportNode(tp, true));
                    copy.SetAttribute("partindex", CalculationInfoFile.Format(part));
                    Remap(copy, "toolindex", toolMap);
                    Remap(copy, "ncsindex", ncsMap);
                    copy.InnerText = CopyToolpathFile(folder, tp.InnerText);
                }
            }
            CalculationInfoFile.Save(merged, mDatePath);
            Output(string.Format("{0} part(s) merged into {1}", partNames.Count, mDatePath), false);
        }

        /// <summary>
        /// Adds the entries of a list not yet known by key (re-indexed) and maps the old indices
        /// to the merged ones.
        /// </summary>
        private static Dictionary<int, int> Join(List<XmlElement> entries, XmlElement target, Dictionary<string, int> known, Func<XmlElement, string> key)
        {
            Dictionary<int, int> map = new Dictionary<int, int>();
            foreach (XmlElement e in entries)
            {
                int index;
                if (!known.TryGetValue(key(e), out index))
                {
                    index = known.Count;
                    known[key(e)] = index;
                    XmlElement copy = (XmlElement)target.AppendChild(target.OwnerDocument.ImportNode(e, true));
                    copy.SetAttribute("index", CalculationInfoFile.Format(index));
                }
                map[CalculationInfoFile.IntAttribute(e, "index")] = index;
            }
            return map;
        }

        private static void Remap(XmlElement e, string attribute, Dictionary<int, int> map)
        {
            int index;
            if (map.TryGetValue(CalculationInfoFile.IntAttribute(e, attribute), out index))
                e.SetAttribute(attribute, CalculationInfoFile.Format(index));
        }

        private static List<XmlElement> Children(XmlElement root, string list)
        {
            List<XmlElement> result = new List<XmlElement>();
            if (root[list] != null)
                foreach (XmlNode n in root[list].ChildNodes)
                    if (n is XmlElement)
                        result.Add((XmlElement)n);
            return result;
        }

        /// <summary>
        /// Copies a toolpath file into the target folder under the same relative path (with a
        /// number added when that name is taken) and returns the path it got.
        /// </summary>
        private string CopyToolpathFile(string folder, string relative)
        {
            string source = Path.Combine(folder, relative);
            if (relative.Length == 0 || !File.Exists(source))
                return relative;
            string target = relative;
            for (int n = 2; File.Exists(Path.Combine(mDatePath, target)); n++)
                target = Path.Combine(Path.GetDirectoryName(relative), Path.GetFileNameWithoutExtension(relative) + "_" + n + Path.GetExtension(relative));
            string full = Path.Combine(mDatePath, target);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.Copy(source, full);
            return target;
        }

        private void SetStatus(MergerStatus status)
        {
            Status = status;
            Raise(() => { MergerStatusChangedHandler h = MergerStatusChanged; if (h != null) h(this, status); });
        }

        private void Output(string message, bool serious)
        {
            Raise(() => { MessageOutputHandler h = MessageOutput; if (h != null) h(this, message, false, serious); });
        }

        private void Raise(Action action)
        {
            if (mContext != null)
                mContext.Send(_ => action(), null);
            else
                action();
        }

        public void Dispose()
        {
            Thread worker = mWorker;
            if (worker != null && worker != Thread.CurrentThread && mContext == null)
                worker.Join();
            GC.SuppressFinalize(this);
        }
    }
}

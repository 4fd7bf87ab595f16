using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Sylenix.Dental;
using fmHDCalcMerge.Commands;
using fmHDCalcMerge.DataModels;
using Xunit;

namespace fmHDCalcMerge.Tests
{
    /// <summary>
    /// The jobs of the running program on calculation folders written here as the kernel writes
    /// them (calculationInfo.xml below calculationpath\&lt;blank&gt;\&lt;date&gt;\), each through
    /// a main form shown as Main shows it.
    /// </summary>
    public class CalcMergeTests
    {
        static readonly string Root = Path.Combine(Path.GetTempPath(), "fmHDCalcMergeTests");
        static readonly string Calcs = Fresh(Path.Combine(Root, "calcs"));
        static readonly string A = WriteCalculation(Path.Combine(Calcs, "blankA", "20240105_930"), "M1", "a");
        static readonly string B = WriteCalculation(Path.Combine(Calcs, "blankB", "20240105_931"), "M1", "b");
        static readonly string C = WriteCalculation(Path.Combine(Calcs, "blankC", "20240105_932"), "M2", "c");
        static readonly string Old = WriteCalculation(Path.Combine(Calcs, "blankD", "20230105_930"), "M1", "d");

        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        static CalcMergeTests()
        {
            // Settings in a folder of the tests; message boxes answer at once. The program finds
            // its config relative to its exe (bin\fmHDCalcMerge.exe: ..\..\config\), which Windows
            // Forms takes from the first command line argument: here that of the program.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "home"));
            Environment.SetEnvironmentVariable(InfoBox.InformationBox.NonInteractiveVariable, "1");
            string dir = Path.GetDirectoryName(typeof(CalcMergeTests).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "DentalCam.slnx")))
                dir = Path.GetDirectoryName(dir);
            mono_runtime_set_main_args(1, new[] { Path.Combine(dir, "bin", "fmHDCalcMerge.exe") });
            File.SetLastWriteTime(Path.Combine(Old, "calculationInfo.xml"), DateTime.Now.AddHours(-100));
            AppGlobals.Instance().SetValue("calculationpath", Calcs);
            AppGlobalsCalcMerge.Instance().SetValue("calcdatafilter", true);
            AppGlobalsCalcMerge.Instance().SetValue("calcdatafiltertimespan", 96);
        }

        static string Fresh(string dir)
        {
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            return dir;
        }

        /// <summary>
        /// A calculation of one part on machine tool machine, in the coordinate system of the
        /// machine's origin.
        /// </summary>
        static string WriteCalculation(string dateDir, string machine, string part)
        {
            Directory.CreateDirectory(Fresh(dateDir));
            File.WriteAllText(Path.Combine(dateDir, "part_" + part + ".nc"), "G0 X0 Y0 Z10");
            File.WriteAllText(Path.Combine(dateDir, "calculationInfo.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><calculation>" +
                "<machinetool name=\"" + machine + "\">" + machine + "</machinetool><fixture name=\"F1\" />" +
                "<blank name=\"blank_" + part + "\" charge=\"C1\" externalid=\"X" + part + "\" typename=\"disc\" materialname=\"Zr\" height=\"18\" />" +
                "<parts><part index=\"0\" name=\"" + part + "\" elementtype=\"crown\" calcstatus=\"success\" /></parts>" +
                "<tools><tool index=\"0\" id=\"3\" type=\"0\" name=\"ball 1.0\" radius=\"0.5\" /></tools>" +
                "<ncss><ncs index=\"0\" o=\"0; 0; 0\" x=\"1; 0; 0\" y=\"0; 1; 0\" z=\"0; 0; 1\" /></ncss>" +
                "<toolpaths><toolpath partindex=\"0\" toolindex=\"0\" ncsindex=\"0\" frameid=\"0\" G0Time=\"0:30\" G1Time=\"12:00\">part_" + part + ".nc</toolpath></toolpaths>" +
                "</calculation>");
            return dateDir;
        }

        static fmHDCalcMergeForm ShowForm()
        {
            // Merge events come back through this thread's message loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            fmHDCalcMergeForm form = new fmHDCalcMergeForm(new string[0]);
            form.Show();
            Application.DoEvents();
            return form;
        }

        static List<string> Listed()
        {
            return ProjectLogic.GetProjectListObjects().Select(c => c.DateDirectory).ToList();
        }

        /// <summary>
        /// The form's Load reads calculationpath\*\*\ without the calculations older than the
        /// filter's time span; checking a row (here as -preCheck: does, by a folder in the
        /// calculation) leaves only calculations of the same machine tool and coordinate system
        /// valid for checking.
        /// </summary>
        [Fact]
        public void LoadReadsTheCalculationsOfTheTimeSpan_ACheckedRowFiltersTheOthers()
        {
            using (fmHDCalcMergeForm form = ShowForm())
            {
                Assert.Contains(A, Listed());
                Assert.Contains(B, Listed());
                Assert.Contains(C, Listed());
                Assert.DoesNotContain(Old, Listed());
                CalculationInstance a = ProjectLogic.GetProjectListObjects().First(c => c.DateDirectory == A);
                Assert.Equal("M1", a.Machinetool.Name);
                Assert.Equal(new[] { "a" }, a.Parts.Select(p => p.Name));
                Assert.Equal(3, a.Tools[0].ID);

                ProjectLogic.ClearCheckedCalculationItems();
                ProjectLogic.CheckCalculationItems(new List<string> { Path.Combine(A, "toolpaths") }, true);

                Assert.Equal(new[] { A }, ProjectLogic.GetCheckedProjectListObjects().Select(c => c.DateDirectory));
                Assert.True(ProjectLogic.IsProjectValidInCollection(Listed().IndexOf(B)));
                Assert.False(ProjectLogic.IsProjectValidInCollection(Listed().IndexOf(C)));
            }
        }

        /// <summary>
        /// A calculation outside calculationpath is added by its info file (as the open dialog
        /// and a drop on the list do), selected, added only once, and kept by a refresh.
        /// </summary>
        [Fact]
        public void AddedCalculationIsListedOnceAndKeptByTheRefresh()
        {
            string e = WriteCalculation(Path.Combine(Root, "elsewhere", "20240105_940"), "M1", "e");
            using (fmHDCalcMergeForm form = ShowForm())
            {
                ProjectLogic.AddProjectListData(Path.Combine(e, "calculationInfo.xml"));
                ProjectLogic.AddProjectListData(Path.Combine(e, "calculationInfo.xml"));

                Assert.Single(Listed(), e);
                Assert.Equal(new[] { e }, ProjectLogic.GetSelectedProjectListObjects().Select(c => c.DateDirectory));

                new UpdateCalculationList().Execute(form.GetCommandContext());
                Assert.Single(Listed(), e);
            }
        }

        /// <summary>
        /// Two checked calculations of one machine tool are merged by the kernel under the
        /// proposed blank name into calculationpath\&lt;name&gt;\&lt;date&gt;\; the merged
        /// calculation is then listed with both parts and the checks are cleared.
        /// </summary>
        [Fact]
        public void TwoCheckedCalculationsMergeIntoOneHoldingBothParts()
        {
            using (fmHDCalcMergeForm form = ShowForm())
            {
                ProjectLogic.ClearCheckedCalculationItems();
                ProjectLogic.CheckCalculationItems(ProjectLogic.GetProjectListObjects().Where(c => c.DateDirectory == A || c.DateDirectory == B).ToList());
                string name = form.MergeInteraction.BlankName;
                Assert.NotEqual(string.Empty, name);
                Assert.True(MergeCalculations.CanBeExecuted(form.GetCommandContext()));

                valneVex.Commands.CommandHandler.GetInstance().CommandExe(new MergeCalculations());
                CalculationInstance merged = null;
                Stopwatch watch = Stopwatch.StartNew();
                while (merged == null && watch.Elapsed.TotalSeconds < 30)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                    merged = ProjectLogic.GetProjectListObjects().FirstOrDefault(
                        c => Path.GetDirectoryName(c.DateDirectory) == Path.Combine(Calcs, name));
                }

                Assert.NotNull(merged);
                Assert.Equal(new[] { "a", "b" }, merged.Parts.Select(p => p.Name).OrderBy(n => n));
                Assert.Empty(ProjectLogic.GetCheckedProjectListObjects());
            }
        }
    }
}

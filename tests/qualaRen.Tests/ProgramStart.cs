using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sylenix.Dental;
using qualaRen.AppLogic;

// The tests start the main form; Windows Forms and the program's caches serve one thread, so the
// tests run one after the other.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace qualaRen.Tests
{
    /// <summary>
    /// Starts the main form as Program.Main does. The program finds its data relative to its own
    /// file (bin\fmHyperDent.exe: ..\..\config\), which Windows Forms takes from the first command
    /// line argument; under the test runner that is the runner, so the tests give the runtime the
    /// command line of the program in the root bin folder first.
    /// </summary>
    internal static class ProgramStart
    {
        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        private static bool sStarted;

        public static string RootFolder
        {
            get
            {
                string dir = Path.GetDirectoryName(typeof(ProgramStart).Assembly.Location);
                while (dir != null && !File.Exists(Path.Combine(dir, "DentalCam.slnx")))
                    dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        /// <summary>
        /// What Main does before it creates the form (once per test run).
        /// </summary>
        public static void PrepareAsMain()
        {
            if (sStarted)
                return;
            mono_runtime_set_main_args(1, new[] { Path.Combine(RootFolder, "bin", "fmHyperDent.exe") });
            AppGlobals.Instance();
            AppChecks.CheckConfigDirs();
            AppChecks.CheckCorrectVersion();
            // Mono's file dialogs open on the desktop when the program names no folder, and refuse
            // even a full file name while that folder is missing, as in a fresh machine's home.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            sStarted = true;
        }

        /// <summary>
        /// The form as Main creates it, shown (its Load event builds the 3D view and the docking).
        /// </summary>
        public static fmHyperDentForm ShowForm(params string[] args)
        {
            PrepareAsMain();
            fmHyperDentForm form = new fmHyperDentForm(args);
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}

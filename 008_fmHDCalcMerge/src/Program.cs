using System;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Utils;

namespace fmHDCalcMerge
{
    static class Program
    {
        /// <summary>
        /// Loads the settings, runs the main form with the command line (-preCheck:, -s:key:value)
        /// and saves the settings; the exit code is that of the last start-up error (0 when none).
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();

            AppGlobals.Instance();
            AppGlobalsCalcMerge.Instance();

            Application.Run(new fmHDCalcMergeForm(args));

            AppGlobals.Instance().Save();
            AppGlobalsCalcMerge.Instance().Save();
            return ExitCode.LastErrorCode;
        }
    }
}

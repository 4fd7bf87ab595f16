using System;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Utils;
using qualaRen.AppLogic;

namespace qualaRen
{
    /// <summary>
    /// The start of the main program (fmHyperDent.exe, see fmHyperDentForm for its command line).
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The form reads the settings (language, paths, undo steps, mouse bindings) while it is
            // built; the folders they name are checked first (the user may choose another folder
            // or close the program there).
            AppGlobals.Instance();
            AppChecks.CheckConfigDirs();
            AppChecks.CheckCorrectVersion();

            try
            {
                Application.Run(new fmHyperDentForm(args));
            }
            catch (Exception e)
            {
                LocString title = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(e.Message, new object[] { title.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error });
                if (ExitCode.LastErrorCode == 0)
                    ExitCode.LastErrorCode = 1;
            }
            return ExitCode.LastErrorCode;
        }
    }
}

/*
 * Menu command, always enabled, that asks the main window to exit through DoExitMainForm when the
 * application form is a valneVexForm. It then ends itself and reports success even if no such form
 * was found.
 */
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using Sylenix.Dental;
using InfoBox;

namespace qualaRen.Commands
{
    public class ExitMainForm : ProjectBase
    {
		public ExitMainForm()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_File_ExitAmp", "&Exit");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            return true;
        }

        public override bool Execute(CommandContext cc)
        {
            System.Windows.Forms.Form applicationForm = valneVex.Globals.GetApplicationForm();
            if (applicationForm != null && applicationForm is valneVexForm)
                (applicationForm as valneVexForm).DoExitMainForm();

            FireCommandEnded();
            return true;
        }
    }
}

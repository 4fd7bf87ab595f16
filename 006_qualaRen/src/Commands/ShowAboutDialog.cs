using System;
using System.Text;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Windows.Dialogs;

namespace qualaRen.Commands
{
    /// <summary>
    /// Shows the about dialog of the program: its name and version, framed by the optional texts
    /// of the settings aboutTextPredecessor and aboutTextSuccessor, beside the splash image.
    /// </summary>
    public class ShowAboutDialog : Command
    {
        public ShowAboutDialog()
            : base()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_Help_AboutAmp", "&About...");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            return true;
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                StringBuilder aboutBuilder = new StringBuilder();
                string appName = "";
                // Without AppGlobals the dialog opens with an empty name and text.
                if (AppGlobals.Instance() != null)
                {
                    appName = AppGlobals.Instance().AppName();
                    string predecessor = AppGlobals.Instance().GetValue("aboutTextPredecessor") as string;
                    if (!string.IsNullOrEmpty(predecessor))
                        aboutBuilder.AppendLine(predecessor);
                    aboutBuilder.AppendLine(appName);
                    aboutBuilder.Append(MultiLanguageUtil.TranslateStringID("Form_Dialog_About_Version", "Version"));
                    aboutBuilder.Append(": ");
                    aboutBuilder.Append(AppGlobals.Instance().AppVersion());
                    string successor = AppGlobals.Instance().GetValue("aboutTextSuccessor") as string;
                    if (!string.IsNullOrEmpty(successor))
                    {
                        // The version line has no line break of its own. The first break ends it
                        // and the second leaves a blank line before the successor text.
                        aboutBuilder.AppendLine();
                        aboutBuilder.AppendLine();
                        aboutBuilder.Append(successor);
                    }
                }

                // Settings may hold escaped line breaks; "\r\n" is replaced before "\n".
                string about = aboutBuilder.ToString();
                // If "\\n" were replaced first, a literal backslash-r would be left before each
                // escaped "\\r\\n" break.
                about = about.Replace("\\r\\n", Environment.NewLine);
                about = about.Replace("\\n", Environment.NewLine);

                using (AboutDialog dialog = new AboutDialog(appName, about, valneVex.Globals.GetOverlayBitmap("splash.bmp", false)))
                {
                    using (valneVex.Globals.SetFormIcon(dialog, "app_icon.bmp"))
                    {
                        DialogUtil.ShowModalDialog(dialog, Globals.GetApplicationForm());
                    }
                }
            }
            catch (Exception exc)
            {
                LocString locMsgTitle = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(exc.Message, locMsgTitle.GetString(),
                    InfoBox.InformationBoxButtons.OK,
                    InfoBox.InformationBoxIcon.Error);
            }

            // The command always ends, even after an error.
            FireCommandEnded();
            return true;
        }
    }
}

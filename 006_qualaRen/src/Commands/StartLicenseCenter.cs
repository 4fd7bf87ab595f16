/*
 * Starts the external renveDor.exe located beside the running assembly, with no arguments and
 * without keeping the process. A missing executable gives a localized error naming the path, while
 * a missing folder shows nothing. Exceptions are shown in an error box, and the command always
 * ends and returns true.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using valneVex.Commands;
using valneVex;
using Sylenix.Utils;
using InfoBox;

namespace qualaRen.Commands
{
    public class StartLicenseCenter : Command
    {
        public StartLicenseCenter()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            return "SelneFen ...";
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            return true;
        }

        public override bool Execute(CommandContext cc)
        {
            try
            {
                string reaperPath = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
                // An empty or nonexistent assembly folder skips the launch without any message.
                if (reaperPath.Length > 0 && Directory.Exists(reaperPath))
                {
                    string exePath = Path.Combine(reaperPath, "renveDor.exe");
                    if (File.Exists(exePath))
                    {
                        Process.Start(exePath);
                    }
                    else
                    {
                        LocString locError = new LocString("Msg_Title_Error", "Error");
                        // [File] in the default text is the placeholder that InsertParameter fills
                        // with the full executable path.
                        LocString msg = new LocString("Msg_EFileNotFound", "File [File] not found!");
                        msg.InsertParameter("File", exePath);
                        valneVex.Globals.ShowMessageBox(msg.GetString(), locError.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                LocString locError = new LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox(ex.Message, locError.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
            }

            FireCommandEnded();
            return true;
        }
    }
}

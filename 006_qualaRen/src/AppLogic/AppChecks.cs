/*
 * Startup checks for the configuration directories and the installed version. CheckConfigDirs asks
 * the shared globals to validate their configuration directories. When that fails with a missing
 * directory recorded, it shows a localized dialog, stores the user's choice as a behavior on the
 * missing-directory record, and runs the check again. The folder-picker button is handled through
 * a static event while the dialog is open, so the dialog code and the button handler share the
 * record held in mMissDirData.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

using Sylenix.Utils;

namespace qualaRen.AppLogic
{
    public class AppChecks
    {
        /// <summary>
        /// Written by both CheckConfigDirs and HandleInfoBoxButton. It is assigned before the
        /// dialog opens, so the handler can set Behavior on it while the dialog is still up.
        /// </summary>
        protected static MissingDirectoryData mMissDirData;

        static public bool CheckConfigDirs()
        {
            mMissDirData = Sylenix.Dental.AppGlobals.LastMissDirectory();

            // With no recorded missing directory, or one with an empty property name, nothing is
            // checked and the method returns false.
            if (mMissDirData == null || mMissDirData.PropName.Length <= 0)
            {
                return false;
            }

            bool stopCheck = false;

            Sylenix.Dental.AppGlobals appGlobal = Sylenix.Dental.AppGlobals.Instance();

            // stopCheck becomes true only after the dialog was shown, so the loop repeats after
            // each handled failure. It ends when CheckConfigDirectories returns normally, or when
            // it throws without a missing directory recorded.
            do
            {
                try
                {
                    stopCheck = false;
                    // Check config directories by simply trying to load their values
                    if (appGlobal != null)
                    {
                        appGlobal.CheckConfigDirectories();
                    }
                }
                catch (Exception)
                {
                    mMissDirData = Sylenix.Dental.AppGlobals.LastMissDirectory();

                    if (mMissDirData != null && mMissDirData.PropName.Length > 0)
                    {
                        // ExecutablePath includes the file name, so the first ".." steps back to
                        // the executable's folder and the second to that folder's parent. For
                        // C:\App\bin\app.exe this resolves to C:\App\config\Language\.
                        string langFilePath = Path.Combine(Application.ExecutablePath, "..\\..\\config\\Language\\");
                        valneVex.AppLogic.MultiLanguageUtil.SetLanguage(langFilePath, "language.loc", appGlobal.GetValue("language").ToString());

                        string label = mMissDirData.PropName;

                        // If no property info exists, the label stays the raw property name.
                        Sylenix.Dental.PropertyInfo propInfo = appGlobal.GetInfo(mMissDirData.PropName);
                        if (propInfo != null)
                        {
                            label = propInfo.Label.GetString();
                        }

                        Sylenix.Utils.LocString locStr = new Sylenix.Utils.LocString("Msg_EDirNotFoundConfig", 
                            string.Format("[Label]:\nConfiguration path '[Dir]' not found.\n(Default path: '[Def]')"));
                        locStr.InsertParameter("Label", label);
                        locStr.InsertParameter("Dir", mMissDirData.CurrentPath);
                        locStr.InsertParameter("Def", mMissDirData.DefaultPath);

                        // The handler is subscribed only while this dialog is open. Each += on a
                        // static event adds another handler, so without the removal below every
                        // loop pass would open the folder picker once more.
                        InfoBox.InformationBoxForm.HandleButtonEvent += new InfoBox.InformationBoxForm.HandleButtonDelegate(HandleInfoBoxButton);
                        InfoBox.InformationBoxResult ibRes = valneVex.Windows.Dialogs.CustomMessageBox.ShowCentered(locStr.GetString(),
                            "hyperDENT", new string[] {
                            valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_ChoosePath", "Choose path"),
                            valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Retry", "Retry"),
                            valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_HyperDent_SetFromDefaultPath", "Set from default path"),
                            valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_HyperDent_Close", "Close hyperDENT") },
                            InfoBox.InformationBoxButtons.AbortRetryIgnoreUser1User2, MessageBoxIcon.Exclamation);
                        InfoBox.InformationBoxForm.HandleButtonEvent -= new InfoBox.InformationBoxForm.HandleButtonDelegate(HandleInfoBoxButton);

                        switch (ibRes)
                        {
                            // The choose-path choice is completed by HandleInfoBoxButton during
                            // the dialog, so the behavior it set is kept.
                            case InfoBox.InformationBoxResult.User1:
                                break;
                            case InfoBox.InformationBoxResult.User2:
                                mMissDirData.Behavior = MissingDirectoryBehavior.Retry;
                                break;
                            case InfoBox.InformationBoxResult.User3:
                                mMissDirData.Behavior = MissingDirectoryBehavior.SetFromDefault;
                                break;
                            // Any other result, the close button included, ends the process with
                            // the configuration-directory exit code.
                            default:
                                Environment.Exit(ExitCode.EXC_CONFIGDIR());
                                break;
                        }

                        // Stores the chosen behavior back so the next CheckConfigDirectories call
                        // in the loop can act on it.
                        Sylenix.Dental.AppGlobals.SetLastMissDirectory(mMissDirData);

                        stopCheck = true;
                    }
                }
            } while (stopCheck);

            return true;
        }

        static public bool CheckCorrectVersion()
        {
            return Sylenix.Dental.AppGlobals.CheckInstalledVersion();
        }

        /// <summary>
        /// Only the User1 button reacts here. A chosen folder that exists becomes SetFromSelected
        /// with its path. A folder that does not exist, or a cancelled picker, falls back to Retry.
        /// </summary>
        static private void HandleInfoBoxButton(Form infoBoxForm, string buttonName)
        {
            // Check for the choose path button
            if (buttonName.Equals("User1"))
            {
                FolderSelect.FolderSelectDialog fcd = new FolderSelect.FolderSelectDialog();
                // The info box window owns the picker when one is passed; otherwise no owner
                // handle is used.
                IntPtr handle = infoBoxForm != null ? infoBoxForm.Handle : IntPtr.Zero;
                if (fcd.ShowDialog(handle))
                {
                    if (Directory.Exists(fcd.FileName))
                    {
                        mMissDirData.Behavior = MissingDirectoryBehavior.SetFromSelected;
                        mMissDirData.SelectedPath = fcd.FileName;
                        return;
                    }
                    mMissDirData.Behavior = MissingDirectoryBehavior.Retry;
                    return;
                }
                mMissDirData.Behavior = MissingDirectoryBehavior.Retry;
            }
        }
    }
}

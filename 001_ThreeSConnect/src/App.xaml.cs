/*
 * Runs the whole program from the App constructor. It sets up Windows Forms rendering, application
 * settings, the language files and the overlay image IDs. It then turns the command line into a
 * list of parts, filters them by manufacturer and shows a modal PartSelectionWindow. The finally
 * block always disposes both caches, saves settings and releases AppGlobals, and the constructor
 * ends by shutting the application down, so the program exits once the selection window closes or
 * an error message is dismissed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using landaRex;
using static landaRex.Data.Properties;
using InfoBox;
using zalviNor;
using zalviNor.Image;
using zalviNor.Settings;
using zalviNor.Utilities;
using ThreeSConnect.Controls;
using ThreeSConnect.DataHandling;
using Sylenix.Dental;

namespace ThreeSConnect
{
    /// <summary>
    /// App class for ThreeSConnect
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// constructor
        /// </summary>
        public App()
        {
            InitializeComponent();

            // These two calls set process-wide Windows Forms rendering defaults;
            // SetCompatibleTextRenderingDefault throws if a Windows Forms window already exists,
            // so they come before any dialog is shown.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                // init application settings first!
                AppSettings.Initialize("fm3SConnect", "3SConnect");

                // init multi-language handling
                string strPathLanguageDirectory = Path.Combine(Assembly.GetExecutingAssembly().Location, "..\\..\\config\\Language\\");
                // The language folder is resolved from the executable's file path: the first ".."
                // steps off the file name and the second leaves its folder, so for
                // <root>\bin\app.exe the files are looked up in <root>\config\Language\. The
                // language to load comes from the "language" value in AppGlobals.
                MultiLanguageUtil.SetLanguage(strPathLanguageDirectory, "language.loc", AppGlobals.Instance().GetValue("language").ToString());

                // init imageID's for overlay symbol
                ImageHandler.SetOverlayIDs(AppGlobals.Instance().OverlayId(), AppGlobals.Instance().InternalOverlayId());

                // Blocks until the part selection dialog closes, because HandleCommandLineArgs
                // shows it with ShowDialog; the finally block below therefore runs only after the
                // user is done.
                HandleCommandLineArgs(Globals.CommandLineArgs);
            }
            catch (Exception ex)
            {
                // Only the exception message is shown; no stack trace is displayed or logged here.
                string strErrorMessage = ex.Message;

                CustomMessageBox.ShowMessageBox(strErrorMessage,
                                                          Globals.TranslatedAppName,
                                                          InformationBoxButtons.OK,
                                                          InformationBoxIcon.Error);
            }
            finally
            {
                // dispose cache objects
                if (ObjectCache.Cache != null)
                {
                    // Runs on success and on failure alike, so the caches are released before
                    // shutdown even when setup threw.
                    ObjectCache.Cache.Dispose();
                }

                // dispose cache objects
                if (ImageCache.Cache != null)
                {
                    ImageCache.Cache.Dispose();
                }

                // save settings
                if (AppSettings.Instance != null)
                {
                    // Runs after the dialog has closed, so any settings changed while it was open
                    // are included in the save.
                    AppSettings.Instance.Save();
                }

                AppGlobals.Instance().FinalRelease();
            }

            // close application
            Current.Shutdown();
        }	// End of ThreeSConnectApp

        /// <summary>
        /// Scans every argument for two prefixes, matched case-insensitively. "-3ox:" adds one
        /// part-queue key per occurrence, and "-manInfo:" adds a ';'-separated list of manufacturer
        /// IDs; repeated arguments accumulate. The keys are read into parts with
        /// PartItemWriter.ReadPartItems and filtered by manufacturer. The kept set is written back
        /// with WritePartItemInfos and shown for selection. Non-empty arguments of any other form
        /// are only logged.
        /// </summary>
        private void HandleCommandLineArgs(List<string> lststrCommandLineArgs)
        {
            Sylenix.Utils.Logger logger = new Sylenix.Utils.Logger("ThreeSConnect.App.HandleCommandLineArgs");

            // Both lists stay null until a matching argument is found; further down, null is
            // handled the same as empty.
            List<string> partInqueueMetaKeys = null;
            List<string> manufacturerIDs = null;

            for (int i = 0; i < lststrCommandLineArgs.Count; i++)
            {
                string strParameter = lststrCommandLineArgs[i];

                if (strParameter != null && !strParameter.Equals(string.Empty))
                {
                    logger.Log_Info(String.Format("Command line argument found: {0}", strParameter));

                    // Length > 5 requires at least one character after the prefix, so a bare
                    // "-3ox:" matches neither branch and is only logged.
                    if (strParameter.Length > 5 && StringUtil.EqualsNonCaseSensitive(strParameter.Substring(0, 5), "-3ox:"))
                    {
                        bool bParameterFound = false;
                        string strParameter_PartInqueue = strParameter.Substring(5);
                        if (strParameter_PartInqueue != null && !strParameter_PartInqueue.Equals(string.Empty))
                        {
                            // trim leading " and trailing ", sanitize parameter
                            strParameter_PartInqueue = strParameter_PartInqueue.TrimStart('"');
                            // Quotes are stripped from both ends, so -3ox:"key1" yields key1; a
                            // value made only of quotes, such as -3ox:"", becomes empty and is
                            // logged as not found.
                            strParameter_PartInqueue = strParameter_PartInqueue.TrimEnd('"');

                            if (strParameter_PartInqueue != null && !strParameter_PartInqueue.Equals(string.Empty))
                            {
                                bParameterFound = true;

                                if (partInqueueMetaKeys == null)
                                {
                                    partInqueueMetaKeys = new List<string>();
                                }
                                partInqueueMetaKeys.Add(strParameter_PartInqueue);
                                logger.Log_Info(String.Format("PartInqueue '-3ox:' found: {0}", strParameter_PartInqueue));
                            }
                        }
                        if (!bParameterFound)
                        {
                            logger.Log_Info("PartInqueue '-3ox:': Following parameter not found in command line");
                        }
                    }
                    else if (strParameter.Length > 9 && StringUtil.EqualsNonCaseSensitive(strParameter.Substring(0, 9), "-manInfo:"))
                    {
                        bool bParameterFound = false;
                        // Cuts off the 9-character prefix; for -manInfo:"A1;B2" the trimmed value
                        // A1;B2 is then split at ';'.
                        string strParameter_manInfo = strParameter.Substring(9);
                        if (strParameter_manInfo != null && !strParameter_manInfo.Equals(string.Empty))
                        {
                            // trim leading " and trailing ", sanitize parameter
                            strParameter_manInfo = strParameter_manInfo.TrimStart('"');
                            strParameter_manInfo = strParameter_manInfo.TrimEnd('"');

                            if (strParameter_manInfo != null && !strParameter_manInfo.Equals(string.Empty))
                            {
                                bParameterFound = true;

                                logger.Log_Info(String.Format("ManufacturerIDs '-manInfo:' found: {0}", strParameter_manInfo));

                                // split ManufacturerIDs to list
                                string [] manInfos = StringUtil.SeperateString(strParameter_manInfo, ';');
                                // Without any "-manInfo:" argument the list stays null, and every
                                // part with a ManufacturerID passes the filter below.
                                if (manInfos != null && manInfos.Length > 0)
                                {
                                    if (manufacturerIDs == null)
                                    {
                                        manufacturerIDs = new List<string>();
                                    }
                                    manufacturerIDs.AddRange(manInfos);
                                    logger.Log_Info(String.Format("ManufacturerIDs '-manInfo:': Resolving found {0} manufacturer ids", manInfos.Length));
                                }
                                else
                                {
                                    logger.Log_Info("ManufacturerIDs '-manInfo:': Resolving of following parameter failed - empty parameter");
                                }
                            }
                        }
                        if (!bParameterFound)
                        {
                            logger.Log_Info("ManufacturerIDs '-manInfo:': Following parameter not found in command line");
                        }
                    }
                }
            }

            // With no part-queue keys at all, the run ends with a message before anything is read.
            if (partInqueueMetaKeys == null || partInqueueMetaKeys.Count == 0)
            {
                string strMessage = MultiLanguageUtil.TranslateStringID("Connect_PartInqueueEmpty", "Part inqueue is empty. 3SConnect will be closed.");
                CustomMessageBox.ShowMessageBox(strMessage,
                                                              Globals.TranslatedAppName,
                                                              InformationBoxButtons.OK,
                                                              InformationBoxIcon.Error);
                return;
            }

            // ReadPartItems receives every collected key; a null or empty result skips the rest of
            // the method without showing any message.
            List<PartItem> checkedParts = PartItemWriter.ReadPartItems(partInqueueMetaKeys);
            
            // filter parts by ManufacturerIDs
            if (checkedParts != null && checkedParts.Count > 0)
            {
                // without ManufacturerIDs all parts are kept in the collection
                List<PartItem> partCollection = new List<PartItem>();

                // A part is kept only if it is non-null and has a non-empty ManufacturerID. When
                // manufacturer IDs were given, it must also satisfy StringMatch.Matches for at
                // least one of them, and checking stops at the first hit. A part without a
                // ManufacturerID is dropped even when no IDs were given.
                foreach(PartItem tmpPart in checkedParts)
                {
                    // ignore null as well
                    if(tmpPart != null)
                    {
                        string tmp_manID = tmpPart.ManufacturerID;

                        // ignore without ManufacturerID
                        if (tmp_manID != null && !tmp_manID.Equals(string.Empty))
                        {
                            bool bIncludeInCollection = false;
                            if (manufacturerIDs != null && manufacturerIDs.Count > 0)
                            {
                                foreach (string tmp_manInfo in manufacturerIDs)
                                {
                                    if (Sylenix.Utils.StringMatch.Matches(tmp_manID, tmp_manInfo))
                                    {
                                        bIncludeInCollection = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                bIncludeInCollection = true;
                            }

                            // add to collection
                            if (bIncludeInCollection)
                            {
                                partCollection.Add(tmpPart);
                            }
                        }
                    }
                }

                // Only the filtered parts are written back and shown, so dropped parts appear in
                // neither the written collection nor the dialog.
                if (partCollection.Count > 0)
                {
                    // write back as .fmp collection part inqueue
                    PartItemWriter.WritePartItemInfos(partCollection);

                    PartSelectionWindow psWindow = new PartSelectionWindow(partCollection);
                    // ShowDialog blocks until the window closes; control then returns through the
                    // constructor to the finally block and Shutdown.
                    psWindow.ShowDialog();
                }
                else
                {
                    // The empty-queue message is reused when parts were read but none passed the
                    // filter.
                    string strMessage = MultiLanguageUtil.TranslateStringID("Connect_PartInqueueEmpty", "Part inqueue is empty. 3SConnect will be closed.");
                    CustomMessageBox.ShowMessageBox(strMessage,
                                                                  Globals.TranslatedAppName,
                                                                  InformationBoxButtons.OK,
                                                                  InformationBoxIcon.Error);                    
                }
            }
        }
    }
}

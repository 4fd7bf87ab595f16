using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using zalviNor;
using zalviNor.Settings;
using zalviNor.Utilities;
using Xunit;

namespace zalviNor.Tests
{
    public class ZalviNorTests
    {
        [Fact]
        public void AppSettings_ComeBackFromTheFileAndAreSaved()
        {
            // The programs keep settings.xml in the user's data folder of their app name; AppSettings
            // holds one instance per process, so this is the only test that initializes it.
            string home = Path.Combine(Path.GetTempPath(), "zalviNorTestsHome");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            // Mono cannot read folder ACLs, so the folder check reports an error box: it answers at
            // once, and its owner is set because a test has no WPF main window.
            Environment.SetEnvironmentVariable(InfoBox.InformationBox.NonInteractiveVariable, "1");
            InfoBox.InformationBoxForm.WndNative = new System.Windows.Forms.NativeWindow();
            string folder = Globals.GetAppUserDataPath("zalviNorTests");
            string file = Path.Combine(folder, "settings.xml");
            try
            {
                File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<renveDorSettings><language>german</language><expWarnDays>7</expWarnDays></renveDorSettings>");
                AppSettings.Initialize("renveDor", "zalviNorTests");

                Assert.Equal("german", AppSettings.Instance.Get("language"));
                Assert.Equal(7, UserActionRecordings.GetAsInt("expWarnDays", 14));
                Assert.Equal(14, UserActionRecordings.GetAsInt("language", 14));

                // A settings dialog that is cancelled leaves the values as they were.
                AppSettings.Instance.StartTransaction();
                AppSettings.Instance.Set("language", "french");
                AppSettings.Instance.RollbackTransaction();
                Assert.Equal("german", AppSettings.Instance.Get("language"));

                AppSettings.Instance.Set("language", "english");
                UserActionRecordings.SetFromFloating("paramTolerance", 0.05, 3);
                AppSettings.Instance.Save();

                XmlDocument saved = new XmlDocument();
                saved.Load(file);
                Assert.Equal("renveDorSettings", saved.DocumentElement.Name);
                Assert.Equal("english", saved.DocumentElement["language"].InnerText);
                Assert.Equal("0.050", saved.DocumentElement["paramTolerance"].InnerText);
                Assert.Equal(0.05, UserActionRecordings.GetAsFloating("paramTolerance", 1.0));
            }
            finally
            {
                Directory.Delete(folder, true);
                if (Directory.Exists(home))
                    Directory.Delete(home, true);
            }
        }

        [Fact]
        public void MultiLanguageUtil_TranslatesFromTheLanguageFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "zalviNorLanguage");
            Directory.CreateDirectory(Path.Combine(dir, "English"));
            Directory.CreateDirectory(Path.Combine(dir, "German"));
            Directory.CreateDirectory(Path.Combine(dir, "Images"));
            try
            {
                File.WriteAllText(Path.Combine(dir, "English", "language.loc"), "General_Close=Close\n", Encoding.UTF8);
                File.WriteAllText(Path.Combine(dir, "German", "language.loc"), "# Deutsch\nGeneral_Close=Schließen\n", Encoding.Unicode);

                MultiLanguageUtil.SetLanguage(dir + Path.DirectorySeparatorChar, "language.loc", "german");

                Assert.Equal("Schließen", MultiLanguageUtil.TranslateStringID("General_Close", "Close"));
                Assert.Equal("Schließen", MultiLanguageUtil.TranslateStringID("General_Close|Close"));
                Assert.Equal("Not translated", MultiLanguageUtil.TranslateStringID("General_Missing|Not translated"));
                Assert.Equal("German", MultiLanguageUtil.SelectedLanguage.EnglishName);
                // The settings page offers the languages that have a file; other folders are no language.
                List<string> names = MultiLanguageUtil.GetSupportedLanguages().ConvertAll(l => l.EnglishName);
                Assert.Equal(new[] { "English", "German" }, names);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}

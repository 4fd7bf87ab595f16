/*
 * Runs the licence center's jobs with no dongle present and a registration service that refuses:
 * LAN settings and the dongle list, the text of licence rows, importing an update file, checking
 * and sending the registration form, and the language and base product settings. xUnit builds the
 * Settings fixture once before the class's first test and disposes it after the last. Every test
 * therefore writes to the same AppSettings, and keys set by one test stay set for the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CodeMeterTools;
using renveDor.DataHandling;
using Sylenix.Registration;
using zalviNor.Settings;
using Xunit;

namespace renveDor.Tests
{
    /// <summary>
    /// The licence center's jobs through its own data classes over the refusing CodeMeter and
    /// registration stand-ins. Its pages and UserRegistration (wait cursor) need WPF, which Mono
    /// does not have; the 009/005 calls beneath them are tested in Licensing.Tests.
    /// </summary>
    public class LicenceCenterTests : IClassFixture<LicenceCenterTests.Settings>
    {
        /// <summary>
        /// The dongle id passed to the update import and to both registration calls.
        /// </summary>
        private const string Dongle = "3-1234567";

        /// <summary>
        /// The settings of the licence center (AppSettings, one per process) in a folder of its own;
        /// message boxes answer at once and have an owner, as a test has no WPF main window.
        /// </summary>
        public class Settings : IDisposable
        {
            private readonly string home = Path.Combine(Path.GetTempPath(), "renveDorTestsHome");

            public Settings()
            {
                // XDG_CONFIG_HOME is the standard variable for a user's configuration folder. It
                // is set before AppSettings.Initialize, so the settings opened there lie under
                // home, which Dispose removes with all its contents.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
                Environment.SetEnvironmentVariable(InfoBox.InformationBox.NonInteractiveVariable, "1");
                InfoBox.InformationBoxForm.WndNative = new System.Windows.Forms.NativeWindow();
                AppSettings.Initialize("renveDor", "SelneFen");
            }

            public void Dispose()
            {
                // Directory.Delete throws when the folder does not exist, for example when nothing
                // was ever written to it.
                if (Directory.Exists(home))
                    Directory.Delete(home, true);
            }
        }

        [Fact]
        public void DongleList_ReadsLocalAndLanDongles_AndFindsNone()
        {
            // Settings are stored as strings: GetLanProperties turns "TRUE" into lan = true and
            // returns lanname as the server.
            AppSettings.Instance.Set("accesslan", "TRUE");
            AppSettings.Instance.Set("lanname", "localhost");
            bool lan;
            string server;
            renveDor.Globals.GetLanProperties(out lan, out server);
            Assert.True(lan);
            Assert.Equal("localhost", server);

            // No dongle is found locally or on the localhost server, so the product list stays
            // empty.
            Assert.Empty(FMProductItem.CurrentFMProducts);
        }

        [Fact]
        public void LicenceRows_ShowFeatureMapAndUpdateState()
        {
            // Worked numbers: FeatureMap 0x15 is binary 10101, with bits 0, 2 and 4 set, hence
            // "0;2;4". ProductCode 0x00020005 has 2 in its upper 16 bits and 5 in its lower 16
            // bits, hence "2_5". LicenseQuantity 5 gives "n:5".
            UserLicenseInformation licence = new UserLicenseInformation { TicketID = "T-1", ProductCode = 0x00020005, FeatureMap = 0x15, LicenseQuantity = 5 };

            TicketData row = new TicketData(licence, CMTools_ExternAPI.eTicketUpdate.ERR);
            Assert.Equal("rx", row.Permissions);
            Assert.Equal("n:5", row.Network);
            Assert.Equal("0;2;4", row.DisplayFeatureMap);
            Assert.Equal("2_5", row.DisplayProductCode);
            Assert.Equal("None", row.ExpirationDate);
            // The update state only adds a suffix to the id in TicketGroup: ERR gives "Error while
            // updating", TUPD_ACC_CREDITED gives "Activated", and no state leaves the bare id.
            Assert.Equal("T-1 - Error while updating", row.TicketGroup);
            Assert.Equal("T-1 - Activated", new TicketData(licence, CMTools_ExternAPI.eTicketUpdate.TUPD_ACC_CREDITED).TicketGroup);
            Assert.Equal("T-1", new TicketData(licence).TicketGroup);
        }

        [Fact]
        public void AdvancedTools_UpdateFileIsNotImported_AndNoReceiptWritten()
        {
            // GetTempFileName creates an empty file, so the import is given a file that exists but
            // holds no update.
            string update = Path.GetTempFileName();
            string receipt = update + ".WibuCmRaC";
            try
            {
                CommonMessage result = CMTools_ExternAPI.ImportDongleUpdateFromFileAndExportToReceipt(update, receipt, Dongle);
                Assert.Equal(1, result.Code);
                Assert.False(File.Exists(receipt));
            }
            finally
            {
                // Only the update file needs removing, as the receipt is asserted never to be
                // created.
                File.Delete(update);
            }
        }

        [Fact]
        public void Registration_FormDataIsSentAndRefused()
        {
            List<Salutation> salutations = renveDor.Globals.GetTranslatedSalutations();
            Assert.Equal(new[] { "Mr", "Ms", "Miss", "Mrs" }, salutations.ConvertAll(s => s.ToString()));

            string message;
            // A CRM record with only the dongle id set. Validate reports the missing fields one
            // per line, email before last name.
            RegistrationData empty = RegistrationData.CRMDataToRegistrationData(new CRMData { DongleID = Dongle });
            Assert.False(empty.Validate(string.Empty, out message));
            Assert.Equal("Email is mandatory." + Environment.NewLine + "Last name is empty.", message);

            // Last name and email, the two fields the empty record lacked, are filled here, and
            // the form is valid.
            RegistrationData form = new RegistrationData(null, Dongle, "Lab", salutations[0].ToString(), "", "Jo", "Doe", "", "Street 1", "", "", "Town", "", "12345", "DE", "", "jo@lab.example", true, "english", "");
            Assert.True(form.IsValid);
            CRMData crm = RegistrationData.RegistrationDataToCRMData(form);
            Assert.Equal(new[] { Dongle, "Mr", "Doe", "12345", "jo@lab.example", "english" }, new[] { crm.DongleID, crm.Salutation, crm.LastName, crm.Zipcode, crm.Email, crm.LangId });

            // For the length of the using block, a local registration server answers at the
            // library's BaseURL. It refuses both the registration and the verification code, and
            // each call returns 1.
            using (new RegistrationServer.RegistrationServer(Sylenix.Registration.Globals.Instance().BaseURL))
            {
                Assert.Equal(1, RegAPICall.EnterRegistrationForDongle(Dongle, crm, "english", false, out message));
                Assert.Equal(RegistrationServer.RegistrationServer.RefusalText, message);
                Assert.Equal(1, RegAPICall.EnterVerificationCodeForDongle(Dongle, "1234", out message));
            }
        }

        [Fact]
        public void Settings_LanguageAndBaseProducts()
        {
            // The stored value is the lower-case key; Globals.Language turns it into a language
            // whose English name is German.
            AppSettings.Instance.Set("language", "german");
            Assert.Equal("German", renveDor.Globals.Language.EnglishName);

            // The product list of the maker stays unread, so classes are named by their number;
            // with no dongle found, the stored base products are not written back.
            Assert.Equal("3", ProductStructure.GetInstance().GetProductClassNameFromID(3));
            // A semicolon-separated list with a trailing separator, holding two entries.
            AppSettings.Instance.Set("baseproduct", "3105;2001;");
            FMProductItem.CheckBaseProductMapping();
            Assert.Equal("", AppSettings.Instance.Get("baseproduct"));
        }
    }
}

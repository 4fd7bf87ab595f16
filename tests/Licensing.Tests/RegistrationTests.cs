/*
 * Checks the registration calls against a local server that refuses them, and against an address
 * where no server listens. The first test starts the server at the current BaseURL and stops it
 * when the using block ends. The second test points BaseURL at a free loopback port and restores
 * the old value in finally, so later tests see the original setting.
 */
using Sylenix.Registration;
using Xunit;

namespace Licensing.Tests
{
    /// <summary>
    /// Registration calls of Sylenix.Registration against the refusing registration server
    /// stand-in, started at the BaseURL setting, and against no server at all.
    /// </summary>
    public class RegistrationTests
    {
        [Fact]
        public void RegistrationCalls_AreRefusedWithTheServiceErrorCode()
        {
            // The server exists only for this block, so every call inside it reaches the server at
            // BaseURL.
            using (new RegistrationServer.RegistrationServer(Globals.Instance().BaseURL))
            {
                string address, errorMsg;
                // A refusal gives code 1, passes the server's RefusalText through as errorMsg and
                // sets address to an empty string, not null.
                Assert.Equal(1, RegAPICall.ReadIpAddress(out address, out errorMsg));
                Assert.Equal(RegistrationServer.RegistrationServer.RefusalText, errorMsg);
                Assert.Equal("", address);

                bool available;
                Assert.Equal(1, RegAPICall.RegistrationForDongleAvailable("3-1234567", "", out available, out errorMsg));
                Assert.False(available);

                Assert.Equal(1, RegAPICall.EnterRegistrationForProductId("T-1", new CRMData(), out errorMsg));

                CRMData crm;
                Assert.Equal(1, RegAPICall.ReadRegistrationForDongle("3-1234567", "", out crm, out errorMsg));
                // After the refusal crm can still be read, but it carries no DongleID.
                Assert.Null(crm.DongleID);
            }
        }

        [Fact]
        public void RegistrationCall_WithNoServer_GivesNoServerConnection()
        {
            string baseUrl = Globals.Instance().BaseURL;
            // FreePort gives a port with no listener, so the call below fails to connect instead
            // of being refused.
            Globals.Instance().BaseURL = "http://localhost:" + DongleTests.FreePort() + "/";
            try
            {
                string address, errorMsg;
                Assert.Equal((int)RegistrationDevicesStatus.RDS_ErrorNoServerConnection, RegAPICall.ReadIpAddress(out address, out errorMsg));
                // The error text names the URL it tried, so this assertion must read BaseURL
                // before finally restores it.
                Assert.Contains("URL: " + Globals.Instance().BaseURL, errorMsg);
            }
            finally
            {
                Globals.Instance().BaseURL = baseUrl;
            }
        }
    }
}

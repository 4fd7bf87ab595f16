/*
 * Exercises the dongle licensing API when no box answers: reading serials, licences and tickets,
 * the ticket entry, return and update jobs, a portal ticket search and LED blinking. Each test
 * checks the result code and what the out parameters hold afterwards. FreePort supplies a loopback
 * port with nothing listening on it, and RegistrationTests also uses it to make connections fail.
 * The tests share only the fixed serial Dongle, though the search test changes the API's address
 * through SetIpAddress.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using CodeMeterTools;
using Xunit;

namespace Licensing.Tests
{
    /// <summary>
    /// The licence jobs of CodeMeterTools over the refusing CodeMeter stand-in.
    /// </summary>
    public class DongleTests
    {
        /// <summary>
        /// The serial passed to every per-box call; no box with this serial answers in these tests.
        /// </summary>
        private const string Dongle = "3-1234567";

        /// <summary>
        /// Binding to port 0 lets the OS choose a free port. The listener is stopped at once, so
        /// the port number is known but nothing accepts on it, and a connection to it is refused.
        /// </summary>
        internal static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void ReadingDongles_FindsNoSerialsLicencesOrTickets()
        {
            string[] local, lan;
            // Code 1 comes with both out arrays left null, while the network reader below returns
            // an empty collection rather than null.
            CommonMessage serials = CMTools_ExternAPI.ReadSerialsFromConnectedCmBoxes(true, "localhost", out local, out lan);
            Assert.Equal(1, serials.Code);
            Assert.Null(local);
            Assert.Null(lan);
            Assert.Empty(CMTools_FM.ReadSerialsFromConnectedCmBoxes_Network("localhost"));

            List<UserLicenseInformation> licenses;
            // Licence reads report code 0 yet leave the list null, through both the local and the
            // network overload, so the code alone does not show that licences were found.
            Assert.Equal(0, CMTools_ExternAPI.ReadLicenseInfosFromDongle(Dongle, Globals.FM_FirmCode, out licenses).Code);
            Assert.Null(licenses);
            Assert.Equal(0, CMTools_ExternAPI.ReadLicenseInfosFromDongle(Dongle, Globals.FM_FirmCode, true, "localhost", out licenses).Code);
            Assert.Null(licenses);

            List<string> tickets;
            // Unlike the licence reads, ticket reads hand back an empty list rather than null,
            // again with code 0.
            Assert.Equal(0, CMTools_ExternAPI.ReadTicketIdentificationsFromDongle(Dongle, out tickets).Code);
            Assert.Empty(tickets);
            Assert.Equal(0, CMTools_ExternAPI.ReadTicketIdentificationsFromDongle(Dongle, true, "localhost", out tickets).Code);
            Assert.Empty(tickets);
        }

        [Fact]
        public void TicketJobs_EndInTheirErrorCodes()
        {
            // The box can't be opened, so no context is read and no licence written.
            Assert.Equal(5, CMTools_ExternAPI.EnterTicket("T-1", Dongle).Code);
            // ReturnTicket and UpdateDongle report their own enum values. UpdateDongle still sets
            // updates to an empty dictionary, not null.
            Assert.Equal((int)CMTools_ExternAPI.eTicketReturnResult.FAILED_RETURN, CMTools_ExternAPI.ReturnTicket("T-1", Dongle).Code);
            Dictionary<string, CMTools_ExternAPI.eTicketUpdate> updates;
            Assert.Equal((int)CMTools_ExternAPI.eUpdateDongleResult.FAILED_DONGLE_CONTEXT, CMTools_ExternAPI.UpdateDongle(Dongle, out updates).Code);
            Assert.Empty(updates);
            // The test assembly serves as a file that exists but holds no dongle update, and the
            // import answers it with code 1.
            Assert.Equal(1, CMTools_ExternAPI.ImportDongleUpdateFromFile(typeof(DongleTests).Assembly.Location, Dongle, out string context).Code);
            // An empty serial gives code 1 here, not the 5 of a serial whose box can't be opened.
            // An empty ticket number gives TICKET_NO_INVALID.
            Assert.Equal(1, CMTools_ExternAPI.EnterTicket("T-1", "").Code);
            Assert.Equal((int)CMTools_ExternAPI.eTicketReturnResult.TICKET_NO_INVALID, CMTools_ExternAPI.ReturnTicket("", Dongle).Code);
        }

        [Fact]
        public void SearchTicket_WithThePortalAbsent_GivesNoConnection()
        {
            // With the address pointing at a port nobody listens on, the search can't connect. The
            // result carries FORCE_LEGACY, type "NoConnection" and a null ticket.
            CMTools_ExternAPI.SetIpAddress("localhost:" + FreePort());
            JsonGetTicketInformationResult ticket;
            CommonMessage result = CMTools_ExternAPI.SearchTicket("T-1", out ticket);
            Assert.Equal((int)CodeMeterToolsExtern.CMToolsExtern_ResultCode.FORCE_LEGACY, result.Code);
            Assert.Equal("NoConnection", result.Type);
            Assert.Null(ticket);
        }

        [Fact]
        public void DongleBlink_OnAnAbsentBox_DoesNothing()
        {
            // Neither an absent box nor a malformed serial makes the blink call throw, and that is
            // all these two calls check.
            CMTools_FM.ProgramDongleBlink(Dongle, CMTools_FM.eDongleLED.Green);
            CMTools_FM.ProgramDongleBlink("not a serial", CMTools_FM.eDongleLED.None);
            // The API's blink call still reports code 0 for the absent box.
            Assert.Equal(0, CMTools_ExternAPI.PerformDongleBlink(Dongle).Code);
        }
    }
}

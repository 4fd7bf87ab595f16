using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using CodeMeter;
using Newtonsoft.Json;

namespace CodeMeterTools
{
    /// <summary>
    /// Base of CMTools_FM: reads and programs CmContainers through the CodeMeter runtime (serials,
    /// licences, context and update buffers) and talks to the licence portal at IpAddress. A box is
    /// named "mask-serial", e.g. "3-1234567".
    /// </summary>
    public class CMTools
    {
        /// <summary>
        /// Outcome of a portal call. HandleJsonReturnType puts its name into the message type.
        /// </summary>
        public enum eJsonResult
        {
            OK,
            ServerError,
            NoConnection
        }

        /// <summary>
        /// Status of a portal call: the portal's error text (or the connection error) and the
        /// outcome.
        /// </summary>
        public class MessageObject
        {
            public string Message;
            public eJsonResult JsonResult;
        }

        protected static CodeMeter.Api cmApi;
        protected static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Address of the licence portal (host, host:port or a URL), as the registration server
        /// reports it; set through CMTools_ExternAPI.SetIpAddress.
        /// </summary>
        public static string IpAddress;

        #region -- CmContainer

        public static ushort BoxMaskFromCmBoxSerial(string cmBoxSerial)
        {
            ushort boxMask;
            string[] parts = SplitCmBoxSerial(cmBoxSerial);
            return (parts != null && ushort.TryParse(parts[0], out boxMask)) ? boxMask : (ushort)0;
        }

        public static uint SerialNumberFromCmBoxSerial(string cmBoxSerial)
        {
            uint serial;
            string[] parts = SplitCmBoxSerial(cmBoxSerial);
            return (parts != null && uint.TryParse(parts[1], out serial)) ? serial : 0;
        }

        private static string[] SplitCmBoxSerial(string cmBoxSerial)
        {
            string[] parts = (cmBoxSerial ?? string.Empty).Trim().Split('-');
            return parts.Length == 2 ? parts : null;
        }

        /// <summary>
        /// Access to the box itself; null when the serial is not of the form "mask-serial".
        /// Creates the runtime API on first use.
        /// </summary>
        public static CodeMeter.CmAccess2 CreateCmAccess2(string cmBoxSerial)
        {
            if (cmApi == null)
                cmApi = new CodeMeter.Api();

            uint serial = SerialNumberFromCmBoxSerial(cmBoxSerial);
            if (serial == 0)
                return null;

            CodeMeter.CmAccess2 access = new CodeMeter.CmAccess2();
            access.BoxMask = BoxMaskFromCmBoxSerial(cmBoxSerial);
            access.SerialNumber = serial;
            return access;
        }

        /// <summary>
        /// Access to the firm item firmCode of the box.
        /// </summary>
        public static CodeMeter.CmAccess2 CreateCmAccess2(string cmBoxSerial, uint firmCode)
        {
            CodeMeter.CmAccess2 access = CreateCmAccess2(cmBoxSerial);
            if (access != null)
                access.FirmCode = firmCode;
            return access;
        }

        /// <summary>
        /// Access to the licence licid of the firm item.
        /// </summary>
        public static CodeMeter.CmAccess2 CreateCmAccess2(string cmBoxSerial, uint firmCode, LicenseIdentifier licid)
        {
            CodeMeter.CmAccess2 access = CreateCmAccess2(cmBoxSerial, firmCode);
            if (access != null && licid != null)
            {
                access.ProductCode = licid.ProductCode;
                access.ProductItemReference = licid.ProductItemReference;
            }
            return access;
        }

        /// <summary>
        /// Logs a message of a CMTools call under the name of its source.
        /// </summary>
        public static void HandleMessage(CommonMessage message, string source)
        {
            if (message == null)
                return;
            if (message.Code != 0)
                logger.Error("{0}: {1}", source, message.Text);
            else
                logger.Info("{0}: {1}", source, message.Text);
        }

        /// <summary>
        /// Serials ("mask-serial") of the boxes at this machine. Throws when the runtime can't be
        /// opened.
        /// </summary>
        public static string[] ReadSerialsFromConnectedCmBoxes()
        {
            if (cmApi == null)
                cmApi = new CodeMeter.Api();

            CodeMeter.CmAccess2 access = new CodeMeter.CmAccess2();
            access.Ctrl |= CmAccess.Option.NoUserLimit;
            HCMSysEntry hCMSysEntry = cmApi.CmAccess2(CmAccessOption.Local, access);
            if (hCMSysEntry == null)
                throw new InvalidOperationException(cmApi.CmGetLastErrorText());

            List<string> serials = new List<string>();
            foreach (CmBoxInfo box in (CmBoxInfo[])cmApi.CmGetBoxes(hCMSysEntry, CmGetBoxesOption.AllPorts))
            {
                serials.Add(box.BoxMask + "-" + box.SerialNumber);
            }
            cmApi.CmRelease(hCMSysEntry);

            return serials.ToArray();
        }

        /// <summary>
        /// Licences of the firm item at the local box, with their product item options in Data
        /// (type 1024 as UTF-16, others as ASCII, NULs removed); null when the firm item can't be
        /// opened. Licences that can't be opened are left out.
        /// </summary>
        public static List<UserLicenseInformation> ListLicenses(string cmBoxSerial, uint firmCode)
        {
            CodeMeter.CmAccess2 access = CreateCmAccess2(cmBoxSerial, firmCode);
            HCMSysEntry hCMSysEntry = cmApi.CmAccess2(CmAccessOption.Local, access);
            if (hCMSysEntry == null)
            {
                logger.Error("ListLicenses(): {0}", cmApi.CmGetLastErrorText());
                return null;
            }

            CmBoxInfo cmBox = new CmBoxInfo();
            cmBox.BoxMask = BoxMaskFromCmBoxSerial(cmBoxSerial);
            cmBox.SerialNumber = SerialNumberFromCmBoxSerial(cmBoxSerial);

            List<UserLicenseInformation> licenseInfos = new List<UserLicenseInformation>();
            foreach (CmBoxEntry2 entry in (CmBoxEntry2[])cmApi.CmGetBoxContents2(hCMSysEntry, CmGetBoxContentsOption.CBC_GBC_BoxEntries2Only, firmCode, cmBox))
            {
                HCMSysEntry hLicense = cmApi.CmAccess2(CmAccessOption.Local, CreateCmAccess2(cmBoxSerial, firmCode, new LicenseIdentifier(entry.ProductCode, entry.ProductItemRef)));
                if (hLicense == null)
                    continue;

                UserLicenseInformation licenseInfo = new UserLicenseInformation();
                licenseInfo.LicenseID = new LicenseIdentifier(entry.ProductCode, entry.ProductItemRef);
                licenseInfo.FeatureMap = entry.FeatureMap;
                licenseInfo.UnitCounter = entry.UnitCounter;
                licenseInfo.LicenseQuantity = entry.LicenseQuantity;
                licenseInfo.ActivationTime = entry.ActivationTime.GetDateTime().ToString();
                licenseInfo.ExpirationTime = entry.ExpirationTime.GetDateTime().ToString();
                licenseInfo.MaintenancePeriodStart = entry.MaintenancePeriodStart.GetDateTime().ToString();
                licenseInfo.MaintenancePeriodEnd = entry.MaintenancePeriodEnd.GetDateTime().ToString();

                foreach (CmEntryData data in (CmEntryData[])cmApi.CmGetInfo(hLicense, CmGetInfoOption.EntryData))
                {
                    Encoding encoding = (data.Ctrl == 1024) ? Encoding.Unicode : Encoding.ASCII;
                    licenseInfo.Data.Add(new EntryData(data.Ctrl, encoding.GetString(data.Data).Replace("\0", "")));
                }
                licenseInfos.Add(licenseInfo);
                cmApi.CmRelease(hLicense);
            }
            cmApi.CmRelease(hCMSysEntry);

            return licenseInfos;
        }

        /// <summary>
        /// Distinct ticket IDs (option type 512) of the licences at the local box, trimmed; empty
        /// when there are none. featureCode is not used, as in the network variant.
        /// </summary>
        public static string[] ReadTicketIdentificationsFromDongle(string cmBoxSerial, uint firmCode, uint featureCode)
        {
            List<string> tickets = new List<string>();
            List<UserLicenseInformation> licenses = ListLicenses(cmBoxSerial, firmCode);
            if (licenses != null)
            {
                foreach (UserLicenseInformation license in licenses)
                {
                    foreach (EntryData data in license.Data)
                    {
                        string ticket = (data.ID == 512) ? data.Value.Trim() : null;
                        if (!string.IsNullOrEmpty(ticket) && !tickets.Contains(ticket))
                            tickets.Add(ticket);
                    }
                }
            }
            return tickets.ToArray();
        }

        /// <summary>
        /// Remote context of the firm item at the box; empty when the box holds no such firm item
        /// (CMTools_FM then asks GetNewContextBuffer).
        /// </summary>
        public static string GetContextBuffer(string cmBoxSerial, uint firmCode)
        {
            CodeMeter.CmAccess2 access = CreateCmAccess2(cmBoxSerial, firmCode);
            if (access == null)
                return string.Empty;
            access.Ctrl |= CmAccess.Option.NoUserLimit;

            HCMSysEntry hCMSysEntry = cmApi.CmAccess2(CmAccessOption.Local, access);
            if (hCMSysEntry == null)
            {
                HandleMessage(new CommonMessage(1, cmApi.CmGetLastErrorText(), ""), "GetContextBuffer()");
                return string.Empty;
            }

            byte[] context = cmApi.CmGetRemoteContextBuffer(hCMSysEntry, firmCode);
            cmApi.CmRelease(hCMSysEntry);
            return Encoding.UTF8.GetString(context);
        }

        /// <summary>
        /// Remote context of the box for a firm item it does not hold yet. Throws when the box
        /// can't be opened.
        /// </summary>
        public static string GetNewContextBuffer(string cmBoxSerial, uint firmCode)
        {
            HCMSysEntry hCMSysEntry = AccessBox(cmBoxSerial);
            byte[] context = cmApi.CmGetRemoteContextBuffer(hCMSysEntry, firmCode);
            cmApi.CmRelease(hCMSysEntry);
            return Encoding.UTF8.GetString(context);
        }

        /// <summary>
        /// Writes an update (from the portal or an update file) into the box. Throws when the box
        /// can't be opened or the runtime rejects the update.
        /// </summary>
        public static void ActivateLicense(string cmBoxSerial, uint firmCode, string updateContext)
        {
            HCMSysEntry hCMSysEntry = AccessBox(cmBoxSerial);
            bool written = cmApi.CmSetRemoteUpdateBuffer(hCMSysEntry, Encoding.UTF8.GetBytes(updateContext ?? string.Empty));
            string error = cmApi.CmGetLastErrorText();
            cmApi.CmRelease(hCMSysEntry);
            if (!written)
                throw new InvalidOperationException(string.Format("ActivateLicense() for firm code {0}: {1}", firmCode, error));
        }

        /// <summary>
        /// Opens the box itself (firm code 0, no user limit); throws when that fails.
        /// </summary>
        private static HCMSysEntry AccessBox(string cmBoxSerial)
        {
            CodeMeter.CmAccess2 access = CreateCmAccess2(cmBoxSerial);
            if (access == null)
                throw new ArgumentException(string.Format("Invalid CmContainer serial '{0}'", cmBoxSerial));
            access.Ctrl |= CmAccess.Option.NoUserLimit;

            HCMSysEntry hCMSysEntry = cmApi.CmAccess2(CmAccessOption.Local, access);
            if (hCMSysEntry == null)
                throw new InvalidOperationException(string.Format("CmContainer {0}: {1}", cmBoxSerial, cmApi.CmGetLastErrorText()));
            return hCMSysEntry;
        }

        #endregion

        #region -- Licence portal

        /// <summary>
        /// True when the portal refused the call or could not be reached.
        /// </summary>
        public static bool IsServerError(MessageObject messageObject)
        {
            return messageObject != null && messageObject.JsonResult != eJsonResult.OK;
        }

        public static JsonGetTicketInformationResult GetTicketInformation(string ticketID, out MessageObject messageObject)
        {
            JsonGetTicketInformation reply = CallPortal<JsonGetTicketInformation>("GetTicketInformation",
                new { TicketIdentification = ticketID }, out messageObject);
            return (reply != null) ? reply.Result : null;
        }

        /// <summary>
        /// Update context that activates the ticket's licences in the box whose context is given.
        /// </summary>
        public static string GetLicensesForActivation(string ticketID, uint firmCode, string contextBuffer, out MessageObject messageObject)
        {
            return GetUpdateContext("GetLicensesForActivation", ticketID, firmCode, contextBuffer, out messageObject);
        }

        /// <summary>
        /// Update context with the ticket's changes since the given context; empty when there are
        /// none.
        /// </summary>
        public static string GetLicensesForUpdate(string ticketID, uint firmCode, string contextBuffer, out MessageObject messageObject)
        {
            return GetUpdateContext("GetLicensesForUpdate", ticketID, firmCode, contextBuffer, out messageObject);
        }

        private static string GetUpdateContext(string function, string ticketID, uint firmCode, string contextBuffer, out MessageObject messageObject)
        {
            JsonGetLicenses reply = CallPortal<JsonGetLicenses>(function,
                new { TicketIdentification = ticketID, FirmCode = firmCode, Context = contextBuffer }, out messageObject);
            return (reply != null && reply.Result != null) ? reply.Result.UpdateContext : null;
        }

        /// <summary>
        /// Returns the ticket's licences to the portal; the reply is the update context that
        /// removes them from the box.
        /// </summary>
        public static string ReturnLicense(string ticketID, uint firmCode, string contextBuffer, out MessageObject messageObject)
        {
            JsonReturnLicenses reply = CallPortal<JsonReturnLicenses>("ReturnLicenses",
                new { TicketIdentification = ticketID, FirmCode = firmCode, Context = contextBuffer }, out messageObject);
            return (reply != null && reply.Result != null) ? reply.Result.UpdateContext : null;
        }

        /// <summary>
        /// Confirms to the portal that the box now holds the given context.
        /// </summary>
        public static bool SendReceipt(string ticketID, string contextBuffer, out MessageObject messageObject)
        {
            JsonConfirmLicenseUpdate reply = CallPortal<JsonConfirmLicenseUpdate>("ConfirmLicenseUpdate",
                new { TicketIdentification = ticketID, Context = contextBuffer }, out messageObject);
            return reply != null && reply.Result != null && reply.Result.Status;
        }

        /// <summary>
        /// POSTs the request as JSON to IpAddress/function and reads the reply. No address, no
        /// connection or an HTTP error give NoConnection; an unreadable reply or a ReturnCode
        /// below 0 give ServerError with the portal's ErrorText.
        /// </summary>
        private static T CallPortal<T>(string function, object request, out MessageObject messageObject) where T : JsonMessage
        {
            messageObject = new MessageObject();
            if (string.IsNullOrEmpty(IpAddress))
            {
                messageObject.JsonResult = eJsonResult.NoConnection;
                messageObject.Message = "The address of the license portal is not known.";
                return null;
            }

            string address = IpAddress.Trim().TrimEnd('/');
            if (address.IndexOf("://", StringComparison.Ordinal) < 0)
                address = "http://" + address;

            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    client.Encoding = Encoding.UTF8;
                    T reply = JsonConvert.DeserializeObject<T>(client.UploadString(address + "/" + function, "POST", JsonConvert.SerializeObject(request)));
                    if (reply == null || reply.ReturnMessage == null)
                    {
                        messageObject.JsonResult = eJsonResult.ServerError;
                        messageObject.Message = string.Format("{0}: no return message from the license portal.", function);
                        return null;
                    }
                    messageObject.Message = reply.ReturnMessage.ErrorText;
                    messageObject.JsonResult = (reply.ReturnMessage.ReturnCode < 0) ? eJsonResult.ServerError : eJsonResult.OK;
                    return reply;
                }
            }
            catch (WebException e)
            {
                messageObject.JsonResult = eJsonResult.NoConnection;
                messageObject.Message = e.Message;
            }
            catch (JsonException e)
            {
                messageObject.JsonResult = eJsonResult.ServerError;
                messageObject.Message = e.Message;
            }
            return null;
        }

        #endregion
    }
}

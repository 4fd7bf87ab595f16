namespace CodeMeterTools
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Public available calls for tools which import this dll
    /// An external Application can directly use this class to call the required
    /// functionality
    /// </summary>
    public class CMTools_ExternAPI
    {
        /// <summary>
        /// Per-ticket result that UpdateDongle reports for each ticket ID it checks. Only
        /// NoChanges, Updated and ProcessFailed are set by the code here.
        /// </summary>
        public enum eTicketUpdate
        {
            NotDefined,
            NoChanges,
            Updated,
            Activated,
            ProcessFailed,

            // Spellings the licence center uses, each the state it equals. It marks a ticket it
            // has just activated TUPD_ACC_CREDITED and shows NEW tickets opened; nothing sets
            // TO_ADD or TO_DELETE.
            NONE = NotDefined,
            NOCHANGES = NoChanges,
            TicketUpToDate = NoChanges,
            UPDATED = Updated,
            TicketUpdated = Updated,
            ACTIVATED = Activated,
            TicketActivated = Activated,
            NEW = Activated,
            TUPD_ACC_CREDITED = Activated,
            ERR = ProcessFailed,
            UpdateError = ProcessFailed,
            TO_ADD = 5,
            TO_DELETE = 6
        }

        /// <summary>
        /// Codes of UpdateDongle.
        /// </summary>
        public enum eUpdateDongleResult
        {
            SUCCESS = 0,
            DONGLE_NO_INVALID = 1,
            FAILED_READ_TICKETS = 2,
            FAILED_DONGLE_CONTEXT = 3
        }

        /// <summary>
        /// Codes of ReturnTicket.
        /// </summary>
        public enum eTicketReturnResult
        {
            SUCCESS = 0,
            DONGLE_NO_INVALID = 1,
            TICKET_NO_INVALID = 2,
            FAILED_UPDATE_CONTEXT = 3,
            FAILED_RETURN = 4
        }

        #region ExternAPI

        /// <summary>
        /// Stores the address globally in CMTools, so every later call in the process uses it until
        /// it is set again.
        /// </summary>
        public static void SetIpAddress(string ipAddress) { CMTools.IpAddress = ipAddress; }

        /// <summary>
        /// Read Serial Numbers of connected CmBoxes in local and net mode
        /// </summary>
        public static CommonMessage ReadSerialsFromConnectedCmBoxes(bool lanAccess, string server, out string[] serialsLocalOut, out string[] serialsLanOut)
        {
            // Out parameters must be assigned before any return, so both start as null. On failure
            // the caller gets null arrays, and the LAN array stays null whenever lanAccess is
            // false.
            serialsLocalOut = null;
            serialsLanOut = null;
            try
            {
                // The local read runs first, so a failure here skips the network read entirely and
                // the call returns code 1.
                serialsLocalOut = CMTools.ReadSerialsFromConnectedCmBoxes();
                if (lanAccess)
                    serialsLanOut = CMTools_FM.ReadSerialsFromConnectedCmBoxes_Network(server);
            }
            catch (Exception exc)
            {
                return new CommonMessage(1, string.Format("Failed to read Serials from connected CmBoxes: {0}", exc.Message), "ReadSerialsFromConnectedCmBoxes");
            }
            return new CommonMessage(0, "Success", "ReadSerialsFromConnectedCmBoxes");
        }

        public static CommonMessage ReadTicketIdentificationsFromDongle(string dongle, out List<string> tickets)
        {
            return ReadTicketIdentificationsFromDongle(dongle, false, string.Empty, out tickets);
        }

        /// <summary>
        /// This method will read the Ticket IDs from CmContainer, either locally or via the network.
        /// </summary>
        public static CommonMessage ReadTicketIdentificationsFromDongle(string dongle, bool lanAccess, string server, out List<string> tickets)
        {
            // The list is created before validation, so callers always receive a non-null list,
            // even when the call fails.
            tickets = new List<string>();

            if (string.IsNullOrEmpty(dongle))
            {
                return new CommonMessage(1, "Empty dongle number", "ReadTicketIdentificationsFromDongle");
            }


            try
            {
                string[] tmp;

                if (lanAccess)
                    tmp = CMTools_FM.ReadTicketIdentificationsFromDongle_Network(dongle, Globals.FM_FirmCode, Globals.FM_FeatureCode, server);
                else
                    tmp = CMTools.ReadTicketIdentificationsFromDongle(dongle, Globals.FM_FirmCode, Globals.FM_FeatureCode);

                // Null entries and repeated IDs are dropped, so each ticket appears once. This
                // matters to UpdateDongle, which uses the IDs as dictionary keys.
                if (tmp != null && tmp.Length > 0)
                {
                    foreach (string ticketId in tmp)
                    {
                        if (ticketId != null && !tickets.Contains(ticketId))
                        {
                            tickets.Add(ticketId);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                return new CommonMessage(1, string.Format("Failed to read ticket ids from dongle: {0}", exc.Message), "ReadTicketIdentificationsFromDongle");
            }
            return new CommonMessage(0, "Success", "ReadTicketIdentificationsFromDongle");
        }

        /// <summary>
        /// This overload always reads locally; the server argument is ignored because lanAccess is
        /// false.
        /// </summary>
        public static CommonMessage ReadLicenseInfosFromDongle(string dongle, uint firmCode, out List<UserLicenseInformation> licensesOut)
        {
            return ReadLicenseInfosFromDongle(dongle, firmCode, false, string.Empty, out licensesOut);
        }

        public static CommonMessage ReadLicenseInfosFromDongle(string dongle, uint firmCode, bool lanAccess, string server, out List<UserLicenseInformation> licensesOut)
        {
            licensesOut = null;
            try
            {
                if (lanAccess)
                {
                    licensesOut = CMTools_FM.ReadLicenseInfosFromDongle_Network(dongle, firmCode, server);
                }
                else
                {
                    licensesOut = CMTools_FM.ReadLicenseInfosFromDongle(dongle, firmCode);
                }
            }
            catch (Exception exc)
            {
                return new CommonMessage(1, string.Format("Failed to read license infos from dongle: {0}", exc.Message), "ReadLicenseInfosFromDongle");
            }

            return new CommonMessage(0, "Success", "ReadLicenseInfosFromDongle");
        }

        /// <summary>
        /// Get ticket details
        /// </summary>
        public static CommonMessage SearchTicket(string ticketID, out JsonGetTicketInformationResult ticketResult)
        {
            // The MessageObject carries the server status. IsServerError decides whether it
            // becomes the returned CommonMessage.
            CMTools.MessageObject no = null;
            ticketResult = null;
            if (string.IsNullOrEmpty(ticketID))
            {
                return new CommonMessage(1, "Ticket-ID is invalid", "SearchTicket");
            }

            try
            {
                ticketResult = CMTools.GetTicketInformation(ticketID, out no);
                // A server-side error returns code 404 from HandleJsonReturnType rather than an
                // exception code. ticketResult may still hold whatever GetTicketInformation
                // returned.
                if (CMTools.IsServerError(no))
                {
                    return HandleJsonReturnType(no);
                }
            }
            catch (Exception exc)
            {
                return new CommonMessage(2, string.Format("Failed to search ticket: {0}", exc.Message), "SearchTicket");
            }
            // The source name here is "UpdateDongle", not "SearchTicket", so callers that filter
            // on the source see this name on success.
            return new CommonMessage(0, "Success", "UpdateDongle");
        }

        /// <summary>
        /// This methods reads the ticket IDs of the connected CmContainer and checks for activation in Truckload
        /// </summary>
        public static CommonMessage UpdateDongle(string dongle, out Dictionary<string, eTicketUpdate> ticketUpdateMsgs)
        {
            CMTools.MessageObject no = null;
            // The dictionary holds only tickets processed before any early return. If the method
            // exits with a server error, the entries so far are still visible to the caller.
            ticketUpdateMsgs = new Dictionary<string, eTicketUpdate>();
            if (string.IsNullOrEmpty(dongle))
            {
                return new CommonMessage(1, "Dongle no. is invalid", "UpdateDongle");
            }

            try
            {
                //Read Entries in CmContainer for Ticket IDs
                string contextBufferCnt = CMTools_FM.GetContextBuffer(dongle, Globals.FM_FirmCode);
                // The context buffer is read once before the loop and refreshed after each
                // activation. This way every ticket's update request carries the container state
                // left by the previous ticket.
                List<string> testedIds;

                //Check if there are any Ticket IDs in CmContainer
                if (ReadTicketIdentificationsFromDongle(dongle, out testedIds).Code != 0)
                {
                    return new CommonMessage(2, "Failed to read tickets from dongle", "UpdateDongle");
                }

                //For each Ticket update Dongle if changes for license are available
                if (testedIds != null && testedIds.Count > 0)
                {
                    foreach (string id in testedIds)
                    {
                        if (!string.IsNullOrEmpty(id))
                        {
                            try
                            {
                                //Search for changes in Truckload
                                string licensesForUpdate = CMTools.GetLicensesForUpdate(id, Globals.FM_FirmCode, contextBufferCnt, out no);
                                // A server error on any single ticket aborts the whole loop and
                                // returns 404. Tickets not yet visited are left out of
                                // ticketUpdateMsgs.
                                if (CMTools.IsServerError(no))
                                {
                                    return HandleJsonReturnType(no);
                                }
                                else if (string.IsNullOrEmpty(licensesForUpdate))
                                {
                                    //No changes for License found
                                    ticketUpdateMsgs.Add(id, eTicketUpdate.NoChanges);
                                    // An empty update string means the server has nothing new, so
                                    // the container is left untouched and no receipt is sent.
                                    continue;
                                }
                                else
                                {
                                    //Write new License into CmContainer
                                    CMTools.ActivateLicense(dongle, Globals.FM_FirmCode, licensesForUpdate);

                                    //Write new Ticket ID into userdata field to give inform about actual ticket id
                                    WriteTicketIdIntoUData("", id, dongle);

                                    //Send receipt to Truckload after changing CmContainer
                                    contextBufferCnt = CMTools_FM.GetContextBuffer(dongle, Globals.FM_FirmCode);
                                    CMTools.SendReceipt(id, contextBufferCnt, out no);
                                    if (CMTools.IsServerError(no))
                                    {
                                        return HandleJsonReturnType(no);
                                    }
                                    ticketUpdateMsgs.Add(id, eTicketUpdate.Updated);
                                }
                            }
                            catch
                            {
                                // Any exception for one ticket is recorded as ProcessFailed and
                                // the loop moves on. A repeated ID would throw on Add, but
                                // duplicates are already removed by
                                // ReadTicketIdentificationsFromDongle.
                                ticketUpdateMsgs.Add(id, eTicketUpdate.ProcessFailed);
                            }
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                return new CommonMessage(3, string.Format("Failed to update tickets: {0}", exc.Message), "UpdateDongle");
            }
            return new CommonMessage(0, "Success", "UpdateDongle");
        }

        /// <summary>
        /// This methods enters a Ticket-ID into CmContainer
        /// </summary>
        /// <param name="ticketID"></param>
        /// <param name="dongle"></param>
        public static CommonMessage EnterTicket(string ticketID, string dongle)
        {
            // Validation returns distinct codes: 1 for the dongle, 2 for the ticket. This lets
            // callers tell which argument was rejected.
            if (string.IsNullOrEmpty(dongle))
            {
                return new CommonMessage(1, "Dongle no. is invalid", "EnterTicket");
            }

            if (string.IsNullOrEmpty(ticketID))
            {
                return new CommonMessage(2, "Ticket-ID is invalid", "EnterTicket");
            }
            CMTools.MessageObject no = null;
            try
            {
                //Read actual contextcontent for specific dongleno/firmcode
                string contextBufferCnt = CMTools_FM.GetContextBuffer(dongle, Globals.FM_FirmCode);
                // Activation needs the current container context, so an empty buffer stops the
                // call before contacting the server.
                if (string.IsNullOrEmpty(contextBufferCnt))
                {
                    return new CommonMessage(3, "Current ContextContent for given firmcode is empty", "EnterTicket");
                }

                //Search for Ticket-ID, dongle No, ContextContent, Firmcode
                string licensesForActivation = CMTools.GetLicensesForActivation(ticketID, Globals.FM_FirmCode, contextBufferCnt, out no);
                if (CMTools.IsServerError(no))
                {
                    return HandleJsonReturnType(no);
                }
                else if (string.IsNullOrEmpty(licensesForActivation))
                {
                    return new CommonMessage(4, "Update ContextContent for given Ticket-ID and firmcode is empty", "EnterTicket");
                }

                //Write License to CmContainer
                CMTools.ActivateLicense(dongle, Globals.FM_FirmCode, licensesForActivation);

                //Write new Ticket ID into userdata field to give inform about actual ticket id
                WriteTicketIdIntoUData("", ticketID, dongle);

                //Send receipt to truckload to inform that changes has been written to container
                contextBufferCnt = CMTools_FM.GetContextBuffer(dongle, Globals.FM_FirmCode);
                CMTools.SendReceipt(ticketID, contextBufferCnt, out no);
                if (CMTools.IsServerError(no))
                {
                    return HandleJsonReturnType(no);
                }
            }
            catch (Exception exc)
            {
                return new CommonMessage(5, string.Format("Failed to get ticket: {0}", exc.Message), "EnterTicket");
            }
            return new CommonMessage(0, "Success", "EnterTicket");
        }

        /// <summary>
        /// This methods reads the actual ContextContextBuffer of CmContainer and gives information to Truckload
        /// that this Ticket can be returned - Call checkout
        /// </summary>
        /// <param name="ticketID"></param>
        /// <param name="dongle"></param>
        public static CommonMessage ReturnTicket(string ticketID, string dongle)
        {
            if (string.IsNullOrEmpty(dongle))
            {
                return new CommonMessage(1, "Dongle no. is invalid", "ReturnTicket");
            }

            if (string.IsNullOrEmpty(ticketID))
            {
                return new CommonMessage(2, "Ticket-ID is invalid", "ReturnTicket");
            }
            CMTools.MessageObject no = null;
            try
            {
                //Read actual contextcontent for specific dongleno/firmcode
                string contextBufferCnt = CMTools_FM.GetContextBuffer(dongle, Globals.FM_FirmCode);

                //Call the return function on the server
                string licenseUpdate = CMTools.ReturnLicense(ticketID, Globals.FM_FirmCode, contextBufferCnt, out no);
                if (CMTools.IsServerError(no))
                {
                    return HandleJsonReturnType(no);
                }
                else if (string.IsNullOrEmpty(licenseUpdate))
                {
                    // An empty license update without a server error returns code 3, with the
                    // server's message if there is one.
                    return new CommonMessage(3, (no != null ? no.Message : string.Empty), "ReturnTicket");
                }

                //Call activateLicense after removing license from server to update license in CM
                //The Ticket will remain in the CM even if it is returned to the server
                CMTools.ActivateLicense(dongle, Globals.FM_FirmCode, licenseUpdate);

                //Send the update of the dongle to the server
                contextBufferCnt = CMTools_FM.GetContextBuffer(dongle, Globals.FM_FirmCode);
                CMTools.SendReceipt(ticketID, contextBufferCnt, out no);
                if (CMTools.IsServerError(no))
                {
                    return HandleJsonReturnType(no);
                }
            }
            catch (Exception exc)
            {
                return new CommonMessage(4, string.Format("Failed to return ticket: {0}", exc.Message), "ReturnTicket");
            }
            return new CommonMessage(0, "Success", "ReturnTicket");
        }

        /// <summary>
        /// Operates ImportDongleUpdateFromFile to apply licenses to dongle in the OFFLINE mode 
        /// and export receipt to a selected file
        /// </summary>
        public static CommonMessage ImportDongleUpdateFromFileAndExportToReceipt(string fileNameToImport, string fileNameToExport, string dongle)
        {
            try
            {
                string contextContent = string.Empty;

                //Update CmContainer in offline mode by using a fileupdate
                CommonMessage message = ImportDongleUpdateFromFile(fileNameToImport, dongle, out contextContent);
                // The receipt file is written only when the import reports code 0. Otherwise the
                // import's own message is passed through unchanged.
                if (message != null && message.Code == 0)
                {
                    //Update succeeded - write receipt into file
                    try
                    {
                        // The context returned by the import is written as the receipt. An
                        // existing file at that path is overwritten.
                        File.WriteAllText(fileNameToExport, contextContent);
                    }
                    catch
                    {
                        return new CommonMessage(2, "Export failed", "ImportDongleUpdateFromFileAndExportToReceipt");
                    }
                }
                else
                {
                    return (message != null) ? message : new CommonMessage(1, string.Format("Import failed: No message retrieved by ImportDongleUpdateFromFile()."), "ImportDongleUpdateFromFileAndExportToReceipt");
                }
            }
            catch (Exception exc)
            {
                return new CommonMessage(1, string.Format("Import failed: {0}", exc.Message), "ImportDongleUpdateFromFileAndExportToReceipt");
            }
            return new CommonMessage(0, "Success", "ImportDongleUpdateFromFileAndExportToReceipt");
        }

        /// <summary>
        /// Update CmContainer in offline mode by using a fileupdate received from Truckload server
        /// </summary>
        /// <param name="fileNameToImport"></param>
        /// <param name="dongle"></param>
        /// <param name="contextContent"></param>
        public static CommonMessage ImportDongleUpdateFromFile(string fileNameToImport, string dongle, out string contextContent)
        {
            contextContent = string.Empty;
            try
            {
                // The program info records the dongle and local time of the import, formatted with
                // the current culture.
                string programInfo = string.Format("Updating CmContainer {0} at {1}", dongle, DateTime.Now.ToString());
                contextContent = CMTools_FM.ImportUpdateFile(new FileInfo(fileNameToImport), programInfo, Globals.FM_FirmCode, dongle);
            }
            catch (Exception exc)
            {
                return new CommonMessage(1, string.Format("Failed to import file: {0}", exc.Message), "ImportDongleUpdateFromFile");
            }
            return new CommonMessage(0, "Success", "ImportDongleUpdateFromFile");
        }

        /// <summary>
        /// Export ContextBuffer to a file
        /// </summary>
        public static CommonMessage ExportDongleContextToFile(string fileNameToExport, string dongle)
        {
            try
            {
                CMTools_FM.WriteContextFile(fileNameToExport, dongle, Globals.FM_FirmCode);
            }
            catch (Exception exc)
            {
                return new CommonMessage(1, string.Format("ExportDongleContextToFile(): {0}", exc.Message), "ExportDongleContextToFile");
            }
            return new CommonMessage(0, "Success", "ExportDongleContextToFile");
        }

        /// <summary>
        /// This methods writes the new ticket id into the userdata field to show which ticket
        /// is activated in CmContainer - UserData has a maximum length of 16 Bytes and therefore 16 chars!
        /// </summary>
        public static CommonMessage WriteTicketIdIntoUData(string oldTicketID, string newTicketID, string dongle)
        {
            try
            {
                var licenseInfos = CMTools_FM.ReadLicenseInfosFromDongle(dongle, Globals.FM_FirmCode);
                if (licenseInfos != null && licenseInfos.Count > 0)
                {
                    foreach (var l in licenseInfos)
                    {
                        // Every license whose TicketID matches oldTicketID is overwritten, not
                        // just the first one. No license matching means nothing is written, yet
                        // the call still returns success.
                        if (l != null && l.TicketID == oldTicketID)
                        {
                            // The bytes come from Encoding.Default, the system ANSI code page, so
                            // the byte count can differ from the character count for non-ASCII
                            // IDs. No length check is made against the 16-byte limit noted above.
                            CMTools_FM.WriteUserData(dongle, Globals.FM_FirmCode, l.LicenseID, Encoding.Default.GetBytes(newTicketID));
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                return new CommonMessage(1, string.Format("WriteTicketIdIntoUData(): {0}", exc.Message), "WriteTicketIdIntoUData");
            }
            return new CommonMessage(0, "Success", "WriteTicketIdIntoUData");
        }

        /// <summary>
        /// This methods starts a thread to perform a blink operation on CmContainer
        /// </summary>
        /// <param name="dongle"></param>
        public static CommonMessage PerformDongleBlink(string dongle)
        {
            // The sequence runs on a thread-pool thread, so this method returns success at once.
            // Errors from the blink calls never reach the caller.
            ThreadPool.QueueUserWorkItem(delegate
            {
                CMTools_FM.ProgramDongleBlink(dongle, CMTools_FM.eDongleLED.Green);
                // Each colour is held for 50 ms before the next one; the sequence ends with LEDs
                // set to None.
                Thread.Sleep(Convert.ToInt32(50));
                CMTools_FM.ProgramDongleBlink(dongle, CMTools_FM.eDongleLED.Red);
                Thread.Sleep(Convert.ToInt32(50));
                CMTools_FM.ProgramDongleBlink(dongle, CMTools_FM.eDongleLED.Both);
                Thread.Sleep(Convert.ToInt32(50));
                CMTools_FM.ProgramDongleBlink(dongle, CMTools_FM.eDongleLED.None);
                return;
            }
            );
            return new CommonMessage(0, "Success", "DongleBlink");
        }

        /// <summary>
        /// Maps correct return message to common message
        /// </summary>
        /// <param name="messObj"></param>
        public static CommonMessage HandleJsonReturnType(CMTools.MessageObject messObj)
        {
            // A missing message object is mapped to code 1, because there is no server detail to
            // report.
            if (messObj == null)
            {
                return new CommonMessage(1, "Unknown error", "Error");
            }
            // Every server error maps to code 404, with the JSON result placed in the source
            // field. Callers therefore see the server's result text there instead of a method
            // name.
            return new CommonMessage(404, messObj.Message, messObj.JsonResult.ToString());
        }
        #endregion
    }
}

/*
 * Static helpers over the CodeMeter API that read and write license context buffers, import update
 * files, program user data into a license entry, read entry data and license lists from a local or
 * LAN-served container, and set a box's indicator LEDs. Most CodeMeter calls follow one order:
 * create the shared static cmApi if it is still null, build a CmAccess2, open a handle with
 * cmApi.CmAccess2, query or program through it, then CmRelease the handle. The network ticket path
 * feeds the identifiers from ReadProductCodesFromContainer_Network into ReadUserData_Network, one
 * call per identifier. License lists are enriched through GetSpecificEntryData, using entry data
 * ID 1024 as product name and 512 as ticket ID.
 */
using System;
using System.Collections.Generic;
using CodeMeter;
using CodeMeter.Managing;


namespace CodeMeterTools
{

    public class CMTools_FM : CMTools
    {
        #region -- Activation

        /// <summary>
        /// LED choices for ProgramDongleBlink; each value equals the indicator bit it is mapped to
        /// there, and Both is Green | Red (1 | 2 = 3).
        /// </summary>
        public enum eDongleLED
        {
            None = 0,
            Green = 1,
			Red = 2,
			Both = 3
        }

        #endregion

        #region -- Write License

        /// <summary>
        /// Returns the base class's context buffer for this box and firm code, and only when that
        /// is null or empty falls back to GetNewContextBuffer, so an existing context is preferred
        /// over a new one.
        /// </summary>
        public static string GetContextBuffer(string cmBoxSerial, uint firmCode)
        {
            string contextBuffer = CMTools.GetContextBuffer(cmBoxSerial, firmCode);

            if (string.IsNullOrEmpty(contextBuffer))
            {
                contextBuffer = GetNewContextBuffer(cmBoxSerial, firmCode);
            }

            return contextBuffer;
        }

        /// <summary>
        /// Writes the dongle's context buffer to fileName, replacing any existing file. Any
        /// exception, whether from building the buffer or from the write, is caught, wrapped in a
        /// CommonMessage with code 1 and the exception text, passed to HandleMessage and reported
        /// as false; true means the file was written.
        /// </summary>
        static public bool WriteContextFile(string fileName, string dongle, uint firmCode)
        {
            try
            {
                string content = GetContextBuffer(dongle, firmCode);
                System.IO.File.WriteAllText(fileName, content);
            }
            catch (Exception e)
            {
                CommonMessage errorMessage = new CommonMessage(1, string.Format("WriteContextFile(): {0}", e.Message), "");
                HandleMessage(errorMessage, "WriteContextFile()");
                return false;
            }

            return true;
        }
         
        /// <summary>
        /// Reads the whole update file as text, hands it to ActivateLicense for the dongle and firm
        /// code, then reads the context buffer again so the caller gets the state after the update.
        /// Nothing is caught here, so a missing or unreadable file throws from ReadAllText before
        /// any activation happens.
        /// </summary>
        public static string ImportUpdateFile(System.IO.FileInfo updateFile, string comment, uint firmCode, string dongle)
        {
            string updateContext = System.IO.File.ReadAllText(updateFile.FullName);
            ActivateLicense(dongle, firmCode, updateContext);

            string newContext = GetContextBuffer(dongle, firmCode);
            return newContext;
        }

        /// <summary>
        /// Programs userData into the license entry chosen by licid: it opens a local handle, looks
        /// up the entry's firm item reference, creates a product code option and a signed,
        /// encrypted user data option on that handle, then builds a programming sequence with
        /// CmCreateSequence and applies it with CmProgram. Errors from the info and option calls
        /// are only logged; the method returns early only when the handle cannot be opened.
        /// </summary>
        public static void WriteUserData(string cmBoxSerial, uint firmCode, LicenseIdentifier licid, byte[] userData)
        {
            // cmApi is a static shared with the other helpers; it is created on first use and
            // reused afterwards.
            if (cmApi == null)
                cmApi = new CodeMeter.Api();

            bool retval;

            CmCreatePioText createPioText = new CmCreatePioText();
            CmCreatePioUserData createPioUserData = new CmCreatePioUserData();
            CmCreatePioProtectedData createPioProtectedData = new CmCreatePioProtectedData();
            CmCreatePioExtendedProtectedData createPioExtendedProtectedData = new CmCreatePioExtendedProtectedData();
            CmCreatePioSecretData createPioSecretData = new CmCreatePioSecretData();
            CmCreatePioHiddenData createPioHiddenData = new CmCreatePioHiddenData();

            CmProgramUpdateProductItem productItemUpdate = new CmProgramUpdateProductItem();

            CmCreateItem cmCreateItem = new CmCreateItem();

            CodeMeter.CmAccess2 access = CreateCmAccess2(cmBoxSerial, firmCode, licid);
            // A null handle means the local access failed and nothing can be programmed, so the
            // method logs the API's last error text and stops.
            HCMSysEntry hCMSysEntry = cmApi.CmAccess2(CmAccessOption.Local, access);
            if (hCMSysEntry == null)
            {
                logger.Error("WriteUserData(): {0}", cmApi.CmGetLastErrorText());
                return;
            }

            CmBoxInfo boxInfo = (CmBoxInfo)cmApi.CmGetInfo(hCMSysEntry, CmGetInfoOption.BoxInfo);
            CmBoxEntry boxEntry = (CmBoxEntry)cmApi.CmGetInfo(hCMSysEntry, CmGetInfoOption.EntryInfo);
            // The internal entry info supplies the firm item reference, item type and update
            // counter used below; an empty result is only logged here.
            CmInternalEntryInfo[] licenseEntryArray = (CmInternalEntryInfo[])cmApi.CmGetInfo(hCMSysEntry, CmGetInfoOption.InternalEntryInfo);
            if (licenseEntryArray.Length == 0)
                logger.Error("WriteUserData(): {0}", cmApi.CmGetLastErrorText());

            uint licIdx = 0;
            // Linear search for the internal entry whose ProductItemReference equals licid's.
            // Example: with references [10, 20, 30] and licid 20 the loop stops at index 1; with
            // licid 99 it runs to 3, and the check below falls back to index 0.
            for (; licIdx < licenseEntryArray.Length; ++licIdx)
            {
                if (licenseEntryArray[licIdx].ProductItemReference == licid.ProductItemReference)
                    break;

            }
            if (licIdx >= licenseEntryArray.Length)
                licIdx = 0;

            CmEntryData[] entryData = (CmEntryData[])cmApi.CmGetInfo(hCMSysEntry, CmGetInfoOption.EntryData);
            if (cmApi.CmGetLastErrorCode() != ErrorCodes.NoError)
                logger.Error("WriteUserData(): {0}", cmApi.CmGetLastErrorText());

            CmCreatePioText createPioText_Product = createPioText;


            CmCreatePioProductCode createPioProductCode = new CmCreatePioProductCode();
            createPioProductCode.TvbCtrl = 0;
            // Ties licid's product code and item reference to the firm item reference of the entry
            // found by the search above.
            createPioProductCode.FirmItemReference = licenseEntryArray[licIdx].FirmItemReference;
            createPioProductCode.ProductItemReference = licid.ProductItemReference;
            createPioProductCode.ProductCode = (uint)licid.ProductCode;

            createPioUserData.Data = userData;
            // DataLen is a ushort, so the length is cast down: 65535 is the largest length that is
            // kept as is, and 65536 would become 0.
            createPioUserData.DataLen = (ushort)userData.Length;


            // Wrap plus FmChecksum for the product code option; the user data option below uses
            // Sign and Encrypt instead of Wrap. A false result is logged and the method carries
            // on.
            retval = cmApi.CmCreateProductItemOption(hCMSysEntry,
                CmCreateProductItemOptionOption.Wrap | CmCreateProductItemOptionOption.FmChecksum,
                createPioProductCode);
            if (!retval)
                logger.Error("WriteUserData(): {0}", cmApi.CmGetLastErrorText());

            retval = cmApi.CmCreateProductItemOption(hCMSysEntry,
                CmCreateProductItemOptionOption.Sign | CmCreateProductItemOptionOption.Encrypt | CmCreateProductItemOptionOption.FmChecksum,
                createPioUserData);

            if (!retval)
                logger.Error("WriteUserData(): {0}", cmApi.CmGetLastErrorText());

            // The update target and the create item are taken from internal entry 0, together with
            // the box info read above and licid's product code.
            productItemUpdate.FirmItemReference = licenseEntryArray[0].FirmItemReference;
            productItemUpdate.ProductItemReference = licenseEntryArray[0].ProductItemReference;

            cmCreateItem.FirmCode = firmCode;
            cmCreateItem.FirmItemType = licenseEntryArray[0].FirmItemType;
            cmCreateItem.FirmUpdateCounter = licenseEntryArray[0].FirmUpdateCounter;
            cmCreateItem.BoxInfoUser = boxInfo;
            cmCreateItem.ProductCode = (uint)licid.ProductCode;

            // CmCreateSequence receives only the handle, the create item and the update item, so
            // the two options created above reach it through hCMSysEntry; they must stay before
            // this call. cmCreateItem is passed by ref, so the API may change it.
            byte[] serialized = cmApi.CmCreateSequence(hCMSysEntry, GlobalProgrammingOption.FmChecksum, ref cmCreateItem, productItemUpdate);

            // Applies the serialized sequence with the same FmChecksum option that was used to
            // build it.
            retval = cmApi.CmProgram(hCMSysEntry, GlobalProgrammingOption.FmChecksum, serialized);

            if (!retval)
            {
                string sss = cmApi.CmGetLastErrorText();
            }

            // The handle is released whether or not programming succeeded.
            cmApi.CmRelease(hCMSysEntry);
            logger.Info("UserData for Entry{0}:{1} written successfully", firmCode, licid.ProductCode);
        }

        /// <summary>
        /// Opens the license entry for dongle, firm code and licid, scans all its entry data and
        /// returns the Data bytes of the entry whose Ctrl low 16 bits equal 512; when several
        /// match, the last one wins. Null comes back when the access fails or no entry matches.
        /// </summary>
        public static byte[] ReadUserData(string dongle, uint firmCode, LicenseIdentifier licid)
        {
            List<byte[]> ticketIdentifications = new List<byte[]>();

            if (cmApi == null)
                cmApi = new CodeMeter.Api();

            CodeMeter.CmAccess2 access = CreateCmAccess2(dongle, firmCode, licid);

            HCMSysEntry hCMSysEntry = cmApi.CmAccess2(0, access);

            if (hCMSysEntry == null)
            {
                string s = cmApi.CmGetLastErrorText();
                return null;
            }

            CodeMeter.CmEntryData[] entryData = (CodeMeter.CmEntryData[])cmApi.CmGetInfo(hCMSysEntry, CodeMeter.CmGetInfoOption.EntryData);
            string s1 = cmApi.CmGetLastErrorText();

            byte[] ticketId = null;

            int entryDataCount = entryData.Length;
            if (entryData.Length > 0)
            {
                for (int entryIdx = 0; entryIdx < entryDataCount; ++entryIdx)
                {
                    // Only the low 16 bits of Ctrl select the case. Example: Ctrl 0x00010200 masks
                    // to 0x0200 = 512, so that entry is taken as the ticket ID.
                    uint optionsL = entryData[entryIdx].Ctrl & 0x0000FFFF;
                    uint optionsH = entryData[entryIdx].Ctrl;
                    uint optionsLen = entryData[entryIdx].DataLen;
                    string optionsData = string.Empty;

                    uint listItem = optionsL;

                    switch (listItem)
                    {
                        case 512:
                            string tid = string.Empty;
                            ticketId = entryData[entryIdx].Data;
                            break;
                        case 1024:
                            string text = System.Text.Encoding.Unicode.GetString(entryData[entryIdx].Data).Substring(0, (int)entryData[entryIdx].DataLen);
                            break;
                        case 64:
                            byte[] userData = entryData[entryIdx].Data;
                            // Array.Resize on a longer array makes a new array holding its first
                            // 29 bytes, so the array inside entryData keeps its full length.
                            if (userData.Length > 29)
                                Array.Resize(ref userData, 29);
                            ticketIdentifications.Add(userData);
                            break;
                    }
                }
            }
            else
            {
                logger.Info("ReadUserData(): no Product Item Options found.");
            }
            // Released on both the data path and the no-data path.
            cmApi.CmRelease(hCMSysEntry);

            return ticketId;
        }
        #endregion

        #region --licence list

        /// <summary>
        /// Returns the Value of the first entry whose ID equals id, skipping null entries; a null
        /// or empty list, or no match, gives an empty string. Example: entries (512, "T1") and
        /// (1024, "Name") with id 1024 give "Name".
        /// </summary>
        protected static string GetSpecificEntryData(List<EntryData> entries, uint id)
        {
            if (entries == null || entries.Count == 0)
                return string.Empty;

            foreach (EntryData data in entries)
            {
                if (data != null && data.ID == id)
                    return data.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Takes the base ListLicenses result and fills ProductName from entry data ID 1024 and
        /// TicketID from ID 512 for each non-null license; a null list is returned unchanged.
        /// </summary>
        public static List<UserLicenseInformation> ReadLicenseInfosFromDongle(string dongle, uint firmCode)
        {
            List<UserLicenseInformation> list = ListLicenses(dongle, firmCode);
            if (list != null)
            {
                //add extended information from entry data
                foreach (UserLicenseInformation license in list)
                {
                    if (license != null)
                    {
                        license.ProductName = GetSpecificEntryData(license.Data, 1024);
                        license.TicketID = GetSpecificEntryData(license.Data, 512);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Sets a box's indicator LEDs: it opens the box with firm and product code 0, reads the
        /// current BoxControl flags, replaces only the two LED bits with the chosen value and
        /// programs the result with the BoxBlink option. It returns silently when the access object
        /// or the handle cannot be created.
        /// </summary>
        public static void ProgramDongleBlink(string dongle, eDongleLED ledOption)
        {
            const uint cmBoxIndicatorLED_None = 0x00000000;
            const uint cmBoxIndicatorLED_Green = 0x00000001;
            const uint cmBoxIndicatorLED_Red = 0x00000002;
            const uint cmBoxIndicatorLED_Both = (cmBoxIndicatorLED_Green | cmBoxIndicatorLED_Red);

            uint led = cmBoxIndicatorLED_None;
            switch (ledOption)
            {
                case eDongleLED.None:
                    led = cmBoxIndicatorLED_None;
                    break;
                case eDongleLED.Green:
                    led = cmBoxIndicatorLED_Green;
                    break;
                case eDongleLED.Red:
                    led = cmBoxIndicatorLED_Red;
                    break;
                case eDongleLED.Both:
                    led = cmBoxIndicatorLED_Both;
                    break;
            }

            HCMSysEntry hCMSysEntry = new HCMSysEntry();

            CodeMeter.CmAccess2 access = CreateCmAccess2(dongle);
            if (access == null)
                return;

            CmBoxControl boxEx = new CmBoxControl();
            CmProgramBoxControl programBoxControl = new CmProgramBoxControl();

            uint firmCode = 0;
            uint productCode = 0;

            // Firm code and product code are set to 0 here, overwriting whatever CreateCmAccess2
            // put into the access.
            access.Ctrl = CmAccess.Option.NoUserLimit;
            access.FirmCode = firmCode;
            access.ProductCode = productCode;
            hCMSysEntry = cmApi.CmAccess2(CmAccessOption.Local, access);

            if (hCMSysEntry == null)
                return;

            boxEx = (CmBoxControl)cmApi.CmGetInfo(hCMSysEntry, CmGetInfoOption.BoxControl);
            boxEx.GetSize();
            programBoxControl.Ctrl = CmProgramBoxControl.Option.None;
            // Clears bits 0 and 1 and ORs in the chosen LED, keeping every other flag. Example:
            // current flags 0x0006 with Green give (0x6 & ~0x3) | 1 = 0x5.
            programBoxControl.IndicatorFlags = (ushort)((boxEx.IndicatorFlags & ~cmBoxIndicatorLED_Both) | led);
            programBoxControl.Reserve = 0;
            bool ret = cmApi.CmProgram(hCMSysEntry, GlobalProgrammingOption.BoxBlink, Serializer.ToByteArray(programBoxControl));

            cmApi.CmRelease(hCMSysEntry);
        }

        #endregion
        #region -- Network

        /// <summary>
        /// Opens a LAN access to server and returns one mask-serial string per box it reports on
        /// all ports, or an empty array when none are found.
        /// </summary>
        public static string[] ReadSerialsFromConnectedCmBoxes_Network(string server)
        {
            if (cmApi == null)
                cmApi = new CodeMeter.Api();

            CodeMeter.CmAccess2 access = new CodeMeter.CmAccess2();
            access.Ctrl |= CmAccess.Option.NoUserLimit;
            access.Ctrl |= CmAccess.Option.CM_ACCESSOPTION_NETWORK;
            access.Servername = server;
            HCMSysEntry hCMSysEntry = cmApi.CmAccess2(CmAccessOption.Lan, access);
            if (hCMSysEntry == null)
                logger.Error(string.Format("ReadUserData() failed:...", new object[0]));

            CmBoxInfo[] boxes = (CmBoxInfo[])cmApi.CmGetBoxes(hCMSysEntry, CmGetBoxesOption.AllPorts);
            List<string> serials = new List<string>();
            if (boxes != null && boxes.Length > 0)
            {
                foreach (CmBoxInfo box in boxes)
                {
                    // Example: BoxMask 3 and SerialNumber 1234567 give 3-1234567.
                    serials.Add(box.BoxMask + "-" + box.SerialNumber);
                }
            }

            return serials.ToArray();
        }

        /// <summary>
        /// Collects distinct ticket IDs from every license on a LAN-served container: it reads the
        /// license identifiers, asks ReadUserData_Network for each one's ticket bytes and turns
        /// them into text. Licenses without ticket data are skipped, and a failed identifier lookup
        /// yields an empty array.
        /// </summary>
        public static string[] ReadTicketIdentificationsFromDongle_Network(string cmBoxSerial, uint firmCode, uint featureCode, string server)
        {
            List<string> acceptableTickets = new List<string>();

            List<LicenseIdentifier> licIds = ReadProductCodesFromContainer_Network(cmBoxSerial, firmCode, server);
            if (licIds != null)
            {
                foreach (LicenseIdentifier licenseIdentifier in licIds)
                {
                    byte[] ticketIdentificationBytes = ReadUserData_Network(cmBoxSerial, firmCode, licenseIdentifier, featureCode, server);

                    if (ticketIdentificationBytes != null)
                    {
                        string ticketIdentificationString = BitConverter.ToString(ticketIdentificationBytes);
                        string[] splitTicketString = ticketIdentificationString.Split(new char[] { '-' });

                        // The bytes are read as ASCII, NUL characters removed and surrounding
                        // whitespace trimmed. Example: bytes 'A', 'B', 0, 0 give AB.
                        string fmResult = System.Text.Encoding.ASCII.GetString(ticketIdentificationBytes);
                        fmResult = fmResult.Replace("\0", "");
                        fmResult = fmResult.Trim();

                        // Keeps the first occurrence only, so two licenses with the same ticket ID
                        // add one entry.
                        if (!acceptableTickets.Contains(fmResult))
                            acceptableTickets.Add(fmResult);
                    }
                }
            }

            return acceptableTickets.ToArray();
        }

        /// <summary>
        /// Lists product code and item reference pairs for firmCode on the given container through
        /// a LAN server. It returns null when the access fails and an empty list when the box has
        /// no entries.
        /// </summary>
        protected static List<LicenseIdentifier> ReadProductCodesFromContainer_Network(string cmBoxSerial, uint firmCode, string server)
        {
            if (cmApi == null)
                cmApi = new CodeMeter.Api();

            CodeMeter.CmAccess2 access = CreateCmAccess2(cmBoxSerial, firmCode);
            access.Ctrl |= CmAccess.Option.NoUserLimit;
            access.Servername = server;

            HCMSysEntry hCMSysEntry = cmApi.CmAccess2(CmAccessOption.Lan, access);
            if (hCMSysEntry == null)
            {
                logger.Error(string.Format("ReadUserData() failed:...", new object[0]));
                string sss = cmApi.CmGetLastErrorText();
                return null;
            }

            List<LicenseIdentifier> licenseIdentifiers = new List<LicenseIdentifier>();

            CmBoxInfo cmBox = new CmBoxInfo();
            cmBox.BoxMask = BoxMaskFromCmBoxSerial(cmBoxSerial);
            cmBox.SerialNumber = SerialNumberFromCmBoxSerial(cmBoxSerial);

            CmBoxEntry2[] entries = (CmBoxEntry2[])cmApi.CmGetBoxContents2(hCMSysEntry, CmGetBoxContentsOption.CBC_GBC_BoxEntries2, firmCode, cmBox);
            string error = cmApi.CmGetLastErrorText();
            if (entries.Length == 0)
            {
                logger.Error(string.Format("ReadUserData() failed: no box entries", new object[0]));
            }

            if (entries.Length > 0)
            {
                foreach (CmBoxEntry2 entry in entries)
                {
                    // Entries with product code 0 are skipped; every other entry becomes a
                    // LicenseIdentifier, duplicates kept.
                    if (entry.ProductCode > 0)
                    {
                        licenseIdentifiers.Add(new LicenseIdentifier(entry.ProductCode, entry.ProductItemRef));
                    }
                }
            }
            else
            {
                logger.Info("ReadUserData(): no Product Item Options found.");
            }
            cmApi.CmRelease(hCMSysEntry);

            return licenseIdentifiers;
        }

        /// <summary>
        /// Same entry-data scan as ReadUserData, but through a LAN server with NoUserLimit: it
        /// returns the Data of the last entry whose Ctrl low 16 bits equal 512, or null when the
        /// access fails or nothing matches.
        /// </summary>
        public static byte[] ReadUserData_Network(string cmBoxSerial, uint firmCode, LicenseIdentifier licid, uint featureCode, string server)
        {
            List<byte[]> ticketIdentifications = new List<byte[]>();

            if (cmApi == null)
                cmApi = new CodeMeter.Api();

            CodeMeter.CmAccess2 access = CreateCmAccess2(cmBoxSerial, firmCode, licid);
            access.Ctrl |= CmAccess.Option.NoUserLimit;
            access.Servername = server;

            HCMSysEntry hCMSysEntry = cmApi.CmAccess2(CmAccessOption.Lan, access);
            if (hCMSysEntry == null)
            {
                logger.Error(string.Format("ReadUserData() failed:...", new object[0]));
                string sss = cmApi.CmGetLastErrorText();
                return null;
            }

            CodeMeter.CmEntryData[] entryData = (CodeMeter.CmEntryData[])cmApi.CmGetInfo(hCMSysEntry, CodeMeter.CmGetInfoOption.EntryData);
            string error = cmApi.CmGetLastErrorText();

            byte[] ticketId = null;
            if (entryData.Length == 0)
            {
                logger.Error(string.Format("ReadUserData() failed: no box entries", new object[0]));
            }

            int entryDataCount = entryData.Length;
            if (entryData.Length > 0)
            {
                for (int entryIdx = 0; entryIdx < entryDataCount; ++entryIdx)
                {
                    uint optionsL = entryData[entryIdx].Ctrl & 0x0000FFFF;
                    uint optionsH = entryData[entryIdx].Ctrl;
                    uint optionsLen = entryData[entryIdx].DataLen;
                    string optionsData = string.Empty;

                    uint listItem = optionsL;

                    switch (listItem)
                    {
                        case 512:
                            string tid = string.Empty;
                            ticketId = entryData[entryIdx].Data;
                            break;
                        case 1024:
                            string text = System.Text.Encoding.Unicode.GetString(entryData[entryIdx].Data).Substring(0, (int)entryData[entryIdx].DataLen);
                            break;
                        case 64:
                            byte[] userData = entryData[entryIdx].Data;
                            if (userData.Length > 29)
                                Array.Resize(ref userData, 29);
                            ticketIdentifications.Add(userData);
                            break;
                    }
                }
            }
            else
            {
                logger.Info("ReadUserData(): no Product Item Options found.");
            }
            cmApi.CmRelease(hCMSysEntry);

            return ticketId;
        }

        /// <summary>
        /// Network counterpart of ReadLicenseInfosFromDongle: fills ProductName from entry data ID
        /// 1024 and TicketID from ID 512 on each non-null license from ListLicenses_Network; a null
        /// list passes through.
        /// </summary>
        public static List<UserLicenseInformation> ReadLicenseInfosFromDongle_Network(string dongle, uint firmCode, string server)
        {
            List<UserLicenseInformation> list = ListLicenses_Network(dongle, firmCode, server);
            if (list != null)
            {
                //add extended information from entry data
                foreach (UserLicenseInformation license in list)
                {
                    if (license != null)
                    {
                        license.ProductName = GetSpecificEntryData(license.Data, 1024);
                        license.TicketID = GetSpecificEntryData(license.Data, 512);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Lists the licenses for firmCode on a LAN-served container: the box handle supplies the
        /// entry list, then each entry is reopened by product code and item reference to read its
        /// times, counters, feature map, quantity and entry data. It returns null only when the box
        /// access fails.
        /// </summary>
        public static List<UserLicenseInformation> ListLicenses_Network(string cmBoxSerial, uint firmCode, string server)
        {
            if (cmApi == null)
                cmApi = new CodeMeter.Api();

            CodeMeter.CmAccess2 access = CreateCmAccess2(cmBoxSerial, firmCode);
            access.Ctrl |= CmAccess.Option.NoUserLimit;
            access.Servername = server;

            HCMSysEntry hCMSysEntry = cmApi.CmAccess2(CmAccessOption.Lan, access);
            if (hCMSysEntry == null)
            {
                string sss = cmApi.CmGetLastErrorText();
                return null;
            }

            List<UserLicenseInformation> licenseInfos = new List<UserLicenseInformation>();

            CmBoxInfo cmBox = new CmBoxInfo();
            cmBox.BoxMask = BoxMaskFromCmBoxSerial(cmBoxSerial);
            cmBox.SerialNumber = SerialNumberFromCmBoxSerial(cmBoxSerial);

            CmBoxEntry2[] entries = (CmBoxEntry2[])cmApi.CmGetBoxContents2(hCMSysEntry, CmGetBoxContentsOption.CBC_GBC_BoxEntries2Only, firmCode, cmBox);

            foreach (CmBoxEntry2 entry in entries)
            {
                //get the entrydata by specific product code and product item reference to retrieve the userdata, which is stored there too
                CodeMeter.CmAccess2 subEntryAccess = CreateCmAccess2(cmBoxSerial, firmCode);
                subEntryAccess.Ctrl |= CmAccess.Option.NoUserLimit;
                subEntryAccess.Servername = server;

                subEntryAccess.ProductCode = entry.ProductCode;
                subEntryAccess.ProductItemReference = entry.ProductItemRef;
                HCMSysEntry hCMSysSubEntry = cmApi.CmAccess2(CmAccessOption.Lan, subEntryAccess);

                // Entries whose sub-access fails are left out, so the result can be shorter than
                // entries.
                if (hCMSysSubEntry != null)
                {
                    UserLicenseInformation licenseInfo = new UserLicenseInformation();
                    licenseInfo.ActivationTime = entry.ActivationTime.GetDateTime().ToString();
                    licenseInfo.ExpirationTime = entry.ExpirationTime.GetDateTime().ToString();
                    licenseInfo.LicenseID = new LicenseIdentifier(entry.ProductCode, entry.ProductItemRef);
                    licenseInfo.UnitCounter = entry.UnitCounter;
                    licenseInfo.FeatureMap = entry.FeatureMap;
                    licenseInfo.MaintenancePeriodStart = entry.MaintenancePeriodStart.GetDateTime().ToString();
                    licenseInfo.MaintenancePeriodEnd = entry.MaintenancePeriodEnd.GetDateTime().ToString();
                    licenseInfo.LicenseQuantity = entry.LicenseQuantity;

                    // data
                    CodeMeter.CmEntryData[] entryData = (CodeMeter.CmEntryData[])cmApi.CmGetInfo(hCMSysSubEntry, CmGetInfoOption.EntryData);
                    foreach (CodeMeter.CmEntryData data in entryData)
                    {
                        string text = string.Empty;
                        // The full Ctrl value, not its low 16 bits as in ReadUserData, decides the
                        // decoding: exactly 1024 is read as UTF-16 text, anything else as ASCII,
                        // and NUL characters are removed afterwards. Example: ASCII bytes 'T',
                        // '1', 0, 0 give T1.
                        if (data.Ctrl == 1024)
                            text = System.Text.Encoding.Unicode.GetString(data.Data);
                        else
                            text = System.Text.Encoding.ASCII.GetString(data.Data);

                        text = text.Replace("\0", "");
                        // The full Ctrl is kept as the ID, so GetSpecificEntryData finds product
                        // name and ticket ID only when Ctrl is exactly 1024 or 512.
                        licenseInfo.Data.Add(new EntryData(data.Ctrl, text));
                    }
                    licenseInfos.Add(licenseInfo);
                }

                // Each sub-handle is released inside the loop, before the next entry is opened;
                // the box handle is released after the loop.
                cmApi.CmRelease(hCMSysSubEntry);
                string error = cmApi.CmGetLastErrorText();
            }

            cmApi.CmRelease(hCMSysEntry);

            return licenseInfos;
        }


        #endregion
    }
}

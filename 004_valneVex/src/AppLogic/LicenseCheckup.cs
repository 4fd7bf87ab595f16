/*
 * Works out licence options for one product class from a settings.xml file in a per-user
 * application data folder and from the CodeMeter dongles the client can reach. GetLicenseOptions
 * loads the file and picks the first top-level node that has children as the settings node. From
 * it, GetLANParameters reads the LAN flag and server, and GetExpWarnDayParameter reads the expiry
 * warning days. HandleProductContext looks for a stored product for the class. If none is stored,
 * it asks GetClassProductsFromDongle, and when exactly one product matches it writes that product
 * back into the file. The LAN values must be read before the product lookup, because the dongle
 * query uses them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Text;

using landaRex;
using Sylenix.Utils;

namespace valneVex.AppLogic
{
    /// <summary>
    /// Reports errors through message boxes and defaults rather than by throwing, so a caller
    /// always receives a complete set of out values.
    /// </summary>
    public class LicenseCheckup
    {
        /// <summary>
        /// On return, productContextFound is the product count from HandleProductContext: 0 for
        /// none, 1 for a single product already known in productContext, or more than 1 when the
        /// user must choose and productContext stays 0.
        /// </summary>
        public static void GetLicenseOptions(int productClass , out int productContextFound, out int productContext, out bool accessLan, out string lanServer,out int expWarnDays)
        {

            productContextFound = 0;
            productContext = 0;
            accessLan = false;
            lanServer = string.Empty;
            expWarnDays = 14;

            LocString locTitle = new LocString("Msg_Title_Error", "Error");
            string settingsFilePath = string.Empty;
            try
            {
                // If building the path throws, for instance because the folder cannot be created,
                // the error is shown and the path stays empty. File.Exists then returns false, so
                // everything is treated as having no settings file.
                settingsFilePath = Path.Combine(GetLicCenterAppUserDataPath(), "settings.xml");
            }
            catch(Exception ex)
            {
                Globals.ShowMessageBox(ex.Message, locTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            XmlDocument xmlSettings = new XmlDocument();
            // Clearing the resolver stops the loader from fetching external DTDs or entities.
            xmlSettings.XmlResolver = null;
            XmlNode xmlClassNode = null;
            XmlNode xmlBaseProductNode = null;
            bool validXMLExists = false;

            if (File.Exists(settingsFilePath))
            {
                try
                {
                    xmlSettings.Load(settingsFilePath);
                    if (xmlSettings != null)
                    {
                        validXMLExists = true;
                        // The first child may be the XML declaration, which has no children.
                        // Walking the siblings to the first node that has children normally lands
                        // on the root element.
                        xmlClassNode = xmlSettings.FirstChild;
                        while ( (xmlClassNode != null) && (!xmlClassNode.HasChildNodes) )
                        {
                            xmlClassNode = xmlClassNode.NextSibling;
                        }
                    }
                }
                catch
                {
                    // With an unreadable file, xmlClassNode remains null, so all three readers
                    // fall back to their defaults. A later save then starts a new document.
                    validXMLExists = false;
                }
            }

            // LAN parameters can be global or equal for all classes:
            GetLANParameters(xmlClassNode, out accessLan, out lanServer);

            // get specified product (if any)
            productContextFound = HandleProductContext(productClass, settingsFilePath, xmlSettings, xmlClassNode, xmlBaseProductNode, validXMLExists, accessLan, lanServer, out productContext);
            
            // Defaults to 14 days when the setting is absent or not an integer.
            GetExpWarnDayParameter(xmlClassNode, out expWarnDays);
        }

        #region private help functions

        /// <summary>
        /// xmlBaseProductNode is passed by value. Setting it here only marks which baseproduct node
        /// to overwrite when saving and does not reach the caller.
        /// </summary>
        private static int HandleProductContext(int productClass,string settingsFilePath,XmlDocument xmlSettings, XmlNode xmlClassNode, XmlNode xmlBaseProductNode, bool validXMLExists, bool accessLan, string lanServer, out int productContext)
        {
            productContext = 0;

            LocString locTitle = new LocString("Msg_Title_Error", "Error");
            string[] strBaseProducts = null;
            int iTmp = 0;

            if (xmlClassNode != null)
            {
                //check settings whether productContext has been stored before, set value of productContext accordingly if so
                //search valid base product id node in settings
                
                string strBaseProduct = string.Empty;

                //get BaseProduct for xmlClassNode, set productContext if product exists in dongles
                foreach (XmlNode x in xmlClassNode.ChildNodes)
                {
                    // No break here, so with several baseproduct nodes the last one wins.
                    if ((x != null) && (x.Name == "baseproduct"))
                    {
                        strBaseProduct = x.InnerText;
                        xmlBaseProductNode = x;
                    }
                }
                
                if (!string.IsNullOrEmpty(strBaseProduct))
                {
                    // The value is a semicolon-separated list of product contexts whose first
                    // digit is the product class.
                    strBaseProducts = StringUtil.SeperateString(strBaseProduct, ';');

                    if ((strBaseProducts != null) && (strBaseProducts.Length > 0))
                    {
                        foreach (string str in strBaseProducts)
                        {
                            if (!string.IsNullOrEmpty(str))
                            {
                                // The first character decides the class. For "2105;3110" and
                                // productClass 3, only "3110" matches, so productContext becomes
                                // 3110. Among several matches the last one wins, and entries
                                // starting with a non-digit are skipped.
                                string strTmp = str.Substring(0, 1);
                                if ((int.TryParse(strTmp, out iTmp)) && (productClass == iTmp))
                                {
                                    if (int.TryParse(str, out iTmp))
                                    {
                                        productContext = iTmp;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A stored product is trusted as it is, without checking it against the dongles.
            if (productContext > 0)
            {
                return 1;
            }
            else
            {
                // Nothing is stored for this class, so the answer depends on how many distinct
                // products of the class the dongles hold.
                List<int> lstClassProds = GetClassProductsFromDongle(productClass, accessLan, lanServer);
                if ((lstClassProds != null) && (lstClassProds.Count > 0))
                {
                    if (lstClassProds.Count == 1)
                    {
                        productContext = lstClassProds[0];

                        // Rebuilds the stored list with the new product first, then keeps the
                        // entries of other classes. Stored "2105;" with dongle product 3200 for
                        // class 3 becomes "3200;2105;".
                        StringBuilder sb = new StringBuilder();

                        sb.Append(productContext.ToString());
                        sb.Append(';');

                        if ((strBaseProducts != null) && (strBaseProducts.Length > 0))
                        {
                            foreach (string str in strBaseProducts)
                            {
                                if (!string.IsNullOrEmpty(str))
                                {
                                    string strTmp = str.Substring(0, 1);
                                    if ((int.TryParse(strTmp, out iTmp)) && (productClass != iTmp))
                                    {
                                        sb.Append(str);
                                        sb.Append(';');
                                    }
                                }
                            }
                        }
                        
                        //only one product available => set settings string and save setting in settings-file
                        string strBaseProductValue = sb.ToString();
                        // The file was missing or unreadable, so a new document with a UTF-8
                        // declaration replaces the one in use.
                        if (!validXMLExists)
                        {
                            xmlSettings = new XmlDocument();
                            XmlDeclaration xmldecl = xmlSettings.CreateXmlDeclaration("1.0", "UTF-8", null);
                            xmlSettings.AppendChild(xmldecl);
                        }

                        if (xmlClassNode == null)
                        {
                            xmlClassNode = xmlSettings.CreateElement("licenseCenterSettings");
                            xmlSettings.AppendChild(xmlClassNode);
                        }

                        if (xmlBaseProductNode == null)
                        {
                            xmlBaseProductNode = xmlSettings.CreateElement("baseproduct");
                            xmlClassNode.AppendChild(xmlBaseProductNode);
                        }

                        xmlBaseProductNode.InnerText = strBaseProductValue;
                        try
                        {
                            // Failing to save is reported but not fatal. productContext is already
                            // set, so 1 is still returned.
                            xmlSettings.Save(settingsFilePath);
                        }
                        catch (Exception ex)
                        {
                            LocString locMsg = new LocString("Msg_EWriteFile", "Error writing file [File]");
                            locMsg.InsertParameter("Dir", settingsFilePath);
                            Globals.ShowMessageBox(locMsg.GetString() + "\n" + ex.Message, locTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        return 1;
                    }
                    // more than one product => user selection needed
                    else 
                    { 
                        // Several products match, so nothing is saved and productContext stays 0.
                        // The caller gets the count and has to ask the user to choose.
                        return lstClassProds.Count;
                    }

                }

                // No dongle carries a product of this class.
                return 0;
            }
        }

        /// <summary>
        /// Gathers distinct product contexts of the given class from local and LAN dongles. The LAN
        /// pass is the only one that passes true and lanServer when reading licences. An exception
        /// stops the scan, shows a message and returns whatever was collected until then.
        /// </summary>
        private static List<int> GetClassProductsFromDongle(int productClass, bool accessLan, string lanServer)
        {
            List<int> lstClassProds = new List<int>();

            string[] localSNs;
            string[] lanSNs;

            try
            {
                //get list of serial numbers of codemeter-boxes connected to client
                CodeMeterTools.CMTools_ExternAPI.ReadSerialsFromConnectedCmBoxes(accessLan, lanServer, out localSNs, out lanSNs);

                //read codemeter-references of local boxes
                if ((localSNs != null) && (localSNs.Length > 0))
                {
                    foreach (string sn in localSNs)
                    {
                        if (!string.IsNullOrEmpty(sn))
                        {
                            List<CodeMeterTools.UserLicenseInformation> lstUserLicenseInfo;
                            CodeMeterTools.CMTools_ExternAPI.ReadLicenseInfosFromDongle(sn, CodeMeterTools.Globals.FM_FirmCode, out lstUserLicenseInfo);
                            if (lstUserLicenseInfo != null)
                            {
                                foreach (CodeMeterTools.UserLicenseInformation li in lstUserLicenseInfo)
                                {
                                    // Only licences with bit 31 of their feature map set are
                                    // counted.
                                    if ((li != null) && (li.FeatureMap_IsBitSet(31)))
                                    {
                                        uint uiProductCode = li.ProductCode;
                                        // The product context is the upper 16 bits of the product
                                        // code. For example, 0x0C1C0005 gives 0x0C1C, which is
                                        // 3100. The first element from GetDigitsFromInteger is
                                        // then compared with productClass.
                                        int iProdCtx = (int)(uiProductCode >> 16);
                                        int[] arrDigits = MathUtil.GetDigitsFromInteger(iProdCtx);
                                        int iProdClass = ((arrDigits != null) && (arrDigits.Length > 0)) ? arrDigits[0] : 0;
                                        // Contains keeps a product found on several dongles, or on
                                        // both a local and a LAN dongle, from being counted twice
                                        // and forcing a needless user choice.
                                        if ((iProdClass == productClass) && (!lstClassProds.Contains(iProdCtx)))
                                        {
                                            lstClassProds.Add(iProdCtx);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //get from network
                if ((lanSNs != null) && (lanSNs.Length > 0))
                {
                    foreach (string sn in lanSNs)
                    {
                        if (!string.IsNullOrEmpty(sn))
                        {
                            List<CodeMeterTools.UserLicenseInformation> lstUserLicenseInfo;
                            CodeMeterTools.CMTools_ExternAPI.ReadLicenseInfosFromDongle(sn, CodeMeterTools.Globals.FM_FirmCode, true, lanServer, out lstUserLicenseInfo);
                            if (lstUserLicenseInfo != null)
                            {
                                foreach (CodeMeterTools.UserLicenseInformation li in lstUserLicenseInfo)
                                {
                                    if ((li != null) && (li.FeatureMap_IsBitSet(31)))
                                    {
                                        uint uiProductCode = li.ProductCode;
                                        int iProdCtx = (int)(uiProductCode >> 16);
                                        int[] arrDigits = MathUtil.GetDigitsFromInteger(iProdCtx);
                                        int iProdClass = ((arrDigits != null) && (arrDigits.Length > 0)) ? arrDigits[0] : 0;
                                        if ((iProdClass == productClass) && (!lstClassProds.Contains(iProdCtx)))
                                        {
                                            lstClassProds.Add(iProdCtx);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LocString locTitle2 = new LocString("Msg_Title_Error", "Error");
                Globals.ShowMessageBox(ex.Message, locTitle2.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            return lstClassProds;

        }

        /// <summary>
        /// Only "true" or "1" turn LAN access on, and the comparison is case-sensitive, so "True"
        /// counts as false. If either tag repeats, its last occurrence wins.
        /// </summary>
        private static void GetLANParameters(XmlNode xmlClassNode, out bool accessLan, out string lanServer)
        {
            accessLan = false;
            lanServer = string.Empty;
            if (xmlClassNode != null)
            {
                foreach (XmlNode x in xmlClassNode.ChildNodes)
                {
                    if (x == null)
                        continue;

                    if (x.Name == "accesslan")
                    {
                        accessLan = x.InnerText == "true" || x.InnerText == "1" ? true : false;
                    }
                    else if (x.Name == "lanname")
                    {
                        lanServer = x.InnerText;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first int_expWarnDays child is read. A non-numeric value keeps the default of
        /// 14, and any later duplicates are ignored.
        /// </summary>
        private static void GetExpWarnDayParameter(XmlNode xmlClassNode,out int expWarnDay)
        {
            expWarnDay = 14;
            if (xmlClassNode != null)
            {
                foreach (XmlNode x in xmlClassNode.ChildNodes)
                {
                    if ((x != null) && (x.Name == "int_expWarnDays"))
                    {
                        int iDay;
                        if (int.TryParse(x.InnerText, out iDay))
                        {
                            expWarnDay = iDay;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the folder path even when a check below fails. The checks only warn the user,
        /// and any exception from CreateDirectory goes back to GetLicenseOptions.
        /// </summary>
        private static string GetLicCenterAppUserDataPath()
        {
            string strAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            strAppData = Path.Combine(strAppData, "SyleNix\\License Center");

            if (!Directory.Exists(strAppData))
            {
                Directory.CreateDirectory(strAppData);
            }

            LocString locTitle = new LocString("Msg_Title_Error", "Error");
            // Checked again after CreateDirectory so the user is told when the folder still does
            // not exist.
            if (!System.IO.Directory.Exists(strAppData))
            {
                LocString locMsg = new LocString("Msg_ECreateDir", "Error creating directory [Dir]!");
                locMsg.InsertParameter("Dir", strAppData);
                Globals.ShowMessageBox(locMsg.GetString(), locTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (!PathUtil.HasFolderReadPermission(strAppData))
            {
                LocString locMsg = new LocString("Msg_EDirNotReadable", "Directory [Dir] not readable!");
                locMsg.InsertParameter("Dir", strAppData);
                Globals.ShowMessageBox(locMsg.GetString(), locTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (!PathUtil.HasFolderWritePermission(strAppData))
            {
                LocString locMsg = new LocString("Msg_EDirNotWriteable", "Directory [Dir] not writeable!");
                locMsg.InsertParameter("Dir", strAppData);
                Globals.ShowMessageBox(locMsg.GetString(), locTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return strAppData;
        }
        #endregion
    }
}

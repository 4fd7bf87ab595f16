/*
 * Represents one license read from a dongle, with a checked state, a product class and class name,
 * and the product code. CurrentFMProducts scans local and network dongles through
 * CMTools_ExternAPI for the FM firm code and keeps the licenses whose feature map bit 31 is set,
 * wrapping each one as an FMProductItem. CheckBaseProductMapping parses the "baseproduct" app
 * setting, reconciles it with the classes found on the connected dongles, and writes a new
 * semicolon-separated value back to the settings. Any exception in that method is shown in an
 * error message box instead of propagating.
 */
using System;
using System.Collections.Generic;
using CodeMeterTools;
using landaRex;
using InfoBox;
using zalviNor.DataBinding;
using zalviNor.Settings;

namespace renveDor.DataHandling
{
    /// <summary>
    /// Checked starts as false, and ClassName is resolved once from the class number through
    /// ProductStructure when the item is built.
    /// </summary>
    public class FMProductItem : CheckableDataItem
    {
        public int Class { get; set; }

        public string ClassName { get; set; }

        public string Name { get; set; }

        private uint productCode;
        public uint ProductCode
        {
            get { return productCode; }
        }

        /// <summary>
        /// The upper 16 bits of the product code; for example, 0x0C1F0001 gives 0x0C1F, which is
        /// 3103. The ushort cast cannot cut anything off because the shift already leaves at most
        /// 16 bits.
        /// </summary>
        public uint ProductID
        {
            get { return (ushort)((productCode & 0xFFFF0000) >> 16); }
        }

        public FMProductItem(int _class, string _name, uint _productCode)
        {
            this.Checked = false;

            this.Class = _class;
            this.Name = _name;

            productCode = _productCode;
            ClassName = ProductStructure.GetInstance().GetProductClassNameFromID(_class);
        }

        /// <summary>
        /// Computed anew on every read, so each access repeats all dongle queries. Local dongles
        /// are read by serial and firm code only; network dongles are read with true and the LAN
        /// host list as extra arguments.
        /// </summary>
        public static List<FMProductItem> CurrentFMProducts
        {
            get
            {
                List<FMProductItem> fmProductItemList = new List<FMProductItem>();
                bool lanMode;
                string lanHosts;
                
                renveDor.Globals.GetLanProperties(out lanMode, out lanHosts);

                // Read local dongles trough CodeMeter API
                string[] localSerials;
                string[] lanSerials;
                CMTools_ExternAPI.ReadSerialsFromConnectedCmBoxes(lanMode, lanHosts, out localSerials, out lanSerials);
                if (localSerials != null)
                {
                    foreach (string serial in localSerials)
                    {
                        if (!string.IsNullOrEmpty(serial))
                        {
                            List<UserLicenseInformation> userLicenceInfos;
                            CMTools_ExternAPI.ReadLicenseInfosFromDongle(serial, CodeMeterTools.Globals.FM_FirmCode, out userLicenceInfos);
                            if (userLicenceInfos != null)
                            {
                                foreach (UserLicenseInformation lic in userLicenceInfos)
                                {
                                    // Licenses for which FeatureMap_IsBitSet(31) returns false are
                                    // left out.
                                    if (lic != null && lic.FeatureMap_IsBitSet(31))
                                    {
                                        uint productCode = lic.ProductCode;
                                        // Same extraction as ProductID; productClass is the first
                                        // element that MathUtil.GetDigitsFromInteger returns, or 0
                                        // when it returns null or an empty array.
                                        int productNo = (ushort)((productCode & 0xFFFF0000) >> 16);
                                        int[] productArray = MathUtil.GetDigitsFromInteger(productNo);
                                        int productClass = ((productArray != null) && (productArray.Length > 0)) ? productArray[0] : 0;

                                        fmProductItemList.Add(new FMProductItem(productClass, lic.ProductName, lic.ProductCode));
                                    }
                                }
                            }
                        }
                    }
                }

                // Read remote dongles trough CodeMeter API
                if (lanSerials != null)
                {
                    foreach (string serial in lanSerials)
                    {
                        if (!string.IsNullOrEmpty(serial))
                        {
                            List<UserLicenseInformation> userLicenceInfos;
                            // Unlike the local loop, this call also passes true and lanHosts; the
                            // filtering and class extraction that follow are identical.
                            CMTools_ExternAPI.ReadLicenseInfosFromDongle(serial, CodeMeterTools.Globals.FM_FirmCode, true, lanHosts, out userLicenceInfos);
                            if (userLicenceInfos != null)
                            {
                                foreach (UserLicenseInformation lic in userLicenceInfos)
                                {
                                    if (lic != null && lic.FeatureMap_IsBitSet(31))
                                    {
                                        uint productCode = lic.ProductCode;
                                        int productNo = (ushort)((productCode & 0xFFFF0000) >> 16);
                                        int[] productArray = MathUtil.GetDigitsFromInteger(productNo);
                                        int productClass = ((productArray != null) && (productArray.Length > 0)) ? productArray[0] : 0;

                                        fmProductItemList.Add(new FMProductItem(productClass, lic.ProductName, lic.ProductCode));
                                    }
                                }
                            }
                        }
                    }
                }

                return fmProductItemList;
            }
        }

        /// <summary>
        /// Works in three passes: it parses the stored setting into a class-to-product dictionary,
        /// reconciles that with the classes on the connected dongles into specialCases, and saves
        /// the values of specialCases as the new setting.
        /// </summary>
        public static void CheckBaseProductMapping()
        {
            try
            {
                if (AppSettings.Instance != null)
                {
                    uint dummyType = 0;

                    // Read mapping from app settings
                    Dictionary<uint, uint> baseProductDict = new Dictionary<uint, uint>();
                    // A missing setting is treated as an empty string, which yields no entries.
                    string baseProductString = AppSettings.Instance.Get("baseproduct");
                    if (baseProductString == null)
                    {
                        baseProductString = string.Empty;
                    }
                    string[] baseProductArray = StringUtil.SeperateString(baseProductString, ';');
                    if (baseProductArray != null)
                    {
                        foreach (string baseProductSingle in baseProductArray)
                        {
                            if (!string.IsNullOrEmpty(baseProductSingle))
                            {
                                // The key is the first character of the entry and the value is the
                                // whole entry parsed as a number, so "3105" gives class 3 and
                                // product 3105. A part that fails to parse falls back to 0, and
                                // only the first entry for each class is kept.
                                string baseType = new string(((baseProductSingle.Length > 0) ? baseProductSingle[0] : '0'), 1);
                                uint baseTypeValue = 0;
                                if (UInt32.TryParse(baseType, out dummyType))
                                {
                                    baseTypeValue = dummyType;
                                }

                                uint baseProdValue = 0;
                                if (UInt32.TryParse(baseProductSingle, out dummyType))
                                {
                                    baseProdValue = dummyType;
                                }

                                if (!baseProductDict.ContainsKey(baseTypeValue))
                                {
                                    baseProductDict.Add(baseTypeValue, baseProdValue);
                                }
                            }
                        }
                    }

                    // Complete mapping with all found dongles
                    Dictionary<uint, uint> specialCases = new Dictionary<uint, uint>();
                    {
                        List<FMProductItem> infoList = FMProductItem.CurrentFMProducts;
                        if (infoList != null && infoList.Count > 0)
                        {
                            foreach (FMProductItem item in infoList)
                            {
                                if (item != null)
                                {
                                    // Each dongle class is compared with the parsed mapping. If
                                    // the class is already mapped and its ProductID already
                                    // appears among the mapped values, the class moves out of
                                    // baseProductDict into specialCases.
                                    uint productClass = (uint)item.Class;
                                    if (!baseProductDict.ContainsKey(productClass))
                                    {
                                        // new class found -> create mapping if not already mapped to another class
                                        baseProductDict.Add(productClass, item.ProductID);
                                    }
                                    else if (baseProductDict.ContainsValue(item.ProductID))
                                    {
                                        // temporarily save entry if mapping already occupied
                                        baseProductDict.Remove(productClass);
                                        specialCases.Add(productClass, item.ProductID);
                                    }
                                }
                            }
                        }
                        // The second pass adds each class not yet present, using the ProductID of
                        // its first item in the list, so every class found on a dongle becomes one
                        // key of specialCases.
                        if (infoList != null && infoList.Count > 0)
                        {
                            foreach (FMProductItem item in infoList)
                            {
                                if (item != null)
                                {
                                    uint productClass = (uint)item.Class;
                                    if (!specialCases.ContainsKey(productClass))
                                    {
                                        specialCases.Add(productClass, item.ProductID);
                                    }
                                }
                            }
                        }

                        // Store new mapping into app settings including special cases
                        {
                            // Only the values of specialCases are written, each followed by ';',
                            // so products 3105 and 4200 give "3105;4200;". With no dongles
                            // connected, the setting is saved as an empty string.
                            System.Text.StringBuilder sbAppSettings = new System.Text.StringBuilder();
                            if (specialCases.Values != null)
                            {
                                foreach (uint baseProd in specialCases.Values)
                                {
                                    sbAppSettings.Append(baseProd);
                                    sbAppSettings.Append(';');
                                }
                            }
                            AppSettings.Instance.Set("baseproduct", sbAppSettings.ToString());
                            AppSettings.Instance.Save();
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                // Errors from parsing, dongle reads or saving end here, so callers never receive
                // an exception from this method.
                CustomMessageBox.ShowMessageBox(exc.Message, "renveDor", InformationBoxButtons.OK, InformationBoxIcon.Error);
            }
        }
    }
}

/*
 * Holds one license as read from a container: the ticket ID, a LicenseIdentifier behind the
 * ProductCode and ProductItemReference properties, the feature map with a per-bit test, the
 * product name, decoded entry data, and counters and times stored as strings. EntryData pairs an
 * entry's Ctrl value with its decoded text, and the listing helpers look up product name and
 * ticket ID by those IDs.
 */
using System.Collections;
using System.Collections.Generic;

namespace CodeMeterTools
{
    public class UserLicenseInformation
    {
        #region Members

        private string ticketID;
        public string TicketID
        {
            set
            {
                ticketID = value;
            }
            get
            {
                return ticketID;
            }
        }

        /// <summary>
        /// Starts with its own LicenseIdentifier, so ProductCode and ProductItemReference can be
        /// set on a new instance without assigning LicenseID first.
        /// </summary>
        private LicenseIdentifier licenseID = new LicenseIdentifier();
        /// <summary>
        /// Product Code und Produkt Item Referenz
        /// </summary>
        public uint ProductCode
        {
            set
            {
                LicenseID.ProductCode = value;
            }
            get
            {
                return LicenseID.ProductCode;
            }
        }

        /// <summary>
        /// Product Code und Produkt Item Referenz
        /// </summary>
        public ushort ProductItemReference
        {
            set
            {
                LicenseID.ProductItemReference = value;
            }
            get
            {
                return LicenseID.ProductItemReference;
            }
        }

        /// <summary>
        /// Product Code und Produkt Item Referenz
        /// </summary>
        public LicenseIdentifier LicenseID
        {
            // Replacing LicenseID swaps the whole object, so values set earlier through
            // ProductCode or ProductItemReference are lost, and a null here makes those two
            // properties throw.
            set
            {
                licenseID = value;
            }
            get
            {
                return licenseID;
            }
        }


        private uint featureMap;
        public uint FeatureMap
        {
            set
            {
                featureMap = value;
            }
            get
            {
                return featureMap;
            }
        }
        /// <summary>
        /// Tests one bit of FeatureMap through a BitArray of its 32 bits; a negative idx gives
        /// false, and idx 32 or above makes BitArray.Get throw. Example: FeatureMap 0x5 gives true
        /// for 0 and 2 and false for 1. In an unchecked context the int cast keeps bit 31, so
        /// 0x80000000 reports bit 31 as set.
        /// </summary>
        public bool FeatureMap_IsBitSet(int idx)
        {
            if (idx < 0)
                return false;

            var ask = new BitArray(new int[] { (int)FeatureMap });
            bool checker = ask.Get(idx);
            return checker;
        }

        /// <summary>
        /// Name des Produkts
        /// </summary>
        private string productName;
        /// <summary>
        /// Set from entry data with ID 1024 by the listing helpers; it stays null when there is no
        /// such entry data.
        /// </summary>
        public string ProductName
        {
            set
            {
                productName = value;
            }
            get
            {
                return productName;
            }
        }

        private List<EntryData> data;
        /// <summary>
        /// Created on first read, so it is never null; there is no setter, so callers fill it
        /// through Add.
        /// </summary>
        public List<EntryData> Data
        {
            get
            {
                if (null == data)
                    data = new List<EntryData>();
                return data;
            }
        }

        // Cm Details

        #region CM Details

        private uint unitCounter;
        /// <summary>
        /// Unit counter of the license
        /// </summary>
        public uint UnitCounter
        {
            get { return unitCounter; }
            set { unitCounter = value; }
        }

        private string expirationTime;
        /// <summary>
        /// Expiration time of the license
        /// </summary>
        public string ExpirationTime
        {
            get { return expirationTime; }
            set { expirationTime = value; }
        }

        private string maintenancePeriodStart;
        /// <summary>
        /// Start of maintenance period
        /// </summary>
        public string MaintenancePeriodStart
        {
            get { return maintenancePeriodStart; }
            set { maintenancePeriodStart = value; }
        }

        private string maintenancePeriodEnd;
        /// <summary>
        /// End of maintenance period
        /// </summary>
        public string MaintenancePeriodEnd
        {
            get { return maintenancePeriodEnd; }
            set { maintenancePeriodEnd = value; }
        }

        private string activationTime;
        /// <summary>
        /// Activation time of the license
        /// </summary>
        public string ActivationTime
        {
            get { return activationTime; }
            set { activationTime = value; }
        }

        private uint licenseQuantity;
        /// <summary>
        /// Quantity of a license
        /// </summary>
        public uint LicenseQuantity
        {
            get { return licenseQuantity; }
            set { licenseQuantity = value; }
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// Read-only pair set once in the constructor: ID holds the entry's full Ctrl value and Value
    /// its text with NUL characters removed.
    /// </summary>
    public class EntryData
    {
        private uint mId;
        public uint ID
        {
            get
            {
                return mId;
            }
        }

        private string mValue;
        public string Value
        {
            get
            {
                return mValue;
            }
        }

        public EntryData(uint id, string value)
        {
            mId = id;
            mValue = value;
        }
    }
}

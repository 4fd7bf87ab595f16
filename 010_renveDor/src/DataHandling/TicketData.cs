/*
 * Wraps a UserLicenseInformation as a checkable row for data binding, exposing its fields as
 * display strings and icons. The constructor derives the Permissions and Network texts from the
 * feature map and copies three entry values into EPD0 to EPD2. An optional second argument records
 * the outcome of a ticket update, which TicketGroup appends as translated text. The date
 * properties parse the stored strings with a day-month-year format and fall back to "None" or an
 * empty string when the value parses to the minimum year.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using System.Collections;

using landaRex;
using zalviNor.Settings;
using zalviNor.DataBinding;
using zalviNor.Utilities;
using zalviNor.Converter;

using CodeMeterTools;

namespace renveDor.DataHandling
{
    public class TicketData : CheckableDataItem
    {
        #region Fields
        private UserLicenseInformation mLicInfo = null;
        /// <summary>
        /// Created on first access when no license object was supplied, so every property reads
        /// from an empty object instead of failing on null.
        /// </summary>
        protected UserLicenseInformation LicInfo
        {
            get
            {
                if (mLicInfo == null)
                {
                    mLicInfo = new UserLicenseInformation();
                }

                return mLicInfo;
            }
        }

    private string mEPD0 = string.Empty;
    private string mEPD1 = string.Empty;
    private string mEPD2 = string.Empty;
    private string mPermissions = string.Empty;
    private string mNetwork = string.Empty;

    /// <summary>
    /// NONE unless the two-argument constructor supplies an update result; TicketGroup and UpdateID
    /// read it.
    /// </summary>
    private CMTools_ExternAPI.eTicketUpdate mTicketUpdate = CMTools_ExternAPI.eTicketUpdate.NONE;
        #endregion

        /// <summary>
        /// Reads the feature map once: indexes 0, 1 and 2 add "r", "w" and "x" to Permissions in
        /// that order, and index 4 sets Network to "n:" plus the license quantity. Example: indexes
        /// 0, 2 and 4 set with quantity 5 give Permissions "rx" and Network "n:5". Each Count check
        /// guards against a shorter BitArray.
        /// </summary>
        public TicketData(UserLicenseInformation licInfo)
        {
            mLicInfo = licInfo;

            // Init internal fields
            mTicketUpdate = CMTools_ExternAPI.eTicketUpdate.NONE;

            if (licInfo != null)
            {
              BitArray featureMap = ConverterUtil.IntToBits((int)licInfo.FeatureMap);
              if (featureMap != null)
              {
                StringBuilder strBuilder = new StringBuilder();
        
                // Permission
                if (featureMap.Count > 0)
                {
                  if (featureMap.Get(0))
                  {
                    strBuilder.Append("r");
                  }
                }
                if (featureMap.Count > 1)
                {
                  if (featureMap.Get(1))
                  {
                    strBuilder.Append("w");
                  }
                }
                if (featureMap.Count > 2)
                {
                  if (featureMap.Get(2))
                  {
                    strBuilder.Append("x");
                  }
                }
                Permissions = strBuilder.ToString();

                // Network
                if (featureMap.Count > 4)
                {
                  if (featureMap.Get(4))
                  {
                    Network = "n:" + licInfo.LicenseQuantity.ToString();
                  }
                }
              }

              // Encrypted Protection Data
              if (licInfo.Data != null)
              {
                // Picks the values of the entries with IDs 64, 65600 and 131136; if an ID appears
                // more than once the last entry wins, and an absent ID leaves its field empty.
                foreach (EntryData ed in licInfo.Data)
                {
                  if (ed != null)
                  {
                    if (ed.ID == 64)
                    {
                      EPD0 = ed.Value;
                    }
                    else if (ed.ID == 65600)
                    {
                      EPD1 = ed.Value;
                    }
                    else if (ed.ID == 131136)
                    {
                      EPD2 = ed.Value;
                    }
                  }
                }
              }
            }
        }

        /// <summary>
        /// Used after a ticket update to keep its result with the row; the chained constructor has
        /// already derived the feature-map texts.
        /// </summary>
        public TicketData(UserLicenseInformation licInfo, CMTools_ExternAPI.eTicketUpdate ticketUpdate)
          : this(licInfo)
        {
            mLicInfo = licInfo;
            mTicketUpdate = ticketUpdate;
        }

        #region DataBinding properties
        /// <summary>
        /// Ticket ID followed by " - " and the translated update status, for example "&lt;id&gt; -
        /// Updated" with the English fallback; with an empty ID or an update state of NONE, only
        /// the ID is returned.
        /// </summary>
        public string TicketGroup
        {
            get
            {
                StringBuilder strBuilder = new StringBuilder();

                strBuilder.Append(TicketID);
                if ((strBuilder.Length > 0) && (TicketUpdate != CMTools_ExternAPI.eTicketUpdate.NONE))
                {
                    strBuilder.Append(" - ");
                    switch (TicketUpdate)
                    {
                        case CMTools_ExternAPI.eTicketUpdate.NOCHANGES:
                            strBuilder.Append(MultiLanguageUtil.TranslateStringID("LicCenter_DongleUpdateProcess_TicketNoChanges", "No changes"));
                            break;
                        case CMTools_ExternAPI.eTicketUpdate.UPDATED:
                            strBuilder.Append(MultiLanguageUtil.TranslateStringID("LicCenter_DongleUpdateProcess_TicketUpdated", "Updated"));
                            break;
                        case CMTools_ExternAPI.eTicketUpdate.ACTIVATED:
                            strBuilder.Append(MultiLanguageUtil.TranslateStringID("LicCenter_DongleUpdateProcess_TicketActivated", "Activated"));
                            break;
                        case CMTools_ExternAPI.eTicketUpdate.ERR:
                            strBuilder.Append(MultiLanguageUtil.TranslateStringID("LicCenter_DongleUpdateProcess_TicketError", "Error while updating"));
                            break;
                    }
                }

            return strBuilder.ToString();
            }
        }

      /// <summary>
      /// Numeric form of the update state, for bindings that need an int.
      /// </summary>
      public int UpdateID
        {
            get
            {
                return (int)mTicketUpdate;
            }
        }

        public string TicketID
        {
            get
            {
                return LicInfo.TicketID;
            }
            set
            {
                LicInfo.TicketID = value;
            }
        }

        public uint ProductCode
        {
            get
            {
                return LicInfo.ProductCode;
            }
        }

        /// <summary>
        /// Same split as LicenseInfo.DisplayProductCode: the upper and lower 16 bits are joined by
        /// '_', so 65539 shows "1_3", and only the low part is shown when the upper half is zero.
        /// </summary>
        public string DisplayProductCode
        {
            get
            {
                int hi = (ushort)(ProductCode >> 16);
                int low = (ushort)(ProductCode);
                if (hi > 0)
                {
                    return hi.ToString() + "_" + low.ToString();
                }
                return low.ToString();
            }
        }

      public string ProductName
        {
            get
            {
                return LicInfo.ProductName;
            }
        }

        public uint LicenseQuantity
        {
            get
            {
                return LicInfo.LicenseQuantity;
            }
        }

        /// <summary>
        /// Parses the expiration text as day-month-year; Convert.ToDateTime turns a null string
        /// into DateTime.MinValue, which is shown as "None". Other values use the current culture's
        /// short date format.
        /// </summary>
        public string ExpirationDate
        {
            get
            {
                // Convert to valid culture info as there seems no other option to deal with
                // the DisplayText for DateType.
                DateTimeFormatInfo myDTFI = new DateTimeFormatInfo();
                myDTFI.ShortDatePattern = "dd-MM-yyyy";
                myDTFI.DateSeparator = "-";

                DateTime dt = Convert.ToDateTime(LicInfo.ExpirationTime, myDTFI);
                if (dt.Year <= DateTime.MinValue.Year)
                {
                    return "None";
                }
                return dt.ToShortDateString();
            }
        }

        /// <summary>
        /// Same parsing as ExpirationDate, but a minimum-year value shows as an empty string
        /// instead of "None".
        /// </summary>
        public string MaintenanceDate
        {
            get
            {
                // Convert to valid culture info as there seems no other option to deal with
                // the DisplayText for DateType.
                DateTimeFormatInfo myDTFI = new DateTimeFormatInfo();
                myDTFI.ShortDatePattern = "dd-MM-yyyy";
                myDTFI.DateSeparator = "-";

                DateTime dt = Convert.ToDateTime(LicInfo.MaintenancePeriodEnd, myDTFI);
                if (dt.Year <= DateTime.MinValue.Year)
                {
                    return "";
                }
                return dt.ToShortDateString();
            }
        }

        /// <summary>
        /// Same parsing, with "None" for a minimum-year activation time.
        /// </summary>
        public string ActivationDate
        {
            get
            {
                // Convert to valid culture info as there seems no other option to deal with
                // the DisplayText for DateType.
                DateTimeFormatInfo myDTFI = new DateTimeFormatInfo();
                myDTFI.ShortDatePattern = "dd-MM-yyyy";
                myDTFI.DateSeparator = "-";

                DateTime dt = Convert.ToDateTime(LicInfo.ActivationTime, myDTFI);
                if (dt.Year <= DateTime.MinValue.Year)
                {
                    return "None";
                }
                return dt.ToShortDateString();
            }
        }

      public uint Units
      {
        get
        {
          return LicInfo.UnitCounter;
        }
      }

    public string EPD0
    {
      get
      {
        return mEPD0;
      }
      set
      {
        mEPD0 = value;
      }
    }

      public string EPD1
      {
        get
        {
          return mEPD1;
        }
        set
        {
          mEPD1 = value;
        }
      }

      public string EPD2
      {
        get
        {
          return mEPD2;
        }
        set
        {
          mEPD2 = value;
        }
      }

      public uint FeatureMap
      {
        get 
        { 
            if (LicInfo != null)
            {
                return LicInfo.FeatureMap;
            }
            return 0;
        }
      }

      /// <summary>
      /// Lists every set index of the feature map separated by ';', so indexes 0, 1 and 4 give
      /// "0;1;4"; no set bits give an empty string.
      /// </summary>
      public string DisplayFeatureMap
      {
        get 
        { 
          if (LicInfo != null)
          {
            BitArray featureMap = ConverterUtil.IntToBits((int)FeatureMap);
            if (featureMap != null)
            {
              StringBuilder strBuilder = new StringBuilder();

              for (int i = 0; i < featureMap.Count; i++)
              {
                if (featureMap[i])
                {
                  if (strBuilder.Length > 0)
                  {
                    strBuilder.Append(";");
                  }
                  strBuilder.Append(i.ToString());
                }
              }
              return strBuilder.ToString();
            }
          }
          return string.Empty; 
        }
      }

      public string Permissions
      {
        get
        {
          return mPermissions;
        }
        set
        {
          mPermissions = value;
        }
      }

      public string Network
      {
        get
        {
          return mNetwork;
        }
        set
        {
          mNetwork = value;
        }
      }

      public CMTools_ExternAPI.eTicketUpdate TicketUpdate
      {
        get { return mTicketUpdate; }
      }

      /// <summary>
      /// Chooses the status icon by comparing calendar days only. An expiration today or later
      /// shows the warning icon when fewer than expWarnDays (default 14) days remain, and the ok
      /// icon otherwise: 10 days left gives the warning, 14 days the ok icon. A past date shows the
      /// "no" icon, except a minimum-year value, which shows ok.
      /// </summary>
      public ImageSource ExpirationDateValidImage
      {
        get
        {
          // Convert to valid culture info as there seems no other option to deal with
          // the DisplayText for DateType.
          DateTimeFormatInfo myDTFI = new DateTimeFormatInfo();
          myDTFI.ShortDatePattern = "dd-MM-yyyy";
          myDTFI.DateSeparator = "-";

          DateTime dt = Convert.ToDateTime(LicInfo.ExpirationTime, myDTFI);
          if (dt.Date >= DateTime.Now.Date)
          {
            // The threshold is read on every call, so a changed expWarnDays value applies the next
            // time the icon is read.
            int iWarnDays = UserActionRecordings.GetAsInt("expWarnDays", 14);
            TimeSpan diff = dt.Date - DateTime.Now.Date;
            if ((int)diff.TotalDays < iWarnDays)
            {
              return ImageConverter.ConvertImage("warn_13px.png");
            }
            return ImageConverter.ConvertImage("ok_13px.png");
          }
          else
          {
            if (dt.Date.Year <= DateTime.MinValue.Year)
            {
              return ImageConverter.ConvertImage("ok_13px.png");
            }
            return ImageConverter.ConvertImage("no_13px.png");
          }
        }
      }
        #endregion
    }
}

/*
 * Holds one customer's registration record for a dongle as bindable properties and converts it to
 * and from the registration library's CRMData. Each string setter stores the value, raises
 * PropertyChanged, then throws if the value is null or empty, so a rejected value is already
 * stored and announced when the exception leaves the setter. Constructors write the fields
 * directly and skip these checks, so an instance can hold empty values. IsValid and Validate look
 * only at Email and LastName; the other per-field rules apply only inside their setters. TicketID
 * and DongleNo are fixed at construction.
 */
using System;
using System.ComponentModel;
using System.Text;
using Sylenix.Utils;

namespace renveDor.DataHandling
{
    public class RegistrationData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Properties

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the event into a local before the null check, so a handler removed between the
        /// check and the call cannot lead to invoking null.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion // INotifyPropertyChanged

        /// <summary>
        /// Each Valid property is the rule its setter applies after storing. Only EmailValid and
        /// LastNameValid also feed IsValid and Validate.
        /// </summary>
        private bool CompanyValid
        {
            get { return !string.IsNullOrEmpty(Company); }
        }

        /// <summary>
        /// Category and Description are System.ComponentModel attributes; property-grid style
        /// editors read them to group and label the field.
        /// </summary>
        [Description("Name of the company")]
        [Category("Customer data")]
        public string Company
        {
            get { return mCompany; }
            set
            {
                // Order matters here. The value is stored and PropertyChanged fires before the
                // check. For example, setting "" leaves mCompany as "", notifies listeners and
                // only then throws.
                mCompany = value;
                OnPropertyChanged("Company");
                if (!CompanyValid)
                    throw new Exception("Company is empty.");
            }
        }

        private bool SalutationValid
        {
            get { return !string.IsNullOrEmpty(Salutation); }
        }

        [Category("Customer data")]
        [Description("Salutation")]
        public string Salutation
        {
            get { return mSalutation; }
            set
            {
                // Uses the same store, notify, then throw order as Company; both null and ""
                // throw.
                mSalutation = value;
                OnPropertyChanged("Salutation");
                if (!SalutationValid)
                    throw new Exception("Salutation is empty.");
            }
        }

        private bool TitleValid
        {
            get { return !string.IsNullOrEmpty(Title); }
        }

        [Category("Customer data")]
        [Description("Specific title of the customer")]
        public string Title
        {
            get { return mTitle; }
            set
            {
                // IsNullOrEmpty treats null as empty, so assigning null throws just as "" does.
                mTitle = value;
                OnPropertyChanged("Title");
                if (!TitleValid)
                    throw new Exception("Title is empty.");
            }
        }

        private bool FirstNameValid
        {
            get { return !string.IsNullOrEmpty(FirstName); }
        }

        [Category("Customer data")]
        [Description("First name of the customer")]
        public string FirstName
        {
            get { return mFirstName; }
            set
            {
                mFirstName = value;
                OnPropertyChanged("FirstName");
                // FirstName is required only by this setter and not by IsValid, so an object built
                // with an empty first name can still report valid.
                if (!FirstNameValid)
                    throw new Exception("FirstName is empty.");
            }
        }

        private bool LastNameValid
        {
            get { return !string.IsNullOrEmpty(LastName); }
        }

        [Category("Customer data")]
        [Description("Last name of the customer")]
        public string LastName
        {
            get { return mLastName; }
            set
            {
                // LastName is one of the two fields IsValid checks; Validate reports an empty
                // value with its own text, "Last name is empty."
                mLastName = value;
                OnPropertyChanged("LastName");
                if (!LastNameValid)
                    throw new Exception("LastName is empty.");
            }
        }

        private bool PositionValid
        {
            get { return !string.IsNullOrEmpty(Position); }
        }

        [Category("Customer data")]
        [Description("Position of the customer in the company")]
        public string Position
        {
            get { return mPosition; }
            set
            {
                // The check applies only when Position is assigned through this property; the
                // constructors accept an empty value without complaint.
                mPosition = value;
                OnPropertyChanged("Position");
                if (!PositionValid)
                    throw new Exception("Position is empty.");
            }
        }

        private bool Address_1_Valid
        {
            get { return !string.IsNullOrEmpty(Address_1); }
        }

        [Category("Customer data")]
        [Description("Address field 1")]
        public string Address_1
        {
            get { return mAddress_1; }
            set
            {
                mAddress_1 = value;
                OnPropertyChanged("Address_1");
                if (!Address_1_Valid)
                    throw new Exception("Address field 1 is empty.");
            }
        }

        private bool Address_2_Valid
        {
            get { return !string.IsNullOrEmpty(Address_2); }
        }

        [Category("Customer data")]
        [Description("Address field 2")]
        public string Address_2
        {
            get { return mAddress_2; }
            set
            {
                // Like the other address lines, a blank second line cannot be assigned here
                // without an exception; only a constructor can leave it empty.
                mAddress_2 = value;
                OnPropertyChanged("Address_2");
                if (!Address_2_Valid)
                    throw new Exception("Address field 2 is empty.");
            }
        }

        private bool Address_3_Valid
        {
            get { return !string.IsNullOrEmpty(Address_3); }
        }

        [Category("Customer data")]
        [Description("Address field 3")]
        public string Address_3
        {
            get { return mAddress_3; }
            set
            {
                // The same rule applies to the third address line: an empty value is stored,
                // notified, then rejected with an exception.
                mAddress_3 = value;
                OnPropertyChanged("Address_3");
                if (!Address_3_Valid)
                    throw new Exception("Address field 3 is empty.");
            }
        }

        private bool CityValid
        {
            get { return !string.IsNullOrEmpty(City); }
        }

        [Category("Customer data")]
        [Description("City name of the company address")]
        public string City
        {
            get { return mCity; }
            set
            {
                mCity = value;
                OnPropertyChanged("City");
                if (!CityValid)
                    throw new Exception("City is empty.");
            }
        }

        private bool RegionValid
        {
            get { return !string.IsNullOrEmpty(Region); }
        }

        [Category("Customer data")]
        [Description("Region information of the company address")]
        public string Region
        {
            get { return mRegion; }
            set
            {
                // Region follows the same store, notify, then throw order as the other customer
                // fields.
                mRegion = value;
                OnPropertyChanged("Region");
                if (!RegionValid)
                    throw new Exception("Region is empty.");
            }
        }

        private bool ZipCodeValid
        {
            get { return !string.IsNullOrEmpty(ZipCode); }
        }

        [Category("Customer data")]
        [Description("Postal code of the company address")]
        public string ZipCode
        {
            get { return mZipCode; }
            set
            {
                // The constructor parameter postalCode is what fills this field when an object is
                // built.
                mZipCode = value;
                OnPropertyChanged("ZipCode");
                if (!ZipCodeValid)
                    throw new Exception("ZipCode is empty.");
            }
        }

        private bool CountryValid
        {
            get { return !string.IsNullOrEmpty(Country); }
        }

        [Category("Customer data")]
        [Description("Country of the company")]
        public string Country
        {
            get { return mCountry; }
            set
            {
                mCountry = value;
                OnPropertyChanged("Country");
                if (!CountryValid)
                    throw new Exception("Country is empty.");
            }
        }

        private bool PhoneValid
        {
            get { return !string.IsNullOrEmpty(Phone); }
        }

        [Category("Customer data")]
        [Description("Phone number of the customer")]
        public string Phone
        {
            get { return mPhone; }
            set
            {
                mPhone = value;
                OnPropertyChanged("Phone");
                // IsValid does not include Phone, so this requirement is enforced only when Phone
                // is assigned through this setter.
                if (!PhoneValid)
                    throw new Exception("Phone number is mandatory.");
            }
        }

        private bool EmailValid
        {
            get { return !string.IsNullOrEmpty(Email); }
        }

        [Category("Customer data")]
        [Description("Email of the customer")]
        public string Email
        {
            get { return mEmail; }
            set
            {
                // Email is checked here and again by IsValid and Validate, with the same "Email is
                // mandatory." text in both places.
                mEmail = value;
                OnPropertyChanged("Email");
                if (!EmailValid)
                    throw new Exception("Email is mandatory.");
            }
        }

        [Category("Customer data")]
        [Description("Newsletter notification flag")]
        public bool Newsletter
        {
            get { return mNewsletter; }
            set
            {
                // No check: both bool values are accepted and only PropertyChanged is raised.
                mNewsletter = value;
                OnPropertyChanged("Newsletter");
            }
        }

        [Category("Customer data")]
        [Description("User defined language id")]
        public string LangId
        {
            get { return mLangId; }
            set
            {
                // LangId and AddInfo accept any value, null included, and only notify.
                mLangId = value;
                OnPropertyChanged("LangId");
            }
        }

        [Category("Customer data")]
        [Description("Additional info xml string")]
        public string AddInfo
        {
            get { return mAddInfo; }
            set
            {
                mAddInfo = value;
                OnPropertyChanged("AddInfo");
            }
        }

        /// <summary>
        /// Has no setter and is assigned only in the constructors, so no PropertyChanged is ever
        /// raised for it.
        /// </summary>
        public string TicketID
        {
            get { return mTicketID; }
        }

        public string DongleNo
        {
            get { return mDongleNo; }
        }

        #endregion // Properties

        #region Construction

        /// <summary>
        /// Fields are assigned directly rather than through the setters, so null or empty arguments
        /// raise no exception and no PropertyChanged event.
        /// </summary>
        public RegistrationData(string ticketId, string dongleNo, string company, string salutation, string title, string firstName, string lastName, string position, string address_1, string address_2, string address_3, string city, string region, string postalCode, string country, string phone, string email, bool newsletter, string langId, string addInfo)
        {
            mTicketID = ticketId;
            mDongleNo = dongleNo;
            mCompany = company;
            mSalutation = salutation;
            mTitle = title;
            mFirstName = firstName;
            mLastName = lastName;
            mPosition = position;
            mAddress_1 = address_1;
            mAddress_2 = address_2;
            mAddress_3 = address_3;
            mCity = city;
            mRegion = region;
            mZipCode = postalCode;
            mCountry = country;
            mPhone = phone;
            mEmail = email;
            mNewsletter = newsletter;
            mLangId = langId;
            mAddInfo = addInfo;
        }

        /// <summary>
        /// Copy constructor. It reads each public property of regData into the new fields. Strings
        /// are immutable, so the copy shares no mutable state, and it starts with no
        /// PropertyChanged subscribers. A null regData throws NullReferenceException on the first
        /// read.
        /// </summary>
        public RegistrationData(RegistrationData regData)
        {
            mTicketID = regData.TicketID;
            mDongleNo = regData.DongleNo;
            mCompany = regData.Company;
            mSalutation = regData.Salutation;
            mTitle = regData.Title;
            mFirstName = regData.FirstName;
            mLastName = regData.LastName;
            mPosition = regData.Position;
            mAddress_1 = regData.Address_1;
            mAddress_2 = regData.Address_2;
            mAddress_3 = regData.Address_3;
            mCity = regData.City;
            mRegion = regData.Region;
            mZipCode = regData.ZipCode;
            mCountry = regData.Country;
            mPhone = regData.Phone;
            mEmail = regData.Email;
            mNewsletter = regData.Newsletter;
            mLangId = regData.LangId;
            mAddInfo = regData.AddInfo;
        }

        #endregion // Construction

        #region Methods

        /// <summary>
        /// True only when Email and LastName are both non-empty. For example, Email "a@b" with
        /// LastName null gives true &amp; true &amp; false, which is false.
        /// </summary>
        public bool IsValid
        {
            get
            {
                bool isValid = true;
                isValid &= EmailValid;
                isValid &= LastNameValid;
                return isValid;
            }
        }

        /// <summary>
        /// A null or empty propName checks both fields, "Email" or "LastName" checks just that one,
        /// and any other name adds no message. The result is always the whole-object IsValid. For
        /// example, Validate("Email") with a good email but an empty last name gives an empty
        /// valMsg and returns false.
        /// </summary>
        public bool Validate(string propName, out string valMsg)
        {
            StringBuilder validateMsg = new StringBuilder();

            bool validateAll = string.IsNullOrEmpty(propName);
            if (validateAll || propName == "Email")
            {
                if (!EmailValid)
                {
                    // A line break is added only between messages, so with both fields empty
                    // valMsg is the email message, a newline, then the last-name message.
                    if (validateMsg.Length > 0)
                        validateMsg.AppendLine();
                    validateMsg.Append("Email is mandatory.");
                }
            }
            if (validateAll || propName == "LastName")
            {
                if (!LastNameValid)
                {
                    if (validateMsg.Length > 0)
                        validateMsg.AppendLine();
                    validateMsg.Append("Last name is empty.");
                }
            }
            valMsg = validateMsg.ToString();
            return IsValid;
        }

        /// <summary>
        /// Writes one "Label: value" line per field, each ending with a newline. A null string
        /// appends nothing, so only its label remains. Newsletter appears as True or False.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("Company: ");
            builder.Append(Company);
            builder.AppendLine();
            builder.Append("Salutation: ");
            builder.Append(Salutation);
            builder.AppendLine();
            builder.Append("Title: ");
            builder.Append(Title);
            builder.AppendLine();
            builder.Append("First name: ");
            builder.Append(FirstName);
            builder.AppendLine();
            builder.Append("Last name: ");
            builder.Append(LastName);
            builder.AppendLine();
            builder.Append("Position: ");
            builder.Append(Position);
            builder.AppendLine();
            builder.Append("Address 1: ");
            builder.Append(Address_1);
            builder.AppendLine();
            builder.Append("Address 2: ");
            builder.Append(Address_2);
            builder.AppendLine();
            builder.Append("Address 3: ");
            builder.Append(Address_3);
            builder.AppendLine();
            builder.Append("City: ");
            builder.Append(City);
            builder.AppendLine();
            builder.Append("Region: ");
            builder.Append(Region);
            builder.AppendLine();
            builder.Append("Zipcode: ");
            builder.Append(ZipCode);
            builder.AppendLine();
            builder.Append("Country: ");
            builder.Append(Country);
            builder.AppendLine();
            builder.Append("Phone: ");
            builder.Append(Phone);
            builder.AppendLine();
            builder.Append("Email: ");
            builder.Append(Email);
            builder.AppendLine();
            builder.Append("Newsletter: ");
            builder.Append(Newsletter.ToString());
            builder.AppendLine();
            builder.Append("LangId: ");
            builder.Append(LangId);
            builder.AppendLine();
            builder.Append("AddInfo: ");
            builder.Append(AddInfo);
            builder.AppendLine();
            return builder.ToString();
        }

        /// <summary>
        /// Returns null for null input. Values go in the order of the CRMData constructor. The two
        /// string.Empty arguments and the two timestamps are supplied here rather than taken from
        /// regData: first the date part of the current local time, then the full current time.
        /// </summary>
        public static Sylenix.Registration.CRMData RegistrationDataToCRMData(RegistrationData regData)
        {
            if (regData == null)
                return null;

            Sylenix.Registration.CRMData data = new Sylenix.Registration.CRMData(
                regData.TicketID,
                regData.DongleNo,
                regData.Company,
                regData.Salutation,
                regData.Title,
                regData.FirstName,
                regData.LastName,
                regData.Position,
                regData.Address_1,
                regData.Address_2,
                regData.Address_3,
                regData.City,
                regData.Region,
                regData.ZipCode,
                regData.Country,
                regData.Phone,
                regData.Email,
                string.Empty,
                regData.LangId,
                string.Empty,
                regData.AddInfo,
                regData.Newsletter,
                DateTime.Now.Date,
                DateTime.Now);
            return data;
        }

        /// <summary>
        /// Returns null for null input. CRMData.ProductID fills TicketID and DongleID fills
        /// DongleNo. Because this goes through the constructor, empty CRM fields are copied without
        /// any exception.
        /// </summary>
        public static RegistrationData CRMDataToRegistrationData(Sylenix.Registration.CRMData crmData)
        {
            if (crmData == null)
                return null;
            RegistrationData regData = new RegistrationData(
                crmData.ProductID,
                crmData.DongleID,
                crmData.Company,
                crmData.Salutation,
                crmData.Title,
                crmData.FirstName,
                crmData.LastName,
                crmData.Position,
                crmData.Address_1,
                crmData.Address_2,
                crmData.Address_3,
                crmData.City,
                crmData.Region,
                crmData.Zipcode,
                crmData.Country,
                crmData.Phone,
                crmData.Email,
                crmData.Newsletter,
                crmData.LangId,
                crmData.AddInfo);
            return regData;
        }

        #endregion // Methods

        #region Fields

        /// <summary>
        /// Backing fields, written directly by the constructors and otherwise through the property
        /// setters.
        /// </summary>
        string mCompany;
        string mSalutation;
        string mTitle;
        string mFirstName;
        string mLastName;
        string mPosition;
        string mAddress_1;
        string mAddress_2;
        string mAddress_3;
        string mCity;
        string mRegion;
        string mZipCode;
        string mCountry;
        string mPhone;
        string mEmail;
        bool mNewsletter;

        string mLangId;
        string mAddInfo;

        /// <summary>
        /// No setters exist for these two; they keep whatever a constructor was given.
        /// </summary>
        string mTicketID;
        string mDongleNo;

        #endregion // Fields
    }
}

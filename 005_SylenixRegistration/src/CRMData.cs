/*
 * Holds the contact and registration data for one product ID or dongle as plain public fields,
 * with no checks or conversions. An instance can be made empty and filled field by field, or
 * filled at once through the full constructor. That constructor's parameters map one to one, in
 * order, onto the fields.
 */
using System;

namespace Sylenix.Registration
{
    /// <summary>
    /// The contact data of a registration as the registration server keeps it for a product ID
    /// (ticket) or a dongle.
    /// </summary>
    public class CRMData
    {
        public string ProductID;
        public string DongleID;
        public string Company;
        public string Salutation;
        public string Title;
        public string FirstName;
        public string LastName;
        public string Position;
        public string Address_1;
        public string Address_2;
        public string Address_3;
        public string City;
        public string Region;
        public string Zipcode;
        public string Country;
        public string Phone;
        public string Email;
        public string Status;
        public string LangId;
        public string ActivationCode;
        public string AddInfo;
        public bool Newsletter;
        /// <summary>
        /// Date of the next registration; null when the server gave none.
        /// </summary>
        public DateTime? NextReg;
        /// <summary>
        /// Nullable like NextReg, so an unset value is null rather than a default date.
        /// </summary>
        public DateTime? Changed;

        /// <summary>
        /// Leaves every string field null, Newsletter false and both dates null, for callers that
        /// set the fields one by one.
        /// </summary>
        public CRMData()
        {
        }

        public CRMData(string productID, string dongleID, string company, string salutation, string title,
            string firstName, string lastName, string position, string address_1, string address_2, string address_3,
            string city, string region, string zipcode, string country, string phone, string email, string status,
            string langId, string activationCode, string addInfo, bool newsletter, DateTime? nextReg, DateTime? changed)
        {
            // Copies each argument as is: null strings stay null, and no value is trimmed or
            // validated.
            ProductID = productID;
            DongleID = dongleID;
            Company = company;
            Salutation = salutation;
            Title = title;
            FirstName = firstName;
            LastName = lastName;
            Position = position;
            Address_1 = address_1;
            Address_2 = address_2;
            Address_3 = address_3;
            City = city;
            Region = region;
            Zipcode = zipcode;
            Country = country;
            Phone = phone;
            Email = email;
            Status = status;
            LangId = langId;
            ActivationCode = activationCode;
            AddInfo = addInfo;
            Newsletter = newsletter;
            NextReg = nextReg;
            Changed = changed;
        }
    }
}

/*
 * Stores the contact data of a product ID on the registration server.
 * EnterRegistrationForProductId builds the remote call and places pid and the CRM fields at fixed
 * positions. It runs the call through Execute and turns the reply's error code into its int
 * result, with errorMsg carrying the transport or server text. FormatToDateTime reads dates of
 * replies.
 */
using System;
using System.Globalization;

namespace Sylenix.Registration
{
    public partial class RegAPICall
    {
        /// <summary>
        /// Stores the contact data of a product ID (ticket) on the server; NextReg goes as
        /// yyyy-MM-dd, empty when not set.
        /// </summary>
        public static int EnterRegistrationForProductId(
            string pid,
            CRMData crmData,
            out string errorMsg)
        {
            string error = null;
            errorMsg = string.Empty;

            // create api-call
            RemoteCall rc = RemoteCall.EnterRegistrationForProductId();
            // Without a call object nothing is sent and errorMsg stays empty.
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, pid);
            // crmData must not be null, since every field is read here before anything is sent.
            rc.SetValue(1, crmData.Company);
            rc.SetValue(2, crmData.Salutation);
            rc.SetValue(3, crmData.Title);
            rc.SetValue(4, crmData.FirstName);
            rc.SetValue(5, crmData.LastName);
            rc.SetValue(6, crmData.Position);
            rc.SetValue(7, crmData.Country);
            rc.SetValue(8, crmData.Region);
            rc.SetValue(9, crmData.Zipcode);
            rc.SetValue(10, crmData.City);
            rc.SetValue(11, crmData.Address_1);
            rc.SetValue(12, crmData.Address_2);
            rc.SetValue(13, crmData.Address_3);
            rc.SetValue(14, crmData.Phone);
            rc.SetValue(15, crmData.Email);
            // A null Newsletter sends "0" like false; only an explicit true gives "1".
            rc.SetValue(16, (crmData.Newsletter == true) ? "1" : "0");
            // The invariant culture keeps the text independent of the machine's locale, e.g. 31
            // May 2024 always goes as 2024-05-31.
            rc.SetValue(17, crmData.NextReg.HasValue ? crmData.NextReg.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : string.Empty);
            rc.SetValue(18, crmData.LangId);
            rc.SetValue(19, crmData.AddInfo);

            // execute call
            int _result = Execute(rc, out error);
            // On a transport failure Execute's code and error text are returned and the reply is
            // not read.
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                // Success also needs a non-empty success value in the reply; without it the result
                // is 11.
                return (string.IsNullOrEmpty(rc.GetSuccess())) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                          : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                // Any other server code is passed on unchanged.
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Reads a date of the server's reply (e.g. "2024-05-31" or "2024-05-31 13:45:00");
        /// null when there is none or it is not a date.
        /// </summary>
        private static DateTime? FormatToDateTime(string value)
        {
            DateTime date;
            // Null or empty input is rejected first; "2024-05-31" gives midnight that day,
            // "2024-05-31 13:45:00" keeps 13:45.
            if (!string.IsNullOrEmpty(value)
                && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date))
            {
                return date;
            }
            return null;
        }
    }
}

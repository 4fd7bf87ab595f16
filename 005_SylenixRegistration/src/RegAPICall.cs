/*
 * Wraps each registration-server operation as a static method that returns an integer status and
 * reports text through an out errorMsg. Each method follows one path. It gets a RemoteCall for a
 * server script, either by constructing it with its field names or from a RemoteCall factory. It
 * fills the values by index, runs the call through the private Execute, and then reads the parsed
 * XML reply. Execute supplies the base URL and proxy settings from Globals.Instance(), and it
 * turns web and XML exceptions into status codes. Once a reply is parsed, its ERROR element picks
 * the branch: the general success code leads to reading SUCCESS or data nodes, the
 * invalid-parameter code maps to RDS_ErrorInvalidRemoteCall, and any other value is returned as it
 * stands.
 */
using System;
using System.Xml;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace Sylenix.Registration
{
    public partial class RegAPICall
    {
        // Product info
        public static int RegistrationForProductIdAvailable(
            string pid,
            out bool availableOut,
            out string errorMsg)
        {
            // Asks the server whether a registration exists for the product id pid. availableOut
            // becomes true only when the SUCCESS text is exactly REGISTRATION VERIFIED. Any other
            // text, or no SUCCESS element, leaves it false while the method still returns
            // RDS_SUCCESS, because this method does not check SUCCESS for emptiness.
            string error = null;
            errorMsg = string.Empty;
            // The out values are set before any work, so every early return leaves them defined.
            availableOut = false;

            // create api-call
            string[] param = new string[1];
            // This is the form field name sent in the POST body; SetValue(0, ...) below fills the
            // value paired with index 0.
            param[0] = "pid";
            RemoteCall rc = new RemoteCall(
                "http/httpregistrationforproductidavailable.php", param);
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, pid);

            // execute call
            int _result = Execute(rc, out error);
            // A nonzero result from Execute means the request failed or the reply could not be
            // parsed. The server reply is then not read, and errorMsg carries Execute's message
            // instead of ERRORTEXT.
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            // errorMsg now holds ERRORTEXT whether or not the call succeeded, and it becomes null
            // when the reply has no such element. GetErrorInt yields 1 when ERROR is missing or
            // not an integer, so such a reply is handled as code 1.
            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                string success = rc.GetSuccess();
                // The == comparison is ordinal and case-sensitive, so a SUCCESS of registration
                // verified in lower case gives false.
                availableOut = (success == "REGISTRATION VERIFIED");
                return (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                // The server's invalid-parameter code is reported as the local
                // RDS_ErrorInvalidRemoteCall rather than passed through.
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                // Other server codes are returned unchanged, so callers receive both
                // RegistrationDevicesStatus values and raw server error numbers through the same
                // int.
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Reads the stored registration for pid into a new CRMData. crmOut is created before any
        /// network work, so on every failure the caller gets an empty object rather than null. It
        /// is filled only when ERROR carries the general success code.
        /// </summary>
        public static int ReadRegistrationForProductId(
            string pid,
            out CRMData crmOut,
            out string errorMsg)
        {
            string error = null;
            errorMsg = string.Empty;
            crmOut = new CRMData();

            // create api-call
            string[] param = new string[1];
            param[0] = "pid";
            RemoteCall rc = new RemoteCall(
                "http/httpreadregistrationforproductid.php", param);
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, pid);

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                // Each field comes from the first node of that name anywhere in the reply, since
                // the // XPath prefix searches the whole document. GetData decodes it, and a
                // missing node yields null.
                crmOut.ProductID = rc.GetData("//PRODUCTID");
                crmOut.DongleID = rc.GetData("//DONGLEID");
                crmOut.FirstName = rc.GetData("//FIRSTNAME");
                crmOut.LastName = rc.GetData("//LASTNAME");
                crmOut.Salutation = rc.GetData("//SALUTATION");
                crmOut.Position = rc.GetData("//POSITION");
                crmOut.Address_1 = rc.GetData("//ADDRESS_1");
                crmOut.Address_2 = rc.GetData("//ADDRESS_2");
                crmOut.Address_3 = rc.GetData("//ADDRESS_3");
                crmOut.Zipcode = rc.GetData("//ZIPCODE");
                crmOut.City = rc.GetData("//CITY");
                crmOut.Region = rc.GetData("//REGION");
                crmOut.Company = rc.GetData("//COMPANY");
                crmOut.Phone = rc.GetData("//PHONE");
                crmOut.Email = rc.GetData("//EMAIL");
                crmOut.Country = rc.GetData("//COUNTRY");
                crmOut.Title = rc.GetData("//TITLE");
                crmOut.LangId = rc.GetData("//LANGID");
                // Only the exact text 1 sets Newsletter; 0, an empty node or a missing node all
                // give false.
                crmOut.Newsletter = rc.GetData("//NEWS") == "1" ? true : false;
                // ADDINFO is read with GetData here, which keeps only the text of the node and
                // drops any child markup. ReadRegistrationForDongle reads the same node with
                // GetXMLData instead.
                crmOut.AddInfo = rc.GetData("//ADDINFO");
                crmOut.Status = rc.GetData("//STATUS");
                crmOut.ActivationCode = rc.GetData("//ACTIVATIONCODE");
                // NEXTREG and CHANGED arrive as text and are converted by FormatToDateTime, which
                // receives null when the node is absent.
                crmOut.NextReg = FormatToDateTime(rc.GetData("//NEXTREG"));
                crmOut.Changed = FormatToDateTime(rc.GetData("//CHANGED"));

                // Success here does not depend on SUCCESS: a reply with the general success code
                // but no data nodes still returns RDS_SUCCESS with null fields.
                return (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        // Dongle relation
        public static int SetDongleInfoForProductId(
            string pid,
            string dInfo,
            [MarshalAs(UnmanagedType.U1)] bool copyRegData,
            out string errorMsg)
        {
            // Links dongle info dInfo to product pid through the factory call, whose fields are
            // pid, donglenr and setregdata in that order; the indexes below must follow that
            // order.
            string error = null;
            errorMsg = string.Empty;

            // create api-call
            RemoteCall rc = RemoteCall.SetDongleInfoForProductId();
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, pid);
            rc.SetValue(1, dInfo);
            // copyRegData goes out as 1 or 0 in the setregdata field. The MarshalAs U1 attribute
            // fixes the bool as one byte when the method is called through interop.
            rc.SetValue(2, (copyRegData == true) ? "1" : "0");

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                // A success code alone is not enough: the reply must also carry a non-empty
                // SUCCESS element, otherwise the call is reported as RDS_ErrorInvalidRemoteCall.
                // Most write operations below apply the same rule.
                return (string.IsNullOrEmpty(rc.GetSuccess())) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                        : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Posts pid to the product removal script. The call is built inline with the same script
        /// and field as the RemoteCall.RemoveProductId factory.
        /// </summary>
        public static int RemoveProductId(
            string pid,
            out string errorMsg)
        {
            string error = null;
            errorMsg = string.Empty;

            // create api-call
            string[] param = new string[1];
            param[0] = "pid";
            RemoteCall rc = new RemoteCall("http/httpremoveproductid.php", param);
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, pid);

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                return (string.IsNullOrEmpty(rc.GetSuccess())) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                          : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Checks whether a registration exists for dongle dInfo, passing excludePID in the
        /// excludepid field. Unlike the product-id check, availableOut needs the SUCCESS text
        /// VERIFIED, and an empty or missing SUCCESS turns the result into
        /// RDS_ErrorInvalidRemoteCall.
        /// </summary>
        public static int RegistrationForDongleAvailable(
            string dInfo,
            string excludePID,
            out bool availableOut,
            out string errorMsg)
        {

            string error = null;
            errorMsg = string.Empty;
            availableOut = false;

            // create api-call
            RemoteCall rc = RemoteCall.RegistrationForDongleAvailable();
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, dInfo);
            // A null excludePID is sent as an empty excludepid value.
            rc.SetValue(1, excludePID);

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                string success = rc.GetSuccess();
                // This is set before the emptiness check, so with SUCCESS absent availableOut
                // stays false and the status is an error.
                availableOut = (success == "VERIFIED");
                return (string.IsNullOrEmpty(success)) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                          : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Reads the registration for dongle dInfo, excluding excludePID, into a new CRMData. The
        /// field mapping matches ReadRegistrationForProductId except for ADDINFO.
        /// </summary>
        public static int ReadRegistrationForDongle(
                string dInfo,
                string excludePID,
                out CRMData crmOut,
                out string errorMsg)
        {

            string error = null;
            errorMsg = string.Empty;
            crmOut = new CRMData();

            // create api-call
            RemoteCall rc = RemoteCall.ReadRegistrationForDongle();
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, dInfo);
            rc.SetValue(1, excludePID);

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                crmOut.ProductID = rc.GetData("//PRODUCTID");
                crmOut.DongleID = rc.GetData("//DONGLEID");
                crmOut.FirstName = rc.GetData("//FIRSTNAME");
                crmOut.LastName= rc.GetData("//LASTNAME");
                crmOut.Salutation = rc.GetData("//SALUTATION");
                crmOut.Position = rc.GetData("//POSITION");
                crmOut.Address_1 = rc.GetData("//ADDRESS_1");
                crmOut.Address_2 = rc.GetData("//ADDRESS_2");
                crmOut.Address_3 = rc.GetData("//ADDRESS_3");
                crmOut.Zipcode = rc.GetData("//ZIPCODE");
                crmOut.City = rc.GetData("//CITY");
                crmOut.Region = rc.GetData("//REGION");
                crmOut.Company = rc.GetData("//COMPANY");
                crmOut.Phone = rc.GetData("//PHONE");
                crmOut.Email = rc.GetData("//EMAIL");
                crmOut.Country = rc.GetData("//COUNTRY");
                crmOut.Title = rc.GetData("//TITLE");
                crmOut.LangId = rc.GetData("//LANGID");
                crmOut.Newsletter = rc.GetData("//NEWS") == "1" ? true : false;
                crmOut.Status = rc.GetData("//STATUS");
                // GetXMLData returns the inner XML of ADDINFO, decoded twice, so child elements
                // come back as markup text rather than being flattened to their text.
                crmOut.AddInfo = rc.GetXMLData("//ADDINFO");
                crmOut.ActivationCode = rc.GetData("//ACTIVATIONCODE");
                crmOut.NextReg = FormatToDateTime(rc.GetData("//NEXTREG"));
                crmOut.Changed = FormatToDateTime(rc.GetData("//CHANGED"));

                return (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Creates or updates the registration for dongle dInfo from crmData. The SetValue indexes
        /// follow the field order of RemoteCall.EnterRegistrationForDongle: 0 donglenr, 1 verified,
        /// 2 langid, then company through addinfo. Reordering either side silently sends values
        /// under the wrong names. A null crmData throws NullReferenceException before any request
        /// is made.
        /// </summary>
        public static int EnterRegistrationForDongle(
            string dInfo,
            CRMData crmData,
            string langId,
            [MarshalAs(UnmanagedType.U1)] bool setVerified,
            out string errorMsg)
        {

            string error = null;
            errorMsg = string.Empty;

            // create api-call
            RemoteCall rc = RemoteCall.EnterRegistrationForDongle();
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, dInfo);
            // verified is sent as the words true or false, while news below uses 1 or 0.
            rc.SetValue(1, setVerified == true ? "true" : "false");
            rc.SetValue(2, langId);
            rc.SetValue(3, crmData.Company);
            rc.SetValue(4, crmData.Salutation);
            rc.SetValue(5, crmData.Title);
            rc.SetValue(6, crmData.FirstName);
            rc.SetValue(7, crmData.LastName);
            rc.SetValue(8, crmData.Position);
            rc.SetValue(9, crmData.Country);
            // Region goes out under the field name provinz.
            rc.SetValue(10, crmData.Region);
            rc.SetValue(11, crmData.Zipcode);
            rc.SetValue(12, crmData.City);
            rc.SetValue(13, crmData.Address_1);
            rc.SetValue(14, crmData.Address_2);
            rc.SetValue(15, crmData.Address_3);
            rc.SetValue(16, crmData.Phone);
            rc.SetValue(17, crmData.Email);
            rc.SetValue(18, (crmData.Newsletter == true) ? "1" : "0");
            // Index 19 is also named langid, so the body carries two langid pairs: first the
            // langId argument, then crmData.LangId.
            rc.SetValue(19, crmData.LangId);
            // A null field is sent as an empty value, because HttpUtility.UrlEncode(null) returns
            // null and the concatenation in RemoteCall.Execute adds nothing for it. For example, a
            // null Phone becomes phone= in the body.
            rc.SetValue(20, crmData.AddInfo);

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                return (string.IsNullOrEmpty(rc.GetSuccess())) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                          : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Sends activationCode for dongle dInfo in the verifycode field. Success needs both the
        /// general success code and a non-empty SUCCESS.
        /// </summary>
        public static int EnterVerificationCodeForDongle(
            string dInfo,
            string activationCode,
            out string errorMsg)
        {

            string error = null;
            errorMsg = string.Empty;

            // create api-call
            RemoteCall rc = RemoteCall.EnterVerificationCodeForDongle();
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, dInfo);
            rc.SetValue(1, activationCode);

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                return (string.IsNullOrEmpty(rc.GetSuccess())) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                          : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Posts pid to the dongle-info removal script. The call is built inline with the same
        /// fields as RemoteCall.RemoveDongleInfoForProductId.
        /// </summary>
        public static int RemoveDongleInfoForProductId(
            string pid,

            out string errorMsg)
        {
            string error = null;
            errorMsg = string.Empty;

            // create api-call
            string[] param = new string[1];
            param[0] = "pid";
            RemoteCall rc = new RemoteCall("http/httpremovedongleinfoforproductid.php", param);
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, pid);

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                return (string.IsNullOrEmpty(rc.GetSuccess())) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                          : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Asks the server to export registration data as CSV and then fetches the file. The
        /// csvfilename field gets only the file name, for example data.csv from reports\data.csv,
        /// while csvfilepath gets the full local path.
        /// </summary>
        public static int ExportRegistrationData(
            string csvFilePath,
            out string errorMsg)
        {

            string error = null;
            errorMsg = string.Empty;

            // create api-call
            RemoteCall rc = RemoteCall.ExportRegistrationData();
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, Path.GetFileName(csvFilePath));
            // The script path matches the export check in RemoteCall.Execute, so the same Execute
            // call also downloads csvoutput/ plus the name and moves the file to csvFilePath. IO
            // errors in that download are shown in a message box inside RemoteCall and do not
            // change the status returned here. A WebException from the download is reported by
            // Execute as RDS_ErrorNoServerConnection.
            rc.SetValue(1, csvFilePath);

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                return (string.IsNullOrEmpty(rc.GetSuccess())) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                          : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Posts to the truncate script with no fields, so the request body is empty and
        /// ContentLength is 0.
        /// </summary>
        public static int TruncateRegistration(out string errorMsg)
        {
            string error = null;
            errorMsg = string.Empty;

            // create api-call
            string[] param = new string[0];
            RemoteCall rc = new RemoteCall("http/httptruncateregistration.php", param);
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                return (string.IsNullOrEmpty(rc.GetSuccess())) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                          : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// daySpan is sent as its ToString text; for example, 30 becomes reginterval=30.
        /// </summary>
        public static int SetRegistrationInterval(
            int daySpan,
            out string errorMsg)
        {
            string error = null;
            errorMsg = string.Empty;

            // create api-call
            string[] param = new string[1];
            param[0] = "reginterval";
            RemoteCall rc = new RemoteCall("http/httpsetregistrationinterval.php", param);
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, daySpan.ToString());

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                return (string.IsNullOrEmpty(rc.GetSuccess())) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                          : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Reads the registration interval from the SUCCESS text of a call with no fields.
        /// </summary>
        public static int ReadRegistrationInterval(
            out int daySpanOut,
            out string errorMsg)
        {

            string error = null;
            errorMsg = string.Empty;
            daySpanOut = 0;

            // create api-call
            string[] param = new string[0];
            RemoteCall rc = new RemoteCall("http/httpextractregistrationinterval.php", param);
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                string success = rc.GetSuccess();
                // The conversion runs before the emptiness check. Convert.ToInt32 maps a null
                // string to 0, so a missing SUCCESS gives daySpanOut 0 together with
                // RDS_ErrorInvalidRemoteCall.
                daySpanOut = Convert.ToInt32(success);
                return (string.IsNullOrEmpty(success)) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                          : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Sends ipAddress unchanged in the ipaddress field; this side checks nothing about its
        /// format.
        /// </summary>
        public static int SetIpAddress(
            string ipAddress,
            out string errorMsg)
        {
            string error = null;
            errorMsg = string.Empty;

            // create api-call
            string[] param = new string[1];
            param[0] = "ipaddress";
            RemoteCall rc = new RemoteCall("http/httpsetipaddress.php", param);
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // fill in parameters
            rc.SetValue(0, ipAddress);

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();

            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                return (string.IsNullOrEmpty(rc.GetSuccess())) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                          : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        public static int ReadIpAddress(
            out string ipAddressOut,
            out string errorMsg)
        {

            string error = null;
            errorMsg = string.Empty;
            ipAddressOut = string.Empty;

            // create api-call
            string[] param = new string[0];
            RemoteCall rc = new RemoteCall("http/httpextractipaddress.php", param);
            if (rc == null)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }

            // execute call
            int _result = Execute(rc, out error);
            if (_result != 0)
            {
                errorMsg = error;
                return _result;
            }

            // analyze result
            errorMsg = rc.GetErrorText();
            if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_SUCCESS)
            {
                string success = rc.GetSuccess();
                ipAddressOut = success;
                // Only a null SUCCESS counts as failure here: an empty SUCCESS element returns
                // RDS_SUCCESS with an empty ipAddressOut, unlike the IsNullOrEmpty checks
                // elsewhere.
                return (success == null) ? (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall
                                          : (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }
            else if (rc.GetErrorInt() == (int)RemoteCallError.RC_GENERAL_INVALID_PARAMETER_SET)
            {
                return (int)RegistrationDevicesStatus.RDS_ErrorInvalidRemoteCall;
            }
            else
            {
                return rc.GetErrorInt();
            }
        }

        /// <summary>
        /// Runs a prepared RemoteCall against the server configured in Globals.Instance() and
        /// returns RDS_SUCCESS once a reply has been parsed. Only WebException and XmlException
        /// become status codes; other exceptions, such as a UriFormatException from a malformed
        /// proxy URL, propagate to the caller.
        /// </summary>
        private static int Execute(RemoteCall rc, out string errorMsg)
        {
            if (rc == null)
            {
                errorMsg = "RemoteCall parameter object is null.";
                // A null call returns 11 with its own message instead of throwing.
                return 11;
            }

            try
            {
                // errorMsg is cleared first, so a successful run hands back null. Callers read it
                // only on nonzero results.
                errorMsg = null;
                rc.Execute(
                    Globals.Instance().BaseURL,
                    Globals.Instance().ProxyUsed,
                    Globals.Instance().ProxyURL,
                    Globals.Instance().ProxyUser,
                    Globals.Instance().ProxyPass
                    );
                return (int)RegistrationDevicesStatus.RDS_SUCCESS;
            }

            catch (WebException e)
            {
                string url = Globals.Instance().BaseURL != null ? Globals.Instance().BaseURL : string.Empty;
                string proxy = Globals.Instance().ProxyURL != null ? Globals.Instance().ProxyURL : string.Empty;

                // The message is the exception text followed by a URL line and a Proxy line. When
                // ProxyURL is null, it ends with an empty Proxy: line.
                errorMsg = e.Message +
                    "\nURL: " +
                    url +
                    "\nProxy: " +
                    proxy;

                // GetResponse throws WebException both for connection failures and for HTTP error
                // statuses, so both end here, along with a failing CSV download during export.
                return (int)(RegistrationDevicesStatus.RDS_ErrorNoServerConnection);
            }

            catch (XmlException ex)
            {
                errorMsg = ex.Message;
                // An unparsable reply body ends here. The RemoteCall keeps an empty document, so
                // its string getters return null.
                return (int)(RegistrationDevicesStatus.RDS_ErrorEDPConnectionFailed);
            }
        }
    }
}

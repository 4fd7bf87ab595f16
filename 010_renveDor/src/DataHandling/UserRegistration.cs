/*
 * Checks and repairs the server-side binding between licence product ids and dongle serials, and
 * opens the registration dialog when the server data says a registration or verification is due.
 * The public request methods run a private check that walks a fixed sequence of registration API
 * calls. Each return code in that sequence goes through HandleException, so any code other than 0
 * and 1 ends the sequence with an error result and a message. When a check reports a registration
 * or verification as due, the request method runs UserRegistrationProcess, which reads the stored
 * record, opens a RegistrationWindow at the registration or verification step, and then the check
 * runs again. Every block of server calls sets the wait cursor and restores it in a finally block,
 * and no state is kept between calls because every method is static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Input;
using CodeMeterTools;
using InfoBox;
using zalviNor;
using zalviNor.Utilities;

namespace renveDor.DataHandling
{
    /// <summary>
    /// Holds only static methods and a nested result enum. The RegistrationRequest_ methods are the
    /// checks, and UserRegistrationProcess and ShowUserRegistration open the dialogs.
    /// </summary>
    public class UserRegistration
    {
        /// <summary>
        /// Result of the check methods. NothingRequired, RegistrationNeeded and VerificationNeeded
        /// come from a completed server exchange, while each Error_ value ends the check early and
        /// comes with a message in the out parameter.
        /// </summary>
        public enum RegRequestResult
        {
            /* everything is settled and checked */
            NothingRequired,
            /* registration must be done */
            RegistrationNeeded,
            /* serial is registered but waits for verification */
            VerificationNeeded,
            /* input is not correct */
            Error_Input,
            /* data of server and dongle don't fit together */
            Error_Consistency,
            /* there is a server error */
            Error_Server,
            /* there is a error within the interpretation of the result */
            Error_XMLResult,
            /* some remote call error occured */
            Error_RemoteCall,
            /* unknown error occured */
            Error_Unknown,
        }

        #region Registration Check

        /// <summary>
        /// Checks the binding of a product id to a dongle. When the server reports a registration
        /// or verification as due, it opens the matching dialog and then runs the same check again,
        /// so the returned value reflects the server state after the dialog. Error results from the
        /// first check are returned without opening any dialog.
        /// </summary>
        public static RegRequestResult RegistrationRequest_NewTicket(String ticketID, String dongleID, out String errMsg)
		{
            RegRequestResult result = CheckUserRegistration(ticketID, dongleID, out errMsg);

			switch (result)
			{
				// Both cases take the same path, because UserRegistrationProcess picks the
				// registration or verification step itself from the stored activation code, not
				// from this result.
				case RegRequestResult.RegistrationNeeded:
				case RegRequestResult.VerificationNeeded:
					UserRegistrationProcess(ticketID, dongleID);
					// The recheck replaces both result and errMsg, and no third attempt is made,
					// so if the server still reports a need the caller receives that value.
					result = CheckUserRegistration(ticketID, dongleID, out errMsg);
					break;
				case RegRequestResult.NothingRequired:
					// nothing to do
					break;
			}
			return result;
		}

		/// <summary>
		/// function performs server registration check for binding dongle information to licence
		/// and updates dongle/licence data
		/// </summary>
        /// <param name="dongleID">dongle id</param>
		/// <param name="errMsg">error message</param>
		/// <returns></returns>
        public static RegRequestResult RegistrationRequest_UpdateDongle(String dongleID, out String errMsg)
		{
            // Same pattern as RegistrationRequest_NewTicket but keyed only by the dongle serial;
            // before deciding, the dongle overload of the check may bind the ticket ids stored on
            // the dongle itself.
            RegRequestResult result = CheckUserRegistration(dongleID, out errMsg);

			switch (result)
			{
				case RegRequestResult.RegistrationNeeded:
				case RegRequestResult.VerificationNeeded:
					// Uses the dongle overload, which queries and reads the stored record by
					// dongle serial rather than by product id.
					UserRegistrationProcess(dongleID);
					result = CheckUserRegistration(dongleID, out errMsg);
					break;
				case RegRequestResult.NothingRequired:
					// nothing to do
					break;
			}
			return result;
		}

		/// <summary>
		/// function performs server return check for licence
		/// </summary>
        /// <param name="ticketID">ticket id</param>
		/// <param name="errMsg">error message</param>
		/// <returns></returns>
        public static Boolean RegistrationRequest_ReturnTicket(String ticketID, out String errMsg)
        {
            int result = 0;

            // The cursor is reset in finally, so an exception from the API call still restores it
            // while the exception itself propagates to the caller.
            try
            {
                // OverrideCursor applies to the whole application until it is set back to null,
                // which is why every block here clears it in finally.
                Mouse.OverrideCursor = Cursors.Wait;

                result = Sylenix.Registration.RegAPICall.RemoveDongleInfoForProductId(ticketID, out errMsg);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            // A return code of 0 counts as success; every other code, including 1, gives false,
            // and errMsg carries the API's text.
            return result == 0;
        }

        /// <summary>
        /// function sets the dongle information for the licence on the server
        /// </summary>
        /// <param name="ticketID">ticket id</param>
        /// <param name="dongleID">dongle id</param>
        /// <param name="errMsg">error message</param>
        /// <returns></returns>
        public static Boolean RegistrationRequest_SetDongleInfo(String ticketID, String dongleID, out String errMsg)
        {
            int result = 0;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // The third argument is false here, unlike the bind in the dongle-first path of
                // CheckUserRegistration, which passes true.
                result = Sylenix.Registration.RegAPICall.SetDongleInfoForProductId(ticketID, dongleID, false, out errMsg);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            // Only 0 counts as success, as in RegistrationRequest_ReturnTicket.
            return result == 0;
        }

        /// <summary>
        /// Is registration available for this dongle.
        /// Reason for getting not available: registration is already done or waiting for activation/verification, has already been done earlier, ...
        /// </summary>
        /// <param name="dongleID">dongle id</param>
        /// <param name="isVerifiedOut">is the product already verified</param>
        /// <param name="errMsgOut">error message</param>
        /// <returns>success</returns>
        public static Boolean RegistrationRequest_RegistrationAvailable(String dongleID, out Boolean isVerifiedOut, out String errMsgOut)
        {
            // Both outputs are set first so the early return for empty input leaves them defined.
            errMsgOut = String.Empty;
            isVerifiedOut = false;
            // Null and empty serials fail before any server call, so no wait cursor is shown.
            if (String.IsNullOrEmpty(dongleID))
            {
                errMsgOut = MultiLanguageUtil.TranslateStringID("LicCenter_Error_EmptyDongle|Dongle serial is empty.");
                return false;
            }

            String errMsg;
            int returnvalue = 0;
            String ip;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // An empty string is passed as the ip argument.
                ip = String.Empty;
                returnvalue = Sylenix.Registration.RegAPICall.RegistrationForDongleAvailable(dongleID, ip, out isVerifiedOut, out errMsg);
                // Returning from inside try still runs the finally block, so the cursor is
                // restored for both the 0 (true) and 1 (false) outcomes. For 1, errMsgOut stays
                // empty, which lets a caller tell that outcome apart from an error.
                if (returnvalue == 0)
                    return true;
                else if (returnvalue == 1)
                    return false;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            // Only codes other than 0 and 1 reach here. The table matches HandleException, but
            // only the message is produced because this method reports a Boolean.
            switch (returnvalue)
            {
                case 11:
                    errMsgOut = "RemoteCall error: " + errMsg;
                    break;
                case 12:
                    errMsgOut = "Server connection error: " + errMsg;
                    break;
                case 13:
                    errMsgOut = "Resulting xml request error: " + errMsg;
                    break;
                default:
                    errMsgOut = "Unknown error occured: " + errMsg;
                    break;
            }

            return false;
        }

        /// <summary>
        /// function handles exceptions of server check functions and sets it as
        /// error message and request result
        /// </summary>
        /// <param name="exitCode"></param>
        /// <param name="errorMsg"></param>
        /// <param name="errMsgOut">error message that contains details about the server</param>
        /// <param name="regReqResult">request result that contains another descision instance</param>
        /// <returns>true, if exception</returns>
        private static Boolean HandleException(int exitCode, String errorMsg, out String errMsgOut, out RegRequestResult regReqResult)
        {
            // The out values are reset on every call, and callers pass their own errMsgOut, so a
            // call that returns false also clears any message set by an earlier step.
            errMsgOut = String.Empty;
            regReqResult = RegRequestResult.NothingRequired;

            // 0 and 1 are ordinary outcomes the caller branches on, so they are not errors here.
            if (exitCode == 0 || exitCode == 1)
                return false;

            // Example: exitCode 12 with errorMsg "timeout" gives "Server connection error:
            // timeout" and Error_Server, while an unlisted code such as 7 falls to Error_Unknown.
            switch (exitCode)
            {
                case 11:
                    errMsgOut = "RemoteCall error: " + errorMsg;
                    regReqResult = RegRequestResult.Error_RemoteCall;
                    break;
                case 12:
                    errMsgOut = "Server connection error: " + errorMsg;
                    regReqResult = RegRequestResult.Error_Server;
                    break;
                case 13:
                    errMsgOut = "Resulting xml request error: " + errorMsg;
                    regReqResult = RegRequestResult.Error_XMLResult;
                    break;
                default:
                    errMsgOut = "Unknown error occured: " + errorMsg;
                    regReqResult = RegRequestResult.Error_Unknown;
                    break;
            }

            // true tells the caller to return regReqResult at once.
            return true;
        }

        /// <summary>
        /// function performs server registration check for licence
        /// </summary>
        /// <param name="ticketID">ticket id</param>
        /// <param name="dongleID">dongle id</param>
        /// <param name="errMsgOut">error message</param>
        /// <returns></returns>
        private static RegRequestResult CheckUserRegistration(String ticketID, String dongleID, out String errMsgOut)
        {
            errMsgOut = String.Empty;
            // Input errors return Error_Input before the wait cursor is set and before any server
            // call.
            if (String.IsNullOrEmpty(ticketID))
            {
                errMsgOut = MultiLanguageUtil.TranslateStringID("LicCenter_Error_EmptyTicket|Ticket id is empty.");
                return RegRequestResult.Error_Input;
            }
            if (String.IsNullOrEmpty(dongleID))
            {
                errMsgOut = MultiLanguageUtil.TranslateStringID("LicCenter_Error_EmptyDongle|Dongle serial is empty.");
                return RegRequestResult.Error_Input;
            }

            // errMsg receives each API call's text and is reused by every step, so a message built
            // from it belongs to the most recent call.
            String errMsg;
            int returnvalue = 0;
            RegRequestResult regReqResult;
            String ip;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                ip = String.Empty;
                Boolean isVerified;

                // First step: query the product id. If the server does not mark it verified, an
                // empty CRM record is entered for it before the dongle is looked at.
                returnvalue = Sylenix.Registration.RegAPICall.RegistrationForProductIdAvailable(ticketID, out isVerified, out errMsg);
                if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                    return regReqResult;
                if (!isVerified)
                {
                    returnvalue = Sylenix.Registration.RegAPICall.EnterRegistrationForProductId(ticketID, new Sylenix.Registration.CRMData(), out errMsg);
                    if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                        return regReqResult;
                    // After HandleException has returned false only 0 and 1 remain, and 1 from the
                    // enter call is reported as Error_Consistency.
                    if (returnvalue == 1)
                    {
                        errMsgOut = "Failed to set data on server:\nRegAPICall::EnterRegistrationForProductId\n" + errMsg;
                        return RegRequestResult.Error_Consistency;
                    }
                }

                // Second step branches on the dongle query: 0 takes the dongle-first path below,
                // and 1 takes the product-first path.
                returnvalue = Sylenix.Registration.RegAPICall.RegistrationForDongleAvailable(dongleID, ip, out isVerified, out errMsg);
                if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                    return regReqResult;
                if (returnvalue == 0)
                {
                    // Dongle-first path: bind the dongle to the product id with the flag set to
                    // true, then read the registration record by dongle serial.
                    returnvalue = Sylenix.Registration.RegAPICall.SetDongleInfoForProductId(ticketID, dongleID, true, out errMsg);
                    if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                        return regReqResult;
                    if (returnvalue == 0)
                    {
                        Sylenix.Registration.CRMData crmData = null;

                        returnvalue = Sylenix.Registration.RegAPICall.ReadRegistrationForDongle(dongleID, ip, out crmData, out errMsg);
                        if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                            return regReqResult;
                        if (returnvalue == 0)
                        {
                            // The due date is tested first, so a record that is both due and
                            // pending reports RegistrationNeeded. NextReg is compared with
                            // midnight today: a NextReg of today at 00:00 is due, while today at
                            // 15:00 is later than DateTime.Now.Date and is not due.
                            if (crmData.NextReg <= DateTime.Now.Date)
                                return RegRequestResult.RegistrationNeeded;
                            // Only this exact status string yields VerificationNeeded; any other
                            // status with a future date gives NothingRequired.
                            if (crmData.Status == "VerificiationPending")
                                return RegRequestResult.VerificationNeeded;
                            return RegRequestResult.NothingRequired;
                        }
                        // Reached when the read by dongle returns 1.
                        errMsgOut = "Failed to get data from server:\nRegAPICall::ReadRegistrationForDongle\n" + errMsg;
                        return RegRequestResult.Error_Consistency;
                    }
                    // Reached when the bind returns 1.
                    errMsgOut = "Failed to set data on server:\nRegAPICall::SetDongleInfoForProductId\n" + errMsg;
                    return RegRequestResult.Error_Consistency;
                }
                else if (returnvalue == 1)
                {
                    // Product-first path: the product id is queried again; 0 leads to reading its
                    // record and binding the dongle with the flag false, and 1 gives
                    // RegistrationNeeded.
                    returnvalue = Sylenix.Registration.RegAPICall.RegistrationForProductIdAvailable(ticketID, out isVerified, out errMsg);
                    if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                        return regReqResult;
                    if (returnvalue == 0)
                    {
                        Sylenix.Registration.CRMData crmData = null;

                        returnvalue = Sylenix.Registration.RegAPICall.ReadRegistrationForProductId(ticketID, out crmData, out errMsg);
                        if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                            return regReqResult;
                        if (returnvalue == 0)
                        {
                            // crmData was read before this bind, so the evaluation below uses the
                            // record as it stood before the dongle was attached.
                            returnvalue = Sylenix.Registration.RegAPICall.SetDongleInfoForProductId(ticketID, dongleID, false, out errMsg);
                            if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                                return regReqResult;
                            if (returnvalue == 0)
                            {
                                // A null record after a successful read is reported as an empty
                                // data set rather than evaluated.
                                if (crmData != null && crmData.NextReg != null)
                                {
                                    if (crmData.NextReg <= DateTime.Now.Date)
                                        return RegRequestResult.RegistrationNeeded;
                                    if (crmData.Status == "VerificiationPending")
                                        return RegRequestResult.VerificationNeeded;
                                    return RegRequestResult.NothingRequired;
                                }
                                errMsgOut = "Empty data set:\nRegAPICall::ReadRegistrationForProductId\n" + errMsg;
                                return RegRequestResult.Error_Consistency;
                            }
                            else if (returnvalue == 1)
                            {
                                errMsgOut = "Failed to set data on server:\nRegAPICall::SetDongleInfoForProductId\n" + errMsg;
                                return RegRequestResult.Error_Consistency;
                            }
                        }
                        else if (returnvalue == 1)
                        {
                            errMsgOut = "Failed to get data from server:\nRegAPICall::ReadRegistrationForProductId\n" + errMsg;
                            return RegRequestResult.Error_Consistency;
                        }
                    }
                    else if (returnvalue == 1)
                        return RegRequestResult.RegistrationNeeded;
                }
            }
            finally
            {
                // Restores the cursor on every return from the try block, including the early
                // returns after HandleException.
                Mouse.OverrideCursor = null;
            }

            // Maps the last return code with the same table as HandleException.
            switch (returnvalue)
            {
                case 11:
                    errMsgOut = "RemoteCall error: " + errMsg;
                    return RegRequestResult.Error_RemoteCall;
                case 12:
                    errMsgOut = "Server connection error: " + errMsg;
                    return RegRequestResult.Error_Server;
                case 13:
                    errMsgOut = "Resulting xml request error: " + errMsg;
                    return RegRequestResult.Error_XMLResult;
                default:
                    errMsgOut = "Unknown error occured: " + errMsg;
                    return RegRequestResult.Error_Unknown;
            }
        }

        /// <summary>
        /// function performs server registration check for licence
        /// </summary>
        /// <param name="dongleID">dongle id</param>
        /// <param name="errMsgOut">error message</param>
        /// <returns></returns>
        private static RegRequestResult CheckUserRegistration(String dongleID, out String errMsgOut)
        {
            errMsgOut = String.Empty;
            if (String.IsNullOrEmpty(dongleID))
            {
                errMsgOut = MultiLanguageUtil.TranslateStringID("LicCenter_Error_EmptyDongle|Dongle serial is empty.");
                return RegRequestResult.Error_Input;
            }

            String errMsg;
            int returnvalue = 0;
            RegRequestResult regReqResult;
            String ip;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                ip = String.Empty;
                Boolean isVerified;

                // Starts from the dongle: 0 goes straight to reading its record, and 1 first tries
                // to bind the product ids stored on the dongle.
                returnvalue = Sylenix.Registration.RegAPICall.RegistrationForDongleAvailable(dongleID, ip, out isVerified, out errMsg);
                if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                    return regReqResult;
                if (returnvalue == 1) // if a product id is already known, but this has never been connected to a dongle
                {
                    List<String> ticketIDs;
                    // Ticket ids are read from the dongle itself. A non-zero result code, a null
                    // list or an empty list skips the binding loop and goes straight to the second
                    // dongle query.
                    if (CMTools_ExternAPI.ReadTicketIdentificationsFromDongle(dongleID, out ticketIDs).Code == 0 && ticketIDs != null && ticketIDs.Count > 0)
                    {
                        // Ids are processed in list order. The first id whose server call fails
                        // ends the whole check with that error, and ids bound before it stay
                        // bound.
                        foreach (String ticketID in ticketIDs)
                        {
                            // Null entries are skipped without any server call.
                            if (ticketID != null)
                            {
                                Boolean hasTicketID_Verified = false;
                                returnvalue = Sylenix.Registration.RegAPICall.RegistrationForProductIdAvailable(ticketID, out hasTicketID_Verified, out errMsg);
                                if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                                    return regReqResult;
                                // Same pre-step as in the ticket overload: an id that is not
                                // marked verified gets an empty CRM record entered before it is
                                // bound.
                                if (!hasTicketID_Verified)
                                {
                                    returnvalue = Sylenix.Registration.RegAPICall.EnterRegistrationForProductId(ticketID, new Sylenix.Registration.CRMData(), out errMsg);
                                    if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                                        return regReqResult;
                                    if (returnvalue == 1)
                                    {
                                        errMsgOut = "Failed to set data on server:\nRegAPICall::EnterRegistrationForProductId\n" + errMsg;
                                        return RegRequestResult.Error_Consistency;
                                    }
                                }

                                // Binds with the flag false; a result of 0 moves on to the next
                                // id.
                                returnvalue = Sylenix.Registration.RegAPICall.SetDongleInfoForProductId(ticketID, dongleID, false, out errMsg);
                                if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                                    return regReqResult;
                                if (returnvalue == 1)
                                {
                                    errMsgOut = "Failed to set Dongle info:\nRegAPICall::SetDongleInfoForProductId\n" + errMsg;
                                    return RegRequestResult.Error_Consistency;
                                }
                            }
                        }
                    }

                    // Queries the dongle again so the branch below sees the state after binding;
                    // if it still returns 1, the result is RegistrationNeeded.
                    returnvalue = Sylenix.Registration.RegAPICall.RegistrationForDongleAvailable(dongleID, ip, out isVerified, out errMsg);
                    if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                        return regReqResult;
                }

                // Here returnvalue is 0 or 1, from either the first query or the repeated one.
                if (returnvalue == 0)
                {
                    Sylenix.Registration.CRMData crmData = null;

                    returnvalue = Sylenix.Registration.RegAPICall.ReadRegistrationForDongle(dongleID, ip, out crmData, out errMsg);
                    if (HandleException(returnvalue, errMsg, out errMsgOut, out regReqResult))
                        return regReqResult;
                    if (returnvalue == 0)
                    {
                        // As in the product-first path, a null record is reported as an empty data
                        // set.
                        if (crmData != null && crmData.NextReg != null)
                        {
                            // Same order as in the ticket overload: due date first, then pending
                            // status.
                            if (crmData.NextReg <= DateTime.Now.Date)
                                return RegRequestResult.RegistrationNeeded;
                            if (crmData.Status == "VerificiationPending")
                                return RegRequestResult.VerificationNeeded;
                            return RegRequestResult.NothingRequired;
                        }
                        errMsgOut = "Empty data set:\nRegAPICall::ReadRegistrationForProductId\n" + errMsg;
                        return RegRequestResult.Error_Consistency;
                    }
                    else if (returnvalue == 1)
                    {
                        errMsgOut = "Failed to get data from server:\nRegAPICall::ReadRegistrationForDongle\n" + errMsg;
                        return RegRequestResult.Error_Consistency;
                    }
                }
                else if (returnvalue == 1)
                    return RegRequestResult.RegistrationNeeded;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            // Same mapping as HandleException.
            switch (returnvalue)
            {
                case 11:
                    errMsgOut = "RemoteCall error: " + errMsg;
                    return RegRequestResult.Error_RemoteCall;
                case 12:
                    errMsgOut = "Server connection error: " + errMsg;
                    return RegRequestResult.Error_Server;
                case 13:
                    errMsgOut = "Resulting xml request error: " + errMsg;
                    return RegRequestResult.Error_XMLResult;
                default:
                    errMsgOut = "Unknown error occured: " + errMsg;
                    return RegRequestResult.Error_Unknown;
            }
        }

		#endregion

        #region direct registration process

        /// <summary>
        /// Decides which dialog to open for a product id. A stored record without an activation
        /// code opens the registration step, a record with one opens the verification step, and a
        /// missing record opens the registration step with an empty CRMData. Server errors are
        /// shown in a message box and no dialog opens. The ticket id is used only for the server
        /// reads, and the dialog receives the dongle serial.
        /// </summary>
        public static void UserRegistrationProcess(String ticketID, String dongleID)
        {
            Sylenix.Registration.CRMData crm = null;

            String errMsg;
            int returnvalue = 0;
            Boolean isVerified = false;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // The record is read only when the availability query returns 0; otherwise
                // returnvalue keeps the query's code.
                returnvalue = Sylenix.Registration.RegAPICall.RegistrationForProductIdAvailable(ticketID, out isVerified, out errMsg);
                if (returnvalue == 0)
                {
                    returnvalue = Sylenix.Registration.RegAPICall.ReadRegistrationForProductId(ticketID, out crm, out errMsg);
                }
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            // Example: availability 0 and read 0 with an empty ActivationCode gives the
            // registration step. Availability 1 skips the read and also gives the registration
            // step, with a new record.
            if (returnvalue == 0)
            {
                if (crm != null)
                {
                    // isVerified comes from the availability query and is passed on unchanged.
                    if (String.IsNullOrEmpty(crm.ActivationCode))
                        PerformRegistration(dongleID, crm, isVerified);
                    else
                        PerformActivation(dongleID, crm, isVerified);
                }
                else
                    PerformRegistration(dongleID, new Sylenix.Registration.CRMData(), isVerified);
            }
            else if (returnvalue == 1)
            {
                // A read that returns 1 also lands here, so the dialog opens with an empty record.
                PerformRegistration(dongleID, new Sylenix.Registration.CRMData(), isVerified);
            }
            else
            {
                String info;
                switch (returnvalue)
                {
                    case 11:
                        info = "RemoteCall error: " + errMsg;
                        break;
                    case 12:
                        info = "Server connection error: " + errMsg;
                        break;
                    case 13:
                        info = "Resulting xml request error: " + errMsg;
                        break;
                    default:
                        info = "Unknown error occured: " + errMsg;
                        break;
                }
                // The method returns void, so this message box is the only sign of the failure.
                // The RegistrationRequest_ callers learn the state through their recheck.
                CustomMessageBox.ShowMessageBox(info, "User registration", InformationBoxButtons.OK, InformationBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same decision as the product-id overload, but the availability query and the record read
        /// use the dongle serial and an empty ip string.
        /// </summary>
        public static void UserRegistrationProcess(String dongleID)
        {
            Sylenix.Registration.CRMData crmData = null;

            String errMsg;
            int retVal = 0;
            bool isVerified = false;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                retVal = Sylenix.Registration.RegAPICall.RegistrationForDongleAvailable(dongleID, String.Empty, out isVerified, out errMsg);
                if (retVal == 0)
                {
                    retVal = Sylenix.Registration.RegAPICall.ReadRegistrationForDongle(dongleID, String.Empty, out crmData, out errMsg);
                }
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            if (retVal == 0)
            {
                if (crmData != null)
                {
                    if (String.IsNullOrEmpty(crmData.ActivationCode))
                        PerformRegistration(dongleID, crmData, isVerified);
                    else
                        PerformActivation(dongleID, crmData, isVerified);
                }
                else
                    PerformRegistration(dongleID, new Sylenix.Registration.CRMData(), isVerified);
            }
            else if (retVal == 1)
            {
                // A read by dongle that returns 1 also lands here, opening registration with an
                // empty record.
                PerformRegistration(dongleID, new Sylenix.Registration.CRMData(), isVerified);
            }
            else
            {
                String info;
                switch (retVal)
                {
                    case 11:
                        info = "RemoteCall error: " + errMsg;
                        break;
                    case 12:
                        info = "Server connection error: " + errMsg;
                        break;
                    case 13:
                        info = "Resulting xml request error: " + errMsg;
                        break;
                    default:
                        info = "Unknown error occured: " + errMsg;
                        break;
                }
                CustomMessageBox.ShowMessageBox(info, "User registration", InformationBoxButtons.OK, InformationBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the dialog at its data-display step for a dongle whose record can be read. A query
        /// result of 1 returns silently without any dialog or message.
        /// </summary>
        public static void ShowUserRegistration(String dongleID)
        {
            Sylenix.Registration.CRMData crmData = null;

            String errMsg;
            int retVal = 0;
            bool isVerified = false;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                retVal = Sylenix.Registration.RegAPICall.RegistrationForDongleAvailable(dongleID, String.Empty, out isVerified, out errMsg);
                if (retVal == 0)
                {
                    retVal = Sylenix.Registration.RegAPICall.ReadRegistrationForDongle(dongleID, String.Empty, out crmData, out errMsg);
                }
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            if (retVal == 0)
            {
                PerformShowData(dongleID, crmData, isVerified);
            }
            else if (retVal == 1)
            {
                return;
            }
            else
            {
                String info;
                switch (retVal)
                {
                    case 11:
                        info = "RemoteCall error: " + errMsg;
                        break;
                    case 12:
                        info = "Server connection error: " + errMsg;
                        break;
                    case 13:
                        info = "Resulting xml request error: " + errMsg;
                        break;
                    default:
                        info = "Unknown error occured: " + errMsg;
                        break;
                }
                // Errors use the same message table and caption as the two process methods.
                CustomMessageBox.ShowMessageBox(info, "User registration", InformationBoxButtons.OK, InformationBoxIcon.Error);
            }
        }

        private static void PerformRegistration(String dongleID, Sylenix.Registration.CRMData crmData, bool isVerified)
        {
            // Opens the dialog at the registration step, with the main application window passed
            // to ShowDialog.
            RegistrationWindow window = new RegistrationWindow(dongleID, crmData, RegistrationStep.Registration, isVerified);
            window.ShowDialog(Globals.GetMainAppWindow());
        }

        private static void PerformActivation(String dongleID, Sylenix.Registration.CRMData crmData, bool isVerified)
        {
            // Verification step, chosen by UserRegistrationProcess when the stored record has an
            // activation code.
            RegistrationWindow window = new RegistrationWindow(dongleID, crmData, RegistrationStep.Verification, isVerified);
            window.ShowDialog(Globals.GetMainAppWindow());
        }

        private static void PerformShowData(String dongleID, Sylenix.Registration.CRMData crmData, bool isVerified)
        {
            // Unlike the other two helpers, this one passes the negated isVerified as the last
            // constructor argument.
            RegistrationWindow window = new RegistrationWindow(dongleID, crmData, RegistrationStep.ShowData, !isVerified);
            window.ShowDialog(Globals.GetMainAppWindow());
        }

        #endregion
    }
}

/*
 * Maps a CodeMeter ticket update result onto a numeric code and a display message for one ticket.
 * The constructor does all the work in a single switch, so both properties are filled by the time
 * the object exists, and they stay publicly settable afterwards.
 */
using System;
using CodeMeterTools;
using zalviNor.Utilities;
namespace renveDor.Controls
{
    /// <summary>
    /// class used to describe the ticket update status (e.g. "Ticket up to date")
    /// </summary>
    public class TicketUpdateInfo
    {
        /// <summary>
        /// ticket ID
        /// </summary>
        public string TicketID { get; set; }
        /// <summary>
        /// integer describing the update result: 0 = no changes, 1 = updated, 2 = activated, 3 = error
        /// </summary>
        public Int32 InfoID { get; set; }
        /// <summary>
        /// message describing the update result
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// constructor
        /// </summary>
        public TicketUpdateInfo(string ticketID, CMTools_ExternAPI.eTicketUpdate infoID)
        {
            TicketID = ticketID;
            // Enum values not listed below fall to the default branch, which reports code 0 like
            // an up-to-date ticket but with an empty message.
            switch (infoID)
            {
                case CMTools_ExternAPI.eTicketUpdate.TicketUpToDate:
                    {
                        InfoID = 0;
                        // The second argument is the English wording passed alongside the string
                        // ID.
                        Message = MultiLanguageUtil.TranslateStringID("LicCenter_DongleUpdateProcess_TicketNoChanges", "No changes");
                        break;
                    }
                case CMTools_ExternAPI.eTicketUpdate.TicketUpdated:
                    {
                        InfoID = 1;
                        Message = MultiLanguageUtil.TranslateStringID("LicCenter_DongleUpdateProcess_TicketUpdated", "Updated");
                        break;
                    }
                case CMTools_ExternAPI.eTicketUpdate.TicketActivated:
                    {
                        InfoID = 2;
                        // Unlike the other cases, this message is a fixed literal and is not
                        // passed through MultiLanguageUtil.
                        Message = "Activated";
                        break;
                    }
                case CMTools_ExternAPI.eTicketUpdate.UpdateError:
                    {
                        // Code 3 is the only failure outcome among the four handled results.
                        InfoID = 3;
                        Message = MultiLanguageUtil.TranslateStringID("LicCenter_DongleUpdateProcess_TicketError", "Error while updating");
                        break;
                    }
                default:
                    {
                        InfoID = 0;
                        Message = string.Empty;
                        break;
                    }
            }
        }        
    }
}

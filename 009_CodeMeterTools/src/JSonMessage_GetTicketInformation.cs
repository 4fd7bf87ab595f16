/*
 * Response whose Result describes one ticket: its identifiers, creation date, block flag, order
 * data and ticket licenses. TicketLicenseCount is a separate field and is not derived from the
 * array's Length.
 */
namespace CodeMeterTools
{
    public class JsonGetTicketInformation : JsonMessage
    {
        public JsonGetTicketInformationResult Result;
    }

    public class JsonGetTicketInformationResult
    {
        public string TicketIdentification;
        public string CustomerIdentification;
        public string ClientIdentification;
        public string CreationDate;
        public bool TempBlocked;
        public string OrderIdentification;
        public long OrderId;
        public JsonTicketLicense[] TicketLicense;
        public int TicketLicenseCount;
    }
}

/*
 * Field-only record of one activation, held in arrays by JsonTicketLicense; FirmCode is a long
 * here.
 */
namespace CodeMeterTools
{
    public class JsonActivation
    {
        public int ActivationId;
        public string ActivationStatus;
        public string CmBoxSerial;
        public string Comment;
        public long FirmCode;
        public string ActivationDate;
        public string Kind;
    }
}

/*
 * Field-only record of a licensing system nested in JsonTicketLicense; FirmCode is a uint here and
 * CanBeActivated is a string.
 */
namespace CodeMeterTools
{
    public class JsonLicensingSystem
    {
        public int Id;
        public string Name;
        public uint FirmCode;
        public int ActivationCountMax;
        public string TelephoneId;
        public int ActivationCountCurrent;
        public JsonActivationScheme[] ActivationScheme;
        public string CanBeActivated;
    }
}

/*
 * Field-only record of one license on a ticket, with its licensing systems and activations nested
 * as arrays. ProductCode is a string here, while UserLicenseInformation.ProductCode is a uint, so
 * values must be converted when moved between the two.
 */
namespace CodeMeterTools
{
    public class JsonTicketLicense
    {
        public int TicketLicenseId;
        public string Name;
        public string ItemIdentification;
        public bool ReturnAllowed;
        public string ReturnType;
        public bool SplitAllowed;
        public string ActivationType;
        public int ActivationCountCurrent;
        public string NextActivation;
        public JsonLicensingSystem[] LicensingSystem;
        public JsonActivation[] Activation;
        public int SplitLicenseQuantity;
        public bool LicensingSystemSwitchAllowed;
        public bool CanBeActivated;
        public string ProductCode;
        public string ProductText;
        public string Coli;
    }
}

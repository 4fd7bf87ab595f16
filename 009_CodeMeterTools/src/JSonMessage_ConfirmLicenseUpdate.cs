/*
 * Response whose Result carries only a Status flag beside the inherited ReturnMessage.
 */
namespace CodeMeterTools
{
    public class JsonConfirmLicenseUpdate : JsonMessage
    {
        public JsonConfirmLicenseUpdateResult Result;
    }

    public class JsonConfirmLicenseUpdateResult
    {
        public bool Status;
    }
}

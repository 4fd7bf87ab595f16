/*
 * Base for JsonGetLicenses and the other response types, which inherit ReturnMessage and add a
 * Result field.
 */
namespace CodeMeterTools
{
    
    public class JsonMessage
    {
        public JsonReturnMessage ReturnMessage;
    }
}

/*
 * Response whose Result carries an update context with its Md5 and Length fields, beside the
 * inherited ReturnMessage.
 */
namespace CodeMeterTools
{

    public class JsonGetLicenses : JsonMessage
    {
        public JsonGetLicensesResult Result;
    }

    public class JsonGetLicensesResult
    {
        public string UpdateContext;
        public string Md5;
        public uint Length;
    }

}

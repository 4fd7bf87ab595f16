/*
 * Response shaped like JsonGetLicenses, with UpdateContext, Length and Md5 in its Result beside
 * the inherited ReturnMessage.
 */
namespace CodeMeterTools
{

    public class JsonReturnLicenses : JsonMessage
    {
        public JsonReturnLicensesResult Result;
    }

    public class JsonReturnLicensesResult
    {
        public string UpdateContext;
        public uint Length;
        public string Md5;
    }
}

using System;

namespace CodeMeterTools
{
    
    /// <summary>
    /// This object is used to serialize or deserialize the return message of all CM Sync Client API calls.
    /// </summary>
    public class JsonReturnMessage
    {
        /// <summary>
        /// The return code is 0 if the related command could be executed without any error. Usually an integer number &lt; 0 indicates an error.
        /// </summary>
        public int ReturnCode;

        /// <summary>
        /// The error text field contains an explanation of the error that occured. This parameter is optional and may not be given in all cases. Error descriptions are specific for each function call and documented.
        /// </summary>
        public string ErrorText;

        /// <summary>
        /// The application name used in the called API.
        /// </summary>
        public string Application;

        /// <summary>
        /// The function name called.
        /// </summary>
        public string Function;

        /// <summary>
        /// The version of the API called.
        /// </summary>
        public string Version;
    }
}

using System.Configuration;

namespace Sylenix.Registration
{
    /// <summary>
    /// Server and proxy settings of every registration call (one instance per process).
    /// </summary>
    public class Globals
    {
        /// <summary>
        /// Base URL of the registration server when the program's appSettings have no
        /// "RegistrationBaseURL": a server on this machine.
        /// </summary>
        public const string DefaultBaseURL = "http://localhost:8420/";

        private static Globals instance;

        public static Globals Instance()
        {
            if (instance == null)
                instance = new Globals();
            return instance;
        }

        private Globals()
        {
            string baseUrl = ConfigurationManager.AppSettings["RegistrationBaseURL"];
            BaseURL = string.IsNullOrEmpty(baseUrl) ? DefaultBaseURL : baseUrl;
        }

        /// <summary>
        /// Base URL of the registration server; the scripts ("http/....php") are appended to it, so
        /// it ends with "/".
        /// </summary>
        public string BaseURL { get; set; }

        public bool ProxyUsed { get; set; }

        public string ProxyURL { get; set; }

        public string ProxyUser { get; set; }

        public string ProxyPass { get; set; }
    }
}

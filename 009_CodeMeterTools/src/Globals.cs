/*
 * Supplies the firm code, read from the FirmCode app setting on every access with a fixed
 * fallback, and a constant feature code.
 */
using System.Configuration;

namespace CodeMeterTools
{
    public class Globals
    {
        public static uint FM_FirmCode
        {
            get
            {
                object firmCodeConfig = ConfigurationManager.AppSettings["FirmCode"];
                uint firmCode;
                // A missing setting or one that is not a valid uint, such as -5, gives 102339.
                if (null != firmCodeConfig && firmCodeConfig is string && uint.TryParse(firmCodeConfig as string, out firmCode))
                    return firmCode;
                return 102339;
            }
        }

        public static uint FM_FeatureCode
        {
            get { return 0x80000000; }
        }
    }
}

/*
 * Field-only record of one activation scheme; JsonLicensingSystem holds an array of them.
 */
using System;

namespace CodeMeterTools
{
    public class JsonActivationScheme
    {
        public string Name;
        public string CmActId;
        public string ActivationMethod;
        public string[] OperatingSystem;
    }
}

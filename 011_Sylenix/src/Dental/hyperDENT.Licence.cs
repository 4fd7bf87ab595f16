using System;
using System.Collections.Generic;
using System.Globalization;
using CodeMeterTools;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The feature licence gate of the programs. A feature is licensed when a licence of the
    /// suite (its firm code, with the suite's feature bit) on a CodeMeter dongle connected to
    /// this machine names it: its entry data hold the feature's name (entries may list several,
    /// separated by ';', case ignored), and it has not expired. Nothing else licenses a feature.
    /// The licences are read from the dongles on first use and again after refreshLC.
    /// </summary>
    public static partial class hyperDENT
    {
        private const int kFeatureBit = 31;
        private const int kExpiryWarningDays = 14;

        private static readonly object sLock = new object();
        private static List<UserLicenseInformation> sLicences;

        public static bool cl(string feature)
        {
            return FindLicence(feature) != null;
        }

        /// <summary>
        /// As cl(feature); when refused, message tells which feature is not licensed (null when
        /// licensed).
        /// </summary>
        public static bool cl(string feature, out LocString message)
        {
            message = null;
            if (cl(feature))
                return true;
            message = new LocString("Msg_License_FeatureMissing", String.Format("The module '{0}' is not licensed.", feature));
            message.InsertParameter("p1", feature);
            return false;
        }

        /// <summary>
        /// Whether the module may be used: it must be licensed.
        /// </summary>
        public static bool HasModuleAccess(string module)
        {
            return cl(module);
        }

        /// <summary>
        /// A warning that licences expire within two weeks (with their product names); null when
        /// none does.
        /// </summary>
        public static LocString clWarning()
        {
            List<string> expiring = new List<string>();
            foreach (UserLicenseInformation l in Licences())
            {
                DateTime end;
                if (TryExpiry(l, out end) && end >= DateTime.Now && end <= DateTime.Now.AddDays(kExpiryWarningDays))
                    expiring.Add(String.IsNullOrEmpty(l.ProductName) ? l.ProductCode.ToString(CultureInfo.InvariantCulture) : l.ProductName);
            }
            if (expiring.Count == 0)
                return null;
            string list = String.Join(", ", expiring.ToArray());
            LocString warning = new LocString("Msg_License_ExpiresSoon", String.Format("These licences expire soon: {0}", list));
            warning.InsertParameter("p1", list);
            return warning;
        }

        /// <summary>
        /// Reads the licences from the dongles again (e.g. before a calculation or after the
        /// licence center changed them).
        /// </summary>
        public static void refreshLC(DomainObject model)
        {
            lock (sLock)
                sLicences = null;
        }

        private static UserLicenseInformation FindLicence(string feature)
        {
            if (String.IsNullOrEmpty(feature))
                return null;
            foreach (UserLicenseInformation l in Licences())
            {
                DateTime end;
                if (TryExpiry(l, out end) && end < DateTime.Now)
                    continue;
                foreach (EntryData d in l.Data)
                    if (d != null && d.Value != null)
                        foreach (string name in d.Value.Split(';'))
                            if (String.Equals(name.Trim(), feature, StringComparison.OrdinalIgnoreCase))
                                return l;
            }
            return null;
        }

        private static bool TryExpiry(UserLicenseInformation l, out DateTime end)
        {
            end = DateTime.MaxValue;
            return !String.IsNullOrEmpty(l.ExpirationTime)
                && DateTime.TryParse(l.ExpirationTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out end);
        }

        /// <summary>
        /// The suite's licences on the dongles connected to this machine; none when the CodeMeter
        /// runtime finds no dongle or refuses.
        /// </summary>
        private static List<UserLicenseInformation> Licences()
        {
            lock (sLock)
            {
                if (sLicences != null)
                    return sLicences;
                List<UserLicenseInformation> found = new List<UserLicenseInformation>();
                string[] local, lan;
                CommonMessage m = CMTools_ExternAPI.ReadSerialsFromConnectedCmBoxes(false, String.Empty, out local, out lan);
                if (m != null && m.Code == 0 && local != null)
                    foreach (string dongle in local)
                    {
                        List<UserLicenseInformation> licences;
                        m = CMTools_ExternAPI.ReadLicenseInfosFromDongle(dongle, CodeMeterTools.Globals.FM_FirmCode, out licences);
                        if (m == null || m.Code != 0 || licences == null)
                            continue;
                        foreach (UserLicenseInformation l in licences)
                            if (l != null && l.FeatureMap_IsBitSet(kFeatureBit))
                                found.Add(l);
                    }
                sLicences = found;
                return sLicences;
            }
        }
    }
}

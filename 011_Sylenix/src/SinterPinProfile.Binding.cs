using System;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The native side of SinterPinProfile: a new profile creates its native profile and binds
    /// to it (mSelf + 8); profiles sort by name.
    /// </summary>
    public partial class SinterPinProfile
    {
        internal unsafe SinterPinProfile()
        {
            setSinterPinProfile(fmdental.xn.Create());
        }

        internal unsafe fmdental.xn* sinterPinProfile()
        {
            return (fmdental.xn*)Unmanaged();
        }

        public string Name { get; set; }

        public int CompareTo(object obj)
        {
            SinterPinProfile other = obj as SinterPinProfile;
            return other == null ? 1 : String.Compare(Name, other.Name, StringComparison.CurrentCulture);
        }
    }

    /// <summary>
    /// Users of the set share the engine's one set of sinter pin profiles.
    /// </summary>
    public partial class SinterPinProfileSet
    {
        public unsafe SinterPinProfileSet()
        {
            mpInstance = fmdental.sinterPinProfileSet.Instance();
        }
    }
}

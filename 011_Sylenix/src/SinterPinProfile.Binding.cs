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
        // Properties is not a WrappedUnmanaged: the binding is held here.
        private readonly NativeBinding mNative = new NativeBinding();

        internal unsafe SinterPinProfile()
        {
            setSinterPinProfile(fmdental.xn.Create());
        }

        private void SetUnmanaged(long handle)
        {
            mNative.Bind(handle);
        }

        internal unsafe fmdental.xn* sinterPinProfile()
        {
            return (fmdental.xn*)mNative.Get();
        }

        public string Name { get; set; }

        public int CompareTo(object obj)
        {
            SinterPinProfile other = obj as SinterPinProfile;
            return other == null ? 1 : String.Compare(Name, other.Name, StringComparison.CurrentCulture);
        }

        protected override void Dispose(bool disposing)
        {
            mNative.Dispose();
            base.Dispose(disposing);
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

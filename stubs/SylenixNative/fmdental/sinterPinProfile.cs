// Stands in for the native engine core of the kernel (not in the tree): the sinter pin profiles
// and their set.
using fmUtils;

namespace fmdental
{
    /// <summary>
    /// A sinter pin profile. mSelf is its touch-object ID (the kernel adds 8 to it).
    /// </summary>
    public struct xn
    {
        public int mSelf;
        public bool mUserdefined;
        public double mSize;

        public double Size() { return mSize; }
        public void SetSize(double v) { mSize = v; }
        public bool IsUserdefined() { return mUserdefined; }

        public static unsafe xn* Create() { return NativeAllocator.NewTouchable<xn>(); }
    }

    /// <summary>The engine's set of sinter pin profiles, shared by all its users.</summary>
    public struct sinterPinProfileSet
    {
        public static unsafe sinterPinProfileSet* Instance() { return SharedInstance<sinterPinProfileSet>.Acquire(); }
        public static void destroySinterPinProfileSet() { SharedInstance<sinterPinProfileSet>.Release(); }
    }
}

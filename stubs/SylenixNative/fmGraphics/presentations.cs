// Stands in for the native engine core of the kernel (not in the tree): the presentations of
// parts and blanks in the scene, and the frame buffer.
using fmUtils;

namespace fmGraphics
{
    /// <summary>
    /// The leading part of every presentation: mSelf is its handle (the kernel binds it as it
    /// is, without an offset).
    /// </summary>
    public struct my
    {
        public int mSelf;

        /// <summary>A new presentation of type T (a struct that starts as my does).</summary>
        public static unsafe T* Create<T>() where T : unmanaged
        {
            T* p = NativeAllocator.NewTouchable<T>();
            ((my*)p)->mSelf += HandleTable.kTouchIdOffset;
            return p;
        }
    }

    public struct partPresentation3d
    {
        public int mSelf;
        public bool mDrawResultMesh;
        public double mTransparency;
    }

    public struct blankPresentation3d
    {
        public int mSelf;
        public double mTempTransparency;
    }

    /// <summary>An off-screen frame buffer (no rendering here: it holds nothing).</summary>
    public struct iFrameBuffer
    {
    }
}

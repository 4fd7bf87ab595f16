// Stands in for the native engine core of the kernel (not in the tree).
namespace fm
{
    /// <summary>
    /// A read iterator over a native vector: the current and the end element, the handle of the
    /// container it holds a reference on, and the native iterator object it was copied from.
    /// </summary>
    public unsafe struct constIterator<T> where T : unmanaged
    {
        public T* mPos;
        public T* mEnd;
        public int mOwner;
        public void* mSelf;
    }
}

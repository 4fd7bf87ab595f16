// Stands in for the native engine core of the kernel (not in the tree).
namespace fm
{
    /// <summary>
    /// One element of the engine's object vectors (8 bytes, as the kernel counts them): the key
    /// of the object it stands for (a handle or a key the managed side chose) and its flags.
    /// </summary>
    public struct elementRef
    {
        /// <summary>A prep line of a part element (counted by part.numElementPrepLines).</summary>
        public const int kElementLine = 1;
        /// <summary>A feature line the core building process will use.</summary>
        public const int kValidFeatureLine = 2;

        public int mKey;
        public int mFlags;

        public elementRef(int key, int flags)
        {
            mKey = key;
            mFlags = flags;
        }
    }
}

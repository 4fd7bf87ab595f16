// Stands in for the native engine core of the kernel (not in the tree): its shared singletons.
namespace fmUtils
{
    /// <summary>
    /// One native instance of T shared by all its users: Acquire creates it for the first user,
    /// Release destroys it after the last.
    /// </summary>
    public static unsafe class SharedInstance<T> where T : unmanaged
    {
        static T* sInstance;
        static int sUsers;
        static readonly object sLock = new object();

        public static T* Acquire()
        {
            lock (sLock)
            {
                if (sInstance == null)
                    sInstance = NativeAllocator.New<T>();
                sUsers++;
                return sInstance;
            }
        }

        public static void Release()
        {
            lock (sLock)
            {
                if (sUsers > 0 && --sUsers == 0)
                {
                    NativeAllocator.Delete(sInstance);
                    sInstance = null;
                }
            }
        }
    }
}

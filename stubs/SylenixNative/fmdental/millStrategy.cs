// Stands in for the native engine core of the kernel (not in the tree): the native mill
// strategies, jobs, profiles and templates.
using fmUtils;

namespace fmdental
{
    public struct millStrategy
    {
        public int mTouchObjID;
        public bool mValid;
        public bool mHasLocalOnlyData;
        public bool mPasswordProtected;
        public bool mCodeProtected;

        public int get_touchObjID() { return mTouchObjID; }
        public bool get_isValid() { return mValid; }
        public bool get_hasLocalOnlyData() { return mHasLocalOnlyData; }
        public bool get_isPasswordProtected() { return mPasswordProtected; }
        public bool get_isCodeProtected() { return mCodeProtected; }

        /// <summary>
        /// A strategy without code protection needs no licence. A code-protected one needs a
        /// licence for the key, and the engine's licence source is not here: it is refused.
        /// </summary>
        public bool get_isLicensed(sbyte key) { return !mCodeProtected; }

        /// <summary>Tells the strategy's observers that the information of a property changed.</summary>
        public unsafe void propertyInfoChanged(string field)
        {
            fixed (millStrategy* self = &this)
                ObserverRegistry.Notify(self, 0, field);
        }

        public static unsafe millStrategy* Create() { return NativeAllocator.NewTouchable<millStrategy>(); }
    }

    public struct millStrategyJob
    {
        public int mTouchObjID;

        public int get_touchObjID() { return mTouchObjID; }

        public static unsafe millStrategyJob* Create() { return NativeAllocator.NewTouchable<millStrategyJob>(); }
    }

    public struct millStrategyProfile
    {
        public int mTouchObjID;

        public int get_touchObjID() { return mTouchObjID; }

        public static unsafe millStrategyProfile* Create() { return NativeAllocator.NewTouchable<millStrategyProfile>(); }
    }

    public struct millTemplateJob
    {
        public int mTouchObjID;
        public bool hidden;

        public int get_touchObjID() { return mTouchObjID; }

        public static unsafe millTemplateJob* Create() { return NativeAllocator.NewTouchable<millTemplateJob>(); }
    }

    /// <summary>The engine's set of named mill strategy profiles, shared by all its users.</summary>
    public struct namedProfileSet
    {
        public static unsafe namedProfileSet* Instance() { return SharedInstance<namedProfileSet>.Acquire(); }
        public static void Releaser() { SharedInstance<namedProfileSet>.Release(); }
    }
}

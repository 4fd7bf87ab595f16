// Stands in for the native engine core of the kernel (not in the tree): the native part.
using System;
using fm;
using fmUtils;

namespace fmdental
{
    /// <summary>
    /// The native part (fm.part is its leading part). Its vectors hold one elementRef per prep
    /// line, pontic position and screw channel of the part; the managed side keeps them in step
    /// with its own lists (push_back on add, the delete functions on removal).
    /// </summary>
    public unsafe struct part
    {
        public int mTouchObjID;
        /// <summary>The code the part is protected with; 0 for a part without code.</summary>
        public int m_taperCode;
        public std.vector<elementRef> prepLines;
        public std.vector<elementRef> ponticPositionPoints2;
        public std.vector<elementRef> channels;

        public int get_touchObjID() { return mTouchObjID; }

        /// <summary>
        /// A part without code needs no licence. A coded part needs one for the key, and the
        /// engine's licence source is not here: it is refused.
        /// </summary>
        public bool isLicensed(sbyte key)
        {
            return m_taperCode == 0;
        }

        public void deletePrepLineAt(int index) { prepLines.erase(index); }

        public void deleteScrewChannelAt(int index) { channels.erase(index); }

        public uint numElementPrepLines()
        {
            return count(prepLines, elementRef.kElementLine);
        }

        public bool hasValidFeatureLines()
        {
            return count(prepLines, elementRef.kValidFeatureLine) != 0;
        }

        static uint count(std.vector<elementRef> vec, int flag)
        {
            uint n = 0;
            for (elementRef* e = vec._Myfirst; e < vec._Mylast; e++)
                if ((e->mFlags & flag) != 0)
                    n++;
            return n;
        }

        public static part* Create()
        {
            return NativeAllocator.NewTouchable<part>(destroy);
        }

        static void destroy(IntPtr p)
        {
            part* self = (part*)p;
            self->prepLines.clear();
            self->ponticPositionPoints2.clear();
            self->channels.clear();
            NativeAllocator.Delete(self);
        }
    }
}

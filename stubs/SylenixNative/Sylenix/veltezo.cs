// Stands in for the native engine core of the kernel (not in the tree): the native module the
// kernel reaches under the names veltezo and Module1 (its structs and functions keep their
// names). The controls keep state only (see fmGraphics.sceneControl).
using System;
using fmGraphics;
using fmUtils;

namespace Sylenix.Dental
{
    public static unsafe class veltezo
    {
        /// <summary>The engine's material set, shared by all its users (see Module1.fuo).</summary>
        public struct materialSet
        {
            public static materialSet* Instance() { return SharedInstance<materialSet>.Acquire(); }
        }

        public struct screwChannelDrawControl
        {
            public sceneControl mControl;
            public std.vector<screenPoint> mPoints;

            public static screwChannelDrawControl* Create() { return NativeAllocator.New<screwChannelDrawControl>(); }

            public static void Destroy(screwChannelDrawControl* p)
            {
                p->mPoints.clear();
                NativeAllocator.Delete(p);
            }
        }

        public struct connectorSetControl
        {
            public sceneControl mControl;
            public double mDiameter;
            public double mAngle;
            public double mMillingCutPerc;
            public double mMillingCutObjDist;
            public double mDistToPrep;

            public static connectorSetControl* Create() { return NativeAllocator.New<connectorSetControl>(); }
        }

        public struct traverseSetControl
        {
            public sceneControl mControl;
            public double mDiameter;
            public double mAngle;
            public double mMillingCutPerc;
            public double mMillingCutObjDist;
            public double mDistToPrep;
            public bool mHasStart;
            public screenPoint mStart;
            public screenPoint mEnd;

            public static traverseSetControl* Create() { return NativeAllocator.New<traverseSetControl>(); }
        }

        /// <summary>
        /// The observers say whether a pin is under the mouse when told it hovers (mHot); a drag
        /// starts on one, and its start and end, or a pin to erase, are told.
        /// </summary>
        public struct slmSupportPinEditControl
        {
            public sceneControl mControl;
            public double mSize;
            public bool mHot;
            public bool mModifying;
            public screenPoint mStart;
            public screenPoint mEnd;

            public static slmSupportPinEditControl* Create() { return NativeAllocator.New<slmSupportPinEditControl>(); }
        }

        public static void got_ScrewChannelDrawControl_addPoint(screwChannelDrawControl* p, uint x, uint y, uint selSize)
        {
            p->mPoints.push_back(new screenPoint(x, y));
            ObserverRegistry.Notify(p, sceneControl.kPointAdded, (int)p->mPoints.size() - 1);
        }

        public static void got_ScrewChannelDrawControl_removeLastPoint(screwChannelDrawControl* p)
        {
            p->mPoints.erase((int)p->mPoints.size() - 1);
        }

        public static int got_ScrewChannelDrawControl_getNrOfPoints(screwChannelDrawControl* p)
        {
            return (int)p->mPoints.size();
        }

        public static void got_ScrewChannelDrawControl_reInit(screwChannelDrawControl* p) { p->mPoints.clear(); }
        public static void got_ScrewChannelDrawControl_attachToScene(screwChannelDrawControl* p) { p->mControl.AttachToScene(); }
        public static void got_ScrewChannelDrawControl_detachFromScene(screwChannelDrawControl* p) { p->mControl.DetachFromScene(); }
    }
}

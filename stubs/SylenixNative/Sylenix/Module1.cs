// Stands in for the native engine core of the kernel (not in the tree): the functions of the
// native module the kernel calls as Module1 (see veltezo.cs), each described by what its one
// caller in the kernel does with it.
using fmGraphics;
using fmUtils;

namespace Sylenix.Dental
{
    public static unsafe class Module1
    {
        /// <summary>MaterialSet: releases the shared material set.</summary>
        public static void fuo() { SharedInstance<veltezo.materialSet>.Release(); }

        // ConnectorSetControl: Diameter, MillingCutPercentage, MillingCutObjectDist, DistToPrep
        // (get, set), Hover, AttachToScene, DetachFromScene.
        public static double fny(veltezo.connectorSetControl* p) { return p->mDiameter; }
        public static void fnz(veltezo.connectorSetControl* p, double v) { p->mDiameter = v; }
        public static double foc(veltezo.connectorSetControl* p) { return p->mMillingCutPerc; }
        public static void fod(veltezo.connectorSetControl* p, double v) { p->mMillingCutPerc = v; }
        public static double foe(veltezo.connectorSetControl* p) { return p->mMillingCutObjDist; }
        public static void fof(veltezo.connectorSetControl* p, double v) { p->mMillingCutObjDist = v; }
        public static double fog(veltezo.connectorSetControl* p) { return p->mDistToPrep; }
        public static void foh(veltezo.connectorSetControl* p, double v) { p->mDistToPrep = v; }
        public static void foj(veltezo.connectorSetControl* p, uint x, uint y, uint selSize) { p->mControl.Hover(x, y, selSize); }
        public static void fnw(veltezo.connectorSetControl* p) { p->mControl.AttachToScene(); }
        public static void fnx(veltezo.connectorSetControl* p) { p->mControl.DetachFromScene(); }

        // TraverseSetControl: Diameter, MillingCutPercentage, MillingCutObjectDist, DistToPrep
        // (get, set), Hover (nothing is hit), CreateTraverse, StartSet, Reset, SetStart,
        // AttachToScene, DetachFromScene. The start point (index 0) and the end point (index 1)
        // are told to the observers when recorded; the wrapper builds the traverse at the end.
        public static double fng(veltezo.traverseSetControl* p) { return p->mDiameter; }
        public static void fnh(veltezo.traverseSetControl* p, double v) { p->mDiameter = v; }
        public static double fnk(veltezo.traverseSetControl* p) { return p->mMillingCutPerc; }
        public static void fnl(veltezo.traverseSetControl* p, double v) { p->mMillingCutPerc = v; }
        public static double fnm(veltezo.traverseSetControl* p) { return p->mMillingCutObjDist; }
        public static void fnn(veltezo.traverseSetControl* p, double v) { p->mMillingCutObjDist = v; }
        public static double fno(veltezo.traverseSetControl* p) { return p->mDistToPrep; }
        public static void fnp(veltezo.traverseSetControl* p, double v) { p->mDistToPrep = v; }

        public static bool fnr(veltezo.traverseSetControl* p, uint x, uint y, uint selSize)
        {
            p->mControl.Hover(x, y, selSize);
            return false;
        }

        public static void fnv(veltezo.traverseSetControl* p, uint x, uint y, uint selSize)
        {
            if (!p->mHasStart)
                return;
            p->mEnd = new screenPoint(x, y);
            p->mHasStart = false;
            ObserverRegistry.Notify(p, sceneControl.kPointAdded, 1);
        }

        public static bool fnt(veltezo.traverseSetControl* p) { return p->mHasStart; }
        public static void fnu(veltezo.traverseSetControl* p) { p->mHasStart = false; }

        public static void fns(veltezo.traverseSetControl* p, uint x, uint y, uint selSize)
        {
            p->mStart = new screenPoint(x, y);
            p->mHasStart = true;
            ObserverRegistry.Notify(p, sceneControl.kPointAdded, 0);
        }

        public static void fne(veltezo.traverseSetControl* p) { p->mControl.AttachToScene(); }
        public static void fnf(veltezo.traverseSetControl* p) { p->mControl.DetachFromScene(); }

        // SLMSupportPinEditControl: Size (get, set), DeletePin (the pin last hovered), Hover,
        // StartModify, Modify, EndModify, ErasePoint (the pin under the mouse), AttachToScene,
        // DetachFromScene. What lies under the mouse the observers say (mHot).
        public static double gpv(veltezo.slmSupportPinEditControl* p) { return p->mSize; }
        public static void gpw(veltezo.slmSupportPinEditControl* p, double v) { p->mSize = v; }

        public static void gpx(veltezo.slmSupportPinEditControl* p)
        {
            if (p->mHot)
                ObserverRegistry.Notify(p, sceneControl.kEraseRequested, null);
        }

        public static void gpy(veltezo.slmSupportPinEditControl* p, uint x, uint y, uint selSize)
        {
            p->mControl.Hover(x, y, selSize);
            ObserverRegistry.Notify(p, sceneControl.kHovered, null);
        }

        public static bool gpz(veltezo.slmSupportPinEditControl* p, uint x, uint y, uint selSize)
        {
            gpy(p, x, y, selSize);
            p->mModifying = p->mHot;
            p->mStart = p->mEnd = new screenPoint(x, y);
            return p->mModifying;
        }

        public static void gqa(veltezo.slmSupportPinEditControl* p, uint x, uint y)
        {
            if (p->mModifying)
                p->mEnd = new screenPoint(x, y);
        }

        public static void gqb(veltezo.slmSupportPinEditControl* p, uint x, uint y)
        {
            if (!p->mModifying)
                return;
            p->mEnd = new screenPoint(x, y);
            p->mModifying = false;
            ObserverRegistry.Notify(p, sceneControl.kModifyEnded, null);
        }

        public static bool gqc(veltezo.slmSupportPinEditControl* p, uint x, uint y, uint selSize)
        {
            gpy(p, x, y, selSize);
            gpx(p);
            return p->mHot;
        }
        public static void gps(veltezo.slmSupportPinEditControl* p) { p->mControl.AttachToScene(); }
        public static void gpt(veltezo.slmSupportPinEditControl* p) { p->mControl.DetachFromScene(); }
    }
}

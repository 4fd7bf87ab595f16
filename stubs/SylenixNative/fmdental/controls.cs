// Stands in for the native engine core of the kernel (not in the tree): the interactive draw and
// edit controls. They keep state only (see fmGraphics.sceneControl): points are recorded as
// screen positions (the control's observers are told of each, and of a rotation applied), and
// nothing is grabbed or erased since nothing can be picked, except what the observers say is
// under the mouse (the prep line's points, the sinter pins' top plane).
using System;
using fmGraphics;
using fmUtils;

namespace fmdental
{
    public unsafe struct prepDrawControl
    {
        public sceneControl mControl;
        public std.vector<screenPoint> mPoints;

        public void Hover(uint x, uint y, uint selSize) { mControl.Hover(x, y, selSize); }
        public void AddPoint(uint x, uint y, uint selSize)
        {
            mPoints.push_back(new screenPoint(x, y));
            fixed (prepDrawControl* self = &this)
                ObserverRegistry.Notify(self, sceneControl.kPointAdded, (int)mPoints.size() - 1);
        }

        public void ReInit() { mPoints.clear(); }
        public void RemoveLastPoint() { mPoints.erase((int)mPoints.size() - 1); }
        public void AttachToScene() { mControl.AttachToScene(); }
        public void DetachFromScene() { mControl.DetachFromScene(); }

        public static prepDrawControl* Create() { return NativeAllocator.New<prepDrawControl>(); }

        public static void Destroy(prepDrawControl* p)
        {
            p->mPoints.clear();
            NativeAllocator.Delete(p);
        }
    }

    /// <summary>
    /// Unlike the other controls its points can be picked: its observers, which know the line
    /// and the scene, are told where a point is to be grabbed, moved or erased (the argument: x,
    /// y and for a grab or erase the pick size) and set mGrabbed (1 + the index of the point
    /// grabbed, 0 for none) and mErased.
    /// </summary>
    public unsafe struct preplineEditControl
    {
        public const int kStartModify = 3, kModify = 4, kErasePoint = 5;

        public sceneControl mControl;
        public double mSize;
        public int mGrabbed;
        public bool mErased;

        public double Size() { return mSize; }
        public void SetSize(double v) { mSize = v; }
        public void Hover(uint x, uint y, uint selSize) { mControl.Hover(x, y, selSize); }

        public bool StartModify(uint x, uint y, uint selSize)
        {
            mGrabbed = 0;
            Notify(kStartModify, new[] { x, y, selSize });
            return mGrabbed > 0;
        }

        public void Modify(uint x, uint y)
        {
            if (mGrabbed > 0)
                Notify(kModify, new[] { x, y });
        }

        public void EndModify(uint x, uint y)
        {
            Modify(x, y);
            mGrabbed = 0;
        }

        public bool ErasePoint(uint x, uint y, uint selSize)
        {
            mErased = false;
            Notify(kErasePoint, new[] { x, y, selSize });
            return mErased;
        }

        private void Notify(int ev, uint[] at)
        {
            fixed (preplineEditControl* self = &this)
                ObserverRegistry.Notify(self, ev, at);
        }
        public void AttachToScene() { mControl.AttachToScene(); }
        public void DetachFromScene() { mControl.DetachFromScene(); }

        public static unsafe preplineEditControl* Create() { return NativeAllocator.New<preplineEditControl>(); }
    }

    /// <summary>Draw modes of a part; they combine as flags.</summary>
    [Flags]
    public enum ePartDrawMode
    {
        kStandard = 0,
        kFacetVisibility = 1,
        kBoundingBox = 2,
        kBoundingBoxDimX = 4,
        kBoundingBoxDimY = 8,
        kBoundingBoxDimZ = 16,
        kSearchCubes = 32,
        kAdditionalBoundAll = 64,
        kPrepLines = 128
    }

    public enum ePartSide
    {
        kNone,
        kCavity,
        kOcclusal
    }

    public unsafe struct partDrawControl
    {
        public sceneControl mControl;
        public ePartDrawMode mDrawMode;
        /// <summary>The side to turn to the view at the next ApplyCurrentRotation.</summary>
        public ePartSide mAlignSide;
        public bool mFacetVisibilityValid;
        public bool mInsertionDirectionFromView;
        /// <summary>Attaches, detaches and drawing updates that count as a change of the scene.</summary>
        public int mSceneChanges;
        /// <summary>The keys of the prep lines drawn (kPrepLines).</summary>
        public std.vector<int> mPrepLines;

        public void CalculateFacetVisibility() { mFacetVisibilityValid = true; }

        public void AttachToScene(bool markChanged)
        {
            mControl.AttachToScene();
            if (markChanged)
                mSceneChanges++;
        }

        public void DetachFromScene(bool markChanged)
        {
            mControl.DetachFromScene();
            if (markChanged)
                mSceneChanges++;
        }

        public void UpdateDrawing() { mSceneChanges++; }
        public void SetDrawModeStandard() { mDrawMode = ePartDrawMode.kStandard; }

        public void SetDrawModeOrAdd(ePartDrawMode mode, bool replace)
        {
            mDrawMode = replace ? mode : mDrawMode | mode;
        }

        public void SetDrawModeMinusMode(ePartDrawMode mode) { mDrawMode &= ~mode; }
        public void SetPrepLineInsertionDirectionFromView() { mInsertionDirectionFromView = true; }
        public void RotatePartSideToAlignWithView(ePartSide side) { mAlignSide = side; }
        /// <summary>Draws the prep line of the key too (once); key 0 adds the mode alone.</summary>
        public void AddDrawModePrepLines(int key)
        {
            SetDrawModeOrAdd(ePartDrawMode.kPrepLines, false);
            for (int* k = mPrepLines._Myfirst; k < mPrepLines._Mylast; k++)
                if (*k == key)
                    return;
            if (key != 0)
                mPrepLines.push_back(key);
        }

        /// <summary>The observers apply the rotation shown to the part.</summary>
        public void ApplyCurrentRotation()
        {
            mAlignSide = ePartSide.kNone;
            fixed (partDrawControl* self = &this)
                ObserverRegistry.Notify(self, sceneControl.kRotationApplied, null);
        }

        public static partDrawControl* Create() { return NativeAllocator.New<partDrawControl>(); }

        public static void Destroy(partDrawControl* p)
        {
            if (p == null)
                return;
            p->mPrepLines.clear();
            NativeAllocator.Delete(p);
        }
    }

    /// <summary>
    /// The top plane of sinter pins: the observers set the operation under the mouse when told
    /// it hovers; a drag starts on it and its start and end are told when it ends.
    /// </summary>
    public unsafe struct sinterPinTopPlaneControl
    {
        public sceneControl mControl;
        public eMoveRotOperation mHotOperation;
        public bool mModifying;
        public screenPoint mStart;
        public screenPoint mEnd;

        public void Hover(uint x, uint y, uint selSize)
        {
            mControl.Hover(x, y, selSize);
            fixed (sinterPinTopPlaneControl* self = &this)
                ObserverRegistry.Notify(self, sceneControl.kHovered, null);
        }

        public eMoveRotOperation HotOperation() { return mHotOperation; }

        public bool StartModify(uint x, uint y, uint selSize)
        {
            Hover(x, y, selSize);
            mModifying = mHotOperation != eMoveRotOperation.kNone;
            mStart = mEnd = new screenPoint(x, y);
            return mModifying;
        }

        public void Modify(uint x, uint y)
        {
            if (mModifying)
                mEnd = new screenPoint(x, y);
        }

        public void EndModify(uint x, uint y)
        {
            if (!mModifying)
                return;
            mEnd = new screenPoint(x, y);
            mModifying = false;
            fixed (sinterPinTopPlaneControl* self = &this)
                ObserverRegistry.Notify(self, sceneControl.kModifyEnded, null);
        }
        public void AttachToScene() { mControl.AttachToScene(); }
        public void DetachFromScene() { mControl.DetachFromScene(); }

        public static unsafe sinterPinTopPlaneControl* Create() { return NativeAllocator.New<sinterPinTopPlaneControl>(); }
    }
}

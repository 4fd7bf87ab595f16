// Stands in for the native engine core of the kernel (not in the tree): the interactive draw and
// edit controls. They keep state only (see fmGraphics.sceneControl): points are recorded as
// screen positions, and nothing is grabbed or erased since nothing can be picked.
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
        public void AddPoint(uint x, uint y, uint selSize) { mPoints.push_back(new screenPoint(x, y)); }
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

    public struct preplineEditControl
    {
        public sceneControl mControl;
        public double mSize;

        public double Size() { return mSize; }
        public void SetSize(double v) { mSize = v; }
        public void Hover(uint x, uint y, uint selSize) { mControl.Hover(x, y, selSize); }
        public bool StartModify(uint x, uint y, uint selSize) { return false; }
        public void Modify(uint x, uint y) { }
        public void EndModify(uint x, uint y) { }
        public bool ErasePoint(uint x, uint y, uint selSize) { return false; }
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
        kAdditionalBoundAll = 64
    }

    public enum ePartSide
    {
        kNone,
        kCavity,
        kOcclusal
    }

    public struct partDrawControl
    {
        public sceneControl mControl;
        public ePartDrawMode mDrawMode;
        /// <summary>The side to turn to the view at the next ApplyCurrentRotation.</summary>
        public ePartSide mAlignSide;
        public bool mFacetVisibilityValid;
        public bool mInsertionDirectionFromView;
        /// <summary>Attaches, detaches and drawing updates that count as a change of the scene.</summary>
        public int mSceneChanges;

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
        public void ApplyCurrentRotation() { mAlignSide = ePartSide.kNone; }

        public static unsafe partDrawControl* Create() { return NativeAllocator.New<partDrawControl>(); }
    }

    public struct sinterPinTopPlaneControl
    {
        public sceneControl mControl;
        public eMoveRotOperation mHotOperation;

        public void Hover(uint x, uint y, uint selSize) { mControl.Hover(x, y, selSize); }
        public eMoveRotOperation HotOperation() { return mHotOperation; }
        public bool StartModify(uint x, uint y, uint selSize) { return false; }
        public void Modify(uint x, uint y) { }
        public void EndModify(uint x, uint y) { }
        public void AttachToScene() { mControl.AttachToScene(); }
        public void DetachFromScene() { mControl.DetachFromScene(); }

        public static unsafe sinterPinTopPlaneControl* Create() { return NativeAllocator.New<sinterPinTopPlaneControl>(); }
    }
}

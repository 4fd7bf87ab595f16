using System;
using System.Collections.Generic;
using Sylenix.Geo;

namespace Sylenix.Graphics
{
    /// <summary>
    /// Stands in for the move/rotate handles of the 3D engine (which is not in the tree): the
    /// control keeps its settings and the drawables it moves. Nothing is rendered, so no handle
    /// is ever under the mouse: HotOperation stays none and StartModify grabs nothing.
    /// </summary>
    public class MoveRotationControl : IDisposable
    {
        /// <summary>
        /// The handle under the mouse. The HO_ names are other spellings of the same handles.
        /// </summary>
        public enum HotOperationType
        {
            kHotOperationNone,
            kHotOperationMoveXY,
            kHotOperationMoveX,
            kHotOperationMoveY,
            kHotOperationMoveZ,
            kHotOperationRotateCenter,
            HO_TRANSLATEXY = kHotOperationMoveXY,
            HO_TRANSLATEZ = kHotOperationMoveZ,
            HO_ROTATEZ = kHotOperationRotateCenter
        }

        private Scene mScene;
        private bool mAttached;
        private readonly List<Drawable> mXYMove = new List<Drawable>();

        public MoveRotationControl(Scene scene)
        {
            mScene = scene;
            BaseSystem = new Matrix3d();
        }

        /// <summary>The coordinate system the handles are placed in (the identity at first).</summary>
        public Matrix3d BaseSystem { get; set; }

        public double XSize { get; set; }
        public double YSize { get; set; }
        public double ZSize { get; set; }
        public bool XRotationEnabled { get; set; }
        public bool YRotationEnabled { get; set; }
        public bool ZRotationEnabled { get; set; }
        public double RotationShpereRadius { get; set; }
        public bool ShowRotationArea { get; set; }
        public bool TiltInsteadMove { get; set; }
        public bool ModifyInMainViewsOnly { get; set; }

        public HotOperationType HotOperation
        {
            get { return HotOperationType.kHotOperationNone; }
        }

        public void AddToXYMove(Drawable drawable)
        {
            if (drawable != null)
                mXYMove.Add(drawable);
        }

        public void AttachToScene()
        {
            mAttached = mScene != null;
        }

        public void DetachFromScene()
        {
            mAttached = false;
        }

        public void Hover(uint x, uint y, uint selSize)
        {
        }

        public bool StartModify(uint x, uint y, uint selSize)
        {
            return false;
        }

        public void Modify(uint x, uint y)
        {
        }

        public void EndModify(uint x, uint y)
        {
        }

        public void Dispose()
        {
            DetachFromScene();
            mXYMove.Clear();
            mScene = null;
        }
    }
}

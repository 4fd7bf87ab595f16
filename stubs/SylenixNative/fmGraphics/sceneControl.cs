// Stands in for the native engine core of the kernel (not in the tree): the state the
// interactive controls share. There is no rendering here, so nothing is ever under the mouse:
// a control only keeps what it is told.
namespace fmGraphics
{
    public struct screenPoint
    {
        public uint x;
        public uint y;

        public screenPoint(uint x, uint y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct sceneControl
    {
        /// <summary>
        /// What a control tells its observers (see fmUtils.ObserverRegistry): a point was
        /// recorded (the argument is its index), the rotation shown was applied, the mouse is
        /// over the control (the observers say what is under it), a drag ended, what is under
        /// the mouse is to be erased.
        /// </summary>
        public const int kPointAdded = 1;
        public const int kRotationApplied = 2;
        public const int kHovered = 3;
        public const int kModifyEnded = 4;
        public const int kEraseRequested = 5;

        public bool mAttached;
        /// <summary>The last mouse position and pick size the control was given.</summary>
        public screenPoint mHover;
        public uint mSelSize;

        public void Hover(uint x, uint y, uint selSize)
        {
            mHover = new screenPoint(x, y);
            mSelSize = selSize;
        }

        public void AttachToScene() { mAttached = true; }
        public void DetachFromScene() { mAttached = false; }
    }

    /// <summary>The handle of a move/rotate control under the mouse.</summary>
    public enum eMoveRotOperation
    {
        kNone,
        kMoveXY,
        kMoveX,
        kMoveY,
        kMoveZ,
        kRotateCenter
    }
}

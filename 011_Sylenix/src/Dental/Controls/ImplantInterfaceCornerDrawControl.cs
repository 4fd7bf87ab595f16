using System;
using Sylenix.Geo;
using Sylenix.Graphics;

namespace Sylenix.Dental
{
    /// <summary>
    /// Stands in for the engine's control that marks a corner of an implant interface (nothing
    /// is drawn): a click on the part defines the marker, at the point where the view ray first
    /// meets the part's mesh, in part coordinates.
    /// </summary>
    public class ImplantInterfaceCornerDrawControl : IDisposable
    {
        private readonly NestedPart mPart;
        private Scene mScene;
        private bool mAttached;

        public ImplantInterfaceCornerDrawControl(NestedPart part, Scene scene)
        {
            mPart = part;
            mScene = scene;
        }

        public bool MarkerDefined { get; private set; }

        /// <summary>The marked point in part coordinates (null before).</summary>
        public Point3d PointPart { get; private set; }

        public void AttachToScene()
        {
            mAttached = mScene != null;
        }

        public void DetachFromScene()
        {
            mAttached = false;
        }

        /// <summary>Marks the point of the part under the pixel; a click beside the part marks nothing.</summary>
        public void AddPoint(uint x, uint y, uint filter)
        {
            Point3d p = ControlGeometry.PartPointAt(mScene, mAttached ? mPart : null, x, y);
            if (p == null)
                return;
            PointPart = p;
            MarkerDefined = true;
        }

        public void Dispose()
        {
            DetachFromScene();
            mScene = null;
        }
    }
}

using System;
using System.Collections.Generic;
using Sylenix.Geo;
using Sylenix.Graphics;

namespace Sylenix.Dental
{
    /// <summary>
    /// Stands in for the engine's control that picks a plane boundary of an implant interface
    /// (nothing is drawn): two clicks on the part, the first a point of the plane, the second
    /// the point that gives its height, each where the view ray first meets the part's mesh, in
    /// part coordinates.
    /// </summary>
    public class MillBoundaryDrawControl : IDisposable
    {
        private readonly NestedPart mPart;
        private readonly List<Point3d> mPoints = new List<Point3d>();
        private Scene mScene;
        private bool mAttached;

        public MillBoundaryDrawControl(NestedPart part, Scene scene)
        {
            mPart = part;
            mScene = scene;
        }

        public int NrOfPoints()
        {
            return mPoints.Count;
        }

        /// <summary>The first point (null before it).</summary>
        public Point3d PointPlane
        {
            get { return mPoints.Count > 0 ? mPoints[0] : null; }
        }

        /// <summary>The second point (null before it).</summary>
        public Point3d PointHeight
        {
            get { return mPoints.Count > 1 ? mPoints[1] : null; }
        }

        public void AttachToScene()
        {
            mAttached = mScene != null;
        }

        public void DetachFromScene()
        {
            mAttached = false;
        }

        /// <summary>Adds the point of the part under the pixel (up to two); a click beside the part adds nothing.</summary>
        public void AddPoint(uint x, uint y, uint filter)
        {
            Point3d p = ControlGeometry.PartPointAt(mScene, mAttached ? mPart : null, x, y);
            if (p != null && mPoints.Count < 2)
                mPoints.Add(p);
        }

        public void RemoveLastPoint()
        {
            if (mPoints.Count > 0)
                mPoints.RemoveAt(mPoints.Count - 1);
        }

        public void Dispose()
        {
            DetachFromScene();
            mPoints.Clear();
            mScene = null;
        }
    }
}

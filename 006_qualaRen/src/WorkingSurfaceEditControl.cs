using System;
using System.Collections.Generic;
using System.Drawing;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using Color = System.Drawing.Color;

namespace qualaRen
{
    /// <summary>
    /// How the contour passes a corner point of a working surface: round (a smooth curve through
    /// the point), straight (a sharp corner) or free-hand (the points drawn by dragging).
    /// </summary>
    public enum CornerType
    {
        CTCircle,
        CTLine,
        CTFree
    }

    /// <summary>
    /// Edits the contour of a working surface (a user-defined area) on a part: corner points are
    /// added on the part surface, each with the corner type chosen when it was set, and the closed
    /// contour is shown in the scene while it is drawn.
    /// </summary>
    public class WorkingSurfaceEditControl : IDisposable
    {
        /// <summary>
        /// Sub-divisions of a round corner (each halves the corner cut).
        /// </summary>
        private const int SmoothingSteps = 3;

        private NestedPart mPart;
        private Scene mScene;
        private List<Point3d> mPoints = new List<Point3d>();
        private List<CornerType> mCorners = new List<CornerType>();
        private PolylineEntity mEntity;
        private bool mAttached;

        public WorkingSurfaceEditControl(NestedPart part, Scene scene)
        {
            mPart = part;
            mScene = scene;
            CornerEditType = CornerType.CTCircle;
        }

        /// <summary>
        /// Corner type given to the points added from now on.
        /// </summary>
        public CornerType CornerEditType { get; set; }

        public NestedPart Part
        {
            get { return mPart; }
        }

        public int Count
        {
            get { return mPoints.Count; }
        }

        /// <summary>
        /// The point set last (null without points).
        /// </summary>
        public Point3d LastPoint
        {
            get { return (mPoints.Count > 0) ? mPoints[mPoints.Count - 1] : null; }
        }

        public void AddPoint(Point3d point)
        {
            if (point == null)
                return;
            mPoints.Add(point);
            mCorners.Add(CornerEditType);
            UpdateScene();
        }

        public void RemoveLastPoint()
        {
            if (mPoints.Count == 0)
                return;
            mPoints.RemoveAt(mPoints.Count - 1);
            mCorners.RemoveAt(mCorners.Count - 1);
            UpdateScene();
        }

        public void Clear()
        {
            mPoints.Clear();
            mCorners.Clear();
            UpdateScene();
        }

        /// <summary>
        /// The closed contour (the first point repeated at the end); null with fewer than three
        /// points. Round corners are replaced by points cut off the corner (Chaikin), straight and
        /// free-hand points stay as they are.
        /// </summary>
        public Polyline3d GetContour()
        {
            if (mPoints.Count < 3)
                return null;

            List<Point3d> points = new List<Point3d>(mPoints);
            List<CornerType> corners = new List<CornerType>(mCorners);
            for (int step = 0; step < SmoothingSteps; step++)
                Smooth(ref points, ref corners);

            Polyline3d contour = new Polyline3d();
            foreach (Point3d p in points)
                contour.AddPoint(p);
            contour.AddPoint(points[0]);
            return contour;
        }

        private static void Smooth(ref List<Point3d> points, ref List<CornerType> corners)
        {
            List<Point3d> result = new List<Point3d>();
            List<CornerType> resultCorners = new List<CornerType>();
            int n = points.Count;
            for (int i = 0; i < n; i++)
            {
                if (corners[i] != CornerType.CTCircle)
                {
                    result.Add(points[i]);
                    resultCorners.Add(corners[i]);
                    continue;
                }
                Point3d prev = points[(i + n - 1) % n];
                Point3d next = points[(i + 1) % n];
                result.Add(Between(points[i], prev, 0.25));
                resultCorners.Add(CornerType.CTCircle);
                result.Add(Between(points[i], next, 0.25));
                resultCorners.Add(CornerType.CTCircle);
            }
            points = result;
            corners = resultCorners;
        }

        private static Point3d Between(Point3d from, Point3d to, double t)
        {
            return new Point3d(from.X + (to.X - from.X) * t, from.Y + (to.Y - from.Y) * t, from.Z + (to.Z - from.Z) * t);
        }

        public void AttachToScene()
        {
            mAttached = mScene != null;
            UpdateScene();
        }

        public void DetachFromScene()
        {
            RemoveEntity();
            mAttached = false;
        }

        private void RemoveEntity()
        {
            if (mEntity != null)
            {
                if (mScene != null)
                    mScene.RemoveEntity(mEntity);
                mEntity.Dispose();
                mEntity = null;
            }
        }

        private void UpdateScene()
        {
            if (!mAttached)
                return;
            RemoveEntity();
            Polyline3d line = (mPoints.Count >= 3) ? GetContour() : null;
            if (line == null && mPoints.Count > 0)
            {
                line = new Polyline3d();
                foreach (Point3d p in mPoints)
                    line.AddPoint(p);
            }
            if (line == null)
                return;
            mEntity = new PolylineEntity(line);
            mEntity.Color = Color.Yellow;
            mEntity.Linewidth = 2;
            mScene.AddEntity(mEntity);
            mScene.Regenerate();
        }

        public void Dispose()
        {
            DetachFromScene();
        }
    }
}

using System;
using Sylenix.Geo;
using Sylenix.Graphics;

namespace Sylenix.Dental
{
    /// <summary>
    /// Stands in for the engine's control that moves a connector (nothing is drawn): its handles
    /// are the connector's anchor and end, Size wide; a drag moves the handle grabbed at right
    /// angles to the view. When the drag ends the connector is set anew between its moved
    /// points (the old one is deleted), within the caller's undo step.
    /// </summary>
    public class ConnectorMoveControl : IDisposable
    {
        private Connector mConnector;
        private Scene mScene;
        private bool mAttached;
        private int mHot = -1;
        private int mGrabbed = -1;
        private Point3d mAnchor;
        private Point3d mEnd;

        public ConnectorMoveControl(Connector connector, Scene scene)
        {
            mConnector = connector;
            mScene = scene;
            Size = 1.0;
        }

        /// <summary>The width of the handles, in millimetres.</summary>
        public double Size { get; set; }

        /// <summary>The connector as it is now (the one set anew after a drag).</summary>
        public Connector Connector
        {
            get { return mConnector; }
        }

        public void AttachToScene()
        {
            mAttached = mScene != null;
        }

        public void DetachFromScene()
        {
            mAttached = false;
            mHot = mGrabbed = -1;
        }

        public void Hover(uint x, uint y, uint selSize)
        {
            if (mGrabbed < 0)
                mHot = Handle(x, y, selSize);
        }

        public bool StartModify(uint x, uint y, uint selSize)
        {
            mGrabbed = Handle(x, y, selSize);
            if (mGrabbed < 0)
                return false;
            Matrix3d m = mConnector.NestedPart.NestedPartToWorldTransformation;
            mAnchor = m * mConnector.AnchorPos;
            mEnd = m * mConnector.EndPos;
            return true;
        }

        public void Modify(uint x, uint y)
        {
            if (mGrabbed == 0)
                mAnchor = ControlGeometry.PointInViewPlane(mScene, x, y, mAnchor);
            else if (mGrabbed == 1)
                mEnd = ControlGeometry.PointInViewPlane(mScene, x, y, mEnd);
        }

        public void EndModify(uint x, uint y)
        {
            if (mGrabbed < 0)
                return;
            Modify(x, y);
            mGrabbed = -1;
            NestedPart part = mConnector.NestedPart;
            Connector moved = part.CreateSingleConnector(part.Model, mAnchor, mEnd, true, mConnector.Diameter, mConnector.Angle, 0,
                mConnector.MillingCutPercentage, mConnector.MillingCutObjectDist, false);
            if (moved == null)
                return;
            moved.ConnectedWith = mConnector.ConnectedWith;
            mConnector.SetDeleted();
            mConnector = moved;
        }

        /// <summary>The handle under the pixel: 0 the anchor, 1 the end, -1 none.</summary>
        private int Handle(uint x, uint y, uint selSize)
        {
            if (!mAttached || mConnector == null || mConnector.NestedPart == null || mConnector.IsDeleted())
                return -1;
            Matrix3d m = mConnector.NestedPart.NestedPartToWorldTransformation;
            double reach = Size / 2 + selSize * mScene.PixelSize;
            double toEnd = ControlGeometry.DistanceToRay(mScene, x, y, m * mConnector.EndPos);
            double toAnchor = ControlGeometry.DistanceToRay(mScene, x, y, m * mConnector.AnchorPos);
            if (toEnd <= reach && toEnd <= toAnchor)
                return 1;
            return toAnchor <= reach ? 0 : -1;
        }

        public void Dispose()
        {
            DetachFromScene();
            mScene = null;
        }
    }
}

using System;
using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The data of a connector: the nested part it holds, its anchor on the part and its end
    /// (nested-part coordinates), its angle, and the connector it is joined with (a traverse).
    /// </summary>
    public partial class Connector
    {
        private Point3d mAnchorPos = new Point3d();
        private Point3d mEndPos = new Point3d();
        private double mAngle;
        private Connector mConnectedWith;

        internal Connector(NestedPart part, Point3d anchor, Point3d end, double diameter, double angle) : this()
        {
            NestedPart = part;
            mAnchorPos = anchor;
            mEndPos = end;
            mAngle = angle;
            Diameter = diameter;
        }

        public NestedPart NestedPart { get; private set; }

        public Point3d AnchorPos
        {
            get { return mAnchorPos; }
        }

        public Point3d EndPos
        {
            get { return mEndPos; }
        }

        public double Angle
        {
            get { return mAngle; }
            set { UndoManager.Change(mAngle, value, v => { mAngle = v; raise_FieldChanged(this, "angle"); }); }
        }

        public Connector ConnectedWith
        {
            get { return mConnectedWith; }
            set { UndoManager.Change(mConnectedWith, value, v => { mConnectedWith = v; raise_FieldChanged(this, "connectedwith"); }); }
        }

        protected override void OnDeletedChanged()
        {
            if (NestedPart != null)
                NestedPart.raise_FieldChanged(NestedPart, "connectors");
        }
    }
}

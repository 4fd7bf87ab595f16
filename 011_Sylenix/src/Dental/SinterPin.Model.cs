using Sylenix.Geo;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The data of a sinter pin: the nested part it holds, its position (nested-part
    /// coordinates, PinToWorldTrafo takes it to the world) and its angle.
    /// </summary>
    public partial class SinterPin
    {
        private double mAngle;

        internal SinterPin(NestedPart part, Point3d position, double diameter, double angle) : this()
        {
            NestedPart = part;
            Position = position;
            mAngle = angle;
            Diameter = diameter;
        }

        public NestedPart NestedPart { get; private set; }

        public Point3d Position { get; private set; }

        public Matrix3d PinToWorldTrafo
        {
            get { return NestedPart != null ? NestedPart.NestedPartToWorldTransformation : new Matrix3d(); }
        }

        public double Angle
        {
            get { return mAngle; }
            set { UndoManager.Change(mAngle, value, v => { mAngle = v; raise_FieldChanged(this, "angle"); }); }
        }

        protected override void OnDeletedChanged()
        {
            if (NestedPart != null)
                NestedPart.raise_FieldChanged(NestedPart, "sinterpins");
        }
    }
}

using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;

namespace Sylenix.Functors
{
    /// <summary>
    /// Moves a sinter pin with a drag: the steps are gathered, and when the drag ends the pin is
    /// set anew at the moved position (the old one is deleted), within the caller's undo step.
    /// </summary>
    public class SetSinterPinPosition : TransformationFunctor
    {
        private SinterPin mPin;
        private Matrix3d mMove = new Matrix3d();

        public SetSinterPinPosition(SinterPin pin)
        {
            mPin = pin;
        }

        /// <summary>The pin as it is now (the one set anew after a drag).</summary>
        public SinterPin Pin
        {
            get { return mPin; }
        }

        public override void Apply(Matrix3d worldStep)
        {
            mMove = worldStep * mMove;
        }

        public override void End()
        {
            NestedPart part = mPin != null ? mPin.NestedPart : null;
            if (part == null || mPin.Position == null)
                return;
            Point3d world = mMove * (part.NestedPartToWorldTransformation * mPin.Position);
            SinterPin moved = part.CreateSinterPin(world, mPin.Diameter, mPin.Angle);
            if (moved == null)
                return;
            mPin.SetDeleted();
            mPin = moved;
            mMove = new Matrix3d();
        }
    }
}

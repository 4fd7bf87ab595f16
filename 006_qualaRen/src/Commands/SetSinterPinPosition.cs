using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;

namespace qualaRen.Commands
{
    /// <summary>
    /// Moves a sinter pin with the move control of MoveSinterPin: each step of the drag (a
    /// transformation in world coordinates) is applied to the pin's position, which is kept in
    /// the coordinates of its nested part.
    /// </summary>
    public class SetSinterPinPosition : TransformationFunctor
    {
        private SinterPin mPin;

        public SetSinterPinPosition(SinterPin pin)
        {
            mPin = pin;
        }

        public override void Apply(Matrix3d worldStep)
        {
            if (mPin == null || worldStep == null)
                return;
            Matrix3d pinToWorld = mPin.PinToWorldTrafo;
            Point3d world = pinToWorld * mPin.Position;
            mPin.Position = pinToWorld.Inverse() * (worldStep * world);
        }
    }
}

using Sylenix.Geo;
using Sylenix.Graphics;

namespace Sylenix.Dental
{
    /// <summary>Moves a nested part with a drag: each step is applied to its nesting.</summary>
    public class MultiplyWithPartNestingTrafo : TransformationFunctor
    {
        private readonly NestedPart mPart;

        public MultiplyWithPartNestingTrafo(NestedPart part)
        {
            mPart = part;
        }

        public override void Apply(Matrix3d worldStep)
        {
            if (mPart != null)
                mPart.NestingTransformation = worldStep * mPart.NestingTransformation;
        }
    }
}

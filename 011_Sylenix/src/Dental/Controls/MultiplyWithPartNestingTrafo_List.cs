using System.Collections.Generic;
using Sylenix.Geo;
using Sylenix.Graphics;

namespace Sylenix.Dental
{
    /// <summary>
    /// Moves several nested parts together with a drag whose handles sit in a common base
    /// system: each step is applied to the nesting of every part added.
    /// </summary>
    public class MultiplyWithPartNestingTrafo_List : TransformationFunctor
    {
        private readonly List<NestedPart> mParts = new List<NestedPart>();

        public MultiplyWithPartNestingTrafo_List(Matrix3d baseSystem)
        {
            BaseSystem = baseSystem;
        }

        public Matrix3d BaseSystem { get; private set; }

        public void AddPart(NestedPart part)
        {
            if (part != null && !mParts.Contains(part))
                mParts.Add(part);
        }

        public override void Apply(Matrix3d worldStep)
        {
            BaseSystem = worldStep * BaseSystem;
            foreach (NestedPart part in mParts)
                part.NestingTransformation = worldStep * part.NestingTransformation;
        }
    }
}

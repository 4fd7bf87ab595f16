using Sylenix.Geo;

namespace Sylenix.Graphics
{
    /// <summary>
    /// What a move/rotate control does with a drag: it hands each step of the drag, as a
    /// transformation in world coordinates, to its functor, which applies it to the objects
    /// moved, and tells it when the drag ends.
    /// </summary>
    public abstract class TransformationFunctor
    {
        public abstract void Apply(Matrix3d worldStep);

        public virtual void End()
        {
        }
    }
}

using Sylenix.Utils;

namespace Sylenix.Graphics
{
    /// <summary>
    /// Stands in for a drawable entity of the 3D engine (which is not in the tree): it keeps how
    /// it is to be drawn; nothing is rendered.
    /// </summary>
    public class Drawable : WrappedUnmanaged
    {
        public System.Drawing.Color Color { get; set; }
    }
}

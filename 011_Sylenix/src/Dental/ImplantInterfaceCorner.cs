using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// A corner added to a screw channel's interface geometry: a point in part coordinates.
    /// </summary>
    public class ImplantInterfaceCorner : DomainObject, IDeleteable
    {
        private static int sNextKey = 1;

        internal ImplantInterfaceCorner(Point3d position)
        {
            Key = sNextKey++;
            Position = position ?? new Point3d();
        }

        internal int Key { get; private set; }

        internal ScrewChannel Owner { get; set; }

        public Point3d Position { get; private set; }

        protected override void OnDeletedChanged()
        {
            if (Owner != null)
                Owner.syncNative();
        }
    }
}

using Sylenix.Geo;

namespace Sylenix.Graphics
{
    /// <summary>
    /// Stands in for a mesh drawable of the 3D engine (which is not in the tree): the mesh it
    /// shows; it covers the mesh's bounding box.
    /// </summary>
    public class MeshEntity : Drawable
    {
        public MeshEntity(Mesh3d mesh)
        {
            Mesh = mesh;
        }

        public Mesh3d Mesh { get; private set; }

        internal override BoundingBox3d GetBounds(double pixelSize)
        {
            return Mesh != null && !Mesh.Empty ? Mesh.BoundingBox : null;
        }
    }
}

using System.Collections.Generic;
using Sylenix.Utils;

namespace Sylenix.Graphics
{
    /// <summary>
    /// Stands in for the scene of the 3D engine (which is not in the tree): it keeps the entities
    /// added to it; nothing is rendered.
    /// </summary>
    public class Scene : WrappedUnmanaged
    {
        private readonly List<Drawable> mEntities = new List<Drawable>();

        protected Scene()
        {
        }

        public void AddEntity(Drawable entity)
        {
            if (entity != null && !mEntities.Contains(entity))
                mEntities.Add(entity);
        }

        public void RemoveEntity(Drawable entity)
        {
            mEntities.Remove(entity);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                mEntities.Clear();
            base.Dispose(disposing);
        }
    }
}

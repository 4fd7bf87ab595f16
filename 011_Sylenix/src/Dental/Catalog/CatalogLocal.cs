using System;
using System.Collections.Generic;

namespace Sylenix.Dental
{
    /// <summary>
    /// The entries a project brings along: those its blank uses (the blank type with its
    /// material, geometry and colours) that are not in the configuration database. The sets'
    /// GetAll(model) list them after the database's own, marked local only.
    /// </summary>
    internal static class CatalogLocal
    {
        public static T[] WithLocal<T>(CatalogStore<T> store, DomainObject model, Func<BlankType, IEnumerable<T>> used)
            where T : class, ICatalogEntry
        {
            List<T> all = new List<T>(store.Entries);
            BlankType type = BlankTypeOf(model);
            IEnumerable<T> local = type != null ? used(type) : null;
            if (local != null)
                foreach (T entry in local)
                    if (entry != null && !all.Contains(entry) && store.Find(entry.ID) == null)
                    {
                        MarkLocal(entry);
                        all.Add(entry);
                    }
            return all.ToArray();
        }

        private static void MarkLocal(ICatalogEntry entry)
        {
            if (entry is CatalogItem)
                ((CatalogItem)entry).IsLocalOnly = true;
            else if (entry is BlankGeometry)
                ((BlankGeometry)entry).SetLocalOnly(true);
            else if (entry is BlankType)
                ((BlankType)entry).SetLocalOnly(true);
        }

        /// <summary>
        /// The type of the model's blank.
        /// </summary>
        public static BlankType BlankTypeOf(DomainObject model)
        {
            DomainModel m = model as DomainModel;
            Blank blank = m != null ? m.GetBlank() : null;
            return blank != null ? blank.Type : null;
        }
    }
}

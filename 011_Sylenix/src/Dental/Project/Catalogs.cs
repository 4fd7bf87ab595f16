/*
 * Looks up machine tools, fixture types and blank types by exact name, giving the first non-null
 * match or null.
 */
using System;

namespace Sylenix.Dental
{
    /// <summary>Finds catalogue entries by name (a project file names them).</summary>
    internal static class Catalogs
    {
        public static Machinetool Machinetool(string name)
        {
            return Find(MachinetoolSet.GetMachinetools(), m => m.Name == name);
        }

        public static FixtureType FixtureType(string name)
        {
            return Find(FixtureTypeSet.GetAll(), f => f.Name == name);
        }

        public static BlankType BlankType(string name, DomainObject model)
        {
            return Find(new BlankTypeSet().GetAll(model), b => b.Name == name);
        }

        /// <summary>
        /// Linear scan: with duplicate names the earliest entry wins, a null name matches only
        /// entries whose Name is null, and a null set gives null.
        /// </summary>
        private static T Find<T>(T[] all, Func<T, bool> match) where T : class
        {
            if (all != null)
                foreach (T item in all)
                    if (item != null && match(item))
                        return item;
            return null;
        }
    }
}

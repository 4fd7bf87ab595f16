using System;

namespace Sylenix.Dental
{
    /// <summary>
    /// The materials of the configuration database (file Materials.xml).
    /// </summary>
    public partial class MaterialSet
    {
        internal static readonly CatalogStore<Material> sStore = new CatalogStore<Material>("Materials", () => new Material());

        public Material[] GetAll()
        {
            return sStore.ToArray();
        }

        /// <summary>
        /// The materials a blank can be made of: those some blank type of the database uses.
        /// </summary>
        public Material[] GetAllValidForSelection()
        {
            return sStore.Entries.FindAll(m => BlankTypeSet.sStore.Entries.Exists(t => t.Mat == m)).ToArray();
        }

        /// <summary>
        /// A new material in the set with the given scaling.
        /// </summary>
        public Material CreateNewMaterial(string name, bool scalingRequired, double defaultScaleX, double defaultScaleY, double defaultScaleZ)
        {
            Material material = new Material();
            material.Name = name;
            material.ScalingRequired = scalingRequired;
            material.DefaultScaleX = defaultScaleX;
            material.DefaultScaleY = defaultScaleY;
            material.DefaultScaleZ = defaultScaleZ;
            sStore.Add(material);
            return material;
        }

        public void AddMaterial(Material material)
        {
            sStore.Add(material);
        }

        public void RemoveMaterial(Material material)
        {
            sStore.Remove(material);
        }

        public void SaveAll()
        {
            sStore.Save();
        }

        internal Material GetMaterialByID(string id)
        {
            return sStore.Find(id);
        }

        /// <summary>
        /// The material of the given name or synonym.
        /// </summary>
        internal Material GetMaterialByName(string name)
        {
            return sStore.Entries.Find(m => m.IsNamed(name));
        }

        public bool IsExternalCodeValid(string code)
        {
            return GetMaterialFromExternalCode(code) != null;
        }

        /// <summary>
        /// The material whose external code is the key of the blank code (see BlankCode).
        /// </summary>
        public Material GetMaterialFromExternalCode(string code)
        {
            return sStore.Entries.Find(m => BlankCode.KeyMatches(code, m.ExternalCode));
        }
    }
}

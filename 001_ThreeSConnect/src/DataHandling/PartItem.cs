/*
 * Wraps one part as a checkable attribute item. Name, material and manufacturer ID are read from
 * the attribute list on each access, while MeshFilePath is stored separately. App filters on
 * ManufacturerID and PartCollectionView groups on Material.
 */
using System;
using System.Collections.Generic;

namespace ThreeSConnect.DataHandling
{
    public class PartItem : zalviNor.DataBinding.CheckableAttributeDataItem
    {
        public PartItem() : base()
        {

        }

        public PartItem(string meshFilePath, List<Tuple<string, string>> attributes) : base(attributes)
        {
            MeshFilePath = meshFilePath;
        }

        public string PartName
        {
            get
            {
                return GetAttribute("partname");
            }
        }

        public string Material
        {
            get
            {
                // "materialname" takes priority; if it is null or empty, "material" is returned
                // instead, so materialname "" with material "X" gives "X".
                string result = GetAttribute("materialname");
                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }
                else
                {
                    return GetAttribute("material");
                }
            }
        }

        public string ManufacturerID
        {
            get
            {
                return GetAttribute("ManufacturerID");
            }
        }

        public string MeshFilePath { get; set; }
    }
}

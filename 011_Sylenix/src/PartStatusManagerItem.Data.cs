using System.Collections.Generic;
using fmdental;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// A part waiting in the part queue: its file and the values its status file gives
        /// (partname, projectname, partheight, material, materialname and any others).
        /// </summary>
        public partial class PartStatusManagerItem
        {
            private readonly string mPartFile;
            private readonly string mStatusFile;
            private readonly Dictionary<string, string> mData = new Dictionary<string, string>();

            internal unsafe PartStatusManagerItem(string statusFile, string partFile, Dictionary<string, string> data)
            {
                mStatusFile = statusFile;
                mPartFile = partFile;
                foreach (KeyValuePair<string, string> d in data)
                    mData[d.Key.ToLowerInvariant()] = d.Value;
                double height;
                mpInfo = NativeAllocator.New<partStatusManagerItem>();
                if (double.TryParse(GetCustomDatum("partheight"), System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture, out height))
                    mpInfo->mPartHeight = height;
            }

            /// <summary>The status file of the item in the queue folder.</summary>
            internal string StatusFile
            {
                get { return mStatusFile; }
            }

            /// <summary>The part's file (absolute).</summary>
            public string PartFile
            {
                get { return mPartFile; }
            }

            public string PartName
            {
                get
                {
                    string name = GetCustomDatum("partname");
                    return name.Length > 0 ? name : System.IO.Path.GetFileNameWithoutExtension(mPartFile);
                }
            }

            public string ProjectName
            {
                get { return GetCustomDatum("projectname"); }
            }

            public string MaterialName
            {
                get { return GetCustomDatum("materialname"); }
            }

            /// <summary>The material the item names (by name or ID), or null.</summary>
            public Material Material
            {
                get { return PartStatusManager.FindMaterial(GetCustomDatum("material"), MaterialName); }
            }

            /// <summary>A value of the item by name (any case); empty when it has none.</summary>
            public string GetCustomDatum(string name)
            {
                string value;
                return name != null && mData.TryGetValue(name.ToLowerInvariant(), out value) && value != null ? value : string.Empty;
            }
        }
    }
}

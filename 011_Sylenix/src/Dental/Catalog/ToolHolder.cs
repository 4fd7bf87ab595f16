/*
 * Describes a tool holder as four diameter and length pairs and turns them into a stacked mesh,
 * with a set that gives access to the shared holder store. The constructor defines the pairs with
 * their defaults. Mesh walks them in order from the tool side, giving each a bottom and a top
 * point at its radius, and RevolvedMesh turns that outline into a mesh.
 */
using System;
using System.Collections.Generic;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// A tool holder: a head of two cylinders (from the tool side) and a body of two more above
    /// it. Its mesh is these cylinders stacked on the Z axis, starting at the origin.
    /// </summary>
    public class ToolHolder : CatalogItem
    {
        private const string Head = "Form_Settings_ToolHolder_cat_head|Head";
        private const string Body = "Form_Settings_ToolHolder_cat_body|Body";

        public ToolHolder()
        {
            // The defaults stack to a height of 55: head 10 wide by 5 long, head 15 by 10, body 20
            // by 20 and body 30 by 20.
            Define("headdiameter1", "double", 10.0, Head, "Form_Settings_ToolHolder_headdiameter1", "Head diameter 1");
            Define("headlength1", "double", 5.0, Head, "Form_Settings_ToolHolder_headlength1", "Head length 1");
            Define("headdiameter2", "double", 15.0, Head, "Form_Settings_ToolHolder_headdiameter2", "Head diameter 2");
            Define("headlength2", "double", 10.0, Head, "Form_Settings_ToolHolder_headlength2", "Head length 2");
            Define("diameter1", "double", 20.0, Body, "Form_Settings_ToolHolder_diameter1", "Diameter 1");
            Define("length1", "double", 20.0, Body, "Form_Settings_ToolHolder_length1", "Length 1");
            Define("diameter2", "double", 30.0, Body, "Form_Settings_ToolHolder_diameter2", "Diameter 2");
            Define("length2", "double", 20.0, Body, "Form_Settings_ToolHolder_length2", "Length 2");
        }

        public Mesh3d Mesh
        {
            get
            {
                List<KeyValuePair<double, double>> p = new List<KeyValuePair<double, double>>();
                // z is the height reached so far; each kept part starts where the last kept one
                // ended.
                double z = 0.0;
                foreach (string[] part in new[] { new[] { "headdiameter1", "headlength1" }, new[] { "headdiameter2", "headlength2" },
                                                  new[] { "diameter1", "length1" }, new[] { "diameter2", "length2" } })
                {
                    double r = 0.5 * (double)GetValue(part[0]);
                    double l = (double)GetValue(part[1]);
                    // A part without a positive diameter and length is left out and takes no
                    // height, so the next part moves down into its place; if every part is left
                    // out the outline is empty.
                    if (r <= 0.0 || l <= 0.0)
                        continue;
                    // Two points at one radius make a straight wall, and between parts the radius
                    // changes at a single height, giving a flat step; with the defaults the radii
                    // 5, 7.5, 10 and 15 cover the heights 0-5, 5-15, 15-35 and 35-55.
                    p.Add(new KeyValuePair<double, double>(r, z));
                    z += l;
                    p.Add(new KeyValuePair<double, double>(r, z));
                }
                return RevolvedMesh.Create(p);
            }
        }
    }

    /// <summary>
    /// The tool holders of the configuration database (file ToolHolders.xml).
    /// </summary>
    public class ToolHolderSet : IDisposable
    {
        /// <summary>
        /// Static and shared by every ToolHolderSet and by each Tool's holder reference.
        /// </summary>
        internal static readonly CatalogStore<ToolHolder> sStore = new CatalogStore<ToolHolder>("ToolHolders", () => new ToolHolder());

        public ToolHolderSet()
        {
        }

        public ToolHolder[] GetAll(DomainObject model)
        {
            return sStore.ToArray();
        }

        public void Add(ToolHolder holder)
        {
            sStore.Add(holder);
        }

        public void Remove(ToolHolder holder)
        {
            sStore.Remove(holder);
        }

        public void SaveChanges()
        {
            sStore.Save();
        }

        public void Dispose()
        {
        }
    }
}

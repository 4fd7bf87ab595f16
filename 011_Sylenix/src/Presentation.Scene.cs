using System.Collections.Generic;
using fmGraphics;
using Sylenix.Graphics;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// How an object is shown in the scene (a plain stand-in, see Scene): the drawables it is
        /// made of, each covering the object's current box, and whether it may be modified.
        /// </summary>
        public partial class Presentation
        {
            private readonly List<Drawable> mContained = new List<Drawable>();

            internal unsafe Presentation()
                : this((my*)my.Create<my>())
            {
            }

            /// <summary>The drawables the presentation is made of.</summary>
            public List<Drawable> Contained
            {
                get { return mContained; }
            }

            /// <summary>The drawables of the presentation (those it contains).</summary>
            public List<Drawable> Drawables
            {
                get { return mContained; }
            }

            public bool ModifyEnabled { get; internal set; }

            /// <summary>The presentation of an object of a model scene.</summary>
            internal static Presentation For(object obj)
            {
                NestedPart np = obj as NestedPart;
                if (np != null)
                {
                    Presentation p = new NestedPartPresentation();
                    p.mContained.Add(new Drawable(() => EngineGeometry.PartBox(np)));
                    return p;
                }
                Blank blank = obj as Blank;
                if (blank != null)
                {
                    Presentation p = new BlankPresentation();
                    p.mContained.Add(new Drawable(() => EngineGeometry.BlankBox(blank)));
                    return p;
                }
                Presentation other = new Presentation();
                foreach (System.Func<Sylenix.Geo.BoundingBox3d> part in EngineGeometry.PiecesOf(obj))
                    other.mContained.Add(new Drawable(part));
                return other;
            }
        }
    }
}

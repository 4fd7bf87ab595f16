using System;

namespace Sylenix.Dental
{
    /// <summary>
    /// A named colour of blanks (red, green and blue from 0 to 255).
    /// </summary>
    public class Color : CatalogItem
    {
        private const string Values = "Form_Settings_Color_cat_values|Colour";

        public Color()
        {
            Define("red", "int", 255, Values, "Form_Settings_Color_red", "Red");
            Define("green", "int", 255, Values, "Form_Settings_Color_green", "Green");
            Define("blue", "int", 255, Values, "Form_Settings_Color_blue", "Blue");
        }

        internal Color(string name, int red, int green, int blue) : this()
        {
            Name = name;
            Red = red;
            Green = green;
            Blue = blue;
        }

        public int Red
        {
            get { return (int)GetValue("red"); }
            set { SetValue("red", Math.Max(0, Math.Min(255, value))); }
        }

        public int Green
        {
            get { return (int)GetValue("green"); }
            set { SetValue("green", Math.Max(0, Math.Min(255, value))); }
        }

        public int Blue
        {
            get { return (int)GetValue("blue"); }
            set { SetValue("blue", Math.Max(0, Math.Min(255, value))); }
        }

        public System.Drawing.Color DrawingColor
        {
            get { return System.Drawing.Color.FromArgb(Red, Green, Blue); }
        }

        /// <summary>
        /// Whether the other colour has the same red, green and blue (names aside).
        /// </summary>
        public bool HasEqualColor(Color other)
        {
            return other != null && other.Red == Red && other.Green == Green && other.Blue == Blue;
        }
    }

    /// <summary>
    /// The colours of the configuration database (file Colors.xml).
    /// </summary>
    public class ColorSet : IDisposable
    {
        internal static readonly CatalogStore<Color> sStore = new CatalogStore<Color>("Colors", () => new Color());

        public ColorSet()
        {
        }

        /// <summary>
        /// The colours of the database and those of the model's blank that are not in it.
        /// </summary>
        public Color[] GetAll(DomainObject model)
        {
            return CatalogLocal.WithLocal(sStore, model, t => t != null ? new[] { t.TopColor, t.BottomColor } : null);
        }

        public Color[] GetAll()
        {
            return sStore.ToArray();
        }

        /// <summary>
        /// Fills an empty set with the standard blank colours; a set with colours is left as it
        /// is.
        /// </summary>
        public void CreateDefaultColorSet()
        {
            if (sStore.Entries.Count > 0)
                return;
            sStore.Add(new Color("White", 255, 255, 255));
            sStore.Add(new Color("Ivory", 250, 245, 225));
            sStore.Add(new Color("Light", 245, 232, 205));
            sStore.Add(new Color("Medium", 235, 215, 180));
            sStore.Add(new Color("Dark", 215, 190, 150));
            sStore.Add(new Color("Grey", 190, 190, 190));
        }

        public void SaveAll()
        {
            sStore.Save();
        }

        public void Dispose()
        {
        }
    }
}

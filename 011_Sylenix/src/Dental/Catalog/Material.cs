using System;
using System.Collections.Generic;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// A blank material: whether its blanks need scale factors (sinter shrinkage), its default
    /// factors, the factor for tool path lengths, its external code (the key of blank codes, see
    /// ExternalCode) and its synonyms (other names of it in order files). The bag keeps the
    /// factors as scale codes (see ScaleCodeManager), as the property grids show them.
    /// </summary>
    public class Material : CatalogItem
    {
        private const string Scaling = "Form_Settings_Material_cat_scaling|Scaling";
        private const string General = "Form_Settings_Material_cat_general|General";

        private List<string> mSynonyms = new List<string>();

        public Material()
        {
            Define("scalereq", "bool", false, Scaling, "Form_Settings_Material_scalereq", "Scaling required");
            Define("scaleUniform", "bool", true, Scaling, "Form_Settings_Material_scaleUniform", "Uniform scaling");
            Define("scalefix", "bool", false, Scaling, "Form_Settings_Material_scalefix", "Fixed scaling");
            foreach (string axis in new[] { "X", "Y", "Z" })
                Define("defscale" + axis, "double", 1.0, Scaling, "Form_Settings_Material_defscale" + axis, "Default scale factor " + axis)
                    .CustomType = "scalingvalue";
            Define("tplengthfactor", "double", 1.0, General, "Form_Settings_Material_tplengthfactor", "Tool path length factor")
                .CustomType = "scalingvalue";
            Define("extcode", "string", String.Empty, General, "Form_Settings_Material_extcode", "External code");
        }

        public bool ScalingRequired
        {
            get { return (bool)GetValue("scalereq"); }
            set { SetValue("scalereq", value); }
        }

        public bool ScalingFix
        {
            get { return (bool)GetValue("scalefix"); }
            set { SetValue("scalefix", value); }
        }

        public double DefaultScaleX
        {
            get { return ScaleCodeManager.ScaleCodeToScaleFactor((double)GetValue("defscaleX")); }
            set { SetValue("defscaleX", ScaleCodeManager.ScaleFactorToScaleCode(value)); }
        }

        public double DefaultScaleY
        {
            get { return ScaleCodeManager.ScaleCodeToScaleFactor((double)GetValue("defscaleY")); }
            set { SetValue("defscaleY", ScaleCodeManager.ScaleFactorToScaleCode(value)); }
        }

        public double DefaultScaleZ
        {
            get { return ScaleCodeManager.ScaleCodeToScaleFactor((double)GetValue("defscaleZ")); }
            set { SetValue("defscaleZ", ScaleCodeManager.ScaleFactorToScaleCode(value)); }
        }

        public double ToolpathLengthFactor
        {
            get { return ScaleCodeManager.ScaleCodeToScaleFactor((double)GetValue("tplengthfactor")); }
            set { SetValue("tplengthfactor", ScaleCodeManager.ScaleFactorToScaleCode(value)); }
        }

        /// <summary>
        /// The key by which blank codes name this material; empty for none.
        /// </summary>
        public string ExternalCode
        {
            get { return GetValue("extcode") as string ?? String.Empty; }
            set { SetValue("extcode", value ?? String.Empty); }
        }

        /// <summary>
        /// Adds another name of the material; the name itself, an empty one or one already there
        /// is not added.
        /// </summary>
        public void AddSynonym(string synonym)
        {
            if (!String.IsNullOrEmpty(synonym) && synonym != Name && !mSynonyms.Contains(synonym))
                mSynonyms.Add(synonym);
        }

        public void RemoveSynonym(string synonym)
        {
            mSynonyms.Remove(synonym);
        }

        public string[] GetSynonyms()
        {
            return mSynonyms.ToArray();
        }

        /// <summary>
        /// Whether the name is the material's name or one of its synonyms (case ignored).
        /// </summary>
        public bool IsNamed(string name)
        {
            if (String.Equals(name, Name, StringComparison.OrdinalIgnoreCase))
                return true;
            return mSynonyms.Exists(s => String.Equals(s, name, StringComparison.OrdinalIgnoreCase));
        }

        public new Material Clone()
        {
            Material copy = CopyAs<Material>();
            copy.mSynonyms = new List<string>(mSynonyms);
            return copy;
        }

        internal override void WriteTo(XmlElement e)
        {
            base.WriteTo(e);
            CatalogXml.WriteList(e, "synonym", mSynonyms);
        }

        internal override void ReadFrom(XmlElement e)
        {
            base.ReadFrom(e);
            mSynonyms = CatalogXml.ReadList(e, "synonym");
        }
    }
}

using System;
using System.Collections.Generic;
using Sylenix.Geo;

namespace Sylenix.Dental
{
    /// <summary>
    /// The catalogue side of Blank: the physical blank of a project, of a blank type, with its
    /// name, its scale factors (from the blank's material, code or input), its external ID and
    /// its charge.
    /// </summary>
    public partial class Blank
    {
        private BlankType mType;
        private Material mMat;
        private string mName = String.Empty;
        private double mScalingX = 1.0, mScalingY = 1.0, mScalingZ = 1.0;
        private string mExternalID = String.Empty;
        private string mCharge = String.Empty;
        private readonly Dictionary<string, string> mAdditionalData = new Dictionary<string, string>();

        /// <summary>
        /// A blank of the type; its scale factors start as the material's defaults when the
        /// material needs scaling.
        /// </summary>
        public Blank(BlankType type, string name) : this()
        {
            mType = type;
            mName = name ?? String.Empty;
            Material m = Mat;
            if (m != null && m.ScalingRequired)
                SetScaleFactors(m.DefaultScaleX, m.DefaultScaleY, m.DefaultScaleZ);
        }

        public string Name
        {
            get { return mName; }
            set { mName = value ?? String.Empty; raise_FieldChanged(this, "name"); }
        }

        public BlankType Type
        {
            get { return mType; }
        }

        /// <summary>
        /// The material of the blank's type, unless the blank was given its own (e.g. as a
        /// project file names it).
        /// </summary>
        public Material Mat
        {
            get { return mMat ?? (mType != null ? mType.Mat : null); }
            set { mMat = value; raise_FieldChanged(this, "material"); }
        }

        public double ScalingX
        {
            get { return mScalingX; }
        }

        public double ScalingY
        {
            get { return mScalingY; }
        }

        public double ScalingZ
        {
            get { return mScalingZ; }
        }

        /// <summary>
        /// The factors by which the parts are enlarged for this blank (sinter shrinkage).
        /// </summary>
        public void SetScaleFactors(double x, double y, double z)
        {
            mScalingX = x;
            mScalingY = y;
            mScalingZ = z;
            raise_FieldChanged(this, "scaling");
        }

        public string ExternalID
        {
            get { return mExternalID; }
            set { mExternalID = value ?? String.Empty; raise_FieldChanged(this, "externalid"); }
        }

        public string Charge
        {
            get { return mCharge; }
            set { mCharge = value ?? String.Empty; raise_FieldChanged(this, "charge"); }
        }

        public string MaterialName
        {
            get { Material m = Mat; return m != null ? m.Name : String.Empty; }
        }

        /// <summary>
        /// Keeps a further text of the blank under the key (e.g. the codes it was made from); a
        /// key given again takes the new text.
        /// </summary>
        public void AddAdditionalData(string key, string value)
        {
            if (String.IsNullOrEmpty(key))
                return;
            mAdditionalData[key] = value ?? String.Empty;
            raise_FieldChanged(this, "additionaldata");
        }

        internal IDictionary<string, string> AdditionalData
        {
            get { return mAdditionalData; }
        }

        /// <summary>
        /// The outline of the blank's geometry seen from above (a new polyline each time);
        /// null for a blank without geometry.
        /// </summary>
        public Polyline2d MillingOutline
        {
            get
            {
                BlankGeometry g = mType != null ? mType.Geom : null;
                return g != null ? g.GetTopOutline() : null;
            }
        }

        /// <summary>
        /// A blank name is valid when it is not empty and holds only letters, digits and the
        /// characters '-', '_' and '.' (names become parts of file names and codes).
        /// </summary>
        public static bool IsBlankNameValid(string name)
        {
            if (String.IsNullOrEmpty(name))
                return false;
            foreach (char c in name)
                if (!Char.IsLetterOrDigit(c) && c != '-' && c != '_' && c != '.')
                    return false;
            return true;
        }

        /// <summary>
        /// Whether names of blanks of the named blank type must be valid (IsBlankNameValid).
        /// </summary>
        public static bool NameValidationRequired(string blankTypeName)
        {
            BlankType t = BlankTypeSet.sStore.FindByName(blankTypeName);
            return t != null && t.NameValidation;
        }

        public static double ScaleFactorXFromBlankCodes(string blankCode, string blankName)
        {
            return ScaleFactorsFromBlankCodes(blankCode, blankName)[0];
        }

        public static double ScaleFactorYFromBlankCodes(string blankCode, string blankName)
        {
            return ScaleFactorsFromBlankCodes(blankCode, blankName)[1];
        }

        public static double ScaleFactorZFromBlankCodes(string blankCode, string blankName)
        {
            return ScaleFactorsFromBlankCodes(blankCode, blankName)[2];
        }

        /// <summary>
        /// The factors the blank code carries, else those the blank name carries as a code of
        /// its own ("NAME*F"), else the defaults of the material of the code (its blank type's
        /// or its own), else 1.
        /// </summary>
        private static double[] ScaleFactorsFromBlankCodes(string blankCode, string blankName)
        {
            double x, y, z;
            bool uniform;
            if (BlankCode.ScaleFactors(blankCode, out x, out y, out z, out uniform)
                || BlankCode.ScaleFactors(blankName, out x, out y, out z, out uniform))
                return new[] { x, y, z };
            BlankType t = new BlankTypeSet().GetBlankTypeFromExternalCode(blankCode);
            Material m = t != null ? t.Mat : new MaterialSet().GetMaterialFromExternalCode(blankCode);
            if (m != null && m.ScalingRequired)
                return new[] { m.DefaultScaleX, m.DefaultScaleY, m.DefaultScaleZ };
            return new[] { 1.0, 1.0, 1.0 };
        }
    }
}

namespace Sylenix.Dental
{
    /// <summary>
    /// The mill template types of the strategies: one per part type (its value and identifier;
    /// a user-defined part type carries no value, only its identifier) and one for blank
    /// types.
    /// </summary>
    public partial class MillTemplateType
    {
        internal const int kBlankTypeValue = 1000;
        internal const string kBlankTypeString = "blanktype";

        public static MillTemplateType PartTypeDependent(IPartType partType)
        {
            if (partType == null || !partType.IsValid)
                return new MillTemplateType();
            PartType builtIn = partType as PartType;
            if (builtIn != null)
                return new MillTemplateType(builtIn.TypeValue, builtIn.IdentifierString);
            return new MillTemplateType(-1, partType.IdentifierString);
        }

        public static MillTemplateType BlankTypeDependent()
        {
            return new MillTemplateType(kBlankTypeValue, kBlankTypeString);
        }

        public bool IsBlankTypeDependent()
        {
            return mTypeVal == kBlankTypeValue || mTypeStr == kBlankTypeString;
        }

        /// <summary>
        /// The type as text (its identifier, or its value when it has none), as kept in the
        /// database; FromString reads it back.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(mTypeStr))
                return mTypeStr;
            return mTypeVal == System.UInt32.MaxValue ? string.Empty : ((int)mTypeVal).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Equal types agree in their value or in their identifier, so only a constant hash
        /// keeps equal types together.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        internal static MillTemplateType FromString(string text)
        {
            if (string.IsNullOrEmpty(text))
                return new MillTemplateType();
            if (text == kBlankTypeString)
                return BlankTypeDependent();
            PartType builtIn = PartType.FromPartTypeString(text);
            if (builtIn.IsValid)
                return new MillTemplateType(builtIn.TypeValue, builtIn.IdentifierString);
            return new MillTemplateType(-1, text);
        }
    }
}

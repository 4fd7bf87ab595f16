namespace Sylenix.Dental
{
    /// <summary>
    /// A part-dependent mill template type carries the value of its part type, or only the
    /// identifier of a user-defined part type.
    /// </summary>
    public partial class MillTemplateType
    {
        public bool IsPartDependent()
        {
            return GetPartType().IsValid;
        }

        public IPartType GetPartType()
        {
            PartType builtIn = PartType.FromPartTypeValue((int)mTypeVal);
            if (builtIn.IsValid || string.IsNullOrEmpty(mTypeStr))
                return builtIn;
            IPartType user = UserPartTypeSet.sStore.Entries.Find(u => u.IdentifierString == mTypeStr);
            return user ?? builtIn;
        }
    }
}

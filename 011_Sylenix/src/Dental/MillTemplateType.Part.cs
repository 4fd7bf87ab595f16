namespace Sylenix.Dental
{
    /// <summary>
    /// A part-dependent mill template type carries the value of its part type.
    /// </summary>
    public partial class MillTemplateType
    {
        public bool IsPartDependent()
        {
            return GetPartType().IsValid;
        }

        public IPartType GetPartType()
        {
            return PartType.FromPartTypeValue((int)mTypeVal);
        }
    }
}

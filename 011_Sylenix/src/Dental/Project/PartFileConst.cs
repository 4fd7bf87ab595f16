namespace Sylenix.Dental
{
    /// <summary>The extensions of the part files (see PartFile).</summary>
    public static class PartFileConst
    {
        public const string HDPART = ".hdpart";
        public const string HDPARTZ = ".hdpartz";
    }
}

namespace Sylenix.Dental
{
    /// <summary>The extension of the settings export files (see HDDBExport).</summary>
    public static class hyperDENTDBConst
    {
        public const string HDDBEXP = ".hddbexp";
    }
}

namespace Sylenix.GeoGL
{
    /// <summary>The stages of an automatic nesting.</summary>
    public enum NestingStatus
    {
        NotInitialized = 0,
        Initialized = 1,
        Running = 2,
        Completed = 3,
        Failed = 4
    }
}

namespace Sylenix.Dental
{
    /// <summary>
    /// The stages of a merge of calculations.
    /// </summary>
    public enum MergerStatus
    {
        NotInitialized = 0,
        Running = 1,
        Paused = 2,
        Resumed = 3,
        Done = 4
    }
}

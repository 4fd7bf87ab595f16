namespace Sylenix.Dental
{
    /// <summary>
    /// The stages a calculation goes through, in the order a calculator reports them: Init,
    /// Started, (Suspended, Resumed)*, Ended; Error comes before Ended when the calculation
    /// could not run. Paused is another spelling of Suspended, Ready another spelling of Ended.
    /// </summary>
    public enum CalculationStatus
    {
        Init = 0,
        Started = 1,
        Suspended = 2,
        Resumed = 3,
        Ended = 4,
        Error = 5,
        Paused = Suspended,
        Ready = Ended
    }
}

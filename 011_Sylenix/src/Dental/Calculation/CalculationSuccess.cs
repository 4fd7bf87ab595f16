namespace Sylenix.Dental
{
    /// <summary>
    /// The outcome of a calculation. Each meaning has several spellings with equal values:
    /// Not/Error (no part calculated), Partially/PartialyOK (some parts calculated),
    /// Successful/Success/OK/Completed (every part calculated), Canceled.
    /// </summary>
    public enum CalculationSuccess
    {
        Not = 0,
        Partially = 1,
        Successful = 2,
        Canceled = 3,
        Error = Not,
        PartialyOK = Partially,
        Success = Successful,
        OK = Successful,
        Completed = Successful
    }
}

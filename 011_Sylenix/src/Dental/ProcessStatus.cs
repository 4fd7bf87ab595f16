namespace Sylenix.Dental
{
    /// <summary>
    /// Where a nested part stands on its way to production. A part that may still be edited is
    /// NotReady (red: it cannot be calculated yet), Ready (green) or Problems (yellow: it can be
    /// calculated, with warnings). Every other state is Locked: the part is locked by the user or
    /// the system, has tool paths, or is deleted; the callers name that state several ways.
    /// </summary>
    public enum ProcessStatus
    {
        NotReady = 0,
        Red = NotReady,
        Error = NotReady,

        Ready = 1,
        Green = Ready,
        calcReady = Ready,

        Problems = 2,
        Yellow = Problems,
        calcMP = Problems,

        Locked = 3,
        Unprocessed = Locked,
        NOT_PROCESSED = Locked,
        None = Locked,
        none = Locked,
        NONE = Locked,
        PRODUCED = Locked,
        Produced = Locked,
        Processed = Locked,
        Released = Locked,
        RemovedMaterial = Locked,
        Deleted = Locked,
        Nested = Locked,
        Prohibited = Locked,
        EditToolPaths = Locked,
        CpsRunning = Locked,
        pimfDental_PsLocked = Locked
    }
}

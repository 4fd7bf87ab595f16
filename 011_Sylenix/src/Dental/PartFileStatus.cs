namespace Sylenix.Dental
{
    /// <summary>
    /// How far a tracked part file is used up: none of its parts nested or machined yet, some of
    /// them, or all of them.
    /// </summary>
    public enum PartFileStatus
    {
        Unused = 0,
        PartiallyEmpty = 1,
        Empty = 2
    }
}

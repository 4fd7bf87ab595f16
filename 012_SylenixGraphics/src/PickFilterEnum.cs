namespace Sylenix.Graphics
{
    /// <summary>
    /// The kinds of objects a pick in the scene may hit; they combine as flags.
    /// </summary>
    [System.Flags]
    public enum PickFilterEnum : uint
    {
        PART = 1,
        PREPLINE = 2,
        SCREWCHANNEL = 4,
        DRAWABLE = 8
    }
}

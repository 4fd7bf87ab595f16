namespace Sylenix.GeoGL
{
    /// <summary>
    /// Where parts are nested: LOCAL from where the parts lie now, GLOBAL anywhere in the blank.
    /// </summary>
    public enum NestingLocation
    {
        LOCAL = 0,
        GLOBAL = 1
    }
}

namespace Sylenix.Graphics
{
    /// <summary>
    /// Pick filters by the nature of what is hit: the real objects of the model, or the markers
    /// the interactive controls draw.
    /// </summary>
    public enum CPickFilter : uint
    {
        Real = PickFilterEnum.PART | PickFilterEnum.PREPLINE | PickFilterEnum.SCREWCHANNEL,
        VirtualMarker = PickFilterEnum.DRAWABLE
    }
}

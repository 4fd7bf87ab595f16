namespace Sylenix.Graphics
{
    /// <summary>
    /// Which objects a pick in the scene may hit; the values combine as flags. A part (the base
    /// everything sits on) answers to PART, PREPLINE and SCREWCHANNEL; PREPLINE also takes the
    /// prep lines and what is set on a part (connectors, sinter pins and frames); SCREWCHANNEL
    /// also takes the screw channels and the prep lines; the blank answers to PART only;
    /// DRAWABLE takes the markers and entities drawn in the scene.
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

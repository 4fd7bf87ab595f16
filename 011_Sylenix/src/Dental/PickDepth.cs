using Sylenix.Graphics;

namespace Sylenix.Dental
{
    /// <summary>
    /// How deep a pick in the scene reaches, as a pick filter value (see PickFilterEnum): the
    /// next dependency level takes what depends on a part (its prep lines, connectors, sinter
    /// pins and frame) before the part itself.
    /// </summary>
    public enum PickDepth : uint
    {
        ePD_NextDependencyLevel = PickFilterEnum.PREPLINE
    }
}

namespace Sylenix.Dental
{
    /// <summary>
    /// Users of the set share the engine's one material set.
    /// </summary>
    public partial class MaterialSet
    {
        public unsafe MaterialSet()
        {
            mpInstance = veltezo.materialSet.Instance();
        }
    }

    /// <summary>
    /// Users of the set share the engine's one set of named mill strategy profiles.
    /// </summary>
    public partial class MillStrategyProfileSet
    {
        public unsafe MillStrategyProfileSet()
        {
            mpInstance = fmdental.namedProfileSet.Instance();
        }
    }
}

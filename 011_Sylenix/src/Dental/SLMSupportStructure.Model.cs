namespace Sylenix.Dental
{
    /// <summary>
    /// A support structure of a laser-sintered part, with the parameters it was generated from.
    /// </summary>
    public partial class SLMSupportStructure
    {
        internal unsafe SLMSupportStructure(NestedPart part, SupportStructureConfig config)
        {
            setSLMSupportStructure(fm.xv.Create());
            NestedPart = part;
            Config = config;
        }

        public NestedPart NestedPart { get; private set; }

        internal SupportStructureConfig Config { get; private set; }
    }
}

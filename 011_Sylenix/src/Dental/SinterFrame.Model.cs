/*
 * Links a sinter frame to its nested part, which OnDeletedChanged notifies through a "sinterframe"
 * field change.
 */
namespace Sylenix.Dental
{
    /// <summary>
    /// The nested part a sinter frame surrounds.
    /// </summary>
    public partial class SinterFrame
    {
        internal SinterFrame(NestedPart part) : this()
        {
            NestedPart = part;
        }

        public NestedPart NestedPart { get; private set; }

        protected override void OnDeletedChanged()
        {
            // A frame made without a part notifies nobody.
            if (NestedPart != null)
                NestedPart.raise_FieldChanged(NestedPart, "sinterframe");
        }
    }
}

using System;

namespace Sylenix.Dental
{
    /// <summary>
    /// The native side of Part: a new part creates its native part and binds to it through its
    /// touch-object ID (setPart). The native vectors prepLines, ponticPositionPoints2 and
    /// channels hold one element per prep line, pontic position and screw channel; whoever adds
    /// or removes those on the managed side keeps them in step (push_back, delete...At).
    /// </summary>
    public partial class Part
    {
        internal unsafe Part()
        {
            setPart((fm.part*)fmdental.part.Create());
        }

        internal unsafe fmdental.part* part()
        {
            return (fmdental.part*)Unmanaged();
        }
    }
}

namespace Sylenix.Dental
{
    /// <summary>
    /// The native side of ScrewChannel: a new channel creates its native channel and binds to it.
    /// </summary>
    public partial class ScrewChannel
    {
        internal unsafe ScrewChannel()
        {
            setScrewChannel(fmdental.screw_channel.Create());
        }

        internal unsafe fmdental.screw_channel* screwChannel()
        {
            return (fmdental.screw_channel*)Unmanaged();
        }
    }
}

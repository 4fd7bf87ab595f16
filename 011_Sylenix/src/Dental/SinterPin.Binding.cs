namespace Sylenix.Dental
{
    /// <summary>
    /// The native side of SinterPin, Connector and SinterFrame: each new one creates its native
    /// object and binds to it through its touch-object ID.
    /// </summary>
    public partial class SinterPin
    {
        internal unsafe SinterPin()
        {
            setPin(fm.sinterPin.Create());
        }

        internal unsafe fm.sinterPin* pin()
        {
            return (fm.sinterPin*)Unmanaged();
        }
    }

    public partial class Connector
    {
        internal unsafe Connector()
        {
            setConnector(fm.connector.Create());
        }

        internal unsafe fm.connector* connector()
        {
            return (fm.connector*)Unmanaged();
        }
    }

    public partial class SinterFrame
    {
        internal unsafe SinterFrame()
        {
            setSinterFrame(fm.sinterFrame.Create());
        }

        internal unsafe fm.sinterFrame* frame()
        {
            return (fm.sinterFrame*)Unmanaged();
        }
    }
}

// Plain stand-in for the 3D mouse COM interop TDx.TDxInput (not served by NuGet). The device
// driver is not rebuilt: connecting finds no device, so no device, sensor or key event is raised.
// No device is found, so the events below are never raised.
#pragma warning disable CS0067

namespace TDx.TDxInput
{
    public delegate void DeviceChangeEventHandler(int reserved);
    public delegate void SensorInputEventHandler();
    public delegate void KeyDownEventHandler(int keyCode);
    public delegate void KeyUpEventHandler(int keyCode);

    /// <summary>The 3D mouse: its motion sensor and its keys.</summary>
    public class Device
    {
        readonly Sensor mSensor = new Sensor();
        readonly Keyboard mKeyboard = new Keyboard();

        public event DeviceChangeEventHandler DeviceChange;

        public Sensor Sensor
        {
            get { return mSensor; }
        }

        public Keyboard Keyboard
        {
            get { return mKeyboard; }
        }

        /// <summary>Looks for a device; none is found.</summary>
        public void Connect()
        {
        }

        public void Disconnect()
        {
        }
    }

    /// <summary>The motion sensor of the device; raises SensorInput on each motion (never here).</summary>
    public class Sensor
    {
        public event SensorInputEventHandler SensorInput;
    }

    /// <summary>The keys of the device; raise KeyDown/KeyUp (never here).</summary>
    public class Keyboard
    {
        public event KeyDownEventHandler KeyDown;
        public event KeyUpEventHandler KeyUp;
    }
}

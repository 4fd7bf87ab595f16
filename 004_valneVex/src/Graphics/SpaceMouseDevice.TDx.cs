using System;
using TDx.TDxInput;

namespace valneVex.Graphics
{
    public partial class SpaceMouseDevice
    {
        /// <summary>
        /// Connects the 3D mouse and routes its device, sensor and key events to the handler
        /// stacks. Without a device driver (or device) the events never come.
        /// </summary>
        private void InitTDx()
        {
            try
            {
                TDxDevice = new Device();
                TDxSensor = TDxDevice.Sensor;
                TDxKeyboard = TDxDevice.Keyboard;

                TDxDevice.DeviceChange += new DeviceChangeEventHandler(TDxDevice_DeviceChange);
                TDxSensor.SensorInput += new SensorInputEventHandler(TDxSensor_SensorInput);
                TDxKeyboard.KeyDown += new KeyDownEventHandler(TDxKeyboard_KeyDown);
                TDxKeyboard.KeyUp += new KeyUpEventHandler(TDxKeyboard_KeyUp);

                TDxDevice.Connect();
                TDxLastUpdate = DateTime.Now;
            }
            catch (Exception)
            {
                // No 3D mouse driver installed: the device stays unused.
                DeInitTDx();
            }
        }

        private void DeInitTDx()
        {
            if (TDxKeyboard != null)
            {
                TDxKeyboard.KeyDown -= new KeyDownEventHandler(TDxKeyboard_KeyDown);
                TDxKeyboard.KeyUp -= new KeyUpEventHandler(TDxKeyboard_KeyUp);
                TDxKeyboard = null;
            }
            if (TDxSensor != null)
            {
                TDxSensor.SensorInput -= new SensorInputEventHandler(TDxSensor_SensorInput);
                TDxSensor = null;
            }
            if (TDxDevice != null)
            {
                TDxDevice.DeviceChange -= new DeviceChangeEventHandler(TDxDevice_DeviceChange);
                TDxDevice.Disconnect();
                TDxDevice = null;
            }
        }
    }
}

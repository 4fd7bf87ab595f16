using System;
using System.Collections.Generic;
using TDx.TDxInput;

namespace valneVex.Graphics
{    
    public partial class SpaceMouseDevice 
    {
        private Device TDxDevice;
        private Sensor TDxSensor;
        private Keyboard TDxKeyboard;
        private DateTime TDxLastUpdate;
        private bool mHasBeenDisposed = false;

        /// <summary>
        /// Single shared instance, created on the first GetInstance call and kept until the process
        /// ends.
        /// </summary>
        private static SpaceMouseDevice spaceMouseDevice = null;

        /// <summary>
        /// Lazily creates the instance, so the device is first set up by the private constructor on
        /// first use. Later calls return the same object.
        /// </summary>
        public static SpaceMouseDevice GetInstance()
        {
            if (spaceMouseDevice == null)
                spaceMouseDevice = new SpaceMouseDevice();

            return spaceMouseDevice;
        }

        // "PushHandler/PopHandler":
        private Stack<DeviceChange> mDeviceChangeHandlers = new Stack<DeviceChange>();

        // "PushHandler/PopHandler":
        private Stack<SensorInput> mSensorInputHandlers = new Stack<SensorInput>();

        // "PushHandler/PopHandler":
        private Stack<KeyDown> mKeyDownHandlers = new Stack<KeyDown>();

        // "PushHandler/PopHandler":
        private Stack<KeyUp> mKeyUpHandlers = new Stack<KeyUp>();

        /// <summary>
        /// Private, so GetInstance is the only way to obtain an instance.
        /// </summary>
        private SpaceMouseDevice()
        {
            InitTDx();
        }

        #region Constructor/Destructor/Destroy
        /// <summary>destructor</summary>
        ~SpaceMouseDevice()
        {
            Dispose(false);
        }

        /// <summary>dispose object</summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already run Destroy, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>dispose object</summary>
        /// <remarks>issues:
        /// - can be called by the GC or explicitly (see comments in this function)
        /// - can be called multiple times (see mHasBeenDisposed)
        /// - can be called by the destructor directly or indirectly</remarks>
        /// <param name="isDisposing">true: calls function Destroy
        /// (for explanation see comments in function)</param>
        protected virtual void Dispose(bool isDisposing)
        {
            if (mHasBeenDisposed)
                return;

            // In case of "dispose by destructor" (or "GC override by destructor"):
            // isDisposing is false when being disposed from destructor.
            // -> code in parameter block will not be called
            // -> no 'unmanaged' and 'managed' resources will be destroyed
            // In this case only 'unmanaged' resources should(!) be destroyed
            // to avoid exceptions and to obey to .NET design guidelines
            // (see MS knowledge base 814837)
            if (isDisposing)
                Destroy();

            // Set on both paths, so any later call returns early, including one with isDisposing
            // true.
            mHasBeenDisposed = true;
        }

        /// <summary>
        /// Public and callable without Dispose. It nulls the handler stacks, so every Push/Pop
        /// method throws NullReferenceException afterwards. The null checks let a second call skip
        /// the stacks.
        /// </summary>
        public virtual void Destroy()
        {
            DeInitTDx();

            if (mDeviceChangeHandlers != null)
            {
                mDeviceChangeHandlers.Clear();
                mDeviceChangeHandlers = null;
            }

            if (mSensorInputHandlers != null)
            {
                mSensorInputHandlers.Clear();
                mSensorInputHandlers = null;
            }

            if (mKeyDownHandlers != null)
            {
                mKeyDownHandlers.Clear();
                mKeyDownHandlers = null;
            }

            if (mKeyUpHandlers != null)
            {
                mKeyUpHandlers.Clear();
                mKeyUpHandlers = null;
            }
        }
        #endregion

        #region Handler
        // is threadsafe (sometimes not neccessary(!), but it is here)
        public event DeviceChange DeviceChangeEvent = null;
        /// <summary>
        /// Raises only when something is subscribed. With Push/Pop alone, that is just the handler
        /// on top of the stack.
        /// </summary>
        private void OnDeviceChange(int reserved)
        {
            if (DeviceChangeEvent != null)
                DeviceChangeEvent(reserved);
        }

        // is threadsafe (sometimes not neccessary(!), but it is here)
        public event SensorInput SensorInputEvent = null;
        private void OnSensorInput(Sensor sensor)
        {
            if (SensorInputEvent != null)
                SensorInputEvent(sensor);
        }

        // is threadsafe (sometimes not neccessary(!), but it is here)
        public event KeyDown KeyDownEvent = null;
        private void OnKeyDown(int key)
        {
            if (KeyDownEvent != null)
                KeyDownEvent(key);
        }

        // is threadsafe (sometimes not neccessary(!), but it is here)
        public event KeyUp KeyUpEvent = null;
        private void OnKeyUp(int key)
        {
            if (KeyUpEvent != null)
                KeyUpEvent(key);
        }
        #endregion

        #region Triggering of Handlers
        /// <summary>
        /// Forwards the device callback to whichever DeviceChange handler is currently subscribed.
        /// </summary>
        private void TDxDevice_DeviceChange(int reserved)
        {
            OnDeviceChange(reserved);
        }
        #endregion

        #region Handler Push/Pop
        /// <summary>
        /// Only the top of the stack is ever subscribed. The old top is unsubscribed before the new
        /// handler is pushed and subscribed. Example: push A, push B, and only B gets events; a pop
        /// gives them back to A.
        /// </summary>
        public void PushDeviceChangeHandler(DeviceChange handler)
        {
            if (mDeviceChangeHandlers.Count > 0)
                DeviceChangeEvent -= mDeviceChangeHandlers.Peek();

            mDeviceChangeHandlers.Push(handler);
            DeviceChangeEvent += mDeviceChangeHandlers.Peek();
        }

        /// <summary>
        /// Unsubscribes the top and resubscribes the one below it. On an empty stack this does
        /// nothing. After the last pop, no pushed handler receives events.
        /// </summary>
        public void PopDeviceChangeHandler()
        {
            if (mDeviceChangeHandlers.Count > 0)
                DeviceChangeEvent -= mDeviceChangeHandlers.Pop();

            if (mDeviceChangeHandlers.Count > 0)
                DeviceChangeEvent += mDeviceChangeHandlers.Peek();
        }
        #endregion

        #region Triggering of Handlers
        /// <summary>
        /// Passes the stored sensor, because this callback receives no arguments.
        /// </summary>
        private void TDxSensor_SensorInput()
        {
            OnSensorInput(TDxSensor);
        }
        #endregion

        #region Handler Push/Pop
        /// <summary>
        /// Same top-only scheme as PushDeviceChangeHandler.
        /// </summary>
        public void PushSensorInputHandler(SensorInput handler)
        {
            if (mSensorInputHandlers.Count > 0)
                SensorInputEvent -= mSensorInputHandlers.Peek();

            mSensorInputHandlers.Push(handler);
            SensorInputEvent += mSensorInputHandlers.Peek();
        }

        /// <summary>
        /// Same as PopDeviceChangeHandler.
        /// </summary>
        public void PopSensorInputHandler()
        {
            if (mSensorInputHandlers.Count > 0)
                SensorInputEvent -= mSensorInputHandlers.Pop();

            if (mSensorInputHandlers.Count > 0)
                SensorInputEvent += mSensorInputHandlers.Peek();
        }
        #endregion

        #region Triggering of Handlers
        private void TDxKeyboard_KeyDown(int key)
        {
            OnKeyDown(key);
        }
        #endregion

        #region Handler Push/Pop
        /// <summary>
        /// Same top-only scheme as PushDeviceChangeHandler.
        /// </summary>
        public void PushKeyDownHandler(KeyDown handler)
        {
            if (mKeyDownHandlers.Count > 0)
                KeyDownEvent -= mKeyDownHandlers.Peek();

            mKeyDownHandlers.Push(handler);
            KeyDownEvent += mKeyDownHandlers.Peek();
        }

        /// <summary>
        /// Same as PopDeviceChangeHandler.
        /// </summary>
        public void PopKeyDownHandler()
        {
            if (mKeyDownHandlers.Count > 0)
                KeyDownEvent -= mKeyDownHandlers.Pop();

            if (mKeyDownHandlers.Count > 0)
                KeyDownEvent += mKeyDownHandlers.Peek();
        }
        #endregion

        #region Triggering of Handlers
        private void TDxKeyboard_KeyUp(int key)
        {
            OnKeyUp(key);
        }
        #endregion

        #region Handler Push/Pop
        /// <summary>
        /// Same top-only scheme as PushDeviceChangeHandler.
        /// </summary>
        public void PushKeyUpHandler(KeyUp handler)
        {
            if (mKeyUpHandlers.Count > 0)
                KeyUpEvent -= mKeyUpHandlers.Peek();

            mKeyUpHandlers.Push(handler);
            KeyUpEvent += mKeyUpHandlers.Peek();
        }

        /// <summary>
        /// Same as PopDeviceChangeHandler.
        /// </summary>
        public void PopKeyUpHandler()
        {
            if (mKeyUpHandlers.Count > 0)
                KeyUpEvent -= mKeyUpHandlers.Pop();

            if(mKeyUpHandlers.Count > 0)
                KeyUpEvent += mKeyUpHandlers.Peek();
        }
        #endregion


    }
}

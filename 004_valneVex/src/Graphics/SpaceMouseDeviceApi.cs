/*
 * Declares the delegate types used by the space mouse events. It also offers a helper that hands
 * the desktop window's handle to the graphics control for graphics initialization, but only while
 * the command context has no scene.
 */
using valneVex.Commands;
using System.Runtime.InteropServices;

namespace valneVex.Graphics
{
    public delegate void DeviceChange(int reserved);
    public delegate void KeyDown(int key);
    public delegate void KeyUp(int key);
    public delegate void SensorInput(TDx.TDxInput.Sensor sensor);

    public class HiddenGraphicsHandler
    {
        [DllImport("user32.dll")]
        public static extern System.IntPtr GetDesktopWindow();

        public static void InitializeHiddenGraphics()
        {
            // Each link of the chain is checked for null, and a missing one ends the call without
            // doing anything.
            var commdCxt = Globals.GetCommandContext();
            if (commdCxt == null) return;
            if (commdCxt.Scene != null) return;
            var mv = commdCxt.ModelView;
            if (mv == null) return;
            var handler = mv.Handler;
            if (handler == null) return;
            var grControl = handler.GrControl;
            if (grControl == null) return;

            grControl.ExternalInitializeGraphics(GetDesktopWindow());
        }
    }
}

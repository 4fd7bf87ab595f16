/*
 * Shows InformationBox messages with the main application window as owner by wrapping its WPF
 * handle as a Windows Forms IWin32Window.
 */
namespace InfoBox
{
	using System.Windows;
	using System.Windows.Forms;
	using InWindow = System.Windows.Window;
	using System.Windows.Interop;

	public class Wpf32Window : System.Windows.Forms.IWin32Window
	{
		public System.IntPtr Handle { get; private set; }

		public Wpf32Window(InWindow wpfWindow)
		{
			// The handle is read once here; WindowInteropHelper gives IntPtr.Zero if the window
			// has no handle yet.
			Handle = new WindowInteropHelper(wpfWindow).Handle;
		}
	}

	public static class CustomMessageBox
	{
		private static Wpf32Window mMainWndNative;


		public static InformationBoxResult ShowMessageBox(string message, params object[] parameters)
		{
			// An owner already set on InformationBoxForm is kept; only an unset one is filled from
			// the main window.
			if (InformationBoxForm.WndNative == null)
			{
				InformationBoxForm.WndNative = MainWndNative;
			}
			return InformationBox.Show(message, parameters);
		}

		public static InformationBoxResult ShowMessageBox(out CheckState checkBoxState, string message, params object[] parameters)
		{
			if (InformationBoxForm.WndNative == null)
			{
				InformationBoxForm.WndNative = MainWndNative;
			}
			return InformationBox.Show(message, out checkBoxState, parameters);
		}

		static Wpf32Window MainWndNative
		{
			get
			{
				// If no main window is found the cache stays null, so the lookup is retried on the
				// next call.
				if (mMainWndNative == null)
				{
					mMainWndNative = GetMainWndNative();
				}

				return mMainWndNative;
			}
		}

		static Wpf32Window GetMainWndNative()
		{
			Wpf32Window mMainWndNative = null;
			var window = zalviNor.Globals.GetMainAppWindow();

			if (window != null)
			{
				mMainWndNative = new Wpf32Window(window);
			}

			return mMainWndNative;
		}
	}
}

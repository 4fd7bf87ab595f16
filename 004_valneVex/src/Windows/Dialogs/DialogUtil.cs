using System;
using System.Drawing;
using System.Windows.Forms;
using CustomControls.Controls;
using Sylenix.Dental;

namespace valneVex.Windows.Dialogs
{
    /// <summary>
    /// Shows dialogs modally over the application and keeps their position and size between runs
    /// (in the application settings, under the dialog's name). Positions are kept on the screen.
    /// </summary>
    public static class DialogUtil
    {
        public static DialogResult ShowModalDialog(Form dialog)
        {
            return ShowModalDialog(dialog, null);
        }

        public static DialogResult ShowModalDialog(Form dialog, IWin32Window owner)
        {
            if (dialog == null)
                return DialogResult.None;
            return dialog.ShowDialog(OwnerOrTopMost(owner, dialog));
        }

        public static DialogResult ShowModalDialog(CommonDialog dialog, IWin32Window owner)
        {
            if (dialog == null)
                return DialogResult.None;
            return dialog.ShowDialog(OwnerOrTopMost(owner, null));
        }

        public static DialogResult ShowModalDialog(OpenFileDialogEx dialog)
        {
            return ShowModalDialog(dialog, null);
        }

        public static DialogResult ShowModalDialog(OpenFileDialogEx dialog, IWin32Window owner)
        {
            if (dialog == null)
                return DialogResult.None;
            return dialog.ShowDialog(OwnerOrTopMost(owner, null));
        }

        private static IWin32Window OwnerOrTopMost(IWin32Window owner, Form dialog)
        {
            if (owner != null)
                return owner;
            Form topMost = Globals.GetTopMostWindow();
            return topMost != dialog && topMost != null && topMost.Visible ? topMost : null;
        }

        #region position and size
        /// <summary>
        /// Puts the dialog where it was saved under the name; else at top/left (-1: centred on
        /// the application).
        /// </summary>
        public static void InitDialogPosition(string name, Control dialog, int top, int left)
        {
            if (dialog == null)
                return;
            Point location;
            if (!TryGetSaved(AppGlobals.Instance(), name + "_Left", name + "_Top", out location))
                location = new Point(left, top);
            PlaceOnScreen(dialog, location, dialog.Size, false);
        }

        /// <summary>
        /// As InitDialogPosition, also with the saved (else the given) size.
        /// </summary>
        public static void InitDialogPositionAndSize(string name, Control dialog, int top, int left, int width, int height)
        {
            InitDialogPositionAndSize(name, dialog, top, left, width, height, AppGlobals.Instance(), false);
        }

        /// <summary>
        /// As InitDialogPositionAndSize, with position and size kept in the given settings; with
        /// centreOnScreen a dialog without a saved position is centred on the screen instead of
        /// the application.
        /// </summary>
        public static void InitDialogPositionAndSize(string name, Control dialog, int top, int left, int width, int height, Properties settings, bool centreOnScreen)
        {
            if (dialog == null)
                return;
            Point location;
            if (!TryGetSaved(settings, name + "_Left", name + "_Top", out location))
                location = new Point(left, top);
            Point size;
            if (!TryGetSaved(settings, name + "_Width", name + "_Height", out size))
                size = new Point(width, height);
            PlaceOnScreen(dialog, location, new Size(size.X > 0 ? size.X : dialog.Width, size.Y > 0 ? size.Y : dialog.Height), centreOnScreen);
        }

        public static void SaveDialogPosition(string name, Control dialog)
        {
            if (dialog == null || AppGlobals.Instance() == null)
                return;
            Rectangle bounds = NormalBounds(dialog);
            AppGlobals.Instance().SetValue(name + "_Left", bounds.Left);
            AppGlobals.Instance().SetValue(name + "_Top", bounds.Top);
        }

        public static void SaveDialogPositionAndSize(string name, Control dialog)
        {
            SaveDialogPositionAndSize(name, dialog, AppGlobals.Instance());
        }

        public static void SaveDialogPositionAndSize(string name, Control dialog, Properties settings)
        {
            if (dialog == null || settings == null)
                return;
            Rectangle bounds = NormalBounds(dialog);
            settings.SetValue(name + "_Left", bounds.Left);
            settings.SetValue(name + "_Top", bounds.Top);
            settings.SetValue(name + "_Width", bounds.Width);
            settings.SetValue(name + "_Height", bounds.Height);
        }

        /// <summary>
        /// The minimum size, but no larger than the screen's working area.
        /// </summary>
        public static void SetScreenCheckedMinimumSize(Control control, int width, int height)
        {
            if (control == null)
                return;
            Rectangle area = Screen.FromControl(control).WorkingArea;
            control.MinimumSize = new Size(Math.Min(width, area.Width), Math.Min(height, area.Height));
        }

        /// <summary>
        /// Minimum and maximum size (a fixed size), no larger than the working area.
        /// </summary>
        public static void SetScreenCheckedMinimumMaximumSize(Control control, int width, int height)
        {
            SetScreenCheckedMinimumSize(control, width, height);
            if (control != null)
                control.MaximumSize = control.MinimumSize;
        }

        private static Rectangle NormalBounds(Control dialog)
        {
            Form form = dialog as Form;
            return form != null && form.WindowState != FormWindowState.Normal ? form.RestoreBounds : dialog.Bounds;
        }

        private static bool TryGetSaved(Properties settings, string xName, string yName, out Point value)
        {
            value = Point.Empty;
            object x = settings != null ? settings.GetValue(xName) : null;
            object y = settings != null ? settings.GetValue(yName) : null;
            if (!(x is int) || !(y is int))
                return false;
            value = new Point((int)x, (int)y);
            return true;
        }

        /// <summary>
        /// Sets the bounds so the dialog lies within the working area it is on; a negative
        /// coordinate centres it on the application (or the screen).
        /// </summary>
        private static void PlaceOnScreen(Control dialog, Point location, Size size, bool centreOnScreen)
        {
            Form form = dialog as Form;
            Form application = Globals.GetApplicationForm();
            Rectangle centre = !centreOnScreen && application != null && application != dialog ? application.Bounds : Screen.PrimaryScreen.WorkingArea;
            if (location.X < 0)
                location.X = centre.Left + (centre.Width - size.Width) / 2;
            if (location.Y < 0)
                location.Y = centre.Top + (centre.Height - size.Height) / 2;

            Rectangle area = Screen.GetWorkingArea(new Rectangle(location, size));
            size = new Size(Math.Min(size.Width, area.Width), Math.Min(size.Height, area.Height));
            location.X = Math.Max(area.Left, Math.Min(location.X, area.Right - size.Width));
            location.Y = Math.Max(area.Top, Math.Min(location.Y, area.Bottom - size.Height));

            if (form != null)
                form.StartPosition = FormStartPosition.Manual;
            dialog.Bounds = new Rectangle(location, size);
        }
        #endregion
    }

    /// <summary>
    /// Message boxes of the framework not tied to the main form.
    /// </summary>
    public static class CustomMessageBox
    {
        /// <summary>
        /// Shows the box centred on the screen; the parameters are those of Globals.ShowMessageBox.
        /// </summary>
        public static InfoBox.InformationBoxResult ShowCentered(string text, params object[] parameters)
        {
            return InfoBox.InformationBox.Show(text, parameters);
        }
    }
}

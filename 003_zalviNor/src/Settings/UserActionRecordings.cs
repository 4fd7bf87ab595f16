using System;
using System.Globalization;
using System.Windows;

using zalviNor.Controls.CustomControls;

namespace zalviNor.Settings
{
    /// <summary>
    /// Remembers what the user last did (window places, list columns and sorting, last folders and
    /// values) in the application settings (AppSettings), which the programs save at exit. Values
    /// are written culture independent.
    /// </summary>
    public class UserActionRecordings
    {
        #region Window placement

        /// <summary>
        /// Puts the window where it was when ReleaseWindowPlacement last stored it under this key;
        /// a window never stored keeps its place. A minimized window comes back normal.
        /// </summary>
        public static void InitWindowPlacement(string key, System.Windows.Window window)
        {
            string[] values = SplitValues(GetAsString(key, null), 5);
            if (window == null || values == null)
                return;

            double left, top, width, height;
            if (!ParseDouble(values[0], out left) || !ParseDouble(values[1], out top)
                || !ParseDouble(values[2], out width) || !ParseDouble(values[3], out height))
                return;

            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Left = left;
            window.Top = top;
            window.Width = width;
            window.Height = height;
            window.WindowState = (values[4] == WindowState.Maximized.ToString()) ? WindowState.Maximized : WindowState.Normal;
        }

        /// <summary>
        /// Stores the window's normal place and size and whether it is maximized.
        /// </summary>
        public static void ReleaseWindowPlacement(string key, System.Windows.Window window)
        {
            if (window == null)
                return;
            Rect bounds = (window.WindowState == WindowState.Normal) ? new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight) : window.RestoreBounds;
            if (bounds.IsEmpty)
                return;
            SetFromString(key, string.Join(";",
                FormatDouble(bounds.Left), FormatDouble(bounds.Top), FormatDouble(bounds.Width), FormatDouble(bounds.Height),
                window.WindowState.ToString()));
        }

        #endregion

        #region List view state

        /// <summary>
        /// Restores column order, widths and sorting stored by ReleaseListViewState.
        /// </summary>
        public static void InitListViewState(string key, CustomListView listView)
        {
            if (listView == null)
                return;
            listView.SetStateFromString(GetAsString(key, string.Empty));
        }

        public static void ReleaseListViewState(string key, CustomListView listView)
        {
            if (listView == null)
                return;
            SetFromString(key, listView.GetStateAsString());
        }

        #endregion

        #region Values

        /// <summary>
        /// The stored text, or defaultValue when nothing is stored under the key.
        /// </summary>
        public static string GetAsString(string key, string defaultValue)
        {
            string value = AppSettings.Instance.Get(key);
            return (value != null) ? value : defaultValue;
        }

        public static void SetFromString(string key, string value)
        {
            AppSettings.Instance.Set(key, value);
        }

        /// <summary>
        /// defaultValue also when the stored text is no whole number.
        /// </summary>
        public static int GetAsInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetAsString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetFromInt(string key, int value)
        {
            SetFromString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// defaultValue also when the stored text is neither true nor false.
        /// </summary>
        public static bool GetAsBool(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetAsString(key, null), out value) ? value : defaultValue;
        }

        public static void SetFromBool(string key, bool value)
        {
            SetFromString(key, value.ToString());
        }

        /// <summary>
        /// defaultValue also when the stored text is no number.
        /// </summary>
        public static double GetAsFloating(string key, double defaultValue)
        {
            double value;
            return ParseDouble(GetAsString(key, null), out value) ? value : defaultValue;
        }

        /// <summary>
        /// Stores the value rounded to the given number of decimals, e.g. 0.05 with 3 as "0.050".
        /// </summary>
        public static void SetFromFloating(string key, double value, int decimals)
        {
            SetFromString(key, value.ToString("F" + Math.Max(decimals, 0), CultureInfo.InvariantCulture));
        }

        #endregion

        private static bool ParseDouble(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private static string FormatDouble(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The count parts of a ';' list, or null when the text is missing or has another count.
        /// </summary>
        private static string[] SplitValues(string text, int count)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            string[] values = text.Split(';');
            return (values.Length == count) ? values : null;
        }
    }
}

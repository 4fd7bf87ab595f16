using System;
using System.Diagnostics;
using System.Globalization;

namespace Sylenix.Utils
{
    /// <summary>
    /// Writes log lines of one class or method (the name given to the constructor) to the trace
    /// listeners of the process (System.Diagnostics.Trace), one line per call:
    /// "time level name: message [file:line method]", where the LogSettings let it through.
    /// </summary>
    public class Logger
    {
        private string mName;

        public Logger(string name)
        {
            mName = name;
        }

        public void Log_Trace(string message, string file = null, int line = 0, string method = null)
        {
            Write(LogLevel.Trace, message, file, line, method);
        }

        public void Log_Debug(string message, string file = null, int line = 0, string method = null)
        {
            Write(LogLevel.Debug, message, file, line, method);
        }

        public void Log_Info(string message, string file = null, int line = 0, string method = null)
        {
            Write(LogLevel.Info, message, file, line, method);
        }

        /// <summary>
        /// User actions (buttons, shortcuts, triggered commands).
        /// </summary>
        public void Log_UI(string message, string file = null, int line = 0, string method = null)
        {
            Write(LogLevel.UI, message, file, line, method);
        }

        private void Write(LogLevel level, string message, string file, int line, string method)
        {
            if (!LogSettings.IsLogged(mName, level))
                return;
            string where = string.Empty;
            if (!string.IsNullOrEmpty(file) || !string.IsNullOrEmpty(method))
                where = string.Format(CultureInfo.InvariantCulture, " [{0}:{1} {2}]", file, line, method);
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}: {3}{4}",
                DateTime.Now, level.ToString().ToUpperInvariant(), mName, message, where));
        }
    }
}

/*
 * Supplies loggers whose methods do nothing: LogManager.GetCurrentClassLogger returns a new Logger
 * on each call, and every Error, Info and Trace overload has an empty body, so messages and format
 * arguments are discarded.
 */
namespace CodeMeterTools
{
    public class LogManager
    {
        /// <summary>
        /// Returns a fresh instance on each call; Logger holds no state, so sharing an instance or
        /// not makes no difference.
        /// </summary>
        public static  Logger GetCurrentClassLogger()
        {
            return new Logger();
        }
    }

    /// <summary>
    /// Error, Info and Trace each take a message plus zero to four format arguments; there is no
    /// params overload, so a call with five arguments does not compile, and since nothing is
    /// formatted, mismatched placeholders raise no error.
    /// </summary>
    public class Logger
    {
        #region Methods
        public void Error(string msg)
        {
        }

        public void Error(string msg, object formatParameter)
        {
        }

        public void Error(string msg, object formatParameter1, object formatParameter2)
        {
        }

        public void Error(string msg, object formatParameter1, object formatParameter2, object formatParameter3)
        {
        }

        public void Error(string msg, object formatParameter1, object formatParameter2, object formatParameter3, object formatParameter4)
        {
        }

        public void Info(string msg)
        {
        }

        public void Info(string msg, object formatParameter)
        {
        }

        public void Info(string msg, object formatParameter1, object formatParameter2)
        {
        }

        public void Info(string msg, object formatParameter1, object formatParameter2, object formatParameter3)
        {
        }

        public void Info(string msg, object formatParameter1, object formatParameter2, object formatParameter3, object formatParameter4)
        {
        }

        public void Trace(string msg)
        {
        }

        public void Trace(string msg, object formatParameter)
        {
        }

        public void Trace(string msg, object formatParameter1, object formatParameter2)
        {
        }

        public void Trace(string msg, object formatParameter1, object formatParameter2, object formatParameter3)
        {
        }

        public void Trace(string msg, object formatParameter1, object formatParameter2, object formatParameter3, object formatParameter4)
        {
        }
        #endregion
    }
}

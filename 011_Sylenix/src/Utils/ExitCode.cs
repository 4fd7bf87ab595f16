using System;

namespace Sylenix.Utils
{
    /// <summary>
    /// The exit codes of the programs. LastErrorCode holds the code of the last start-up error
    /// (0 while there is none).
    /// </summary>
    public static class ExitCode
    {
        public static int LastErrorCode { get; set; }

        /// <summary>
        /// A command line argument could not be read.
        /// </summary>
        public static int EXC_CMDLINE()
        {
            return 2;
        }

        /// <summary>
        /// A configured folder is missing and the user chose to close the program.
        /// </summary>
        public static int EXC_CONFIGDIR()
        {
            return 3;
        }
    }
}

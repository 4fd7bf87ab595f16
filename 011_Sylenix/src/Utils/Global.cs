using System;
using System.IO;

namespace Sylenix.Utils
{
    public static class Global
    {
        public static string SystemTempDir()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// The maker's encrypted data files (e.g. the product list) are not decoded here: the
        /// answer is always false with no data, which the callers take as "no file".
        /// </summary>
        public static bool GetDecryptedBinaryDataFromFile(string path, out byte[] data)
        {
            data = null;
            return false;
        }
    }
}

namespace renveDor
{
    /// <summary>
    /// Reads values of the Windows registry.
    /// </summary>
    public static class Registry
    {
        /// <summary>
        /// Returns the value named by the last part of the path, read from the key before it
        /// (e.g. @"HKEY_LOCAL_MACHINE\SOFTWARE\...\Installation\Language"), as a string. A missing
        /// key or value gives null.
        /// </summary>
        public static string RegGetValue(string valuePath)
        {
            int split = valuePath.LastIndexOf('\\');
            if (split <= 0)
            {
                return null;
            }
            object value = Microsoft.Win32.Registry.GetValue(valuePath.Substring(0, split), valuePath.Substring(split + 1), null);
            return (value != null) ? value.ToString() : null;
        }
    }
}

using System;

namespace Sylenix.Utils
{
    /// <summary>
    /// What the start-up check does with a configured folder that is missing.
    /// </summary>
    public enum MissingDirectoryBehavior
    {
        None,
        Retry,
        SetFromDefault,
        SetFromSelected
    }

    /// <summary>
    /// A configured folder that does not exist: the setting's name, its value and default, and
    /// the user's answer (Behavior, SelectedPath).
    /// </summary>
    public class MissingDirectoryData
    {
        public MissingDirectoryData(string propName, string currentPath, string defaultPath)
        {
            PropName = propName ?? string.Empty;
            CurrentPath = currentPath;
            DefaultPath = defaultPath;
            Behavior = MissingDirectoryBehavior.None;
        }

        public string PropName { get; private set; }
        public string CurrentPath { get; private set; }
        public string DefaultPath { get; private set; }
        public string SelectedPath { get; set; }
        public MissingDirectoryBehavior Behavior { get; set; }
    }
}

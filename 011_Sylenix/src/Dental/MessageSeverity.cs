namespace Sylenix.Dental
{
    /// <summary>
    /// Severity of an object message (the native message item holds it as an Int32).
    /// </summary>
    public enum MessageSeverity
    {
        Information = 0,
        Warning = 1,
        Error = 2
    }
}

namespace valneVex.Commands
{
    /// <summary>
    /// The result of a command, reported as an XML fragment to whoever started it (macro, pipe).
    /// </summary>
    public interface ICommandResult
    {
        string ToXMLInfo();
    }

    /// <summary>
    /// Set on a command to receive its result; CommandEnded is called by the CommandHandler once
    /// the command has ended.
    /// </summary>
    public interface ICommandResultSink
    {
        void SetResult(ICommandResult result);
        void CommandEnded();
    }
}

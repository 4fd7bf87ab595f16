namespace valneVex.Commands
{
    /// <summary>
    /// A command that does its work at once (view changes, undo, redo). The CommandHandler skips
    /// the module licence check for it.
    /// </summary>
    public abstract class InstantCommand : Command
    {
        protected InstantCommand() : base()
        {
        }
    }
}

/*
 * Forces a full garbage collection, waits for pending finalizers and ends itself within Execute.
 * It is not an InstantCommand, so the CmdExeModule check in CommandHandler applies to it, while
 * CanAlwaysBeExecuted lets it pass the valid-type check of a running command.
 */
using System;

namespace valneVex.Commands
{
    public class GarbageCollection : Command
    {
        public GarbageCollection() : base()
        {
        }

        public static string GetLabel(CommandContext cc)
        {
            return "Trigger garbage collection";
        }

        public static bool CanAlwaysBeExecuted()
        {
            return true;
        }

        public override bool PreExecute(CommandContext cc)
        {
            return true;
        }


        public override bool Execute(CommandContext cc)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();

            FireCommandEnded();
            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
        }
    }
}

/*
 * Instant view command that makes every scene object visible and ends itself at once.
 */
using valneVex.AppLogic;

namespace valneVex.Commands
{
    public class ShowAll : InstantCommand
    {
        public ShowAll() : base()
        {
            mCanInterrupt = true;
            mDirectExec = true;
        }

        public static string GetLabel(CommandContext cc)
        {
            string menuName = MultiLanguageUtil.TranslateStringID("Menu_View_ShowAll", "Show all");
            return menuName;
        }

        public static bool CanAlwaysBeExecuted()
        {
            return true;
        }

        public override bool PreExecute(CommandContext cc)
        {
            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
        }

        public override bool Execute(CommandContext cc)
        {
            // A missing context or scene skips the call, but the command still ends and returns
            // true.
            if (cc != null && cc.Scene != null)
            {
                cc.Scene.ShowAll();
            }
            
            FireCommandEnded();
            return true;
        }
    }
}

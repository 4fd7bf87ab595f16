/*
 * Instant view command that hides every selected object and then empties the selection; like the
 * other view commands it sets mDirectExec, so it runs beside a running command rather than on top
 * of it.
 */
using valneVex.AppLogic;

namespace valneVex.Commands
{
    public class HideSelected : InstantCommand
    {
        public HideSelected() : base()
        {
            mCanInterrupt = true;
            mDirectExec = true;
        }

        public static string GetLabel(CommandContext cc)
        {
            string menuName = MultiLanguageUtil.TranslateStringID("Menu_View_HideSelected", "Hide selected");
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
            if (cc != null && cc.Scene != null && cc.Selection != null)
            {
                object[] objs = cc.Selection.GetObjects();
                foreach (object obj in objs)
                {
                    cc.Scene.Hide(obj, true);
                }

                // The selection is emptied only after the loop, which works on the array taken
                // from it.
                cc.Selection.Clear();
            }

            FireCommandEnded();
            return true;
        }

    }
}

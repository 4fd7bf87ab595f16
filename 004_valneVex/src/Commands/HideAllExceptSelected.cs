/*
 * Instant view command that hides everything in the scene and then shows each selected object
 * again, leaving the selection as it was. With mDirectExec set, CommandHandler runs it at once
 * beside a running command instead of nesting it.
 */
using valneVex.AppLogic;

namespace valneVex.Commands
{
    public class HideAllExceptSelected : InstantCommand
    {
        public HideAllExceptSelected() : base()
        {
            mCanInterrupt = true;
            mDirectExec = true;
        }

        public static string GetLabel(CommandContext cc)
        {
            string menuName = MultiLanguageUtil.TranslateStringID("Menu_View_HideAllExceptSelected", "Hide all except selected");
            return menuName;
        }

        public static bool CanAlwaysBeExecuted()
        {
            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
        }

        public override bool Execute(CommandContext cc)
        {
            // Without a context, scene or selection nothing changes, yet the command still ends
            // and reports true.
            if (cc != null && cc.Scene != null && cc.Selection != null)
            {
                cc.Scene.HideAll();

                // Selection is null-checked above, as in HideSelected.
                object[] objs = cc.Selection.GetObjects();
                foreach (object obj in objs)
                {
                    cc.Scene.Show(obj, true);
                }
            }

            FireCommandEnded();
            return true;
        }

    }
}

/*
 * Instant view command that zooms the model view's scene to the selected objects and ends itself.
 */
using valneVex.AppLogic;
using Sylenix.Graphics;

namespace valneVex.Commands
{
    public class ZoomSelected : InstantCommand
    {
        public ZoomSelected() : base()
        {
            mCanInterrupt = true;
            mDirectExec = true;
        }

        public static string GetLabel(CommandContext cc)
        {
            string menuName = MultiLanguageUtil.TranslateStringID("Menu_View_ZoomSelected", "Zoom selected");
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
            // Without a model view or its handler nothing is zoomed; a null selection takes the
            // ZoomSelected branch, and only an empty one falls back to ZoomAll.
            if (cc != null && cc.ModelView != null && cc.ModelView.Handler != null)
            {
                // Nothing selected: zoom to all objects instead.
                if (cc.Selection != null && cc.Selection.Size == 0)
                    ((Scene)cc.ModelView.Handler.Scene).ZoomAll();
                else
                    ((Scene)cc.ModelView.Handler.Scene).ZoomSelected();
            }

            FireCommandEnded();
            return true;
        }

    }
}

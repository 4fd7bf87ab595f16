/*
 * Instant view command that fits the whole scene into the view by casting the context's scene to
 * Scene, and ends itself in Execute.
 */
using valneVex.AppLogic;
using Sylenix.Graphics;
using System.Windows.Forms;

namespace valneVex.Commands
{
    public class ZoomAll : InstantCommand
    {
        public ZoomAll() : base()
        {
            mCanInterrupt = true;
            mDirectExec = true;
        }

        public static string GetLabel(CommandContext cc)
        {
            string menuName = MultiLanguageUtil.TranslateStringID("Menu_View_ZoomAll", "Zoom all");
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
            // When the main window is a minimized valneVexForm, the zoom is skipped and the
            // command just ends; any other form, or no form, does not block the zoom.
            Form af = Globals.GetApplicationForm();

            if (af != null)
            {
                valneVexForm form = af as valneVexForm;

                if (form != null && form.WindowState == FormWindowState.Minimized)
                {
                    FireCommandEnded();
                    return true;
                }
            }
            
            if(cc.Scene != null)
            {
                Scene scene = (Scene) cc.Scene;
                scene.ZoomAll();
            }

            FireCommandEnded();
            return true;
        }

    }
}

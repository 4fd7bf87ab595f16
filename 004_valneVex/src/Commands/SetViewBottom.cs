/*
 * Turns the 3D view to look from below when executed, then ends itself at once. PreExecute and
 * PostExecute do nothing, so all the work happens in Execute.
 */
using valneVex.AppLogic;
using Sylenix.Graphics;

namespace valneVex.Commands
{
    /// <summary>
    /// Turns the view to look from below (up the z axis) at the view's pivot point.
    /// </summary>
    public class SetViewBottom : InstantCommand
    {
        public SetViewBottom() : base()
        {
            mCanInterrupt = true;
            mDirectExec = true;
        }

        public static string GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Menu_View_Bottom", "Bottom view");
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
            if (cc.Scene != null)
            {
                // The context's scene is cast to Scene, so a scene object of another type throws
                // InvalidCastException here.
                Scene scene = (Scene)cc.Scene;
                scene.SetBottomViewImmediate(GraphicViewUtilities.GetGraphicViewPivotPoint());
            }

            // The command ends right after the view change, and also when there is no scene.
            FireCommandEnded();
            return true;
        }
    }
}

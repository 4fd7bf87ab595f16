/*
 * Interactive zoom command that, unlike the other view commands, stays current while the user
 * spans a zoom range. PreExecute keeps the context and pushes mouse-up and key-down handlers on
 * the context's handler stack, Execute starts zoom window mode on the model view's handler, and
 * PostExecute pops the handlers and ends that mode. The command ends on Escape, on Return or on a
 * mouse-up with a button other than left, and CommandHandler.CommandEnded calls PostExecute on
 * each command it removes.
 */
using System.Windows.Forms;

using valneVex.AppLogic;
using Sylenix.Graphics;

namespace valneVex.Commands
{
    public class ZoomWindow : InstantCommand
    {
        public ZoomWindow() : base()
        {
            // mDirectExec is not set here, unlike in the other view commands.
            mCanInterrupt = true;

            commandMessage.UpdateImmediately = true;

            mMouseLMouseUpHandler = null;
            mKeyDownHandler = null;

            string message = MultiLanguageUtil.TranslateStringID("Command_ZoomWindow_MainMessage", "Click in window and hold mouse button to span zoom range.");
            commandMessage.UserInteractionMessage = message;
        }

        public static string GetLabel(CommandContext cc)
        {
            string menuName = MultiLanguageUtil.TranslateStringID("Menu_View_DrawAndZoomToWindow", "Draw and zoom to window");
            return menuName;
        }

        public static bool CanAlwaysBeExecuted()
        {
            return true;
        }

        public override bool PreExecute(CommandContext cc)
        {
            if(cc == null)
            {
                return false;
            }
            // Kept for KeyDown, which receives no context argument.
            mCc = cc;

            mMouseLMouseUpHandler = new MouseEventHandler(LMouseUp);
            cc.KbMHandlerStack.PushMouseUpHandler(mMouseLMouseUpHandler);

            mKeyDownHandler = new KeyEventHandler(KeyDown);
            cc.KbMHandlerStack.PushKeyDownHandler(mKeyDownHandler); 
            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
            // Each handler is popped only if PreExecute pushed it, so a PreExecute that returned
            // early leaves the stack untouched.
            if(mMouseLMouseUpHandler != null)
            {
                cc.KbMHandlerStack.PopMouseUpHandler();
            }
            mMouseLMouseUpHandler = null;

            if (mKeyDownHandler != null)
            { 
                cc.KbMHandlerStack.PopKeyDownHandler();
            }
            mKeyDownHandler = null;

            if (cc != null && cc.ModelView != null && cc.ModelView.Handler != null)
            {
                cc.ModelView.Handler.ZoomWindowMode_End(cc.ModelView.Handler.GrControl);
            }
        }

        /// <summary>
        /// Forwards key presses to the context's handler while the command runs.
        /// </summary>
        public void KeyDown(object sender, KeyEventArgs e)
        {
            if(mCc.Handler != null)
            {
                mCc.Handler.KeyDown(sender, e);
            }
        }

        /// <summary>
        /// Escape and Return both end the command; any other key returns false.
        /// </summary>
        public override bool KeyStroke(Keys keyData)
        {
            if(keyData == Keys.Escape || keyData == Keys.Return)
            {
                FireCommandEnded();
                return true;
            }

            return false;
        }

        public override bool Execute(CommandContext cc)
        {
            if (cc != null && cc.ModelView != null && cc.ModelView.Handler != null)
            {
                cc.ModelView.Handler.ZoomWindowMode_Begin(cc.ModelView.Handler.GrControl);
            }

            return true;
        }

        public void LMouseUp(object sender, MouseEventArgs e)
        {
            // A left-button release does not end the command here; a release of any other button
            // does.
            if(e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                FireCommandEnded();
            }
        }

        /// <summary>
        /// Non-null only between PreExecute and PostExecute.
        /// </summary>
        protected MouseEventHandler mMouseLMouseUpHandler;
        protected KeyEventHandler mKeyDownHandler;
    }
}

/*
 * Base command that lets subclasses open or swap the operation panel by raising two static events;
 * a subscriber elsewhere does the actual display. InsertPanel and ChangePanel do nothing when
 * nothing is subscribed. Because the handler fields are static, every subscriber receives panels
 * from every command instance. The base CanBeExecuted and Execute give subclasses the default
 * checks and a no-op success.
 */
using Sylenix.Dental;
using Sylenix.Graphics;

using valneVex;
using valneVex.Commands;
using valneVex.AppLogic;

namespace qualaRen.Commands
{
    public class ShowOperation : Command
    {        
        #region Handling of Show operation window event 

        public delegate void ShowOperationWindowHandler(OperationBasePanel panel, bool saveRestoreView);

        /// <summary>
        /// Child is an alias with the same value as ParentToChild.
        /// </summary>
        public enum OperPanelHierarchy
        {
            ParentToChild,
            ChildToParent,
            Child = ParentToChild
        };

        public delegate void ChangeOperationWindowHandler(OperationBasePanel panel, bool saveRestoreView, OperPanelHierarchy panelHier);

        // Begin Event ShowOperationWindow
        private static ShowOperationWindowHandler mShowOperationWindow;

        //Add or remove sink function
        public static event ShowOperationWindowHandler ShowOperationWindowEvent
        {
            add { mShowOperationWindow += value; }
            remove { mShowOperationWindow -= value; }
        }

        // Begin Event ChangeOperationWindow
        private static ChangeOperationWindowHandler mChangeOperationWindow;

        //Add or remove sink function
        public static event ChangeOperationWindowHandler ChangeOperationWindowEvent
        {
            add { mChangeOperationWindow += value; }
            remove { mChangeOperationWindow -= value; }
        }

        protected void InsertPanel(OperationBasePanel panel, bool saveRestoreView)
        {
            // Without a subscriber the panel is dropped silently.
            if (mShowOperationWindow != null)
            {
                mShowOperationWindow(panel, saveRestoreView);
            }
        }

        protected void ChangePanel(OperationBasePanel panel, bool saveRestoreView, OperPanelHierarchy panelHier)
        {
            if (mChangeOperationWindow != null)
            {
                mChangeOperationWindow(panel, saveRestoreView, panelHier);
            }
        }
        #endregion Handling of Show operation window event

        #region Command management
        /// <summary>
        /// True only when no operation window is open and exactly one free nested part is selected.
        /// </summary>
        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
                return false;

            bool commandNestedPartsCanBeExecuted = StatusUtil.IsExactlyOneFreeObjectSelected<NestedPart>(cc);

            return commandNestedPartsCanBeExecuted;
        }

        public override bool Execute(CommandContext cc)
        {
            return true;
        }
        #endregion Command management
    }
}

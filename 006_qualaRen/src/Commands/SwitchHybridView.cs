/*
 * Two commands switch the application between the laser sintering view and the milling view.
 * SwitchHybridView supplies the shared part: it can always run, and its Execute succeeds when
 * fetching the application form does not throw. Each subclass calls that base Execute, passes its
 * project type to EventResponses.HandleProjectTypeView on success, and ends the command on both
 * paths. Each IsCommandGoalActive asks the view toolbar whether its mode is enabled, and answers
 * true when there is no form or toolbar.
 */
using System;
using qualaRen.AppLogic;
using valneVex.Commands;
using valneVex.Components;

using Sylenix.Dental;
using Sylenix.Graphics;
using Sylenix.Geo;

using landaRex;
using System.Windows.Forms;
using Sylenix.Utils;

namespace qualaRen.Commands
{
    public class SwitchHybridView : valneVex.Commands.Command
    {
        /// <summary>
        /// Set by each subclass constructor to a name for its view mode.
        /// </summary>
        protected String mIdentifier;
        public static bool CanBeExecuted(CommandContext cc)
        {
            return true;
        }


        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }
            return true;
        }


        public override bool Execute(CommandContext cc)
        {
            try
            {
                // Success depends only on this call not throwing; a null form still returns true.
                fmHyperDentForm form = Globals.GetApplicationForm();
                return true;
            }
            catch (Exception ex)
            {
                Globals.ShowMessageBox(ex.Message, "hyperDENT", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return false;
        }
    }
    
    public class SwitchToLaserSinteringView : SwitchHybridView
    {
        public SwitchToLaserSinteringView()
            : base() 
        {
            mIdentifier = "lasersintering";
        }

        public static string GetLabel (CommandContext cc)
        {
            return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("LaserSintering_LSView", "Laser sintering view");
        }
        /// <summary>
        /// Returns true when no form or toolbar is available, so the mode counts as active by
        /// default.
        /// </summary>
        public static bool IsCommandGoalActive(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }
            if (Globals.GetApplicationForm()!=null)
            {
				// The toolbar looks the mode up by the command's class name.
				qualaRen.ToolBars.HyperDentViewToolStrip bar = Globals.GetApplicationForm().ViewToolBar();
                if (bar != null)
                {
					return bar.Hybrid_IsModeEnabled("SwitchToLaserSinteringView");
                }
            }
            return true;
        }

        public override bool Execute(CommandContext cc)
        {
            if (base.Execute(cc) == true)
            {
				EventResponses.HandleProjectTypeView(ProjectType.LaserSintering, false);
                FireCommandEnded();
                return true;
            }

            // The command is ended on the failure path as well, and false is returned.
            FireCommandEnded();
            return false;
        }
    }

    public class SwitchToMillingView : SwitchHybridView
    {
        public SwitchToMillingView()
            : base() 
        {
            mIdentifier = "milling";
        }

        public static string GetLabel (CommandContext cc)
        {
			return valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("LaserSintering_MillView", "Milling view");
        }
        /// <summary>
        /// Same check as the laser sintering command, keyed by this class name; true when no form
        /// or toolbar exists.
        /// </summary>
        public static bool IsCommandGoalActive(CommandContext cc)
        {
			if (!CanBeExecuted(cc))
            {
                return false;
            }
            if (Globals.GetApplicationForm()!=null)
            {
                qualaRen.ToolBars.HyperDentViewToolStrip bar = Globals.GetApplicationForm().ViewToolBar();
                if (bar != null)
                {
                    return bar.Hybrid_IsModeEnabled("SwitchToMillingView");
                }
            }
            return true;
        }

        public override bool Execute(CommandContext cc)
        {
            if (base.Execute(cc) == true)
            {
                // Runs only after the base Execute succeeds, switching to the milling project type
                // before the command ends.
                EventResponses.HandleProjectTypeView(ProjectType.Milling, false);
                FireCommandEnded();
                return true;
            }
            FireCommandEnded();
            return false;
        }
    }
}

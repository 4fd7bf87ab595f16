/*
 * Shows the dockable part messages grid and keeps only one such content in the main dock panel.
 * CanBeExecuted blocks the command while an operation window is showing or while a part messages
 * content is already visible. Execute then either shows a hidden content again or builds a new
 * grid from the current selection and docks it. Closing the content saves its docking layout
 * through a handler that then detaches itself.
 */
using System;
using System.Windows.Forms;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.DockPanel;
using WeifenLuo.WinFormsUI.Docking;

namespace qualaRen.Commands
{
    public class ShowPartMessages : Command
    {
		/// <summary>
		/// Main dock panel, read once in the constructor; it stays null when no application form
		/// exists, and PreExecute then refuses to run.
		/// </summary>
		private DockPanel mDockPanel;
		public ShowPartMessages()
            : base()
        {
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;

			fmHyperDentForm form = Globals.GetApplicationForm();
			if (form != null)
			{
				mDockPanel = form.MainDockPanel;
			}
		}

        public static String GetLabel(CommandContext cc)
        {
            return MultiLanguageUtil.TranslateStringID("Form_Dialog_PartMessages_Show", "Show part messages");
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }

			if (cc == null)
			{
				return false;
			}

			fmHyperDentForm form = Globals.GetApplicationForm();
			if (form != null && form.MainDockPanel != null)
			{
				// only one instance allowed
				foreach (IDockContent content in form.MainDockPanel.Contents)
				{
					DockContent doc = (DockContent)content;

					// Contents are matched when their Name equals the full type name of
					// PartMessageDataGridView; a matching content that is hidden does not block
					// the command, because Execute can show it again.
					if (doc.Name == typeof(PartMessageDataGridView).ToString())
					{
						if (doc.Visible == true)
						{
							return false;
						}
					}
				}
			}

            return true;
        }

        public override bool PreExecute(CommandContext cc)
        {
            if (!CanBeExecuted(cc))
            {
                return false;
            }

			if (mDockPanel == null)
			{
				return false;
			}

            mCc = cc; // the CommandContext can change during execution
            // the undo has to work with the initial CommandContext
            return true;
        }

        public override void PostExecute(CommandContext cc)
        {
        }

        public override bool Execute(CommandContext cc)
        {
			try
			{
				fmHyperDentForm form = Globals.GetApplicationForm();
				if(form != null && form.MainDockPanel !=null)
				{
					// only one instance allowed
					foreach (IDockContent content in form.MainDockPanel.Contents)
					{
						DockContent doc = (DockContent)content;

						if (doc.Name == typeof(PartMessageDataGridView).ToString())
						{
							// Showing the existing content ends the command here, so no second
							// grid is created.
							if (doc.IsHidden == true)
							{
								doc.Show(); // already defined somewhere in the window
								this.FireCommandEnded();
								return true;
							}
						}
					}
				}

				// The new grid is built from cc.Selection as it is now, and it is docked under the
				// key partMessageDockContent, the same key the close handler saves under.
				PartMessageDataGridView panel = new PartMessageDataGridView(cc.Selection);
				DockContent dockCont = DockPanelUtil.CreateStandardDockContent(panel, "Form_Dialog_PartMessages", "Part messages");
				Globals.SetFormIcon(dockCont, "dock_PartInfo.png");

				Globals.InitDockContentDocking("partMessageDockContent", dockCont, mDockPanel);
				
				// Subscribing here lets the layout be saved when the content is closed.
				dockCont.FormClosing += new FormClosingEventHandler(dockCont_FormClosing);
			}
			catch (Exception e)
			{
				// Any error is shown in a message box, and the command still ends and returns
				// true.
				LocString caption = new LocString("Msg_Title_Error", "Error");
				Globals.ShowMessageBox(e.Message, caption.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

            this.FireCommandEnded();
            return true;
        }

		// gets called when the part messages dock content is closed
		private void dockCont_FormClosing(Object objDockContent, FormClosingEventArgs args)
		{
			// Saves the docking state under the same key used when docking, then removes the
			// handler so the closed content's event no longer refers to this command.
			Globals.SaveDockContentDocking_SplitDockToPanel("partMessageDockContent", mDockPanel, (DockContent)objDockContent, typeof(ObjectPanel));
			((Form)objDockContent).FormClosing -= new FormClosingEventHandler(dockCont_FormClosing);
		}
    }
}

/*
 * Starts a laser sintering calculation for the parts of the current model. CanBeExecuted allows
 * the command only when no operation window is open, a blank and a fixture are selected, and the
 * model has at least one part with none in error status. PreExecute repeats that check and also
 * needs the main dock panel captured by the constructor. Execute calls hyperDENT.refreshLC on the
 * model, can show a part warnings dialog and auto-save the project, then runs
 * LaserSinteringProcess.StartCalculations. Every path that leaves Execute after the dialog step
 * fires command-ended.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;


using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.DockPanel;
using valneVex.Windows.Dialogs;

using Sylenix.Dental;
using Sylenix.Utils;

namespace qualaRen.Commands
{
	public class CalculateLSProcess : Command
	{
		/// <summary>
		/// Stays null when no application form or dock panel exists at construction, and PreExecute
		/// then refuses to run.
		/// </summary>
		WeifenLuo.WinFormsUI.Docking.DockPanel mDockPanel = null;
		bool mRunSynchron = false;
		string mScreenDumpPathName = string.Empty;

		public CalculateLSProcess()
		{
			fmHyperDentForm app = Globals.GetApplicationForm();
			if (app != null && app.MainDockPanel != null)
			{
				mDockPanel = app.MainDockPanel;
			}
		}

		public bool RunSynchron
		{
			get { return mRunSynchron; }
			set { mRunSynchron = value; }
		}

		public static string GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("LaserSintering_CalcLS", "Calculate laser sintering process");
		}

		public static bool CanBeExecuted(CommandContext cc)
		{
			if (StatusUtil.OperationWindowShowing())
			{
				return false;
			}

			if (!StatusUtil.Blank_IsSelected(cc))
			{
				return false;
			}

			if (!StatusUtil.Fixture_IsSelected(cc))
			{
				return false;
			}

			// A null list means some part is in error status, and an empty list means there are no
			// parts; either one disables the command.
			List<NestedPart> parts = GetCalcParts(cc);
			if (parts == null || parts.Count == 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Takes every non-null part of the whole model, not just the selection. The first part in
		/// Error status makes it return null, so one failed part blocks the command: parts [ok,
		/// null, error] give null, and parts [ok, null] give a list of one.
		/// </summary>
		private static List<NestedPart> GetCalcParts(CommandContext cc)
		{
			var parts = new List<NestedPart>();

			var nestedParts = cc.Model.GetParts();
			foreach (NestedPart part in nestedParts)
			{
				if (part != null)
				{
					if (part.ProcessStatus == ProcessStatus.Error)
						return null;
					parts.Add(part);
				}
			}

			return parts;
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

			return true;
		}

		public override void PostExecute(CommandContext cc)
		{
		}

		public override bool Execute(CommandContext cc)
		{
			Logger logger = new Logger("fmHyperDent.Commands.CalculateLSProcess");

			logger.Log_Trace("Begin - CalculateLSProcess.Execute()");

			hyperDENT.refreshLC(cc.Model);
			AppGlobals props = AppGlobals.Instance();

			List<NestedPart> calcParts = GetCalcParts(cc);

			// When the setting is absent, no dialog is shown; when present, the stored value is
			// cast to bool.
			if (AppGlobals.Instance().GetValue("showPartWarningsCalculation") != null)
			{
				bool showWarnings = (bool)AppGlobals.Instance().GetValue("showPartWarningsCalculation");
				if (showWarnings)
				{
					using (PartSelectionMessageDialog dlg = new PartSelectionMessageDialog(MultiLanguageUtil.TranslateStringID("Form_Dialog_PartSelectionMessages_Warnings", "Part selection warnings"),
						MultiLanguageUtil.TranslateStringID("Form_Dialog_PartSelectionMessages_CalcWarning", "The selected parts have warnings attached. Do you want to start the tool path calculation anyway?"),
						cc.Selection,
						MessageSeverity.Warning))
					{
						using (Globals.SetFormIcon(dlg, "consistency.png"))
						{
							// The dialog is shown only when the selection has messages to show;
							// otherwise the calculation goes ahead without asking.
							if (dlg.MessagesToShow)
							{
								logger.Log_Trace("Begin - PartSelectionMessageDialog - ShowModalDialog");
								DialogResult result = DialogUtil.ShowModalDialog(dlg, Globals.GetApplicationForm());
								logger.Log_Trace("End - PartSelectionMessageDialog - ShowModalDialog");

								// Even a Yes answer aborts when error-level messages are present.
								// FireCommandEnded runs before returning false so listeners still
								// see the command finish.
								if (result != DialogResult.Yes || dlg.ContainsErrorMessages)
								{
									logger.Log_Trace("PartSelectionMessageDialog - PartMessages - FireCommandEnded");
									FireCommandEnded();
									return false;
								}
							}
						}
					}
				}
			}

			// Auto-save runs only when the setting is exactly 3; an absent key or any other value
			// skips it.
			if (AppGlobals.Instance().GetValue("savemodelauto") != null && (int)AppGlobals.Instance().GetValue("savemodelauto") == 3)
			{
				logger.Log_Trace("Begin - CalculateLSProcess.Execute() - SaveProject");
				Command saveProject = new SaveProject();
				saveProject.Execute(cc);
				logger.Log_Trace("End - CalculateLSProcess.Execute() - SaveProject");
			}

			// A failure while starting the calculation is shown in an error box instead of being
			// thrown, and Execute still returns true.
			try
			{
				logger.Log_Trace("CalculateLSProcess.Execute() - StartCalculation");
				LaserSinteringProcess lsp = new LaserSinteringProcess(cc.Model);
				lsp.StartCalculations();
				FireCommandEnded();
			}
			catch (Exception ex)
			{
				logger.Log_Trace("CalculateLSProcess.Execute() - catch block reached");
				LocString title = new LocString("Msg_Title_Error", "Error");
				Globals.ShowMessageBox(ex.Message, title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
				FireCommandEnded();
			}


			logger.Log_Trace("End - CalculateLSProcess.Execute()");

			return true;
		}

	}
}

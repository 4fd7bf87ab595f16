/*
 * Queues toolpath calculation for selected parts that have no toolpaths and are not system-locked,
 * running it in one dockable CalculationOutputAdministrationControl. Execute asks about parts that
 * already have toolpaths and can show a warnings dialog. It then reports the fixture change, may
 * auto-save, and may render an offscreen screenshot. Finally it finds or creates the docked output
 * control and hands it the parts. With RunSynchron set, the command ends only when the control
 * raises CalculationsEnded, which also posts a Result to the result sink; otherwise it ends at
 * once. The closing handlers save the docking layout, unhook events, dispose the control and
 * delete the screenshot file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;

using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.DockPanel;
using valneVex.Windows.Dialogs;

using landaRex;

using Sylenix.Dental;
using Sylenix.Utils;

using CPF.GRV10;

using InfoBox;

namespace qualaRen.Commands
{
	public class CalculateToolpaths : Command
	{
		#region result implementation

		/// <summary>
		/// Turns a CalculationSuccess into a small XML fragment: Partially gives
		/// "&lt;success&gt;partial&lt;/success&gt;", and any value outside the three handled ones
		/// gives "unknown".
		/// </summary>
		public class Result : ICommandResult
		{
			CalculationSuccess mSuccess;
			public Result(CalculationSuccess success)
			{
				mSuccess = success;
			}
			public string ToXMLInfo()
			{
				string successAsString;
				if (mSuccess == CalculationSuccess.Not)
					successAsString = "none";
				else if (mSuccess == CalculationSuccess.Partially)
					successAsString = "partial";
				else if (mSuccess == CalculationSuccess.Successful)
					successAsString = "complete";
				else
					successAsString = "unknown";

				return "<success>" + successAsString + "</success>";
			}
		}

		#endregion

		/// <summary>
		/// Every handler below searches this panel's contents for the output control, so it must be
		/// set; PreExecute refuses to run while it is null.
		/// </summary>
		WeifenLuo.WinFormsUI.Docking.DockPanel mDockPanel = null;
		bool mRunSynchron = false;
		/// <summary>
		/// Set only when the screenshot command succeeds. It is passed to AddCalculation and
		/// deleted by DeleteScreenShot, and an empty value means there is no file to delete.
		/// </summary>
		string mScreenDumpPathName = string.Empty;
		
		public CalculateToolpaths()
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
			return MultiLanguageUtil.TranslateStringID("Form_Output_CalcToolPaths", "Calculate toolpaths");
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

			List<NestedPart> parts = GetCalcParts(cc);
			if (parts == null || parts.Count == 0)
			{
				return false;
			}

			// Example: with forceSinglePartCalculation true and two candidate parts, the command
			// is disabled; one part passes.
			if (AppGlobals.Instance().GetValue("forceSinglePartCalculation") != null &&
				 (bool)AppGlobals.Instance().GetValue("forceSinglePartCalculation") &&
				 parts.Count != 1)
			{
				return false;
			}

			fmHyperDentForm app = Globals.GetApplicationForm();
			if (app != null && app.MainDockPanel != null)
			{
				// Only the first dock content whose Name equals the control's type name decides;
				// if its control is still calculating, no new calculation may start.
				foreach (IDockContent dockContent in app.MainDockPanel.Contents)
				{
					DockContent dockCont = dockContent as DockContent;
					if (dockCont.Name == typeof(CalculationOutputAdministrationControl).ToString())
					{
						// if the DockControl exists check if it is calculating or not
						CalculationOutputAdministrationControl calc = ControlUtil.GetFirstControlOfType(dockCont, typeof(CalculationOutputAdministrationControl)) as CalculationOutputAdministrationControl;
						if (!calc.IsCalculating())
						{
							return true;
						}
						else
						{
							return false;
						}
					}
				}
			}

			// With no output window docked yet, nothing is calculating, so the command is allowed.
			return true;
		}

		/// <summary>
		/// Candidates come from the selection through StatusUtil.AtLeastOneFreeObjectSelected.
		/// Parts that already have toolpaths or are system-locked are skipped before the error
		/// test, so they never cause null. Example: a selection of A (has toolpaths, error status)
		/// and B (ok) gives [B], but if B were in error status the result would be null.
		/// </summary>
		private static List<NestedPart> GetCalcParts(CommandContext cc)
		{
			List<NestedPart> parts = new List<NestedPart>();

			List<NestedPart> nestedParts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>(cc);

			if (nestedParts.Count == 0)
				return parts;

			foreach (NestedPart part in nestedParts)
			{
				if (part != null)
				{
					if (!part.GetToolPathsExist() && !part.GetSystemLocked())
					{
						if (part.ProcessStatus == ProcessStatus.Error)
							return null;
						parts.Add(part);
					}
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
			Logger logger = new Logger("fmHyperDent.Commands.CalculateToolpaths.Execute");

			logger.Log_Trace("Begin - CalculateToolPaths.Execute()");

			hyperDENT.refreshLC(cc.Model);
			AppGlobals props = AppGlobals.Instance();
			
			List<NestedPart> calcParts = GetCalcParts(cc);

			// Asks at most once: the first part with toolpaths triggers the question. Yes leaves
			// the loop, and those parts were already left out by GetCalcParts. No ends the
			// command.
			object[] objs = cc.Selection.GetObjects();
			foreach (object obj in objs)
			{
				NestedPart part = obj as NestedPart;
				if (part != null && part.GetToolPathsExist())
				{
					InformationBoxResult res = Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Command_Calc_Msg_PartWToolpaths", "One or more parts in the selection already have toolpaths and will not be calculated. Continue anyway?"),
						MultiLanguageUtil.TranslateStringID("Msg_Title_Warning", "Warning"), InformationBoxButtons.YesNo, InformationBoxIcon.Warning);
					if (res == InformationBoxResult.Yes)
					{
						break;
					}
					else
					{
						FireCommandEnded();
						return false;
					}
				}
			}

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
							if (dlg.MessagesToShow)
							{
								logger.Log_Trace("Begin - PartSelectionMessageDialog - ShowModalDialog");
								DialogResult result = DialogUtil.ShowModalDialog(dlg, Globals.GetApplicationForm());
								logger.Log_Trace("End - PartSelectionMessageDialog - ShowModalDialog");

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

			// Passes the model's fixture, or null when there is no model or no fixture.
			qualaRen.AppLogic.EventResponses.FixtureChanged(cc.Model != null && cc.Model.GetFixture() != null ? cc.Model.GetFixture() : null);

			if (AppGlobals.Instance().GetValue("savemodelauto") != null && (int)AppGlobals.Instance().GetValue("savemodelauto") == 3)
			{
				logger.Log_Trace("Begin - SaveProject");
				Command saveProject = new SaveProject();
				saveProject.Execute(cc);
				logger.Log_Trace("End - SaveProject");
			}

			try
			{
				bool screenshot = false;
				if (AppGlobals.Instance().GetValue("screenshotbeforecalc") != null)
				{
					screenshot = (bool)AppGlobals.Instance().GetValue("screenshotbeforecalc");
				}
				if (screenshot)
				{
					// Both screenshot dimensions default to 800 pixels when their settings are
					// absent.
					int swidth = 800;
					if (AppGlobals.Instance().GetValue("screenshotwidth") != null)
					{
						swidth = (int)AppGlobals.Instance().GetValue("screenshotwidth");
					}
					int sheight = 800;
					if (AppGlobals.Instance().GetValue("screenshotheight") != null)
					{
						sheight = (int)AppGlobals.Instance().GetValue("screenshotheight");
					}
					Size scrSize = new Size(swidth, sheight);

					using (GRFrameBufferObject frameBuffer = new GRFrameBufferObject(cc.ModelView.Handler.GrControl, cc.ModelView.Handler.GrControl.GetGR(),
						scrSize))
					{
						// Offscreen rendering is resized to the screenshot size while the
						// framebuffer exists. Resize with a null size restores the handler before
						// the framebuffer is disposed.
						cc.Handler.ResizeOffscreen(cc.Handler.GrControl, scrSize);

						logger.Log_Trace("Begin - Save Screenshot");
						bool useBackground = false;
						if (AppGlobals.Instance().GetValue("usebackgroundimage") != null)
						{
							useBackground = (bool)AppGlobals.Instance().GetValue("usebackgroundimage");
						}
						// The background image setting is forced off for the screenshot, and the
						// saved value is written back afterwards.
						AppGlobals.Instance().SetValue("usebackgroundimage", false);

						CreateProjectScreenshotFile projScreenShot = new CreateProjectScreenshotFile();
						if (projScreenShot != null && projScreenShot.Execute(cc))
						{
							mScreenDumpPathName = projScreenShot.FileName;
						}
						AppGlobals.Instance().SetValue("usebackgroundimage", useBackground);
						logger.Log_Trace("End - Save Screenshot");
						cc.Handler.Resize(cc.Handler.GrControl, null);
					}
				}

				// An existing output control is reused, so later calculations join the same docked
				// window; a new one is created only when none is found.
				DockContent dockCont = null;
				CalculationOutputAdministrationControl calcAdmCtrl = null;
				logger.Log_Trace("Begin - Search DockPanel");
				foreach (IDockContent dockContent in mDockPanel.Contents)
				{
					DockContent dc = dockContent as DockContent;
					if (dc.Name == typeof(CalculationOutputAdministrationControl).ToString())
					{
						logger.Log_Trace("Search DockPanel - CalculationOutputAdministrationControl found");
						dockCont = dc;
						calcAdmCtrl = ControlUtil.GetFirstControlOfType(dockCont, typeof(CalculationOutputAdministrationControl)) as CalculationOutputAdministrationControl;
						break;
					}
				}
				logger.Log_Trace("End - Search DockPanel");

				if (dockCont == null)
				{
					logger.Log_Trace("Begin - Initialize output control as DockContent");
					calcAdmCtrl = new CalculationOutputAdministrationControl();
					dockCont = DockPanelUtil.CreateStandardDockContent(calcAdmCtrl, "Form_Output_CalcToolPaths_Calculating", "Calculating toolpaths...");
					// The close button starts disabled, and the control enables it later through
					// SetClosable.
					dockCont.CloseButton = false;
					dockCont.ControlBox = false;
					Globals.SetFormIcon(dockCont, "dock_PartCalculations.bmp");

					Globals.GetApplicationForm().ProgressBarVisibility = true;

					// Docking is set up only while the application form is visible, but
					// CalcDockContent is assigned either way.
					if (Globals.GetApplicationForm() != null && !Globals.GetApplicationForm().IsCurrentlyHidden())
					{
						Globals.InitDockContentDocking("calculationOutputDockContent", dockCont, mDockPanel);
					}
					if (Globals.GetApplicationForm() != null)
					{
						Globals.GetApplicationForm().CalcDockContent = dockCont;
					}
					dockCont.FormClosing += new FormClosingEventHandler(dockCont_FormClosing);
					calcAdmCtrl.CloseAdministrationEvent += new CalculationOutputAdministrationControl.CloseAdministration(CloseForm);
					calcAdmCtrl.SetAdministrationClosableEvent += new CalculationOutputAdministrationControl.SetAdministrationClosable(SetClosable);
					logger.Log_Trace("End - Initialize output control as DockContent");
				}

				logger.Log_Trace("AddCalculation");
				calcAdmCtrl.AddCalculation(cc, mScreenDumpPathName, calcParts);
				Sylenix.Dental.hyperDENT.AutoCleanup();

				// In synchronous mode, FireCommandEnded is postponed to
				// calcAdmCtrl_CalculationsEndedEvent; otherwise the command ends while the
				// calculation is still running.
				if (RunSynchron)
				{
					logger.Log_Trace("Register CalculationsEndedEvent");
					calcAdmCtrl.CalculationsEndedEvent += new CalculationOutputAdministrationControl.CalculationsEnded(calcAdmCtrl_CalculationsEndedEvent);
				}
				else
				{
					logger.Log_Trace("RunSynchron == false - FireCommandEnded");
					FireCommandEnded();
				}
			}
			catch (Exception ex)
			{
				logger.Log_Trace("Catch block reached: " + ex.Message);
				LocString title = new LocString("Msg_Title_Error", "Error");
				Globals.ShowMessageBox(ex.Message, title.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
				FireCommandEnded();
			}

			logger.Log_Trace("End of method");
			return true;
		}

		/// <summary>
		/// Unsubscribes itself from the output control first, so a later calculation does not end
		/// this command a second time. A Result built from calculator.Success is posted only when a
		/// result sink is attached.
		/// </summary>
		void calcAdmCtrl_CalculationsEndedEvent(ModelCalculator calculator)
		{
			Logger logger = new Logger("fmHyperDent.Commands.CalculateToolpaths.calcAdmCtrl_CalculationsEndedEvent");
			logger.Log_Trace("Begin of method");

			CalculationOutputAdministrationControl calcAdmCtrl = null;
			foreach (IDockContent dockContent in mDockPanel.Contents)
			{
				DockContent dockCont = dockContent as DockContent;
				if (dockCont.Name == typeof(CalculationOutputAdministrationControl).ToString())
				{
					calcAdmCtrl = ControlUtil.GetFirstControlOfType(dockCont, typeof(CalculationOutputAdministrationControl)) as CalculationOutputAdministrationControl;
					break;
				}
			}

			if (calcAdmCtrl != null)
			{
				calcAdmCtrl.CalculationsEndedEvent -= new CalculationOutputAdministrationControl.CalculationsEnded(calcAdmCtrl_CalculationsEndedEvent);
			}

			if (base.CommandResultSink != null)
			{
				CalculateToolpaths.Result res = new Result(calculator.Success);
				base.CommandResultSink.SetResult(res);
			}

			FireCommandEnded();
			logger.Log_Trace("End of method");
		}

		/// <summary>
		/// Closable true also deletes the screenshot. The flag then sets the close button of the
		/// first matching dock content, and the final log line is reached only when no match
		/// exists.
		/// </summary>
		void SetClosable(bool closable)
		{
			Logger logger = new Logger("fmHyperDent.Commands.CalculateToolpaths.SetClosable");
			logger.Log_Trace("Begin of method");

			if (closable)
			{
				DeleteScreenShot();
			}

			foreach (IDockContent dockContent in mDockPanel.Contents)
			{
				DockContent dockCont = dockContent as DockContent;
				if (dockCont.Name == typeof(CalculationOutputAdministrationControl).ToString())
				{
					dockCont.CloseButton = closable;

					return;
				}
			}

			logger.Log_Trace("End of method - SetClosable: " + closable.ToString());
		}

		/// <summary>
		/// Ignores a null or non-matching dock content. It stores the layout under the same key
		/// that Execute uses to dock the content, unhooks and disposes the control, clears
		/// CalcDockContent and deletes the screenshot.
		/// </summary>
		void Close(DockContent dockCont)
		{
			Logger logger = new Logger("fmHyperDent.Commands.CalculateToolpaths.Close");
			logger.Log_Trace("Begin of method");

			if (dockCont == null || dockCont.Name != typeof(CalculationOutputAdministrationControl).ToString())
			{
				return;
			}

			logger.Log_Trace("Begin - SaveDockContentDocking_Standard");
			Globals.SaveDockContentDocking_Standard("calculationOutputDockContent", dockCont);
			logger.Log_Trace("End - SaveDockContentDocking_Standard");

			CalculationOutputAdministrationControl calcAdmCtrl = ControlUtil.GetFirstControlOfType(dockCont, typeof(CalculationOutputAdministrationControl)) as CalculationOutputAdministrationControl;
			if (calcAdmCtrl != null)
			{
				logger.Log_Trace("Begin - Dispose calcAdmCtrl");
				calcAdmCtrl.CloseAdministrationEvent -= new CalculationOutputAdministrationControl.CloseAdministration(CloseForm);
				calcAdmCtrl.SetAdministrationClosableEvent -= new CalculationOutputAdministrationControl.SetAdministrationClosable(SetClosable);
				calcAdmCtrl.Dispose();
				calcAdmCtrl = null;
			}

			dockCont.FormClosing -= new FormClosingEventHandler(dockCont_FormClosing);
			if (Globals.GetApplicationForm() != null)
			{
				Globals.GetApplicationForm().CalcDockContent = null;
			}
			DeleteScreenShot();
			logger.Log_Trace("End of method");
		}

		/// <summary>
		/// Close runs first and removes the FormClosing handler, so the following dockCont.Close()
		/// does not run the same cleanup again.
		/// </summary>
		void CloseForm()
		{
			Logger logger = new Logger("fmHyperDent.Commands.CalculateToolpaths.CloseForm");
			logger.Log_Trace("Begin of method");

			foreach (IDockContent dockContent in mDockPanel.Contents)
			{
				DockContent dockCont = dockContent as DockContent;
				if (dockCont.Name == typeof(CalculationOutputAdministrationControl).ToString())
				{
					Close(dockCont);
					dockCont.Close();
					return;
				}
			}

			logger.Log_Trace("End of method");
		}

		/// <summary>
		/// Runs when the user closes the output window: it hides the progress bar, then performs
		/// the same cleanup as CloseForm.
		/// </summary>
		void dockCont_FormClosing(object objDockContent, FormClosingEventArgs args)
		{
			Logger logger = new Logger("fmHyperDent.Commands.CalculateToolpaths.dockCont_FormClosing");
			logger.Log_Trace("Begin of method");

			Globals.GetApplicationForm().ProgressBarVisibility = false;

			Close((DockContent)objDockContent);

			logger.Log_Trace("End of method");
		}

		/// <summary>
		/// Deletes only when a path was recorded and the file still exists, so a later call finds
		/// no file and does nothing.
		/// </summary>
		void DeleteScreenShot()
		{
			Logger logger = new Logger("fmHyperDent.Commands.CalculateToolpaths.DeleteScreenShot");
			logger.Log_Trace("Begin of method");

			if (mScreenDumpPathName != null && !mScreenDumpPathName.Equals(string.Empty))
			{
				if (File.Exists(mScreenDumpPathName))
				{
					logger.Log_Trace("Call System.IO.File.Delete");
					System.IO.File.Delete(mScreenDumpPathName);
				}
			}

			logger.Log_Trace("End of method");
		}
	}
}

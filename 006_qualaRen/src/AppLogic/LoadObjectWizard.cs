/*
 * Drives a step-by-step wizard for the single selected nested part, launching one operation panel
 * or command at a time. CallLoadObjectWizard starts the first step. When a panel closes,
 * OperationWindowClosed passes its type to LoadObjectWizardNextStep, which resumes after that
 * panel, and CommandEnded advances after nesting and part moves. Steps run in a fixed order:
 * milling direction, feature detection, tilt, template, nesting or manual move, connectors, end,
 * each gated by an AppGlobals setting. mJustMoved and the saved 3D view carry state between calls.
 */
using System;
using Sylenix.Dental;
using System.Windows.Forms;
using Sylenix.Graphics;
using valneVex.Commands;
using valneVex.Graphics;
using valneVex;
using qualaRen.Commands;

namespace qualaRen.AppLogic
{
	/// <summary>
	/// These methods are part of the LoadObject-Wizard functionality.
	/// </summary>
	public class LoadObjectWizard
	{
		/// <summary>
		/// Set while the wizard runs; IsInWizardMode also requires LoadInWizardMode to be true.
		/// </summary>
		private bool mInWizardMode;

		/// <summary>
		/// True once nesting has finished or a MovePart command was issued. It makes
		/// LoadObjectWizard_AutoNesting return false, so the next step moves on to connectors
		/// instead of nesting again.
		/// </summary>
		private bool mJustMoved;
		public bool IsInWizardMode
		{
			set
			{
				mInWizardMode = value;
			}

			// Both the stored flag and the LoadInWizardMode setting must be true; if the setting
			// is off, this reports false even in the middle of the wizard.
			get
			{
				if (mInWizardMode)
				{
					if (LoadInWizardMode)
					{
						return true;
					}
				}
				return false;
			}
		}

		private DomainModel mModel;

		private ObjectSelection mSelection;

		private ModelView3D mModelView3d;

		public delegate void LoadObjectWizardEndedHandler();
		public event LoadObjectWizardEndedHandler LoadObjectWizardEndedEvent;

		public LoadObjectWizard(DomainModel model, ObjectSelection selection, ModelView3D modelView3d)
		{
			mModel = model;

			mSelection = selection;

			mModelView3d = modelView3d;
		}

		/// <summary>
		/// Later steps and the view save and restore use whichever references were passed last.
		/// </summary>
		public void UpdateReferences(DomainModel model, ObjectSelection selection, ModelView3D modelView3d)
		{
			mModel = model;

			mSelection = selection;

			mModelView3d = modelView3d;
		}



		/// <summary>
		/// Resets the move and auto-nesting flags, then runs the first step with no panel type.
		/// </summary>
		public void CallLoadObjectWizard()
		{
			mJustMoved = false;

			mAutoNestingDone = false;

			LoadObjectWizardNextStep(null);
		}

		/// <summary>
		/// Receives the type of the panel that just closed. When the wizard setting is on, an
		/// active wizard moves to the step after that panel; otherwise the wizard is ended, which
		/// also raises the ended event.
		/// </summary>
		public void OperationWindowClosed(Type lastOperationPanelType)
		{
			if (LoadInWizardMode)
			{
				if (mInWizardMode)
				{
					LoadObjectWizardNextStep(lastOperationPanelType);
				}
				else
				{
					LoadObjectWizardEnd();
				}
			}
		}

		/// <summary>
		/// After a nesting command ends, manual nesting starts a MovePart; otherwise mJustMoved is
		/// set, so the next step skips nesting. When a MovePart ends after a move was started, the
		/// wizard advances.
		/// </summary>
		public void CommandEnded(Command cmd, Type lastOperationPanelType)
		{
			if (IsInWizardMode &&
				cmd != null)
			{
				if (landaRex.CommonUtil.IsFromBaseType(typeof(NestPartsInBlank), cmd))
				{
					if (ManualNesting)
					{
						LoadObjectWizardExecuteCommand(new MovePart());
					}
					else 
					{
						mJustMoved = true;

						LoadObjectWizardNextStep(lastOperationPanelType);
					}
				}
				else if (mJustMoved &&
					cmd.GetType().Equals(typeof(MovePart)))
				{
					LoadObjectWizardNextStep(lastOperationPanelType);
				}
			}
		}

		/// <summary>
		/// Set when the wizard starts automatic nesting; it is reported only while the wizard
		/// setting is on.
		/// </summary>
		private bool mAutoNestingDone = false;
		public bool AutoNestingDone
		{
			get
			{
				return LoadInWizardMode && mAutoNestingDone;
			}
		}

		/// <summary>
		/// Adds connectors to the single selected nested part if it has none yet. Nothing happens
		/// without a model, or when the selection holds anything other than exactly one object.
		/// </summary>
		public void LoadObjectWizardSuggestConnectorsStep()
		{
			if (mModel == null)
				return;

			if (mSelection != null &&
				mSelection.Size == 1)
			{
				Material material = mModel.GetMaterial();

				NestedPart nestedPart = mSelection.GetObjects()[0] as NestedPart;
				if (nestedPart != null && nestedPart.CountConnectors() > 0)
					return;

				if (nestedPart != null && nestedPart.Part != null)
				{
					// On implant post-related parts we should tend to
					// create a screw-channel-connector where needed.
					bool isImplantPost = false;

					// A part counts as implant-post related only when the blank's geometry has
					// valid implant position data and the part type derives from Abutment or
					// AbutmentCrown.
					Blank blank = mModel.GetBlank();
					if (blank != null &&
						blank.Type != null &&
						blank.Type.Geom != null &&
						blank.Type.Geom.ImplantPositionDataValid)
					{
						isImplantPost =
							nestedPart.Part.Type.IsFromBaseType(PartType.Abutment()) ||
							nestedPart.Part.Type.IsFromBaseType(PartType.AbutmentCrown());
					}

					ConnectorProfile defaultConnectorProfile = null;

					// A bit complicated: search for the default profile
					// as defined by the "isDefault"-style. If that fails,
					// just use the first profile in that set that applies.
					ConnectorProfileSet connectorProfileSet = new ConnectorProfileSet();
					if (material != null)
					{
						// A profile is chosen in three tries. First comes a default profile of the
						// material whose UseForScrewchannel matches isImplantPost, then any
						// profile that matches, then the application default. For example, an
						// abutment on a blank with valid implant data takes the first default
						// screw-channel profile.
						ConnectorProfile[] connectorProfiles = connectorProfileSet.GetAll(material);
						if (connectorProfiles != null && connectorProfiles.Length > 0 )
						{
							foreach (ConnectorProfile connectorProfile in connectorProfiles)
							{
								if (connectorProfile != null &&
									isImplantPost == connectorProfile.UseForScrewchannel &&
									connectorProfileSet.IsADefault(connectorProfile))
								{
									defaultConnectorProfile = connectorProfile;
									break;
								}
							}
							if (defaultConnectorProfile == null)
							{
								foreach (ConnectorProfile connectorProfile in connectorProfiles)
								{
									if (connectorProfile != null &&
										isImplantPost == connectorProfile.UseForScrewchannel)
									{
										defaultConnectorProfile = connectorProfile;
										break;
									}
								}
							}
						}
					}

					// Connector creation runs in one undo transaction. Any exception rolls it back
					// and is not rethrown, so the wizard continues without connectors.
					mModel.GetUndoManager().StartTransaction();
					try
					{
						// But if we still haven't found one, the
						// app-default needs to be used.
						if (defaultConnectorProfile == null)
						{
							defaultConnectorProfile = connectorProfileSet.GetDefaultConnectorProfile();
						}

						if (defaultConnectorProfile != null)
						{
							// Implant-post parts get a screw-channel connector; other parts get
							// connectors suggested from the profile's remaining settings.
							if (isImplantPost)
							{
								nestedPart.CreateScrewchannelConnector(
									mModel,
									defaultConnectorProfile.Size,
									defaultConnectorProfile.Angle,
									defaultConnectorProfile.CutDepthPercentage,
									defaultConnectorProfile.CutSafetyDistToPart);
							}
							else
							{
								nestedPart.SuggestConnectors(
									mModel,
									defaultConnectorProfile.Size,
									defaultConnectorProfile.Angle,
									defaultConnectorProfile.DistToPrep,
									defaultConnectorProfile.GroupSize,
									defaultConnectorProfile.HonourPontics,
									defaultConnectorProfile.CutDepthPercentage,
									defaultConnectorProfile.CutSafetyDistToPart);
							}
						}
						mModel.GetUndoManager().CommitTransaction();
					}
					catch
					{
						mModel.GetUndoManager().RollbackTransaction();
					}
				}
			}
		}

		/// <summary>
		/// Picks the next step from the type of the panel that just closed, or null at the start.
		/// It returns after launching one panel or command, and the chain resumes when that panel
		/// closes or that command ends. Without a single selected nested part it returns before
		/// entering wizard mode.
		/// </summary>
		private void LoadObjectWizardNextStep(Type currOperationPanelType)
		{
			NestedPart nestedPart = null;

			bool atLeastOnePrepLineOrScrewChannel = false;

			if (mSelection != null &&
				mSelection.Size == 1 )
			{
				nestedPart = mSelection.GetObjects()[0] as NestedPart;

				if (nestedPart == null ||
					nestedPart.Part == null)
				{
					return;
				}

				// Parts with prep lines or screw channels skip the milling-direction and
				// feature-detection steps when their setting is 1. A setting of 2 shows those
				// steps regardless, and 0 never shows them.
				atLeastOnePrepLineOrScrewChannel = nestedPart.Part.CountPrepLines() > 0 || nestedPart.Part.CountScrewChannels() > 0;
			}
			else
			{
				return;
			}


			IsInWizardMode = true;
			if (mSelection != null)
			{
				// DisableChanges is set on the selection before any step runs.
				mSelection.DisableChanges = true;
			}


			if (currOperationPanelType == null)
			{
				// The view is saved only on the first step, so the direction and feature panels
				// can change it. RestoreSavedView clears the saved view, so only the first restore
				// after a save has an effect.
				SaveCurrentView();


				// Example: with AdjustDirections set to 1, a part with no prep lines and no screw
				// channels opens the milling direction panel. The same part with one prep line
				// falls through to the feature detection check.
				if (AdjustDirections == 2 || (!atLeastOnePrepLineOrScrewChannel && AdjustDirections == 1))
				{
					LoadObjectWizardExecuteCommand(new ShowOperationMillingDirection());
					return;
				}
				else if (IdentifyParts == 2 || (!atLeastOnePrepLineOrScrewChannel && IdentifyParts == 1))
				{
					LoadObjectWizardExecuteCommand(new ShowOperationFeatureDetection());
					return;
				}

				RestoreSavedView();
			

				if (mSelection != null && mSelection.Size > 0 && TiltPart)
				{
					LoadObjectWizardExecuteCommand(new ShowOperationTiltPartPanel());
					return;
				}

				Blank blank = mModel.GetBlank();
				if (SelectTemplate && blank != null)
				{
					LoadObjectWizardExecuteCommand(new ShowOperationTemplatePanel());
					return;
				}
        
        
				// True when an auto-nesting or manual move command was launched; its end is
				// handled in CommandEnded.
				if (LoadObjectWizard_AutoNesting())
				{
					return;
				}

				nestedPart = mSelection.GetObjects()[0] as NestedPart;
				// Connectors are considered only for a part with prep lines and no connectors.
				// SetConnectors 2 opens the connector panel, 1 suggests connectors directly and
				// then ends, and 0 skips the step.
				if (nestedPart != null && SetConnectors > 0 
					&& nestedPart.CountConnectors() == 0 
					&& nestedPart.Part.CountPrepLines() > 0)
				{
					if (SetConnectors == 2)
					{
						LoadObjectWizardExecuteCommand(new ShowOperationConnectorPanel());
						return;
					}
					else
					{
						LoadObjectWizardSuggestConnectorsStep();
					}
				}

				LoadObjectWizardEnd();
			}
			else if (currOperationPanelType == typeof(OperationMillingDirectionPanel))
			{
				// Each later branch repeats the remaining steps, starting with the one after the
				// closed panel, in the same order as the first branch.
				if (IdentifyParts == 2 || (!atLeastOnePrepLineOrScrewChannel && IdentifyParts == 1))
				{
					LoadObjectWizardExecuteCommand(new ShowOperationFeatureDetection());
					return;
				}

				RestoreSavedView();


				if (mSelection != null && mSelection.Size > 0 && TiltPart)
				{
					LoadObjectWizardExecuteCommand(new ShowOperationTiltPartPanel());
					return;
				}

				Blank blank = mModel.GetBlank();
				if (SelectTemplate && blank != null)
				{
					LoadObjectWizardExecuteCommand(new ShowOperationTemplatePanel());
					return;
				}

				if (LoadObjectWizard_AutoNesting())
				{
					return;
				}

				nestedPart = mSelection.GetObjects()[0] as NestedPart;
				if (nestedPart != null && SetConnectors > 0 
					&& nestedPart.CountConnectors() == 0 
					&& nestedPart.Part.CountPrepLines() > 0)
				{
					if (SetConnectors == 2)
					{
						LoadObjectWizardExecuteCommand(new ShowOperationConnectorPanel());
						return;
					}
					else
					{
						LoadObjectWizardSuggestConnectorsStep();
					}
				}


				LoadObjectWizardEnd();
			}
			else if (currOperationPanelType == typeof(OperationFeatureDetectionPanel))
			{
				RestoreSavedView();


				if (mSelection != null && mSelection.Size > 0 && TiltPart)
				{
					LoadObjectWizardExecuteCommand(new ShowOperationTiltPartPanel());
					return;
				}

				Blank blank = mModel.GetBlank();
				if (SelectTemplate && blank != null)
				{
					LoadObjectWizardExecuteCommand(new ShowOperationTemplatePanel());
					return;
				}

				if (LoadObjectWizard_AutoNesting())
				{
					return;
				}

				nestedPart = mSelection.GetObjects()[0] as NestedPart;
				if (nestedPart != null && SetConnectors > 0 
					&& nestedPart.CountConnectors() == 0 
					&& nestedPart.Part.CountPrepLines() > 0)
				{
					if (SetConnectors == 2)
					{
						LoadObjectWizardExecuteCommand(new ShowOperationConnectorPanel());
						return;
					}
					else
					{
						LoadObjectWizardSuggestConnectorsStep();
					}
				}


				LoadObjectWizardEnd();
			}
			else if (currOperationPanelType == typeof(OperationTiltPartPanel))
			{
				RestoreSavedView();


				Blank blank = mModel.GetBlank();
				if (SelectTemplate && blank != null)
				{
					LoadObjectWizardExecuteCommand(new ShowOperationTemplatePanel());
					return;
				}

				if (LoadObjectWizard_AutoNesting())
				{
					return;
				}

				nestedPart = mSelection.GetObjects()[0] as NestedPart;
				if (nestedPart != null && SetConnectors > 0 
					&& nestedPart.CountConnectors() == 0 
					&& nestedPart.Part.CountPrepLines() > 0)
				{
					if (SetConnectors == 2)
					{
						LoadObjectWizardExecuteCommand(new ShowOperationConnectorPanel());
						return;
					}
					else
					{
						LoadObjectWizardSuggestConnectorsStep();
					}
				}


				LoadObjectWizardEnd();
			}
			else if (currOperationPanelType == typeof(OperationTemplatePanel))
			{
				// After the template panel only nesting and connectors remain.
				if (LoadObjectWizard_AutoNesting())
				{
					return;
				}

				nestedPart = mSelection.GetObjects()[0] as NestedPart;
				if (nestedPart != null && SetConnectors > 0 
					&& nestedPart.CountConnectors() == 0 
					&& nestedPart.Part.CountPrepLines() > 0)
				{
					if (SetConnectors == 2)
					{
						LoadObjectWizardExecuteCommand(new ShowOperationConnectorPanel());
						return;
					}
					else
					{
						LoadObjectWizardSuggestConnectorsStep();
					}
				}


				LoadObjectWizardEnd();
			}
			else if (currOperationPanelType == typeof(OperationConnectorPanel))
			{
				// The connector panel is the last step.
				LoadObjectWizardEnd();
			}
			else
			{
				// Any other panel type restores the view and ends the wizard.
				RestoreSavedView();

				LoadObjectWizardEnd();
			}
		}

		/// <summary>
		/// Skipped once a move or nesting has finished. Starts automatic nesting when the global
		/// nesting command can run and uses auto-nest, and marks mAutoNestingDone. Otherwise it
		/// starts a MovePart when ManualNesting is set, and returns false when neither applies.
		/// </summary>
		private bool LoadObjectWizard_AutoNesting()
		{
			if (mJustMoved)
				return false;

			if (Commands.NestPartsInBlank_Global.CanBeExecuted(valneVex.Globals.GetCommandContext()) &&
				Commands.NestPartsInBlank_Global.UseAutoNest(valneVex.Globals.GetCommandContext()))
			{
				mAutoNestingDone = true;
				Commands.NestPartsInBlank_Global nestPartsInBlank = new Commands.NestPartsInBlank_Global(true);
				nestPartsInBlank.FirstPlacement = true;
				LoadObjectWizardExecuteCommand(nestPartsInBlank);
				return true;
			}
			else
			{
				if (ManualNesting)
				{
					LoadObjectWizardExecuteCommand(new MovePart());
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Ends all running commands, then runs cmd through the application form and returns its
		/// result. Returns false when cmd or the form is null.
		/// </summary>
		private bool LoadObjectWizardExecuteCommand(Command cmd)
		{
			bool result = false;

			if (cmd == null)
				return result;

			mJustMoved = false;

			if (CommandHandler.GetInstance() != null)
			{
				CommandHandler.GetInstance().EndAllCommands();
			}

			// mJustMoved is set before execution, so it is already true when CommandEnded sees the
			// move end.
			if (cmd.GetType().Equals(typeof(MovePart)))
			{
				mJustMoved = true;
			}

			if (Globals.GetApplicationForm() != null)
			{
				result = Globals.GetApplicationForm().CommandExe(cmd);
			}

			if (cmd.GetType().Equals(typeof(MovePart)) &&
				mModelView3d != null &&
				mModelView3d.Handler != null &&
				mModelView3d.Handler.Scene != null)
			{
				((Scene)mModelView3d.Handler.Scene).ZoomOut();
			}

			return result;
		}

		/// <summary>
		/// Clears the mode and the move flag before raising LoadObjectWizardEndedEvent, so handlers
		/// see the wizard as ended.
		/// </summary>
		public void LoadObjectWizardEnd()
		{
			IsInWizardMode = false;

			mJustMoved = false;

			if (LoadObjectWizardEndedEvent != null)
				LoadObjectWizardEndedEvent();
		}

		#region View Handling

		/// <summary>
		/// View captured by SaveCurrentView; null means there is nothing to restore.
		/// </summary>
		private object mSavedView;

		protected void SaveCurrentView()
		{
			if (mModelView3d != null &&
				mModelView3d.Handler != null &&
				mModelView3d.Handler.Scene != null)
			{
				mSavedView = ((Scene)mModelView3d.Handler.Scene).SaveView();
			}
		}

		protected void RestoreSavedView()
		{
			if (mModelView3d != null &&
				mModelView3d.Handler != null &&
				mModelView3d.Handler.Scene != null &&
				mSavedView != null)
			{
				((Scene)mModelView3d.Handler.Scene).RestoreView(mSavedView);
				mSavedView = null;
			}
		}

		#endregion

		#region Registry

		/// <summary>
		/// False unless the call with "loadwiz" returns true and AppGlobals exists; in that case
		/// the "wizardmode" value is cast to bool.
		/// </summary>
		public bool LoadInWizardMode
		{
			get
			{
				bool flag = hyperDENT.cl("loadwiz");
				if (AppGlobals.Instance() == null || !flag)
				{
					return false;
				}
				return (bool)AppGlobals.Instance().GetValue("wizardmode");
			}
		}

		/// <summary>
		/// Settings are read from AppGlobals on each access. Integer settings fall back to 0 and
		/// boolean ones to false when AppGlobals is unavailable.
		/// </summary>
		public int AdjustDirections
		{
			get
			{
				if (AppGlobals.Instance() == null)
				{
					return 0;
				}
				return (int)AppGlobals.Instance().GetValue("adjustdirection");
			}
		}

		public int IdentifyParts
		{
			get
			{
				if (AppGlobals.Instance() == null)
				{
					return 0;
				}
				return (int)AppGlobals.Instance().GetValue("identifyparts");
			}
		}

		public bool TiltPart
		{
			get
			{
				if (AppGlobals.Instance() == null)
				{
					return false;
				}
				return (bool)AppGlobals.Instance().GetValue("tiltpart");
			}
		}

		public bool SelectTemplate
		{
			get
			{
				if (AppGlobals.Instance() == null)
				{
					return false;
				}
				return (bool)AppGlobals.Instance().GetValue("selecttemplate");
			}
		}

		public int SetConnectors
		{
			get
			{
				if (AppGlobals.Instance() == null)
				{
					return 0;
				}
				return (int)AppGlobals.Instance().GetValue("setconnectors");
			}
		}

		public bool ShowSetConnectorsDialog
		{
			get
			{
				if (AppGlobals.Instance() == null)
				{
					return false;
				}
				return (bool)AppGlobals.Instance().GetValue("showsetconnectorsdialog");
			}
		}

		/// <summary>
		/// When true, the nesting steps start a MovePart command; the value is read from the
		/// "autonesting" key.
		/// </summary>
		public bool ManualNesting
		{
			get
			{
				if (AppGlobals.Instance() == null)
				{
					return false;
				}
				return (bool)AppGlobals.Instance().GetValue("autonesting");
			}
		}



		#endregion
	}
}

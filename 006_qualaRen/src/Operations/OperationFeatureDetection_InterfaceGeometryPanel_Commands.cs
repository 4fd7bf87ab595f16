/*
 * Drives the interface-geometry detection commands from this panel. Each start method first checks
 * that a command handler and a parent panel exist, that the parent is not closing down and that
 * this panel is active. It then ends every running command, starts the requested detection command
 * with the panel's current control values and, if that command became current, subscribes to its
 * selection events and swaps the screw-channel picture. The screw-channel, plane and corner
 * variants fall back to the plain detection command when a channel is already selected or plane
 * detection is not allowed. Closing stores two settings and resets the part's display, while
 * ReleaseEvents and Dispose detach handlers and free owned objects.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Sylenix.Dental;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Settings.Panels;

namespace qualaRen.Operations
{
	public partial class OperationFeatureDetection_InterfaceGeometryPanel : Panel
	{
		#region Private Methods
		/// <summary>
		/// Passes this panel and the flag to the shared settings helper, then gives the panel input
		/// focus and activates it.
		/// </summary>
		private void EnablePanel(bool enable)
		{
			GenericSettingsBasePanel.SetControlUserEditEnabled(this, enable);
			this.Focus();
			this.Select();
		}

		/// <summary>
		/// Writes the track bar value into the FindScrewChannelAngleTolerance of a running
		/// screw-channel command. The "is" test also accepts subclasses of that command. With no
		/// such command the change is not applied here, but the start methods read the track bar
		/// again whenever they build a new command.
		/// </summary>
		private void trackBarMeshRoughness_ValueChanged(object sender, EventArgs e)
		{
			if (CommandHandler.GetInstance() != null)
			{
				if (CommandHandler.GetInstance().CurrentCommand != null)
				{
					if (CommandHandler.GetInstance().CurrentCommand is qualaRen.Commands.FindInterfaceGeo_ScrewChannel)
					{
						((qualaRen.Commands.FindInterfaceGeo_ScrewChannel)CommandHandler.GetInstance().CurrentCommand).FindScrewChannelAngleTolerance = trackBarMeshRoughness.Value;
					}
				}
			}
		}

		/// <summary>
		/// Pushes the shortest-cylinder control value, cast to double, into MinCylinderLength of a
		/// running screw-channel command. Otherwise it does nothing, and the value is read again
		/// when the next command is built.
		/// </summary>
		void mCustomUpDownShortestCylinder_ValueChangedEvent()
		{
			if (CommandHandler.GetInstance() != null)
			{
				if (CommandHandler.GetInstance().CurrentCommand != null)
				{
					if (CommandHandler.GetInstance().CurrentCommand is qualaRen.Commands.FindInterfaceGeo_ScrewChannel)
					{
						((qualaRen.Commands.FindInterfaceGeo_ScrewChannel)CommandHandler.GetInstance().CurrentCommand).MinCylinderLength = (double)customUpDownShortestCylinder.Value;
					}
				}
			}
		}

		/// <summary>
		/// Starts the plain FindInterfaceGeo command for the selected part and screw channel. The
		/// screw-channel, plane and corner start methods also fall back to this one.
		/// </summary>
		private void FindInterfaceGeo_CommandExe()
		{
			if ((CommandHandler.GetInstance() != null) && (mPanelParent != null))
			{
				if (!mPanelParent.IsCloseDown)
				{
					if (this.IsActive)
					{
						if (CommandHandler.GetInstance().CurrentCommand != null)
						{
							// This is an exact type comparison, so a subclass of FindInterfaceGeo
							// does not count as already active and is replaced.
							if (CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(qualaRen.Commands.FindInterfaceGeo)))
							{
								// already active
								return;
							}
						}
						{
							// Running commands are ended before the new one is executed, so only
							// the new command is current afterwards.
							CurrentCommandEnd();
							CommandHandler.GetInstance().CommandExe(new qualaRen.Commands.FindInterfaceGeo(mSelectedPart, mSelectedScrewChannel));
							// The type is checked again after CommandExe because the event
							// subscription and picture change apply only if the new command
							// actually became current.
							if (CommandHandler.GetInstance().CurrentCommand != null)
							{
								if (CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(qualaRen.Commands.FindInterfaceGeo)))
								{
									(CommandHandler.GetInstance().CurrentCommand as qualaRen.Commands.FindInterfaceGeo).ScrewChannelSelectionChangedEvent +=
										OperationFeatureDetectionPanel_ScrewChannelSelectionChangedEvent;

									if (Globals.imBmpOperationScrewchannel_Selected != null)
									{
										pictureBoxScrewChannelImage.Image = Globals.imBmpOperationScrewchannel_Selected;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// When a screw channel is already selected, this delegates to the plain detection command.
		/// Otherwise it starts channel detection, unless a FindInterfaceGeo_ScrewChannel is already
		/// running.
		/// </summary>
		private void FindInterfaceGeo_ScrewChannel_CommandExe()
		{
			if ((CommandHandler.GetInstance() != null) && (mPanelParent != null))
			{
				if (!mPanelParent.IsCloseDown)
				{
					if (this.IsActive)
					{
						if (mSelectedScrewChannel != null)
						{
							this.FindInterfaceGeo_CommandExe();
						}
						else
						{
							if (CommandHandler.GetInstance().CurrentCommand != null)
							{
								if (CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(qualaRen.Commands.FindInterfaceGeo_ScrewChannel)))
								{
									// already active
									return;
								}
							}
							{
								CurrentCommandEnd();
								// The arguments come from the live controls: the plane category is
								// truncated to int, the track bar value is used as is, and the
								// shortest cylinder is cast to double. The two literal true flags
								// and mAllowPlaneDetectFunctionality sit between the selection and
								// these values.
								CommandHandler.GetInstance().CommandExe(
									new qualaRen.Commands.FindInterfaceGeo_ScrewChannel(mSelectedPart, mSelectedScrewChannel,
									                                                       true, mAllowPlaneDetectFunctionality, true,
									                                                       (int)customUpDownPlaneCategory.Value,
									                                                       trackBarMeshRoughness.Value,
																						   (double)customUpDownShortestCylinder.Value));
								if (CommandHandler.GetInstance().CurrentCommand != null)
								{
									// The command is subscribed through its FindInterfaceGeo type,
									// so the panel gets screw-channel selection changes the same
									// way as with the plain command.
									if (CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(qualaRen.Commands.FindInterfaceGeo_ScrewChannel)))
									{
										(CommandHandler.GetInstance().CurrentCommand as qualaRen.Commands.FindInterfaceGeo).ScrewChannelSelectionChangedEvent +=
											OperationFeatureDetectionPanel_ScrewChannelSelectionChangedEvent;

										if (Globals.imBmpOperationScrewchannel_Initialize != null)
										{
											pictureBoxScrewChannelImage.Image = Globals.imBmpOperationScrewchannel_Initialize;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Starts plane detection. The already-active check runs before the permission check, so a
		/// running plane command is kept even if planes are no longer allowed.
		/// </summary>
		private void FindInterfaceGeo_Plane_CommandExe()
		{
			if ((CommandHandler.GetInstance() != null) && (mPanelParent != null))
			{
				if (!mPanelParent.IsCloseDown)
				{
					if (this.IsActive)
					{
						if (CommandHandler.GetInstance().CurrentCommand != null)
						{
							if (CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(qualaRen.Commands.FindInterfaceGeo_Plane)))
							{
								// already active
								return;
							}
						}
						// When plane detection is disallowed, the plain FindInterfaceGeo command
						// is started instead.
						if (!mAllowPlaneDetectFunctionality)
						{
							this.FindInterfaceGeo_CommandExe();
						}
						else
						{
							{
								CurrentCommandEnd();
								// Takes the same argument list as the screw-channel command and
								// differs only in the command type built.
								CommandHandler.GetInstance().CommandExe(
									new qualaRen.Commands.FindInterfaceGeo_Plane(mSelectedPart, mSelectedScrewChannel,
									                                                true, mAllowPlaneDetectFunctionality, true,
									                                                (int)customUpDownPlaneCategory.Value,
									                                                trackBarMeshRoughness.Value,
																					(double)customUpDownShortestCylinder.Value));
								if (CommandHandler.GetInstance().CurrentCommand != null)
								{
									// A plane command gets two subscriptions: screw-channel
									// selection changes and plane boundary selection changes. The
									// panel then switches into its plane/corner mode before the
									// plane picture is shown.
									if (CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(qualaRen.Commands.FindInterfaceGeo_Plane)))
									{
										(CommandHandler.GetInstance().CurrentCommand as qualaRen.Commands.FindInterfaceGeo).ScrewChannelSelectionChangedEvent +=
											OperationFeatureDetectionPanel_ScrewChannelSelectionChangedEvent;
										(CommandHandler.GetInstance().CurrentCommand as qualaRen.Commands.FindInterfaceGeo_Plane).PlaneBoundarySelectionChangedEvent += OperationFeatureDetectionPanel_PlaneBoundarySelectionChangedEvent;

										this.setModePlanesCorners();

										if (Globals.imBmpOperationScrewchannel_Plane != null)
										{
											pictureBoxScrewChannelImage.Image = Globals.imBmpOperationScrewchannel_Plane;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Mirrors the plane start method for corner detection. It has the same already-active
		/// check, the same fallback when plane detection is disallowed, and subscribes to
		/// CornerSelectionChangedEvent instead of the plane boundary event.
		/// </summary>
		private void FindInterfaceGeo_Corner_CommandExe()
		{
			if ((CommandHandler.GetInstance() != null) && (mPanelParent != null))
			{
				if (!mPanelParent.IsCloseDown)
				{
					if (this.IsActive)
					{
						if (CommandHandler.GetInstance().CurrentCommand != null)
						{
							if (CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(qualaRen.Commands.FindInterfaceGeo_Corner)))
							{
								// already active
								return;
							}
						}
						if (!mAllowPlaneDetectFunctionality)
						{
							this.FindInterfaceGeo_CommandExe();
						}
						else
						{
							{
								CurrentCommandEnd();
								CommandHandler.GetInstance().CommandExe(
									new qualaRen.Commands.FindInterfaceGeo_Corner(mSelectedPart, mSelectedScrewChannel,
									                                                 true, mAllowPlaneDetectFunctionality, true,
									                                                 (int)customUpDownPlaneCategory.Value,
									                                                 trackBarMeshRoughness.Value,
																					 (double)customUpDownShortestCylinder.Value));
								if (CommandHandler.GetInstance().CurrentCommand != null)
								{
									if (CommandHandler.GetInstance().CurrentCommand.GetType().Equals(typeof(qualaRen.Commands.FindInterfaceGeo_Corner)))
									{
										(CommandHandler.GetInstance().CurrentCommand as qualaRen.Commands.FindInterfaceGeo).ScrewChannelSelectionChangedEvent +=
											OperationFeatureDetectionPanel_ScrewChannelSelectionChangedEvent;
										(CommandHandler.GetInstance().CurrentCommand as qualaRen.Commands.FindInterfaceGeo_Corner).CornerSelectionChangedEvent += OperationFeatureDetectionPanel_CornerSelectionChangedEvent;

										this.setModePlanesCorners();

										if (Globals.imBmpOperationScrewchannel_Corner != null)
										{
											pictureBoxScrewChannelImage.Image = Globals.imBmpOperationScrewchannel_Corner;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Ends commands one after another until the handler reports no current command. This
		/// includes any command that becomes current after the previous one ends. Nothing is ended
		/// when the parent or its ModelView is null.
		/// </summary>
		protected void CurrentCommandEnd()
		{
			if ((CommandHandler.GetInstance() != null) && (mPanelParent != null) &&
			    (mPanelParent.ModelView != null))
			{
				// The loop can only finish once CurrentCommand reads null, so each CommandEnded
				// call must move the handler away from the command just ended.
				while (CommandHandler.GetInstance().CurrentCommand != null)
				{
					CommandHandler.GetInstance().CommandEnded(CommandHandler.GetInstance().CurrentCommand);
				}
			}
		}

		/// <summary>
		/// Detaches the handlers this panel registered on the selected screw channel, its child
		/// controls and the navigation panel. Every control is null-checked so the method can run
		/// during disposal or more than once. Removing a delegate that is not subscribed has no
		/// effect in C#, so overlapping with Closing is harmless.
		/// </summary>
		public void ReleaseEvents()
		{
			// The field is copied to a local so both removals act on the same channel object.
			ScrewChannel screwChannel = this.mSelectedScrewChannel;
			if (screwChannel != null)
			{
				screwChannel.ObjectAdded -= new ObjectAddedHandler(this.mSelectedScrewChannel_ObjectAdded);
				screwChannel.ObjectRemoved -= new ObjectRemovedHandler(this.mSelectedScrewChannel_ObjectRemoved);
			}

			if (tabControlExplicit != null)
			{
				tabControlExplicit.Selected -= new TabControlEventHandler(this.tabControlExplicit_Selected);
			}

			if (customNumericUpDownControlThreadOffsetBegin != null)
			{
				customNumericUpDownControlThreadOffsetBegin.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ThreadOffsetBegin_ValueChangedEvent);
			}
			if (customNumericUpDownControlThreadOffsetEnd != null)
			{
				customNumericUpDownControlThreadOffsetEnd.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(ThreadOffsetEnd_ValueChangedEvent);
			}
			if (labelContentChannelsSelected != null)
			{
				labelContentChannelsSelected.Click -= new EventHandler(this.labelContentChannelsSelected_Click);
			}
			if (buttonChannelsPrev != null)
			{
				buttonChannelsPrev.Click -= new EventHandler(this.buttonChannelsPrev_Click);
			}
			if (buttonChannelsNext != null)
			{
				buttonChannelsNext.Click -= new EventHandler(this.buttonChannelsNext_Click);
			}
			if (radioButtonExplicit != null)
			{
				radioButtonExplicit.Click -= new EventHandler(this.radioButtonExplicit_Click);
			}
			if (radioButtonExternal != null)
			{
				radioButtonExternal.Click -= new EventHandler(this.radioButtonExternal_Click);
			}
			if (comboBoxThread != null)
			{
				comboBoxThread.SelectedValueChanged -= new EventHandler(this.comboBoxThread_SelectedValueChanged);
			}
			if (checkBoxThread != null)
			{
				checkBoxThread.CheckedChanged -= new EventHandler(this.checkBoxThread_CheckedChanged);
			}
			if (buttonPlanesPrev != null)
			{
				buttonPlanesPrev.Click -= new EventHandler(this.buttonPlanesPrev_Click);
			}
			if (buttonPlanesNext != null)
			{
				buttonPlanesNext.Click -= new EventHandler(this.buttonPlanesNext_Click);
			}
			if (buttonCornersPrev != null)
			{
				buttonCornersPrev.Click -= new EventHandler(this.buttonCornersPrev_Click);
			}
			if (buttonCornersNext != null)
			{
				buttonCornersNext.Click -= new EventHandler(this.buttonCornersNext_Click);
			}
			if (this.trackBarMeshRoughness != null)
			{
				this.trackBarMeshRoughness.ValueChanged -= new EventHandler(this.trackBarMeshRoughness_ValueChanged);
			}
			if (this.textBoxInterfaceGeometryExternalFile != null)
			{
				this.textBoxInterfaceGeometryExternalFile.TextChanged -= new EventHandler(this.textBoxInterfaceGeometryExternalFile_TextChanged);
			}
			if (this.textBoxInterfaceGeometryExternalFile != null)
			{
				this.textBoxInterfaceGeometryExternalFile.MouseEnter -= new EventHandler(this.textBoxInterfaceGeometryExternalFile_MouseEnter);
			}
			if (buttonInterfaceGeometryExternalRemove != null)
			{
				buttonInterfaceGeometryExternalRemove.Click -= new EventHandler(this.buttonInterfaceGeometryExternalRemove_Click);
			}
			if (buttonInterfaceGeometryExternalView != null)
			{
				buttonInterfaceGeometryExternalView.Click -= new EventHandler(this.buttonInterfaceGeometryExternalView_Click);
			}
			if (buttonInterfaceGeometryExternalFile != null)
			{
				buttonInterfaceGeometryExternalFile.Click -= new EventHandler(this.buttonInterfaceGeometryExternalFile_Click);
			}
			if (customUpDownExtGeoXYOffset != null)
			{
				customUpDownExtGeoXYOffset.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(this.ExtGeoXYOffset_ValueChanged);
			}
			if (customUpDownShortestCylinder != null)
			{
				customUpDownShortestCylinder.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(mCustomUpDownShortestCylinder_ValueChangedEvent);
			}
			if (customUpDownXYOffset != null)
			{
				customUpDownXYOffset.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(mCustomUpDownXYOffset_ValueChangedEvent);
			}
			if (customUpDownPlaneCategory != null)
			{
				customUpDownPlaneCategory.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(mCustomUpDownPlaneCategory_ValueChangedEvent);
			}
			if (comboBoxBoundaryType != null)
			{
				comboBoxBoundaryType.SelectedValueChanged -= new EventHandler(this.comboBoxBoundaryType_SelectedValueChanged);
			}
			if (navigationPanel != null)
			{
				// These three navigation panel events are detached here, before Dispose releases
				// the navigation panel itself.
				navigationPanel.NavigationDirEvent -= new Components.NavigationPanel.NavigationDirEventHandler(this.ExtGeoNavigationAction);
				navigationPanel.IncrementTypeEvent -= new Components.NavigationPanel.IncrementTypeEventHandler(this.ExtGeoIncrement_ValueChangedEvent);
				navigationPanel.ResetEvent -= new Components.NavigationPanel.ResetEventHandler(this.ExtGeoNavigationReset);
			}
			if (buttonAOATranslation != null)
			{
				buttonAOATranslation.Click -= new EventHandler(this.ExtGeoAOATranslation_Click);
			}
			if (buttonAOARotation != null)
			{
				buttonAOARotation.Click -= new EventHandler(this.ExtGeoAOARotation_Click);
			}
		}

		/// <summary>
		/// Runs when the panel closes. It detaches the screw-channel and tab handlers, saves the
		/// shortest-cylinder and track bar values for later sessions, and makes the selected part
		/// opaque again. It then asks a running FindInterfaceGeo (or any command convertible to it)
		/// to reset its part selection. The running command is left running.
		/// </summary>
		public void Closing()
		{
			ScrewChannel screwChannel = this.mSelectedScrewChannel;
			if (screwChannel != null)
			{
				screwChannel.ObjectAdded -= new ObjectAddedHandler(this.mSelectedScrewChannel_ObjectAdded);
				screwChannel.ObjectRemoved -= new ObjectRemovedHandler(this.mSelectedScrewChannel_ObjectRemoved);
			}
			tabControlExplicit.Selected -= new TabControlEventHandler(this.tabControlExplicit_Selected);
			{
				// Saved under "findScrewChannelMinCylinderLength" as a double, using the same cast
				// as when commands are built.
				AppGlobals.Instance().SetValue("findScrewChannelMinCylinderLength", (double)customUpDownShortestCylinder.Value);
			}

			{
				// The track bar value is saved under "findScrewChannelMeshRoughness". It is the
				// same value passed to new commands and to FindScrewChannelAngleTolerance.
				AppGlobals.Instance().SetValue("findScrewChannelMeshRoughness", trackBarMeshRoughness.Value);
			}

			if (mSelectedPart != null)
			{
				if (valneVex.Globals.GetCommandContext().Scene != null)
				{
					// Only a NestedPartPresentation gets its transparency reset. Any other
					// presentation type, or no presentation for the part, is left unchanged.
					NestedPartPresentation mNestedPartPresentation = valneVex.Globals.GetCommandContext().Scene.GetPresentation(mSelectedPart) as NestedPartPresentation;
					if (mNestedPartPresentation != null)
					{
						mNestedPartPresentation.Transparency = 0;
					}
				}
			}

			if (CommandHandler.GetInstance() != null)
			{
				if (CommandHandler.GetInstance().CurrentCommand != null)
				{
					qualaRen.Commands.FindInterfaceGeo mFindInterfaceGeo = CommandHandler.GetInstance().CurrentCommand as qualaRen.Commands.FindInterfaceGeo;
					if (mFindInterfaceGeo != null)
					{
						mFindInterfaceGeo.ResetPartSelection(true);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Managed cleanup runs only when called from Dispose(), not from a finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Handlers are released before the navigation panel is disposed, so their removal
				// still reaches a live object.
				ReleaseEvents();

				if (navigationPanel != null)
				{
					navigationPanel.Dispose();
				}

				if (this.toolTipTextbox != null)
				{
					// All tool tip texts are removed before the tool tip itself is disposed.
					this.toolTipTextbox.RemoveAll();
					this.toolTipTextbox.Dispose();
				}
			}
			// The base Panel dispose always runs, whether or not disposing is true.
			base.Dispose(disposing);
		}
	}
}

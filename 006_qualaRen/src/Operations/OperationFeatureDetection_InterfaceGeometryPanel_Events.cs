/*
 * Handles the UI events of the interface-geometry panel for the selected screw channel, in an
 * explicit mode (Planes, Corners and Thread tabs) and an external mode (a geometry file loaded
 * into the channel). Explicit-mode buttons and numeric inputs change nothing themselves: they get
 * the current command from the CommandHandler singleton and pass navigation or edited values to it
 * when it has the matching FindInterfaceGeo type, and selection-changed events from the commands
 * update labels and buttons. setModePlanesCorners decides which control groups are enabled, from
 * the active tab, mSelectedScrewChannel and whether that channel has external geometry. External
 * mode loads a Part into the channel, moves or repositions it, and runs translate or rotate
 * commands kept in mCmd, whose CommandEnded re-enables the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Sylenix.Dental;
using Sylenix.Utils;

using qualaRen.Commands;
using static qualaRen.Components.NavigationPanel;

using valneVex;
using valneVex.Commands;
using Panels = valneVex.Settings.Panels;
using valneVex.Windows.Dialogs;

using landaRex;



namespace qualaRen.Operations
{
	public partial class OperationFeatureDetection_InterfaceGeometryPanel
	{
		/// <summary>
		/// Shows the 1-based position of the given corner in the corner list of the current
		/// FindInterfaceGeo_Corner command's screw channel, sets the prev/next buttons from that
		/// list, then calls setModePlanesCorners.
		/// </summary>
		private void UpdateFromSelectedCorner(ImplantInterfaceCorner corner)
		{

			// The corner group is enabled only when a channel is selected and has no external
			// geometry; the nested ifs keep the null check ahead of the property access.
			if (mSelectedScrewChannel != null) if (mSelectedScrewChannel.ExternalGeometry == null) Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelCorners, true); // enable button for prev/next navigation of Corners.
			// Cleared first, so the label stays empty when corner is null or its ID is not in the
			// list.
			labelCornersSelected.Text = "";

			// The list comes from the running command, not from mSelectedScrewChannel; if another
			// command type is running, the as-cast gives null, corners stays null and both buttons
			// are disabled below.
			FindInterfaceGeo_Corner command = null;
			if (valneVex.Commands.CommandHandler.GetInstance() != null)
				if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand != null)
					command = valneVex.Commands.CommandHandler.GetInstance().CurrentCommand as FindInterfaceGeo_Corner;

			Sylenix.Dental.ImplantInterfaceCorner[] corners = null;

			if (command != null) if (command.CurrentSelectedScrewChannel != null) corners = command.CurrentSelectedScrewChannel.GetAllCorners();

			if (corner != null)
			{
				// Positions count from 1 and match by ID, not by reference: a corner whose ID
				// equals that of the third array element shows "3".
				int index = 1;
				if (corners != null)
					foreach (Sylenix.Dental.ImplantInterfaceCorner _corner in corners)
					{
						if (_corner.ID == corner.ID)
						{
							labelCornersSelected.Text = index.ToString();

							break;
						}
						index++;
					}
			}

			// A null list and an empty array both disable navigation, since Length 0 gives false.
			if (corners == null)
			{
				buttonCornersPrev.Enabled = false;
				buttonCornersNext.Enabled = false;
			}
			else
			{
				buttonCornersPrev.Enabled = (corners.Length > 0);
				buttonCornersNext.Enabled = (corners.Length > 0);
			}

			// Runs last, so on the Corners tab it can enable both buttons again when
			// mSelectedScrewChannel has corners, overriding the state set just above.
			setModePlanesCorners();
		}

		private void OperationFeatureDetectionPanel_ScrewChannelSelectionChangedEvent(ScrewChannel screwChannel)
		{
			// setModePlanesCorners follows so the plane/corner counts and enabled groups match the
			// newly selected channel.
			UpdateFromSelectedScrewChannel(screwChannel);
			setModePlanesCorners();
		}

		private void OperationFeatureDetectionPanel_PlaneBoundarySelectionChangedEvent(MillBoundary millBoundary)
		{
			// Plane selections update the panel only while the Planes tab is showing; on other
			// tabs only a cleared selection (null) passes, so old plane data is reset while a new
			// selection does not fill a hidden tab.
			if (tabControlExplicit.SelectedTab.Name == tabPageExplicitPlane.Name)
				UpdateFromSelectedPlaneBoundary(millBoundary);
			else
			{
				if (millBoundary == null)
					UpdateFromSelectedPlaneBoundary(millBoundary);
			}
		}

		private void OperationFeatureDetectionPanel_CornerSelectionChangedEvent(ImplantInterfaceCorner corner)
		{
			// Same rule as for planes: a non-null corner is applied only on the Corners tab, while
			// null is always applied.
			if (tabControlExplicit.SelectedTab.Name == tabPageExplicitCorner.Name)
				UpdateFromSelectedCorner(corner);
			else
			{
				if (corner == null)
					UpdateFromSelectedCorner(corner);
			}
		}


		private void labelContentChannelsSelected_Click(object sender, EventArgs e)
		{
		}

		#region buttons
		// forward to command implementation
		private void buttonChannelsPrev_Click(object sender, EventArgs e)
		{
			// Each navigation handler checks the singleton and its current command, then
			// downcasts; when the running command has another type the click does nothing. false
			// steps back, true steps forward.
			if (valneVex.Commands.CommandHandler.GetInstance() == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand is FindInterfaceGeo)
				((FindInterfaceGeo)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).NavigateScrewChannelSelection(false);
		}

		// forward to command implementation
		private void buttonChannelsNext_Click(object sender, EventArgs e)
		{
			if (valneVex.Commands.CommandHandler.GetInstance() == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand is FindInterfaceGeo)
				((FindInterfaceGeo)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).NavigateScrewChannelSelection(true);
		}


		// forward to command implementation
		private void buttonPlanesPrev_Click(object sender, EventArgs e)
		{
			if (valneVex.Commands.CommandHandler.GetInstance() == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand == null) return;
			// Plane navigation reaches only a FindInterfaceGeo_Plane command.
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand is FindInterfaceGeo_Plane)
				((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).NavigatePlaneBoundarySelection(false);
		}

		// forward to command implementation
		private void buttonPlanesNext_Click(object sender, EventArgs e)
		{
			if (valneVex.Commands.CommandHandler.GetInstance() == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand is FindInterfaceGeo_Plane)
				((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).NavigatePlaneBoundarySelection(true);
		}


		// forward to command implementation
		private void buttonCornersPrev_Click(object sender, EventArgs e)
		{
			if (valneVex.Commands.CommandHandler.GetInstance() == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand == null) return;
			// Corner navigation reaches only a FindInterfaceGeo_Corner command.
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand is FindInterfaceGeo_Corner)
				((FindInterfaceGeo_Corner)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).NavigateCornerSelection(false);
		}

		// forward to command implementation
		private void buttonCornersNext_Click(object sender, EventArgs e)
		{
			if (valneVex.Commands.CommandHandler.GetInstance() == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand is FindInterfaceGeo_Corner)
				((FindInterfaceGeo_Corner)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).NavigateCornerSelection(true);
		}
		#endregion // buttons

		#region numeric inputs
		// forward numeric to command implementation and scene objects
		private void mCustomUpDownXYOffset_ValueChangedEvent()
		{
			// While mDisableXYOffset_ValueChanged is set, the code can load a value into the
			// control without it being written back to a boundary.
			if (mDisableXYOffset_ValueChanged) return;

			if (customUpDownXYOffset == null) return;

			if (valneVex.Commands.CommandHandler.GetInstance() == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand == null) return;

			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand is FindInterfaceGeo_Plane)
			{
				// A boundary being drawn takes priority and is always written; otherwise a
				// selected boundary is written only when the value differs, so loading the same
				// value into the control does not assign the property again.
				if (((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentDrawnPlaneBoundary != null)
					((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentDrawnPlaneBoundary.XYOffset = (double)customUpDownXYOffset.Value;
				else if (((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentSelectedPlaneBoundary != null)
				{
					if (((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentSelectedPlaneBoundary.XYOffset != (double)customUpDownXYOffset.Value)
						((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentSelectedPlaneBoundary.XYOffset = (double)customUpDownXYOffset.Value;
				}
			}

		}

		private void mCustomUpDownPlaneCategory_ValueChangedEvent()
		{
			// Same flag, priority and compare-before-write rules as the XY offset, with the
			// control value cast to int.
			if (mDisablePlaneCategory_ValueChanged) return;

			if (customUpDownPlaneCategory == null) return;

			if (valneVex.Commands.CommandHandler.GetInstance() == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand == null) return;

			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand is FindInterfaceGeo_Plane)
			{
				if (((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentDrawnPlaneBoundary != null)
					((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentDrawnPlaneBoundary.Category = (int)customUpDownPlaneCategory.Value;
				else if (((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentSelectedPlaneBoundary != null)
				{
					if (((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentSelectedPlaneBoundary.Category != (int)customUpDownPlaneCategory.Value)
						((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentSelectedPlaneBoundary.Category = (int)customUpDownPlaneCategory.Value;
				}
			}
		}
		#endregion // numeric inputs


		// forward boundary-type to command implementation and scene objects
		private void comboBoxBoundaryType_SelectedValueChanged(object sender, EventArgs e)
		{
			// Same pattern again; the boundary type is written as the text of the combo box's
			// SelectedItem.
			if (mDisableBoundaryType_ValueChanged) return;

			if (comboBoxBoundaryType == null) return;

			if (valneVex.Commands.CommandHandler.GetInstance() == null) return;
			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand == null) return;

			if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand is FindInterfaceGeo_Plane)
			{
				if (((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentDrawnPlaneBoundary != null)
					((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentDrawnPlaneBoundary.BoundaryType = comboBoxBoundaryType.SelectedItem.ToString();
				else if (((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentSelectedPlaneBoundary != null)
				{
					if (((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentSelectedPlaneBoundary.BoundaryType != comboBoxBoundaryType.SelectedItem.ToString())
						((FindInterfaceGeo_Plane)valneVex.Commands.CommandHandler.GetInstance().CurrentCommand).CurrentSelectedPlaneBoundary.BoundaryType = comboBoxBoundaryType.SelectedItem.ToString();
				}
			}			
		}

		/// <summary>
		/// Decides which plane and corner control groups can be used, from the active tab,
		/// mSelectedScrewChannel and the current command; called after every channel or corner
		/// update.
		/// </summary>
		private void setModePlanesCorners()
		{
			if (mSelectedScrewChannel != null)
			{
				// Counts are refreshed whenever a channel is selected, whatever the tab; with no
				// channel the labels keep their previous text.
				labelPlanesCount.Text = mSelectedScrewChannel.PlaneCount.ToString();
				labelCornersCount.Text = mSelectedScrewChannel.CornerCount.ToString();
			}

			// On the Planes tab, navigation needs a channel with no external geometry and at least
			// one plane boundary; if any check fails, the groups keep whatever state they had.
			if (tabControlExplicit.SelectedTab.Name == tabPageExplicitPlane.Name)
			{
				if (mSelectedScrewChannel != null)
					if (mSelectedScrewChannel.ExternalGeometry == null)
						if (mSelectedScrewChannel.GetAllPlaneBoundaries().Length > 0)
						{
							Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelPlanes, true);
							buttonPlanesPrev.Enabled = true;
							buttonPlanesNext.Enabled = true;

							// The three editing groups are first disabled, then enabled only when
							// the current command is a FindInterfaceGeo_Plane with a selected
							// boundary: moving between boundaries needs only that some exist,
							// editing needs one selected.
							Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelPlaneBoundaryType, false);
							Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelXYOffset, false);
							Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelCategory, false);

							if (valneVex.Commands.CommandHandler.GetInstance() != null)
								if (valneVex.Commands.CommandHandler.GetInstance().CurrentCommand != null)
								{
									FindInterfaceGeo_Plane command = valneVex.Commands.CommandHandler.GetInstance().CurrentCommand as FindInterfaceGeo_Plane;

									if (command != null)
										if (command.CurrentSelectedPlaneBoundary != null)
										{
											Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelPlaneBoundaryType, true);
											Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelXYOffset, true);
											Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelCategory, true);
										}
								}
						}
			}
			else
			{
				// disabled if other tab than Planes is seleted in the panel
				Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelPlanes, false);

				// Leaving the Planes tab also disables the editing groups, so no boundary values
				// can be changed from another tab.
				Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelPlaneBoundaryType, false);
				Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelXYOffset, false);
				Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelCategory, false);
			}

			// Corner navigation uses the same three conditions as planes, with corners counted
			// instead of plane boundaries.
			if (tabControlExplicit.SelectedTab.Name == tabPageExplicitCorner.Name)
			{
				if (mSelectedScrewChannel != null)
					if (mSelectedScrewChannel.ExternalGeometry == null)
						if (mSelectedScrewChannel.GetAllCorners().Length > 0)
						{
							Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelCorners, true);
							buttonCornersPrev.Enabled = true;
							buttonCornersNext.Enabled = true;
						}
			}
			else
			{
				// disabled if other tab than Corners is seleted in the panel
				Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(CustomTableLayoutPanelCorners, false);
			}
		}

		#region MODE EXPLICIT / EXTERNAL
		private void tabControlExplicit_Selected(object sender, TabControlEventArgs e)
		{
			// A tab change starts the command that belongs to the new tab.
			CallTabExplicitModeEvent();
		}

		private void radioButtonExplicit_Click(object sender, EventArgs e)
		{
			// Both radio buttons go to the same method, which reads their Checked state instead of
			// relying on which one sent the event.
			this.CallTabInterfaceGeometryEvent();
		}

		private void radioButtonExternal_Click(object sender, EventArgs e)
		{
			this.CallTabInterfaceGeometryEvent();
		}

		/// <summary>
		/// Switches the panel between explicit and external mode: rows 4 and 5 of the
		/// interface-type table are shown one at a time, row 4 for explicit and row 5 for external,
		/// with layout suspended so both changes are laid out together.
		/// </summary>
		private void CallTabInterfaceGeometryEvent()
		{
			CustomTableLayoutPanelInterfaceType.SuspendLayoutMode();

			if (radioButtonExplicit.Checked)
			{
				CallTabExplicitModeEvent();
				ControlUtil.SetTableRowVisibilityFullPercent(CustomTableLayoutPanelInterfaceType, 4, true);
				ControlUtil.SetTableRowVisibilityFullPercent(CustomTableLayoutPanelInterfaceType, 5, false);
			}
			else if (radioButtonExternal.Checked)
			{
				// External mode always starts the screw-channel command, whatever tab is selected.
				FindInterfaceGeo_ScrewChannel_CommandExe();
				ControlUtil.SetTableRowVisibilityFullPercent(CustomTableLayoutPanelInterfaceType, 4, false);
				ControlUtil.SetTableRowVisibilityFullPercent(CustomTableLayoutPanelInterfaceType, 5, true);
			}

			CustomTableLayoutPanelInterfaceType.ResumeLayoutMode();
		}

		#region methods to allow selection change from outside
		/// <summary>
		/// Lets outside code switch mode: setting Checked does not raise Click, so
		/// CallTabInterfaceGeometryEvent is called directly. UpdatePanel runs only in this explicit
		/// variant.
		/// </summary>
		private void SelectExplicitMode()
		{
			CustomTableLayoutPanelInterfaceType.SuspendLayoutMode();
			CustomTableLayoutPanelInterfaceGeometryExplicit.SuspendLayoutMode();
			CustomTableLayoutPanelInterfaceGeometryExternal.SuspendLayoutMode();

			radioButtonExplicit.Checked = true;
			radioButtonExternal.Checked = false;
			CallTabInterfaceGeometryEvent();
			UpdatePanel();

			CustomTableLayoutPanelInterfaceType.ResumeLayoutMode();
			CustomTableLayoutPanelInterfaceGeometryExplicit.ResumeLayoutMode();
			CustomTableLayoutPanelInterfaceGeometryExternal.ResumeLayoutMode();

		}

		/// <summary>
		/// External counterpart of SelectExplicitMode; it sets the radio buttons the other way
		/// round and does not call UpdatePanel.
		/// </summary>
		private void SelectExternalMode()
		{
			CustomTableLayoutPanelInterfaceType.SuspendLayoutMode();
			CustomTableLayoutPanelInterfaceGeometryExplicit.SuspendLayoutMode();
			CustomTableLayoutPanelInterfaceGeometryExternal.SuspendLayoutMode();

			radioButtonExplicit.Checked = false;
			radioButtonExternal.Checked = true;
			CallTabInterfaceGeometryEvent();

			CustomTableLayoutPanelInterfaceType.ResumeLayoutMode();
			CustomTableLayoutPanelInterfaceGeometryExplicit.ResumeLayoutMode();
			CustomTableLayoutPanelInterfaceGeometryExternal.ResumeLayoutMode();

		}
		#endregion // methods to allow selection change from outside

		private void CallTabExplicitModeEvent()
		{
			// Starts the explicit-mode command for the active tab only while the panel is visible
			// and explicit mode is checked. Planes and Corners start their own command only once a
			// channel is selected and otherwise fall back to the screw-channel command to pick
			// one; Thread always uses the screw-channel command.
			if ((this.Visible) && (radioButtonExplicit.Checked))
			{
				if (tabControlExplicit.SelectedTab.Name == tabPageExplicitPlane.Name)
				{
					if (mSelectedScrewChannel != null)
						FindInterfaceGeo_Plane_CommandExe();
					else
						FindInterfaceGeo_ScrewChannel_CommandExe();
				}
				else if (tabControlExplicit.SelectedTab.Name == tabPageExplicitCorner.Name)
				{
					if (mSelectedScrewChannel != null)
						FindInterfaceGeo_Corner_CommandExe();
					else
						FindInterfaceGeo_ScrewChannel_CommandExe();
				}
				else if (tabControlExplicit.SelectedTab.Name == tabPageExplicitThread.Name)
				{
					FindInterfaceGeo_ScrewChannel_CommandExe();
				}
			}
		}
		#endregion // MODE EXPLICIT/ EXTERNAL
		#region MODE EXTERNAL
		private void textBoxInterfaceGeometryExternalFile_TextChanged(object sender, EventArgs e)
		{

		}

		private void textBoxInterfaceGeometryExternalFile_MouseEnter(object sender, EventArgs e)
		{

			// Shows the whole file text as a tooltip. Any earlier tooltip is cleared and disposed
			// before a new one is made, so each mouse-enter keeps a single tooltip alive.
			TextBox textbox = sender as TextBox;
			if (textbox != null)
				if (textbox.Text.Length > 0)
				{
					if (toolTipTextbox != null)
					{
						toolTipTextbox.RemoveAll();
						toolTipTextbox.Dispose();
					}

					toolTipTextbox = ControlUtil.CreateCommonToolTip();
					toolTipTextbox.SetToolTip(textbox, textbox.Text);
				}

		}

		/// <summary>
		/// Removing geometry clears the file text and refreshes the name hint read back from the
		/// channel, then calls EnableExternalInterfaceGeometryControls with false as its second
		/// argument, where a successful load passes true.
		/// </summary>
		private void buttonInterfaceGeometryExternalRemove_Click(object sender, EventArgs e)
		{
			if (mSelectedScrewChannel != null) if (mSelectedScrewChannel.ExternalGeometry != null)
				{
					mSelectedScrewChannel.ExternalGeometry = null;
					textBoxInterfaceGeometryExternalFile.Text = string.Empty;

					// update Name hint
					labelScrewChannelNameHintValue.Text = mSelectedScrewChannel.NameHint;

					EnableExternalInterfaceGeometryControls(true, false);
				}
		}

		private void buttonInterfaceGeometryExternalView_Click(object sender, EventArgs e)
		{
			if (mSelectedScrewChannel != null)
				if (mSelectedScrewChannel.ExternalGeometry != null)
					if (mSelectedScrewChannel.ExternalGeometry.Mesh != null)
					{
						// The using blocks dispose both the dialog and the icon handle once the
						// modal dialog closes; nothing opens unless the channel has a mesh.
						using (var dialog = new ModelViewDialog(mSelectedScrewChannel.ExternalGeometry.Mesh, false, false))
						{
							using (valneVex.Globals.SetFormIcon(dialog, "ZoomAll.bmp"))
								DialogUtil.ShowModalDialog(dialog, this);
						}
					}
		}

		/// <summary>
		/// Loads a geometry file into the selected channel. The start folder is the first existing
		/// directory in this order: the last-used folder, the implantinterfacespath setting,
		/// testData\Objects relative to the executable, then the startup path.
		/// </summary>
		private void buttonInterfaceGeometryExternalFile_Click(object sender, EventArgs e)
		{
			if (mSelectedScrewChannel != null)
				using (OpenFileDialogGeometry dialog = new OpenFileDialogGeometry())
				{
					using (Icon icon = GraphicsUtil.ImageToIcon(PathUtil.GetBitmap("..\\..\\config\\Images\\", valneVex.Globals.imageButtonOpen, true)))
					{
						dialog.Icon = icon;

						dialog.StartLocation = CustomControls.Controls.AddonWindowLocation.Parent;
						dialog.DefaultViewMode = CustomControls.OS.FolderViewMode.Details;
						dialog.OpenDialog.Multiselect = false;
						dialog.OpenDialog.RestoreDirectory = true;
						dialog.OpenDialog.AddExtension = true;
						dialog.OpenDialog.Filter = qualaRen.Globals.InterfaceGeoFileFilter();

						// The filter index stored after an earlier load is brought back; with none
						// stored it defaults to 1, the first filter, because OpenFileDialog counts
						// FilterIndex from 1.
						if (AppGlobals.Instance().GetValue("lastUsedInterfaceGeometryFilter") != null)
							dialog.OpenDialog.FilterIndex = (int)AppGlobals.Instance().GetValue("lastUsedInterfaceGeometryFilter");
						else dialog.OpenDialog.FilterIndex = 1;

						string lastUsedFolder = AppGlobals.Instance().GetValue("lastUsedInterfaceGeometryFolder") as string;
						if ((lastUsedFolder != null) && Directory.Exists(lastUsedFolder))
						{
							dialog.OpenDialog.InitialDirectory = lastUsedFolder;
						}
						else
						{
							string interfacesPath = AppGlobals.Instance().GetValue("implantinterfacespath") as string;
							if ((interfacesPath != null) && Directory.Exists(interfacesPath))
							{
								dialog.OpenDialog.InitialDirectory = interfacesPath;
							}
							else
							{
								string testDataPath = PathUtil.GetCombinedPath(Application.ExecutablePath, "..\\..\\testData\\Objects");
								if ((testDataPath != null) && Directory.Exists(testDataPath))
								{
									dialog.OpenDialog.InitialDirectory = testDataPath;
								}
								else dialog.OpenDialog.InitialDirectory = Application.StartupPath;
							}
						}
						// Errors from the dialog or from reading the file are shown in a localized
						// error box. The folder and filter are saved before the Part is built, so
						// they persist even when loading throws, while the channel's geometry
						// changes only after construction succeeds.
						try
						{
							// dialog style usage
							DialogUtil.ShowModalDialog(dialog, (Form)qualaRen.Globals.GetApplicationForm().OperationWindow);
							((WeifenLuo.WinFormsUI.Docking.DockContent)qualaRen.Globals.GetApplicationForm().OperationWindow).Activate();

							// store filename
							if (dialog.FileOK)
							{
								// The folder and filter are saved in AppGlobals so the next open
								// starts where this one ended.
								AppGlobals.Instance().SetValue("lastUsedInterfaceGeometryFolder", Path.GetDirectoryName(dialog.OpenDialog.FileName));
								AppGlobals.Instance().SetValue("lastUsedInterfaceGeometryFilter", dialog.OpenDialog.FilterIndex);

								Part tempGeometry = new Part(dialog.OpenDialog.FileName);

								if (tempGeometry != null)
								{
									mSelectedScrewChannel.ExternalGeometry = tempGeometry;

									// update Name hint
									labelScrewChannelNameHintValue.Text = mSelectedScrewChannel.NameHint;

									// The text box gets the Part's Name, and the mouse-enter
									// tooltip shows that text.
									textBoxInterfaceGeometryExternalFile.Text = tempGeometry.Name;
									EnableExternalInterfaceGeometryControls(true, true);
								}
							}

						}
						catch (Exception ex)
						{
							LocString locString_MessageboxTitle = new LocString("Msg_Title_Error", "Error");
							valneVex.Globals.ShowMessageBox(ex.Message, locString_MessageboxTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
		}

		/// <summary>
		/// Moves or turns the external geometry: moves use navigationPanel's IncrementOffset and
		/// rotations its IncrementAngle, each multiplied by factor; an offset increment of 0.5 with
		/// factor 2 passes 1.0. Other NavigationDir values are ignored.
		/// </summary>
		private void ExtGeoNavigationAction(NavigationDir nav, double factor)
		{
			if (mSelectedScrewChannel == null)
				return;

			if (mSelectedScrewChannel.ExternalGeometry == null)
				return;

			switch (nav)
			{
				case NavigationDir.eMoveZpos:
					mSelectedScrewChannel.MoveExternalGeometry(ScrewChannel.MoveMode.eMoveZpos, (double)navigationPanel.IncrementOffset * factor);
					break;

				case NavigationDir.eMoveZneg:
					mSelectedScrewChannel.MoveExternalGeometry(ScrewChannel.MoveMode.eMoveZneg, (double)navigationPanel.IncrementOffset * factor);
					break;

				case NavigationDir.eRotaZcw:
					mSelectedScrewChannel.MoveExternalGeometry(ScrewChannel.MoveMode.eRotaZcw, (double)navigationPanel.IncrementAngle * factor);
					break;

				case NavigationDir.eRotaZccw:
					mSelectedScrewChannel.MoveExternalGeometry(ScrewChannel.MoveMode.eRotaZccw, (double)navigationPanel.IncrementAngle * factor);
					break;
			}
		}

		/// <summary>
		/// No handling is needed here because ExtGeoNavigationAction reads the current increments
		/// from navigationPanel on each move.
		/// </summary>
		private void ExtGeoIncrement_ValueChangedEvent(IncrementType inc, double val)
		{
		}

		/// <summary>
		/// Reset is passed to the channel's RepositionExternalGeometry and does nothing without
		/// external geometry.
		/// </summary>
		private void ExtGeoNavigationReset()
		{
			if (mSelectedScrewChannel == null)
				return;

			if (mSelectedScrewChannel.ExternalGeometry == null)
				return;

			mSelectedScrewChannel.RepositionExternalGeometry();
		}

		/// <summary>
		/// Unlike the explicit-mode offset, this value goes straight to the screw channel, with no
		/// command and no disable flag.
		/// </summary>
		private void ExtGeoXYOffset_ValueChanged()
		{
			if (customUpDownExtGeoXYOffset == null)
				return;

			if (mSelectedScrewChannel == null)
				return;

			if (mSelectedScrewChannel.ExternalGeometry == null)
				return;

			mSelectedScrewChannel.ExternalGeometryXYOffset = (double)customUpDownExtGeoXYOffset.Value;
		}

		/// <summary>
		/// Runs a translate command for the external geometry. mCmd keeps the command so
		/// ExtGeo_CommandEnded can recognize it; the panel is disabled only when CommandExe returns
		/// true, so a rejected command leaves the panel usable.
		/// </summary>
		private void ExtGeoAOATranslation_Click(object sender, EventArgs e)
		{
			// execute
			if (mSelectedPart == null)
				return;

			if (mSelectedScrewChannel == null)
				return;

			if (mSelectedScrewChannel.ExternalGeometry == null)
				return;

			mCmd = new TranslateExtGeoToScrewchannel(mSelectedPart, mSelectedScrewChannel);
			if (mCmd == null)
				return;

			mCmd.CommandEnded += new Command.CommandEndedHandler(ExtGeo_CommandEnded);

			if (valneVex.Commands.CommandHandler.GetInstance() != null)
				if (valneVex.Commands.CommandHandler.GetInstance().CommandExe(mCmd))
					EnablePanel(false);
		}

		/// <summary>
		/// Chooses a rotate command from the split button's current mode; lowercasing the ID makes
		/// the match ignore case, and an unknown mode returns without starting a command.
		/// </summary>
		private void ExtGeoAOARotation_Click(object sender, EventArgs e)
		{
			// execute
			if (sender == null)
				return;

			valneVex.External.Components.SplitButton splitButton = sender as valneVex.External.Components.SplitButton;
			if (splitButton == null)
				return;
			string cModusID = splitButton.GetCurrentModusIdentifier().ToLowerInvariant();

			switch (cModusID)
			{
				case "rotateonaxispoint":
					{
						// Same run-and-disable sequence as translation, with the point-based
						// rotate command.
						mCmd = new RotatePointExtGeoToScrewchannel(mSelectedPart, mSelectedScrewChannel);
						if (mCmd == null)
							return;

						mCmd.CommandEnded += new Command.CommandEndedHandler(ExtGeo_CommandEnded);

						if (valneVex.Commands.CommandHandler.GetInstance() != null)
							if (valneVex.Commands.CommandHandler.GetInstance().CommandExe(mCmd))
								EnablePanel(false);
						break;
					}

				case "rotateonaxisplane":
					{
						// Same sequence with the plane-based rotate command.
						mCmd = new RotatePlaneExtGeoToScrewchannel(mSelectedPart, mSelectedScrewChannel);
						if (mCmd == null)
							return;

						mCmd.CommandEnded += new Command.CommandEndedHandler(ExtGeo_CommandEnded);

						if (valneVex.Commands.CommandHandler.GetInstance() != null)
							if (valneVex.Commands.CommandHandler.GetInstance().CommandExe(mCmd))
								EnablePanel(false);

						break;
					}

				default:
					{
						return; // unknown modus
					}
			}


		}

		/// <summary>
		/// Reacts only to the command held in mCmd, so an older command that mCmd has since
		/// replaced does not re-enable the panel.
		/// </summary>
		private void ExtGeo_CommandEnded(Command which)
		{
			if (which == null)
				return;

			if (which != null)
				if (which == mCmd)
				{
					// Removing a new delegate works because delegates are compared by target and
					// method; removing it keeps a reused command from calling this handler twice.
					which.CommandEnded -= new Command.CommandEndedHandler(ExtGeo_CommandEnded);
					// Undoes the EnablePanel(false) from the click handlers once the command ends.
					EnablePanel(true);
				}
		}
		#endregion // MODE EXTERNAL
	}
}

/*
 * Keeps an interface-geometry panel in step with the screw channel selected on a part, and writes
 * the user's edits back to that channel. UpdateFromCachedContext attaches the control events to
 * their handlers and sets IsActive. UpdateFromSelectedScrewChannel switches which channel's
 * ObjectAdded and ObjectRemoved events the panel listens to, then refills the diameter, index,
 * thread and explicit or external geometry controls. Thread choices are read from an XML file into
 * comboBoxThread, and the thread handlers copy the chosen thread and its offsets onto the channel.
 * While the panel fills its own controls it raises isInBuildMode, so handlers that check it do not
 * push those values back to the channel; the mDisable…_ValueChanged flags are raised the same way
 * around plane field resets.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using Sylenix.Dental;
using Sylenix.Geo;
using qualaRen.Commands;
using valneVex.Components;
using valneVex.Settings.Panels;
using WeifenLuo.WinFormsUI.Docking;

namespace qualaRen.Operations
{
    public partial class OperationFeatureDetection_InterfaceGeometryPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Attaches the panel's handlers to its controls and then records the active state. Each
        /// control is null-checked on its own, so a control that was never created is skipped
        /// rather than failing the whole method.
        /// </summary>
        public void UpdateFromCachedContext(bool active)
        {
            if (this.tabControlExplicit != null)
            {
                this.tabControlExplicit.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlExplicit_Selected);
            }
            if (this.customNumericUpDownControlThreadOffsetBegin != null)
            {
                this.customNumericUpDownControlThreadOffsetBegin.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ThreadOffsetBegin_ValueChangedEvent);
            }
            if (this.customNumericUpDownControlThreadOffsetEnd != null)
            {
                this.customNumericUpDownControlThreadOffsetEnd.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ThreadOffsetEnd_ValueChangedEvent);
            }
            if (this.labelContentChannelsSelected != null)
            {
                this.labelContentChannelsSelected.Click += new System.EventHandler(this.labelContentChannelsSelected_Click);
            }
            if (this.buttonChannelsPrev != null)
            {
                this.buttonChannelsPrev.Click += new System.EventHandler(this.buttonChannelsPrev_Click);
            }
            if (this.buttonChannelsNext != null)
            {
                this.buttonChannelsNext.Click += new System.EventHandler(this.buttonChannelsNext_Click);
            }
            if (this.radioButtonExplicit != null)
            {
                this.radioButtonExplicit.Click += new System.EventHandler(this.radioButtonExplicit_Click);
            }
            if (this.radioButtonExternal != null)
            {
                this.radioButtonExternal.Click += new System.EventHandler(this.radioButtonExternal_Click);
            }

            if (this.comboBoxThread != null)
            {
                this.comboBoxThread.SelectedValueChanged += new System.EventHandler(comboBoxThread_SelectedValueChanged);
            }
            if (this.checkBoxThread != null)
            {
                this.checkBoxThread.CheckedChanged += new System.EventHandler(checkBoxThread_CheckedChanged);
            }
            if (this.buttonPlanesPrev != null)
            {
                this.buttonPlanesPrev.Click += new System.EventHandler(this.buttonPlanesPrev_Click);
            }
            if (this.buttonPlanesNext != null)
            {
                this.buttonPlanesNext.Click += new System.EventHandler(this.buttonPlanesNext_Click);
            }
            if (this.buttonCornersPrev != null)
            {
                this.buttonCornersPrev.Click += new System.EventHandler(this.buttonCornersPrev_Click);
            }
            if (this.buttonCornersNext != null)
            {
                this.buttonCornersNext.Click += new System.EventHandler(this.buttonCornersNext_Click);
            }
            if (this.trackBarMeshRoughness != null)
            {
                this.trackBarMeshRoughness.ValueChanged += new System.EventHandler(this.trackBarMeshRoughness_ValueChanged);
            }

            // The external-file text box gets two handlers, TextChanged and MouseEnter, each under
            // its own null check.
            if (this.textBoxInterfaceGeometryExternalFile != null)
            {
                this.textBoxInterfaceGeometryExternalFile.TextChanged += new System.EventHandler(this.textBoxInterfaceGeometryExternalFile_TextChanged);
            }
            if (this.textBoxInterfaceGeometryExternalFile != null)
            {
                this.textBoxInterfaceGeometryExternalFile.MouseEnter += new System.EventHandler(this.textBoxInterfaceGeometryExternalFile_MouseEnter);
            }
            if (this.buttonInterfaceGeometryExternalRemove != null)
            {
                this.buttonInterfaceGeometryExternalRemove.Click += new System.EventHandler(this.buttonInterfaceGeometryExternalRemove_Click);
            }
            if (this.buttonInterfaceGeometryExternalView != null)
            {
                this.buttonInterfaceGeometryExternalView.Click += new System.EventHandler(this.buttonInterfaceGeometryExternalView_Click);
            }
            if (this.buttonInterfaceGeometryExternalFile != null)
            {
                this.buttonInterfaceGeometryExternalFile.Click += new System.EventHandler(this.buttonInterfaceGeometryExternalFile_Click);
            }
            if (this.customUpDownExtGeoXYOffset != null)
            {
                this.customUpDownExtGeoXYOffset.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(ExtGeoXYOffset_ValueChanged);
            }
            if (this.customUpDownShortestCylinder != null)
            {
                this.customUpDownShortestCylinder.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(mCustomUpDownShortestCylinder_ValueChangedEvent);
            }
            if (this.customUpDownXYOffset != null)
            {
                this.customUpDownXYOffset.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(mCustomUpDownXYOffset_ValueChangedEvent);
            }
            if (this.customUpDownPlaneCategory != null)
            {
                this.customUpDownPlaneCategory.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(mCustomUpDownPlaneCategory_ValueChangedEvent);
            }
            if (this.comboBoxBoundaryType != null)
            {
                this.comboBoxBoundaryType.SelectedValueChanged += new System.EventHandler(this.comboBoxBoundaryType_SelectedValueChanged);
            }
            // One null check covers all three navigation events. Direction, increment-type and
            // reset are routed to the ExtGeo handlers, so no part of the navigation panel is wired
            // when it is null.
            if (this.navigationPanel != null)
            {
                this.navigationPanel.NavigationDirEvent += new qualaRen.Components.NavigationPanel.NavigationDirEventHandler(ExtGeoNavigationAction);
                this.navigationPanel.IncrementTypeEvent += new qualaRen.Components.NavigationPanel.IncrementTypeEventHandler(ExtGeoIncrement_ValueChangedEvent);
                this.navigationPanel.ResetEvent += new qualaRen.Components.NavigationPanel.ResetEventHandler(ExtGeoNavigationReset);
            }

            if (this.buttonAOATranslation != null)
            {
                // This button runs the translation handler, and buttonAOARotation below runs the
                // rotation handler.
                this.buttonAOATranslation.Click += new System.EventHandler(ExtGeoAOATranslation_Click);
            }
            if (this.buttonAOARotation != null)
            {
                this.buttonAOARotation.Click += new System.EventHandler(ExtGeoAOARotation_Click);
            }
            // IsActive is assigned only after every available handler has been attached.
            this.IsActive = active;

        }

        /// <summary>
        /// Does nothing unless mAllowPlaneDetectFunctionality is true. Otherwise it defers to
        /// setModePlanesCorners, exactly as SetCornerMode below does.
        /// </summary>
        private void SetPlaneBoundaryMode(bool set)
        {
            if (!this.mAllowPlaneDetectFunctionality)
                return;

            setModePlanesCorners();
        }

        /// <summary>
        /// Same guard and the same call as SetPlaneBoundaryMode, so plane mode and corner mode both
        /// end in setModePlanesCorners.
        /// </summary>
        private void SetCornerMode(bool set)
        {
            if (!this.mAllowPlaneDetectFunctionality)
                return;
            setModePlanesCorners();
        }

        /// <summary>
        /// Rounds decValue and writes it to a text box with exactly decPlaces fraction digits.
        /// decimal.Round rounds a midpoint to even, so 2.345 at 2 places becomes 2.34, shown as
        /// "2.34"; 1.5 at 2 places is padded to "1.50". A negative decPlaces makes decimal.Round
        /// throw before any text is set.
        /// </summary>
        private void SetTextFromNumVal(decimal decValue, int decPlaces, CustomTextBox textBox)
        {
            decimal roundValue = decimal.Round(decValue, decPlaces);
            if (decPlaces > 0)
            {
                // Builds a pattern of "0." followed by one "0" per place, so 3 places gives
                // "0.000". That always prints at least one integer digit and pads the fraction
                // with zeros. The separator comes from the current culture.
                string strFormat = "0.";
                for (int acc = 0; acc < decPlaces; ++acc)
                {
                    strFormat += "0";
                }
                textBox.Text = roundValue.ToString(strFormat);
            }
            else
                textBox.Text = roundValue.ToString();
        }

        /// <summary>
        /// Same rounding and formatting as the CustomTextBox overload, but the result goes to a
        /// Label.
        /// </summary>
        private void SetTextFromNumVal(decimal decValue, int decPlaces, Label label)
        {
            decimal roundValue = decimal.Round(decValue, decPlaces);
            if (decPlaces > 0)
            {
                string strFormat = "0.";
                for (int acc = 0; acc < decPlaces; ++acc)
                {
                    strFormat += "0";
                }
                label.Text = roundValue.ToString(strFormat);
            }
            else
                label.Text = roundValue.ToString();
        }

        //==============================================================
        // Navigation

        private void SelectFirstScrewChannel()
        {
            // Selects the part's first screw channel, in both the panel field and the current
            // command. It only acts when a part is selected, a command handler exists, the part
            // has at least one channel and the current command is a FindInterfaceGeo_ScrewChannel;
            // in any other case nothing changes.
            if (this.mSelectedPart != null && this.mSelectedPart.Part != null)
            {
                if (valneVex.Commands.CommandHandler.GetInstance() == null)
                    return;
                if (this.mSelectedPart.Part.CountScrewChannels() > 0 && valneVex.Commands.CommandHandler.GetInstance().CurrentCommand != null)
                {
                    // The array is still checked for null and empty even though CountScrewChannels
                    // was positive.
                    Sylenix.Dental.ScrewChannel[] screwChannels = this.mSelectedPart.Part.GetAllScrewChannels();
                    if (screwChannels != null && screwChannels.Length > 0)
                    {
                        FindInterfaceGeo_ScrewChannel cmd = valneVex.Commands.CommandHandler.GetInstance().CurrentCommand as FindInterfaceGeo_ScrewChannel;
                        if (cmd != null)
                        {
                            this.mSelectedScrewChannel = screwChannels[0];
                            cmd.SelectScrewChannel(screwChannels[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles objects added to the watched channel. The types are compared exactly with
        /// GetType() == typeof, so an instance of a subclass of MillBoundary or
        /// ImplantInterfaceCorner does not match either branch. A matching plane or corner makes
        /// its section editable, enables its prev and next buttons, and refreshes its count.
        /// UpdatePanel runs for every added object, matched or not.
        /// </summary>
        public void mSelectedScrewChannel_ObjectAdded(object sender, object obj)
        {
            if (obj.GetType() == typeof(MillBoundary))
            {
                valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.CustomTableLayoutPanelPlanes, true);
                this.buttonPlanesPrev.Enabled = true;
                this.buttonPlanesNext.Enabled = true;
                if (this.mSelectedScrewChannel != null)
                {
                    this.labelPlanesCount.Text = this.mSelectedScrewChannel.PlaneCount.ToString();
                }
            }
            if (obj.GetType() == typeof(ImplantInterfaceCorner))
            {
                valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.CustomTableLayoutPanelCorners, true);
                this.buttonCornersPrev.Enabled = true;
                this.buttonCornersNext.Enabled = true;
                if (this.mSelectedScrewChannel != null)
                {
                    this.labelCornersCount.Text = this.mSelectedScrewChannel.CornerCount.ToString();
                }
            }
            this.UpdatePanel();
        }

        /// <summary>
        /// Handles objects removed from the watched channel. A removed plane or corner clears that
        /// section's selection by passing null, and UpdatePanel runs for any removed object.
        /// </summary>
        public void mSelectedScrewChannel_ObjectRemoved(object sender, object obj)
        {
            if (obj.GetType() == typeof(MillBoundary))
            {
                this.UpdateFromSelectedPlaneBoundary(null);
            }
            if (obj.GetType() == typeof(ImplantInterfaceCorner))
            {
                this.UpdateFromSelectedCorner(null);
            }
            this.UpdatePanel();
        }

        /// <summary>
        /// Switches the panel to a new screw channel, or to none when null is passed. isInBuildMode
        /// is raised first, so the resets below (unchecking the thread box, clearing the combo,
        /// zeroing the offsets) are not written back to a channel by handlers that check the flag.
        /// If the current command is a FindInterfaceGeo, its cache is cleared before anything else
        /// changes.
        /// </summary>
        private void UpdateFromSelectedScrewChannel(ScrewChannel screwChannel)
        {
            this.isInBuildMode = true;
            if (valneVex.Commands.CommandHandler.GetInstance() != null && valneVex.Commands.CommandHandler.GetInstance().CurrentCommand != null)
            {
                qualaRen.Commands.FindInterfaceGeo findInterfaceGeo = valneVex.Commands.CommandHandler.GetInstance().CurrentCommand as qualaRen.Commands.FindInterfaceGeo;
                if (findInterfaceGeo != null)
                    findInterfaceGeo.ClearCache();
            }

            this.EnableInterfaceGeometryControls(screwChannel != null);

            // Detaches from the previous channel before replacing it, so add and remove events
            // from a channel that is no longer shown stop reaching this panel. The -= with a new
            // delegate works because delegates compare equal when their target and method match.
            if (this.mSelectedScrewChannel != null)
            {
                this.mSelectedScrewChannel.ObjectAdded -= new ObjectAddedHandler(mSelectedScrewChannel_ObjectAdded);
                this.mSelectedScrewChannel.ObjectRemoved -= new ObjectRemovedHandler(mSelectedScrewChannel_ObjectRemoved);
            }

            this.mSelectedScrewChannel = screwChannel;

            if (this.mSelectedScrewChannel != null)
            {
                this.mSelectedScrewChannel.ObjectAdded += new ObjectAddedHandler(mSelectedScrewChannel_ObjectAdded);
                this.mSelectedScrewChannel.ObjectRemoved += new ObjectRemovedHandler(mSelectedScrewChannel_ObjectRemoved);
            }

            // Every field is reset to blank, zero or disabled first, so a null channel leaves the
            // panel empty. A non-null channel fills only what it provides.
            labelPlanesCount.Text = "0";
            labelCornersCount.Text = "0";

            this.labelContentChannelsSelected.Text = "";
            this.labelContentMinDiameter.Text = "";
            this.labelContentMaxDiameter.Text = "";
            this.labelScrewChannelNameHintValue.Text = "";

            this.checkBoxThread.Checked = false;
            this.checkBoxThread.Enabled = false;
            this.comboBoxThread.SelectedIndex = -1;
            this.comboBoxThread.Enabled = false;
            this.customNumericUpDownControlThreadOffsetBegin.Value = 0.0M;
            this.customNumericUpDownControlThreadOffsetBegin.Enabled = false;
            this.customNumericUpDownControlThreadOffsetEnd.Value = 0.0M;
            this.customNumericUpDownControlThreadOffsetEnd.Enabled = false;

            // When a channel is given, this reads mSelectedPart.PartToWorldTransformation, so a
            // part must already be selected. The diameters are scaled by that transform before
            // they are shown.
            if (screwChannel != null)
            {
                Matrix3d p2w = this.mSelectedPart.PartToWorldTransformation;
                decimal minDim = (decimal)screwChannel.GetScaledMinDiameter(p2w);
                decimal maxDim = (decimal)screwChannel.GetScaledMaxDiameter(p2w);

                this.SetTextFromNumVal(minDim, Globals.NrDecimalDigits(), this.labelContentMinDiameter);
                this.SetTextFromNumVal(maxDim, Globals.NrDecimalDigits(), this.labelContentMaxDiameter);

                // Shows the channel's 1-based position among the part's channels, matched by ID.
                // For example, IDs [7, 9, 12] with the selected ID 9 give "2". If no ID matches,
                // the label keeps the empty text set above.
                Sylenix.Dental.ScrewChannel[] screwChannels = this.mSelectedPart.Part.GetAllScrewChannels();
                if (screwChannels != null)
                {
                    int scrIdx = 1;
                    foreach (Sylenix.Dental.ScrewChannel scr in screwChannels)
                    {
                        if (scr.ID == screwChannel.ID)
                        {
                            this.labelContentChannelsSelected.Text = scrIdx.ToString();
                            break;
                        }
                        scrIdx++;
                    }
                }

                this.labelScrewChannelNameHintValue.Text = screwChannel.NameHint;

                // Plane and corner prev/next buttons are only set for a channel without external
                // geometry, each enabled when its count is above zero. A channel with external
                // geometry leaves these buttons as they were.
                if (screwChannel.ExternalGeometry == null)
                {
                    this.buttonPlanesPrev.Enabled = screwChannel.PlaneCount > 0;
                    this.buttonPlanesNext.Enabled = screwChannel.PlaneCount > 0;
                    this.buttonCornersPrev.Enabled = screwChannel.CornerCount > 0;
                    this.buttonCornersNext.Enabled = screwChannel.CornerCount > 0;
                }

                // The thread check box is enabled for any channel. The combo and offset controls
                // are enabled only when the channel already has a thread.
                this.checkBoxThread.Enabled = true;
                ScrewChannelThread screwChannelThread = this.mSelectedScrewChannel.Thread;
                if (screwChannelThread != null)
                {
                    this.checkBoxThread.Checked = true;
                    this.comboBoxThread.Enabled = true;
                    // Selects the combo entry whose Name matches the channel's thread, or adds the
                    // thread to the list if no entry matches.
                    this.SetThreadFromScrewChannel(screwChannelThread);

                    this.customNumericUpDownControlThreadOffsetBegin.Value = (decimal)this.mSelectedScrewChannel.ThreadStartOffset;
                    this.customNumericUpDownControlThreadOffsetBegin.Enabled = true;
                    this.customNumericUpDownControlThreadOffsetEnd.Value = (decimal)this.mSelectedScrewChannel.ThreadEndOffset;
                    this.customNumericUpDownControlThreadOffsetEnd.Enabled = true;
                }
            }
            else
            {
                this.buttonPlanesPrev.Enabled = false;
                this.buttonPlanesNext.Enabled = false;
                this.buttonCornersPrev.Enabled = false;
                this.buttonCornersNext.Enabled = false;

                // With no channel, all plane and corner navigation is disabled before
                // FindInterfaceGeo_ScrewChannel_CommandExe runs.
                FindInterfaceGeo_ScrewChannel_CommandExe();
            }
            this.UpdatePanel();

            // Channel prev/next buttons depend only on whether the part has any channels. They
            // stay enabled even when no channel is selected, so the user can still step to one.
            bool bNrChannelsChecked = false;
            if (this.mSelectedPart != null && this.mSelectedPart.Part != null)
                bNrChannelsChecked = this.mSelectedPart.Part.CountScrewChannels() != 0;
            this.buttonChannelsPrev.Enabled = bNrChannelsChecked;
            this.buttonChannelsNext.Enabled = bNrChannelsChecked;

            if (this.mSelectedScrewChannel != null)
            {
                // A channel with external geometry gets the external controls in active form.
                // Without external geometry, the external file row stays usable and explicit mode
                // is selected if it is not already checked.
                if (this.mSelectedScrewChannel.ExternalGeometry != null)
                {
                    EnableExternalInterfaceGeometryControls(true, true);
                }
                else
                {
                    EnableExternalInterfaceGeometryControls(true, false);
                    if (!this.radioButtonExplicit.Checked)
                        SelectExplicitMode();
                }
                this.CallTabExplicitModeEvent();
            }
            else
            {
                this.EnableExternalInterfaceGeometryControls(false, false);
            }

            // The build-mode flag is lowered only after all controls, including the external
            // geometry section, have been refilled.
            this.isInBuildMode = false;
        }

        /// <summary>
        /// Sets up the external-geometry controls for the current channel. The file text is cleared
        /// first and refilled only when geometry is active. The file row and its browse button are
        /// usable whenever functionality is enabled and a channel exists. The XY-offset row, the
        /// navigation panel and the remove and view buttons require isGeometryActive. When the
        /// channel actually has external geometry, its name and offset are loaded and external mode
        /// is selected.
        /// </summary>
        private void EnableExternalInterfaceGeometryControls(bool enableFunctionality, bool isGeometryActive)
        {
            this.textBoxInterfaceGeometryExternalFile.Text = string.Empty;

            if (enableFunctionality && this.mSelectedScrewChannel != null)
            {
                valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.CustomTableLayoutPanelInterfaceGeometryExternalFile, true);
                valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset, isGeometryActive);
                valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.navigationPanel, isGeometryActive);

                this.buttonInterfaceGeometryExternalRemove.Enabled = isGeometryActive;
                this.buttonInterfaceGeometryExternalView.Enabled = isGeometryActive;
                this.buttonInterfaceGeometryExternalFile.Enabled = true;

                if (isGeometryActive && this.mSelectedScrewChannel != null && this.mSelectedScrewChannel.ExternalGeometry != null)
                {
                    if (this.textBoxInterfaceGeometryExternalFile != null)
                        this.textBoxInterfaceGeometryExternalFile.Text = this.mSelectedScrewChannel.ExternalGeometry.Name;
                    if (this.customUpDownExtGeoXYOffset != null)
                        this.customUpDownExtGeoXYOffset.Value = (decimal)this.mSelectedScrewChannel.ExternalGeometryXYOffset;

                    this.SelectExternalMode();
                }

            }
            else
            {
                valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.CustomTableLayoutPanelInterfaceGeometryExternalFile, false);
                valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.CustomTableLayoutPanelInterfaceGeometryExternalXYOffset, false);
                valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.navigationPanel, false);
            }
            {
                // This unconditional block runs after either branch. Explicit mode is offered only
                // when no geometry is active and a channel exists, and in that case
                // setModePlanesCorners also runs.
                if (isGeometryActive || this.mSelectedScrewChannel == null)
                {
                    this.radioButtonExplicit.Enabled = false;
                }
                else
                {
                    this.radioButtonExplicit.Enabled = true;
                    this.setModePlanesCorners();
                }
            }

            // Finds the selected part's presentation in the scene; if there is no scene or it is
            // not a NestedPartPresentation, nothing changes. Active external geometry sets the
            // part's transparency to 0.6, otherwise it goes back to 0.0.
            NestedPartPresentation presentation = valneVex.Globals.GetCommandContext().Scene != null ? valneVex.Globals.GetCommandContext().Scene.GetPresentation(this.mSelectedPart) as NestedPartPresentation : null;
            if (presentation != null)
            {
                if (isGeometryActive)
                    presentation.Transparency = 0.6;
                else
                    presentation.Transparency = 0.0;
            }
        }

        /// <summary>
        /// Enables or disables both mode radio buttons and both geometry sections together. It then
        /// clears the plane and corner selections by passing null, so a switch of channel never
        /// keeps a stale plane or corner displayed.
        /// </summary>
        private void EnableInterfaceGeometryControls(bool enableFunctionality)
        {
            this.radioButtonExplicit.Enabled = enableFunctionality;
            this.radioButtonExternal.Enabled = enableFunctionality;
            valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.CustomTableLayoutPanelInterfaceGeometryExplicit, enableFunctionality);
            valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.CustomTableLayoutPanelInterfaceGeometryExternal, enableFunctionality);
            this.UpdateFromSelectedPlaneBoundary(null);
            this.UpdateFromSelectedCorner(null);
        }

        //======================================
        //           Thread Functions

        private void InitializeThreadData()
        {
            // Loads thread definitions from XML into comboBoxThread, with isInBuildMode raised
            // while the list is rebuilt. The combo is emptied before the file is looked up, so
            // when no file is found it stays empty.
            this.isInBuildMode = true;
            this.comboBoxThread.Items.Clear();
            XmlDocument xml = new XmlDocument();
            // With XmlResolver set to null, the loader does not resolve external references named
            // in the file.
            xml.XmlResolver = null;
            XmlNode root = null;

            Sylenix.Dental.AppGlobals appGlob = Sylenix.Dental.AppGlobals.Instance();
            string dirConfigPath = null;
            if (appGlob != null && appGlob.GetValue("configdbpath") != null)
                dirConfigPath = appGlob.GetValue("configdbpath") as string;
            string strInitThreadDefs = null;
            if (dirConfigPath != null)
                strInitThreadDefs = dirConfigPath + "/fmThreadDefinitions.xml";
            // Looks first at the configured "configdbpath" directory. If that directory is not
            // set, the path stays null and File.Exists returns false, so the next choice is a
            // config folder resolved from the executable path with "..\\..\\config\\".
            if (!System.IO.File.Exists(strInitThreadDefs))
                strInitThreadDefs = landaRex.PathUtil.GetCombinedPath(Application.ExecutablePath, "..\\..\\config\\") + "fmThreadDefinitions.xml";
            if (!System.IO.File.Exists(strInitThreadDefs))
                return;

            xml.Load(strInitThreadDefs);
            // Skips top-level nodes that have no children, such as an XML declaration, and takes
            // the first node that has children as the list of threads. If no such node exists, the
            // method returns.
            root = xml.FirstChild;
            while (root != null && !root.HasChildNodes) root = root.NextSibling;

            if (root == null)
                return;

            // Each element child of the root is one thread, and its own child elements (named attr
            // here, but they are elements, not XML attributes) give the fields. Unknown names are
            // ignored, and missing fields keep the defaults below. For example, an entry holding
            // only name "M2" and pitch "0.4" gives pitch 0.4, both diameters 1.0, 1 start and
            // clockwise.
            foreach (XmlNode thread in root.ChildNodes)
            {
                if (thread.NodeType == XmlNodeType.Element)
                {
                    string name = null;
                    double pitch = 1.0;
                    double coreDiameter = 1.0;
                    double nominalDiameter = 1.0;
                    uint starts = 1;
                    ThreadDirection direction = ThreadDirection.Clockwise;
                    foreach (XmlNode attr in thread.ChildNodes)
                    {
                        switch (attr.Name)
                        {
                            case "name":
                                name = attr.InnerText;
                                break;
                            case "pitch":
                                // Numbers are parsed with the invariant culture, so "0.35" reads
                                // the same on every system locale. Malformed text throws and ends
                                // the load partway through.
                                pitch = Convert.ToDouble(attr.InnerText, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                break;
                            case "nominalDiameter":
                                nominalDiameter = Convert.ToDouble(attr.InnerText, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                break;
                            case "coreDiameter":
                                coreDiameter = Convert.ToDouble(attr.InnerText, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                break;
                            case "starts":
                                starts = Convert.ToUInt32(attr.InnerText, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                break;
                            case "direction":
                                // The comparison is exact and case-sensitive: only "clockwise"
                                // gives Clockwise, and any other text, including "Clockwise",
                                // gives CounterClockwise.
                                if (attr.InnerText == "clockwise")
                                    direction = ThreadDirection.Clockwise;
                                else
                                    direction = ThreadDirection.CounterClockwise;
                                break;
                        }
                    }
                    // Entries without a name are skipped. The constructor takes nominal diameter
                    // before core diameter and pitch, while Starts and Direction are set
                    // afterwards.
                    if (name != null)
                    {
                        ScrewChannelThread newThread = new ScrewChannelThread(name, nominalDiameter, coreDiameter, pitch);
                        newThread.Starts = starts;
                        newThread.Direction = direction;
                        this.comboBoxThread.Items.Add(newThread);
                    }
                }
            }
            this.isInBuildMode = false;
        }

        /// <summary>
        /// Applies the thread check box to the selected channel, and does nothing during build mode
        /// or without a channel. When checked with nothing selected in the combo, it either
        /// suggests a thread by diameter (when the channel has none) or reselects the channel's own
        /// thread. Whatever is then selected becomes the channel's thread. If nothing is selected,
        /// the first list entry is used, and with an empty list the thread stays null. Unchecking
        /// removes the thread.
        /// </summary>
        private void checkBoxThread_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.isInBuildMode && this.mSelectedScrewChannel != null)
            {
                this.comboBoxThread.Enabled = this.checkBoxThread.Checked;
                if (this.checkBoxThread.Checked)
                {
                    // Setting comboBoxThread.SelectedItem in these calls also raises
                    // comboBoxThread_SelectedValueChanged. Because build mode is off, that handler
                    // may assign the thread before the lines below do.
                    if (this.comboBoxThread.SelectedItem == null)
                    {
                        if (this.mSelectedScrewChannel.Thread == null)
                        {
                            this.SuggestSuitableThread();
                        }
                        else
                        {
                            this.SetThreadFromScrewChannel(this.mSelectedScrewChannel.Thread);
                        }
                    }
                    ScrewChannelThread screwChannelThread = this.comboBoxThread.SelectedItem as ScrewChannelThread;
                    if (screwChannelThread != null)
                    {
                        this.mSelectedScrewChannel.Thread = screwChannelThread;
                    }
                    else
                    {
                        this.mSelectedScrewChannel.Thread = null;
                        if (this.comboBoxThread.Items.Count > 0)
                        {
                            screwChannelThread = this.comboBoxThread.Items[0] as ScrewChannelThread;
                            if (screwChannelThread != null)
                                this.mSelectedScrewChannel.Thread = screwChannelThread;
                        }
                    }
                    // The offset controls are loaded from the channel after its thread has been
                    // assigned, so they show the channel's values for the new thread.
                    this.customNumericUpDownControlThreadOffsetBegin.Value = (decimal)this.mSelectedScrewChannel.ThreadStartOffset;
                    this.customNumericUpDownControlThreadOffsetBegin.Enabled = true;
                    this.customNumericUpDownControlThreadOffsetEnd.Value = (decimal)this.mSelectedScrewChannel.ThreadEndOffset;
                    this.customNumericUpDownControlThreadOffsetEnd.Enabled = true;
                }
                else
                {
                    this.mSelectedScrewChannel.Thread = null;
                }
                this.UpdatePanel();
            }
        }

        /// <summary>
        /// Copies a combo selection onto the channel when not in build mode. A null selection, as
        /// after SelectedIndex = -1, is ignored, so clearing the combo never removes the channel's
        /// thread.
        /// </summary>
        private void comboBoxThread_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (!this.isInBuildMode)
            {
                ScrewChannelThread screwChannelTread = this.comboBoxThread.SelectedItem as ScrewChannelThread;
                if (screwChannelTread != null && this.mSelectedScrewChannel != null)
                {
                    this.mSelectedScrewChannel.Thread = screwChannelTread;
                    this.UpdatePanel();
                }
            }
        }

        /// <summary>
        /// Picks the combo entry whose NominalDiameter is closest to the channel's minimum diameter
        /// (MinRadius × 2). For example, MinRadius 1.0 gives a target of 2.0; entries of 1.6, 2.5
        /// and 2.2 differ by 0.4, 0.5 and 0.2, so 2.2 is chosen. On a tie the earlier entry is
        /// kept, because only a strictly smaller difference replaces it. An empty list selects
        /// nothing.
        /// </summary>
        private void SuggestSuitableThread()
        {
            if (this.mSelectedScrewChannel != null && comboBoxThread != null)
            {
                float minDiameter = (float)this.mSelectedScrewChannel.MinRadius * 2.0F;
                ScrewChannelThread bestThread = null;
                foreach (ScrewChannelThread channel in comboBoxThread.Items)
                {
                    if (bestThread == null)
                    {
                        bestThread = channel;
                    }
                    else
                    {
                        float best = Math.Abs((float)(bestThread.NominalDiameter - minDiameter));
                        float current = Math.Abs((float)(channel.NominalDiameter - minDiameter));
                        if (current < best)
                            bestThread = channel;
                    }
                }
                if (bestThread != null)
                    this.comboBoxThread.SelectedItem = bestThread;
            }
        }

        /// <summary>
        /// Matches by Name rather than by reference, because the channel's thread object may differ
        /// from the instance loaded from XML. A thread not found in the list is appended, so after
        /// this call it is always the selected item.
        /// </summary>
        private void SetThreadFromScrewChannel(ScrewChannelThread screwChannelThread)
        {
            foreach (ScrewChannelThread channel in comboBoxThread.Items)
            {
                if (channel.Name == screwChannelThread.Name)
                {
                    comboBoxThread.SelectedItem = channel;
                    return;
                }
            }
            comboBoxThread.Items.Add(screwChannelThread);
            comboBoxThread.SelectedItem = screwChannelThread;
        }

        /// <summary>
        /// Writes the start offset to the channel only outside build mode and only when the channel
        /// has a thread. The decimal control value is converted to double.
        /// </summary>
        private void ThreadOffsetBegin_ValueChangedEvent()
        {
            if (!this.isInBuildMode && this.mSelectedScrewChannel != null && this.mSelectedScrewChannel.Thread != null)
            {
                decimal decOffset = this.customNumericUpDownControlThreadOffsetBegin.Value;
                this.mSelectedScrewChannel.ThreadStartOffset = (double)decOffset;
            }
        }

        /// <summary>
        /// Same rule as the start offset: the end offset is written only outside build mode, for a
        /// channel that has a thread.
        /// </summary>
        private void ThreadOffsetEnd_ValueChangedEvent()
        {
            if (!this.isInBuildMode && (this.mSelectedScrewChannel != null) && (this.mSelectedScrewChannel.Thread != null))
            {
                decimal decOffset = this.customNumericUpDownControlThreadOffsetEnd.Value;
                this.mSelectedScrewChannel.ThreadEndOffset = (double)decOffset;
            }
        }

        /// <summary>
        /// Shows a plane boundary's values, or blank fields for null. LockWindowUpdate on the panel
        /// handle holds back redrawing while many controls change, and the finally block releases
        /// it with IntPtr.Zero even if an exception is thrown. The mDisable…_ValueChanged flags are
        /// raised before the fields are reset.
        /// </summary>
        private void UpdateFromSelectedPlaneBoundary(MillBoundary planeBoundary)
        {
            try
            {
                valneVex.Globals.LockWindowUpdate(this.Handle);

                // The planes section is made editable only for a channel without external
                // geometry. This method does not disable it in the other cases.
                if (this.mSelectedScrewChannel != null && this.mSelectedScrewChannel.ExternalGeometry == null)
                {
                    valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.CustomTableLayoutPanelPlanes, true);
                }
                this.mDisableXYOffset_ValueChanged = true;
                this.mDisablePlaneCategory_ValueChanged = true;
                this.mDisableBoundaryType_ValueChanged = true;

                // Fields are cleared before the boundary is applied, so a null boundary leaves an
                // empty type, an empty index and zero values.
                this.comboBoxBoundaryType.SelectedIndex = -1;
                this.comboBoxBoundaryType.Text = string.Empty;
                this.labelPlanesSelected.Text = string.Empty;
                this.customUpDownXYOffset.Value = new decimal(0);
                this.customUpDownPlaneCategory.Value = new decimal(0);

                // The boundary list comes from the current command's CurrentSelectedScrewChannel,
                // not from mSelectedScrewChannel. It is available only when the current command is
                // a FindInterfaceGeo_Plane.
                Sylenix.Dental.MillBoundary[] planeBoundaries = null;
                FindInterfaceGeo_Plane cmd = null;
                if (valneVex.Commands.CommandHandler.GetInstance() != null && valneVex.Commands.CommandHandler.GetInstance().CurrentCommand != null)
                {
                    cmd = valneVex.Commands.CommandHandler.GetInstance().CurrentCommand as FindInterfaceGeo_Plane;
                }

                if (cmd != null && cmd.CurrentSelectedScrewChannel != null)
                {
                    planeBoundaries = cmd.CurrentSelectedScrewChannel.GetAllPlaneBoundaries();
                }

                if (planeBoundary != null)
                {
                    this.comboBoxBoundaryType.SelectedItem = planeBoundary.BoundaryType;
                    // The index is the 1-based position of the boundary, matched by ID. The third
                    // boundary shows "3", and a boundary not in the list leaves the label empty.
                    int bndIdx = 1;
                    if (planeBoundaries != null)
                    {
                        foreach (Sylenix.Dental.MillBoundary bnd in planeBoundaries)
                        {
                            if (bnd.ID == planeBoundary.ID)
                            {
                                this.labelPlanesSelected.Text = bndIdx.ToString();
                                break;
                            }
                            bndIdx++;
                        }
                    }
                    this.customUpDownXYOffset.Value = (decimal)planeBoundary.XYOffset;
                    this.customUpDownPlaneCategory.Value = (decimal)planeBoundary.Category;

                    valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.CustomTableLayoutPanelPlaneBoundaryType, true);
                    valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.CustomTableLayoutPanelXYOffset, true);
                    valneVex.Settings.Panels.GenericSettingsBasePanel.SetControlUserEditEnabled(this.CustomTableLayoutPanelCategory, true);
                }

                // setModePlanesCorners runs before the Enabled values below are applied.
                this.setModePlanesCorners();

                // Without a boundary list, all plane editing and navigation is disabled. With a
                // list, the fields are editable only when the list is non-empty and a boundary is
                // given, while prev/next depend only on the list being non-empty. For example, two
                // boundaries and a null boundary give disabled fields but enabled navigation.
                if (planeBoundaries == null)
                {
                    this.customUpDownXYOffset.Enabled = false;
                    this.customUpDownPlaneCategory.Enabled = false;
                    this.comboBoxBoundaryType.Enabled = false;
                    this.buttonPlanesPrev.Enabled = false;
                    this.buttonPlanesNext.Enabled = false;
                }
                else
                {
                    bool bEnable = planeBoundaries.Length > 0 && planeBoundary != null;
                    this.customUpDownXYOffset.Enabled = bEnable;
                    this.customUpDownPlaneCategory.Enabled = bEnable;
                    this.comboBoxBoundaryType.Enabled = bEnable;
                    this.buttonPlanesPrev.Enabled = planeBoundaries.Length > 0;
                    this.buttonPlanesNext.Enabled = planeBoundaries.Length > 0;
                }
                // The suppression flags are lowered only after every field and Enabled state has
                // been set.
                this.mDisableXYOffset_ValueChanged = false;
                this.mDisableBoundaryType_ValueChanged = false;
                this.mDisablePlaneCategory_ValueChanged = false;
            }
            finally
            {
                valneVex.Globals.LockWindowUpdate(IntPtr.Zero);
            }
        }
    }
}

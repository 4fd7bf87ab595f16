/*
 * Settings panel for editing one milling strategy profile: its material, the part types and
 * machines it applies to, and which part-type/machine pairs it is the default for. The Profile
 * setter loads a profile into the controls through SetSelectedObjectData. The checked-list
 * handlers write part-type and machine changes back into the profile's filters, at once when
 * SaveImmediatley is set. The defaults list view is kept in step with the shared
 * MillStrategyProfileSet, which is asked about conflicts with other profiles and told which
 * defaults to store. SetEditMode(true) snapshots the profile and relation rows so that ResetValues
 * or a failed save can restore them, while SaveDataToObject and EditSelectedObject commit the
 * controls' state. Refresh work runs inside a BuildModeUtil scope held in mBuildModeUtil, and the
 * Load and checkbox handlers return early while such a scope is open, so programmatic updates do
 * not re-trigger them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using valneVex;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Graphics;
using valneVex.Windows.Panels;
using landaRex;
using Sylenix.Dental;
using Sylenix.Utils;
using InfoBox;

namespace qualaRen.Settings.Panels {
					/// <summary>
					/// Holds the profile being edited in profile and a working clone in
					/// profileCopy; the base panel supplies the relation rows, the defaults list
					/// view and the SaveImmediatley switch.
					/// </summary>
					public class MillStrategyDataPanel : DentalRelationSettingsPanel {
								
								ModelView3D mModelView;
								/// <summary>
								/// Shared set that answers IsADefault queries, records default
								/// assignments through SetAsDefault and RemoveAsDefault, and writes
								/// them to storage with SaveChanges.
								/// </summary>
								MillStrategyProfileSet mMillStartProfileSet = null;
								/// <summary>
								/// Snapshot read once in the constructor; the conflict checks in
								/// Defaults_ItemChecked_During and SetAsDefaultIfPossible scan this
								/// array, so profiles added to the set afterwards are not seen by
								/// them.
								/// </summary>
								MillStrategyProfile[] mMillStartProfiles = null;
								/// <summary>
								/// Kept in the same order as the combo box items filled by
								/// InsertMaterials, which lets EditSelectedObject index this array
								/// directly with the combo's SelectedIndex.
								/// </summary>
								Sylenix.Dental.Material[] mMaterials = null;

								/// <summary>
								/// Snapshots of the part-type and machine rows taken by SaveBackup;
								/// ResetValues and the failure path of
								/// SetMillStrategyDefaultsSaving rebuild filters or defaults from
								/// them.
								/// </summary>
								System.Collections.ArrayList partTypesBackup;
								System.Collections.ArrayList machinetoolsBackup;

								/// <summary>
								/// Clone of profile made by SaveBackup or SetEditedStrategy;
								/// SaveDataToObject assigns it back over profile and clears it, and
								/// the edit button hands it to the strategy editor.
								/// </summary>
								MillStrategyProfile profileCopy = null;
								/// <summary>
								/// Profile shown in the panel, set through the Profile property,
								/// which also refreshes the controls; most methods do nothing while
								/// it is null.
								/// </summary>
								MillStrategyProfile profile = null;

								private System.ComponentModel.IContainer components;
								private CustomTableLayoutPanel CustomTableLayoutPanelAdditionalData;
								private Label labelEditMillStrategy;
								private Button buttonEditMillStrategy;
								private CustomTextBox textBoxFilteringMaterial;
								private ComboBox comboBoxMaterials;
								private Label labelMaterial;
								private Label labelName;

								/// <summary>
								/// InitializeComponent must run before
								/// InitializeAdditionalDataPanelSize, because the additional-data
								/// table is only created inside it through InitializePanelControls.
								/// Profiles and materials are read once here; the Load handler
								/// finishes the setup.
								/// </summary>
								public MillStrategyDataPanel (DomainModel model, ModelView3D modelView, MillStrategyProfileSet millStartProfileSet) : base(model) {
											this.Font = System.Drawing.SystemFonts.MessageBoxFont;
											InitializeComponent();

											Globals.SetLabelFont(this);
											InitializeAdditionalDataPanelSize(CustomTableLayoutPanelAdditionalData);

											this.mModelView = modelView;
											this.mMillStartProfileSet = millStartProfileSet;
											this.mMillStartProfiles = this.mMillStartProfileSet.GetAll();

											// A MaterialSet is created only to read every
											// material; InsertMaterials then copies their names
											// into the combo box in the same order.
											MaterialSet ms = new MaterialSet();
											this.mMaterials = ms.GetAll();

											InsertMaterials();

											this.Load += new EventHandler(MillStrategyDataPanel_Load);
								}

								/// <summary>
								/// Called from inside InitializeComponent after the labels, button
								/// and combo box exist, because InitializeAdditionalDataPanel
								/// places those controls into its table. profile is still null
								/// here, since the Profile setter cannot have run yet; the numbers
								/// passed to the insert methods go straight to the base panel.
								/// </summary>
								private void InitializePanelControls() {
											InitializeAdditionalDataPanel();
											InitializeListFiltering();

											this.InsertPartTypeRelation(this.profile, 9);
											// The machine row is inserted only when hyperDENT.cl
											// reports the multimachines option; every later use of
											// the "Milling_Machines" row checks GetRow's result
											// for null.
											if(hyperDENT.cl("multimachines"))this.InsertMachineRelation(true, 4);
								}

								/// <summary>
								/// Builds a two-column table, a fixed 120-pixel label column and a
								/// column taking the remaining width, with two 35-pixel rows for
								/// the edit-strategy button and the material combo box and a final
								/// 8-pixel spacer row, then hands it to the base panel through
								/// InsertAdditionalDataPanel.
								/// </summary>
								private void InitializeAdditionalDataPanel () {
											this.CustomTableLayoutPanelAdditionalData = new CustomTableLayoutPanel();
											this.CustomTableLayoutPanelAdditionalData.ColumnCount = 2;
											this.CustomTableLayoutPanelAdditionalData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
											this.CustomTableLayoutPanelAdditionalData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
											this.CustomTableLayoutPanelAdditionalData.Controls.Add(this.labelEditMillStrategy, 0, 0);
											this.CustomTableLayoutPanelAdditionalData.Controls.Add(this.buttonEditMillStrategy, 1, 0);
											this.CustomTableLayoutPanelAdditionalData.Controls.Add(this.labelMaterial, 0, 1);
											this.CustomTableLayoutPanelAdditionalData.Controls.Add(this.comboBoxMaterials, 1, 1);
											this.CustomTableLayoutPanelAdditionalData.Dock = DockStyle.Fill;
											this.CustomTableLayoutPanelAdditionalData.Name = "CustomTableLayoutPanelAdditionalData";
											this.CustomTableLayoutPanelAdditionalData.RowCount = 3;
											this.CustomTableLayoutPanelAdditionalData.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
											this.CustomTableLayoutPanelAdditionalData.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
											this.CustomTableLayoutPanelAdditionalData.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
											this.CustomTableLayoutPanelAdditionalData.TabIndex = 0;
											this.InsertAdditionalDataPanel(this.CustomTableLayoutPanelAdditionalData);
								}

								/// <summary>
								/// Builds a one-cell table holding a docked group box captioned
								/// "Show for", whose Tag holds a string ID of the same form as the
								/// other controls' tags.
								/// </summary>
								private void InitializeListFiltering() {
											CustomTableLayoutPanel panelRelListTools = new CustomTableLayoutPanel();
											panelRelListTools.ColumnCount = 1;
											panelRelListTools.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
											panelRelListTools.RowCount = 1;
											panelRelListTools.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
											panelRelListTools.Margin = new Padding(0);
											panelRelListTools.Dock = DockStyle.Fill;

											GroupBox groupBoxFiltering = new GroupBox();
											groupBoxFiltering.Name = "groupBoxFiltering";
											groupBoxFiltering.TabStop = false;
											groupBoxFiltering.Tag = "Form_Settings_MillStrategyProf_Filter";
											groupBoxFiltering.Text = "Show for";
											groupBoxFiltering.Dock = DockStyle.Fill;

											panelRelListTools.Controls.Add(groupBoxFiltering, 0, 0);
								}

								/// <summary>
								/// Skipped while a build-mode scope is open. Otherwise it creates
								/// empty backup lists, so that SaveBackup and ResetValues find
								/// lists to fill and read, and loads every machine into
								/// allMachines, which the machine checkbox handler needs and
								/// without which it returns early.
								/// </summary>
								private void MillStrategyDataPanel_Load (object sender, EventArgs e) {
											if(this.mBuildModeUtil.IsInBuildMode) {
														return;
											}

											// The new scope is stored in mBuildModeUtil so that
											// IsInBuildMode reports true while the using block
											// runs and the checkbox handlers back off; the using
											// block ends it.
											this.mBuildModeUtil = BuildModeUtil.Start();
											using(this.mBuildModeUtil) {
														this.partTypesBackup = new ArrayList();
														this.machinetoolsBackup = new ArrayList();

														this.allMachines = Sylenix.Dental.MachinetoolSet.GetMachinetools();
											}
								}

								/// <summary>
								/// Collapses the edit-strategy row to zero height and hides its
								/// label and button, then shortens the first content row by 35
								/// pixels, the height the additional-data table gives that row, so
								/// the layout closes the gap. Example: a content row of 250 pixels
								/// becomes 215. Each further call subtracts another 35.
								/// </summary>
								public void HideDataRow_EditMillStrategy () {
											this.CustomTableLayoutPanelData.RowStyles[0] = new RowStyle(SizeType.Absolute, 0);
											labelEditMillStrategy.Visible = false;
											buttonEditMillStrategy.Visible = false;
											float oldHeight = this.CustomTableLayoutPanelContent.RowStyles[0].Height;
											this.CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Absolute, oldHeight - 35F);
								}

								public void Enable_MaterialList (bool enable) {
											this.comboBoxMaterials.Enabled = enable;
								}

								/// <summary>
								/// Puts an edited strategy into a fresh clone of profile, replacing
								/// any earlier profileCopy; profile itself stays unchanged until
								/// SaveDataToObject assigns the copy back. With no profile loaded
								/// the call does nothing.
								/// </summary>
								public void SetEditedStrategy (MillStrategy strat) {
											if(this.profile != null) {
														this.profileCopy = this.profile.Clone();
														this.profileCopy.MillingStrategy.Assign(strat);
											}
								}

								/// <summary>
								/// Enables the strategy button, the material list and the relation
								/// boxes together, and the defaults box only outside edit mode.
								/// Entering edit mode also takes the backup that ResetValues
								/// restores; leaving it takes none, so the last backup stays in
								/// place.
								/// </summary>
								public void SetEditMode (bool isEditModeActive) {
											this.buttonEditMillStrategy.Enabled = isEditModeActive;
											this.comboBoxMaterials.Enabled = isEditModeActive;
											this.EnableRelationBoxes(isEditModeActive);
											this.EnableDefaultBox(!isEditModeActive);

											if(isEditModeActive) {
														this.SaveBackup();
											}
								}

								/// <summary>
								/// Replaces profileCopy with a fresh clone and rebuilds both backup
								/// lists from the current rows. New item objects are created with
								/// the current IsValid value instead of storing the row items, so
								/// later check changes in the rows do not alter the snapshot.
								/// </summary>
								protected void SaveBackup () {
											if(this.profile == null) {
														return;
											}

											this.profileCopy = this.profile.Clone();

											// PartTypes
											if(this.partTypesBackup == null) {
														this.partTypesBackup = new ArrayList();
											}
											// Cleared before refilling, so the list only ever
											// holds the latest snapshot.
											this.partTypesBackup.Clear();

											string partTypesRowName = "General_PartType";
											RelationControlRow partTypeRow = this.GetRow(partTypesRowName);
											if(partTypeRow != null) {
														List<RelationItem> items = partTypeRow.GetItems();
														if(items != null) {
																	foreach(RelationItem item in items) {
																				PartTypeItem ptItem = item as PartTypeItem;
																				// Entries without a relation object, or whose object
																				// is not an IPartType, are left out of the part-type
																				// snapshot.
																				if(ptItem != null && ptItem.RelationObject != null) {
																							Sylenix.Dental.IPartType typeObj = ptItem.RelationObject as Sylenix.Dental.IPartType;
																							if(typeObj != null) {
																										this.partTypesBackup.Add(new PartTypeItem(typeObj, ptItem.IsValid, partTypesRowName, typeObj.IdentifierString));
																							}
																				}
																	}
														}
											}

											// Machines
											if(this.machinetoolsBackup == null) {
														this.machinetoolsBackup = new ArrayList();
											}
											this.machinetoolsBackup.Clear();

											string machinesRowName = "Milling_Machines";
											RelationControlRow machinesRow = this.GetRow(machinesRowName);
											if(machinesRow != null) {
														List<RelationItem> items = machinesRow.GetItems();
														if(items != null) {
																	foreach(RelationItem item in items) {
																				MachineItem machineItem = item as MachineItem;
																				// Unlike part types, a machine item with no
																				// RelationObject is still saved with a null machine,
																				// because that entry stands for all machines.
																				if(machineItem != null) {
																							Machinetool machineObj = null;
																							if(machineItem.RelationObject != null) {
																										machineObj = machineItem.RelationObject as Machinetool;
																							}
																							this.machinetoolsBackup.Add(new MachineItem(machineObj, machineItem.IsValid, machinesRowName));
																				}
																	}
														}
											}
								}

								/// <summary>
								/// Rewrites the profile's type and machine filters from the
								/// backups, adding only entries whose saved IsValid flag was set; a
								/// valid machine entry with a null machine adds a null filter,
								/// meaning all machines. Each list is applied only when it exists,
								/// and the controls are refreshed only inside the machine branch,
								/// so the refresh depends on the machine backup being present.
								/// </summary>
								public void ResetValues () {
											if(this.profile == null) {
														return;
											}

											// Reset part types
											if(this.partTypesBackup != null) {
														this.profile.RemoveAllTypeFilters();
														// The foreach casts each element to PartTypeItem,
														// which holds because SaveBackup adds only
														// PartTypeItem objects to this list and Load creates
														// it empty.
														foreach(PartTypeItem item in this.partTypesBackup) {
																	if(item != null && item.IsValid) {
																				this.profile.AddTypeFilter(MillTemplateType.PartTypeDependent(item.RelationObject as IPartType));
																	}
														}
											}

											// Reset machines
											if(this.machinetoolsBackup != null) {
														this.profile.RemoveAllMachinetoolFilters();
														foreach(MachineItem item in this.machinetoolsBackup) {
																	if(item != null && item.IsValid) {
																				Machinetool machObj = null;
																				if(item.RelationObject != null) {
																							machObj = item.RelationObject as Machinetool;
																				}
																				this.profile.AddMachinetoolFilter(machObj);
																	}
														}

														this.SetSelectedObjectData();
											}
								}

								/// <summary>
								/// Setting the property refreshes every control from the new
								/// profile; a null value still runs the refresh, and
								/// UpdateMachineItems then receives true.
								/// </summary>
								public MillStrategyProfile Profile {
											get {
														return this.profile;
											}
											set {
														this.profile = value;
														this.SetSelectedObjectData();
											}
								}

								/// <summary>
								/// Adds material names, not Material objects, in array order;
								/// SaveDataToObject maps a name back to its Material and
								/// EditSelectedObject maps the index back. Nothing happens when
								/// either the materials or the combo box is missing.
								/// </summary>
								void InsertMaterials () {
											if(this.mMaterials != null && this.comboBoxMaterials != null) {
														this.comboBoxMaterials.Items.Clear();
														foreach(Sylenix.Dental.Material mat in this.mMaterials) {
																	this.comboBoxMaterials.Items.Add(mat.Name);
														}
											}
								}

								/// <summary>
								/// Refreshes the material, part-type items, machine items and
								/// defaults list inside one build-mode scope, so check changes made
								/// while filling the lists are ignored by the checkbox handlers.
								/// partTypeProfile lets the part-type row be filled from another
								/// profile, as the edit button does with the edited copy, while the
								/// machine row still follows profile. Example:
								/// SetSelectedObjectData(copy) shows copy's part types next to
								/// profile's machines.
								/// </summary>
								public void SetSelectedObjectData (MillStrategyProfile partTypeProfile = null) {
											this.mBuildModeUtil = BuildModeUtil.Start();
											using(this.mBuildModeUtil) {
														this.SetSelectedMaterial();
														this.UpdatePartTypeItems(partTypeProfile ?? this.profile);
														this.UpdateMachineItems(this.profile == null);
														this.InsertDefaults();
														this.ListViewDefaultsResize();
														this.ListViewLayout();
											}
								}

								/// <summary>
								/// Selects the combo entry whose text equals the profile's material
								/// name; when the profile or its material is null the previous
								/// selection is kept rather than cleared.
								/// </summary>
								protected void SetSelectedMaterial () {
											this.mBuildModeUtil = BuildModeUtil.Start();
											using(this.mBuildModeUtil) {
														if(this.profile != null && this.profile.MaterialFilter != null) {
																	this.comboBoxMaterials.SelectedItem = this.profile.MaterialFilter.Name;
														}
											}
								}

								/// <summary>
								/// Answers the base panel's query with the profile's machine
								/// filters, or null when no profile is loaded.
								/// </summary>
								protected override Sylenix.Dental.Machinetool[] GetValidMachines () {
											if(this.profile != null) {
														return this.profile.GetAllMachinetoolFilters();
											}
											return null;
								}

								private void comboBoxMaterials_SelectedIndexChanged (object sender, EventArgs e) {
								}

								/// <summary>
								/// Runs when a part-type checkbox is about to change; since
								/// ItemCheck fires before the state changes, the new state is read
								/// from e.NewValue and copied into the row item's IsValid. With
								/// SaveImmediatley the profile's type filters are then rebuilt from
								/// every valid item in the row; otherwise only the row item changes
								/// and the profile is written later by SaveDataToObject or
								/// EditSelectedObject.
								/// </summary>
								protected override void PartType_CheckedListBoxItemChecked (object sender, ItemCheckEventArgs e, List<object> checkObjList) {
											// Ignored while the panel itself is filling the lists
											// inside a build-mode scope.
											if(this.mBuildModeUtil.IsInBuildMode) {
														return;
											}
											try {
														// Window redraw is locked and the list update
														// bracketed so the rows and defaults repaint once;
														// the finally block releases both even when the
														// update throws.
														Globals.LockWindowUpdate(this.Handle);
														this.ListUpdate_Begin(sender);

														using(this.mBuildModeUtil = BuildModeUtil.Start()) {
																	// Needs a profile and the part-type list; the bound
																	// compares with e.Index - 1, so an index up to the
																	// array length passes (index 5 passes with 5 types),
																	// and the row item fetched by e.Index is
																	// null-checked.
																	if(this.profile != null && this.allPartTypes != null && this.allPartTypes.Length > (e.Index - 1)) {

																				RelationControlRow partTypeRow = this.GetRow("General_PartType");
																				if(partTypeRow != null) {
																							RelationItem relItemPartType = partTypeRow.GetItem(e.Index);
																							if(relItemPartType != null) {
																										PartTypeItem ptItem = relItemPartType as PartTypeItem;
																										if(ptItem != null) {
																													ptItem.IsValid = (e.NewValue == CheckState.Checked);
																										}
																							}

																							if(base.SaveImmediatley) {
																										List<RelationItem> pTypesItems = partTypeRow.GetItems();
																										if(pTypesItems != null) {
																													// Filters are cleared and rebuilt from the whole row
																													// rather than toggled one at a time, so after this
																													// step the profile matches the row's IsValid flags
																													// exactly.
																													this.profile.RemoveAllTypeFilters();
																													foreach(RelationItem pTypItem in pTypesItems) {
																																if(pTypItem != null) {
																																			PartTypeItem ptTypItem = pTypItem as PartTypeItem;
																																			if(ptTypItem != null && ptTypItem.RelationObject != null && ptTypItem.IsValid) {
																																						Sylenix.Dental.IPartType pTypeItem = ptTypItem.RelationObject as Sylenix.Dental.IPartType;
																																						if(pTypeItem != null) {
																																									this.profile.AddTypeFilter(MillTemplateType.PartTypeDependent(pTypeItem));
																																						}
																																			}
																																}
																													}
																										}
																							}
																				}
																	}
														}
											} finally {
														// Defaults are rebuilt in finally, so the list
														// refreshes even when the guard above skipped the
														// update.
														this.InsertDefaults();
														this.ListUpdate_End(sender);
														Globals.LockWindowUpdate(System.IntPtr.Zero);
											}
								}

								/// <summary>
								/// Handles a machine checkbox change. When a checked entry has no
								/// machine object, the all-machines entry is involved: checking
								/// stores a single null filter, or without immediate saving lets
								/// ChangeDataMachineCheckedListBox update the list, and unchecking
								/// adds every known machine as a filter. Otherwise the clicked
								/// item's IsValid follows e.NewValue and the filters are rebuilt
								/// from all valid row items. Both paths rebuild the defaults list
								/// and keep its old items for restoring earlier default checks.
								/// </summary>
								protected override void Machine_CheckedListBoxItemChecked (object sender, ItemCheckEventArgs e, List<object> checkObjList) {
											if(this.mBuildModeUtil.IsInBuildMode) {
														return;
											}
											try {
														Globals.LockWindowUpdate(this.Handle);
														this.ListUpdate_Begin(sender);

														ArrayList oldMachineDefaults = null;
														ArrayList oldDefaults = null;
														using(this.mBuildModeUtil = BuildModeUtil.Start()) {
																	// Without the machine list loaded by Load nothing
																	// changes; the return still passes through finally,
																	// which ends the list update and unlocks the window.
																	if(this.allMachines == null) {
																				return;
																	}

																	if(this.profile != null) {
																				if(base.SaveImmediatley) {
																							// With immediate saving the filters are cleared up
																							// front, so the all-machines branch below starts
																							// from an empty filter list.
																							profile.RemoveAllMachinetoolFilters();
																				}

																				bool isAllSelected = false;
																				// checkObjList holds the checked objects passed to
																				// this handler; an entry whose RelationObject is
																				// null is the all-machines entry.
																				if(checkObjList != null && checkObjList.Count > 0) {
																							foreach(object item in checkObjList) {
																										if(item != null) {
																													RelationItem relItem = item as RelationItem;
																													if(relItem != null && relItem.RelationObject == null) {
																																isAllSelected = true;
																																break;
																													}
																										}
																							}
																				}

																				if(isAllSelected) {
																							if(e.NewValue == CheckState.Checked) {
																										if(base.SaveImmediatley) {
																													this.profile.AddMachinetoolFilter(null);
																										}
																										else {
																													this.ChangeDataMachineCheckedListBox(true);
																										}
																							}
																							else {
																										// Unchecking all machines adds each non-null machine
																										// in allMachines as its own filter. Example: with
																										// machines A, B and C, three filters A, B and C are
																										// added. Without immediate saving the filters were
																										// not cleared above, so these are added to whatever
																										// the profile already held.
																										foreach(Sylenix.Dental.Machinetool machine in this.allMachines) {
																													if(machine != null) {
																																this.profile.AddMachinetoolFilter(machine);
																													}
																										}

																										if(!base.SaveImmediatley) {
																													this.ChangeDataMachineCheckedListBox(false);
																										}
																							}

																							if(base.SaveImmediatley) {
																										this.UpdateMachineItems(this.profile == null);
																							}

																							// The current default items are copied into a plain
																							// list before InsertDefaults replaces them, so the
																							// restore step after the scope can compare their old
																							// check states with the new items.
																							ArrayList oldListView = new ArrayList();
																							foreach(ListViewItem lvItem in this.listViewDefaults.Items) {
																										oldListView.Add(lvItem);
																							}

																							this.InsertDefaults();

																							oldMachineDefaults = oldListView;
																				}
																				else if(this.allMachines.Length > (e.Index - 1)) {
																							RelationControlRow row = this.GetRow("Milling_Machines");
																							if(row != null) {
																										RelationItem newRelItem = row.GetItem(e.Index);
																										// Only an item with a real machine object is toggled
																										// here; the all-machines entry is handled by the
																										// branch above.
																										if(newRelItem != null && newRelItem.RelationObject != null) {
																													MachineItem mtItem = newRelItem as MachineItem;
																													if(mtItem != null) {
																																mtItem.IsValid = (e.NewValue == CheckState.Checked);
																													}
																										}

																										List<RelationItem> items = row.GetItems();
																										if(items != null) {
																													// Unlike the all-machines branch, this path rewrites
																													// the profile's machine filters whether or not
																													// SaveImmediatley is set.
																													this.profile.RemoveAllMachinetoolFilters();
																													foreach(RelationItem item in items) {
																																if(item != null) {
																																			MachineItem mtItem = item as MachineItem;
																																			if(mtItem != null && mtItem.RelationObject != null && mtItem.IsValid) {
																																						Sylenix.Dental.Machinetool machObj = mtItem.RelationObject as Sylenix.Dental.Machinetool;
																																						if(machObj != null) {
																																									this.profile.AddMachinetoolFilter(machObj);
																																						}
																																			}
																																}
																													}
																										}

																										ArrayList oldListView = new ArrayList();
																										foreach(ListViewItem lvItem in this.listViewDefaults.Items) {
																													oldListView.Add(lvItem);
																										}

																										this.InsertDefaults();

																										oldDefaults = oldListView;
																							}
																				}
																	}
														}

														// The old defaults are restored after the scope above
														// has ended, since both restore methods return early
														// while a build-mode scope is open.
														if(oldMachineDefaults != null) {
																	this.CheckForOldMachineDefaults(oldMachineDefaults);
														}
														if(oldDefaults != null) {
																	this.CheckForOldDefaults(oldDefaults);
														}
											} finally {
														this.ListUpdate_End(sender);
														Globals.LockWindowUpdate(System.IntPtr.Zero);
											}
								}

								/// <summary>
								/// Runs for each default item the user checks or unchecks and
								/// records the choice in its IsDefault flag. Checking an item that
								/// has a part type first looks for other profiles already default
								/// for that part type, this profile's material and the item's
								/// machine, where a null machine means all machines. For each such
								/// profile a warning asks whether to overwrite: OK marks the item
								/// as default, Cancel unchecks it. Returns true when the item
								/// carried a DefaultItem and was handled, false otherwise.
								/// </summary>
								protected override bool Defaults_ItemChecked_During (object sender, ItemCheckedEventArgs e) {
											if(this.profile != null && this.mMillStartProfiles != null) {
														DefaultItem defaultItem = (DefaultItem)e.Item.Tag;
														if(defaultItem != null) {
																	if(e.Item.Checked) {
																				bool addObject = false;
																				if(this.mMillStartProfiles != null) {
																							RelationItem partTypeItem = defaultItem.GetRelationItem("General_PartType");
																							RelationItem machineItem = defaultItem.GetRelationItem("Milling_Machines");

																							Sylenix.Dental.IPartType pType = null;
																							if(partTypeItem != null && partTypeItem.RelationObject != null) {
																										pType = partTypeItem.RelationObject as Sylenix.Dental.IPartType;
																							}

																							Sylenix.Dental.Machinetool machine = null;
																							if(machineItem != null && machineItem.RelationObject != null) {
																										machine = machineItem.RelationObject as Sylenix.Dental.Machinetool;
																							}
																							if(pType != null) {
																										foreach(MillStrategyProfile profItem in this.mMillStartProfiles) {
																													// Profiles are compared by milling strategy ID, so
																													// the loaded profile itself is skipped; one warning
																													// is shown per conflicting profile found.
																													if(!profItem.MillingStrategy.ID.Equals(this.profile.MillingStrategy.ID) && this.mMillStartProfileSet.IsADefault(MillTemplateType.PartTypeDependent(pType), this.profile.MaterialFilter, machine, profItem)) {
																																addObject = true;
																																// The message names the machine, or a translated
																																// "All machines" text when the default item has no
																																// machine.
																																string machineName = MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_AllMachines", "All machines");
																																if(machine != null) {
																																			machineName = machine.Name;
																																}
																																// The [p1] to [p3] markers in the fallback text are
																																// filled by InsertParameter below; string.Format
																																// finds no numbered placeholders in that text and
																																// returns it unchanged.
																																LocString locStrWarninglMsg = new LocString("Form_Settings_MillStrategyProf_OverwriteDefaultTypeMachine", string.Format("The profile '[p1]' is already default for the type '[p2]' and machine '[p3]'. Overwrite?", profItem.Name, pType.DisplayString, machineName));
																																locStrWarninglMsg.InsertParameter("p1", profItem.Name);
																																locStrWarninglMsg.InsertParameter("p2", pType.DisplayString);
																																locStrWarninglMsg.InsertParameter("p3", machineName);

																																LocString locStrWarninglCaption = new LocString("Msg_Title_Warning", "Warning");

																																InformationBoxResult result = Globals.ShowMessageBox(locStrWarninglMsg.GetString(), new object[] { locStrWarninglCaption.GetString(), InformationBoxButtons.OKCancel, InformationBoxIcon.Warning });
																																if(result == InformationBoxResult.OK) {
																																			defaultItem.IsDefault = true;
																																}
																																else {
																																			// UserCheck is turned off while the item is
																																			// unchecked in code, so that change is not handled
																																			// as another user check, and turned back on
																																			// afterwards.
																																			this.listViewDefaults.UserCheck = false;
																																			e.Item.Checked = false;
																																			defaultItem.IsDefault = false;
																																			this.listViewDefaults.UserCheck = true;
																																}
																													}
																										}
																							}
																				}
																				// No conflicting profile was found, or the item has
																				// no part type, so the check is accepted directly.
																				if(!addObject) {
																							defaultItem.IsDefault = true;
																				}
																	}
																	else {
																				defaultItem.IsDefault = false;
																	}

																	return true;
														}
											}
											return false;
								}

								/// <summary>
								/// Writes the default assignments only after the last pending item
								/// of a check event has been handled and only when changes are
								/// saved immediately; otherwise they are written later by
								/// SaveDataToObject or EditSelectedObject.
								/// </summary>
								protected override void Defaults_ItemChecked_After (object sender, ItemCheckedEventArgs e, bool isItemsLeftForEvent) {
											if(isItemsLeftForEvent == false && base.SaveImmediatley) {
														this.SetMillStrategyDefaultsSaving();
											}
								}

								/// <summary>
								/// Asks the profile set whether profile is the default for the
								/// item's part type, the profile's material and the item's machine,
								/// a missing machine meaning all machines. Items without a part
								/// type, or calls with no profile or set, give false.
								/// </summary>
								protected override bool IsDefault (DefaultItem defaultItem) {
											if(defaultItem != null && this.mMillStartProfileSet != null && this.profile != null) {
														RelationItem typeItem = defaultItem.GetRelationItem("General_PartType");
														RelationItem macItem = defaultItem.GetRelationItem("Milling_Machines");
														Sylenix.Dental.IPartType ptObj = null;
														if(typeItem != null && typeItem.RelationObject != null) {
																	ptObj = typeItem.RelationObject as Sylenix.Dental.IPartType;
														}

														Sylenix.Dental.Machinetool macObj = null;
														if(macItem != null && macItem.RelationObject != null) {
																	macObj = macItem.RelationObject as Sylenix.Dental.Machinetool;
														}
														return ptObj != null && this.mMillStartProfileSet.IsADefault(MillTemplateType.PartTypeDependent(ptObj), this.profile.MaterialFilter, macObj, this.profile);
											}
											return false;
								}

								/// <summary>
								/// Checks and marks as default every list item with the given part
								/// type and the same machine, compared by ID, unless another
								/// profile is already default for that combination. Unlike
								/// Defaults_ItemChecked_During, a conflict is never overwritten and
								/// no question is asked; the item is left unchanged.
								/// </summary>
								protected void SetAsDefaultIfPossible (PartType pType, Machinetool machine) {
											if(this.profile != null) {
														// UserCheck stays off for the whole loop so that
														// checking items here is not handled as a user
														// action.
														this.listViewDefaults.UserCheck = false;

														foreach(ListViewItem item in this.listViewDefaults.Items) {
																	DefaultItem defaultItem = (DefaultItem)item.Tag;
																	if(defaultItem != null) {
																				RelationItem typeItem = defaultItem.GetRelationItem("General_PartType");
																				RelationItem macItem = defaultItem.GetRelationItem("Milling_Machines");
																				Sylenix.Dental.IPartType ptObj = null;
																				if(typeItem != null && typeItem.RelationObject != null) {
																							ptObj = typeItem.RelationObject as Sylenix.Dental.IPartType;
																				}

																				Sylenix.Dental.Machinetool macObj = null;
																				if(macItem != null && macItem.RelationObject != null) {
																							macObj = macItem.RelationObject as Sylenix.Dental.Machinetool;
																				}

																				if(ptObj != null && ptObj.EqualsPartType(pType)) {
																							bool isEqual = false;
																							// Two missing machines count as equal, so a null
																							// machine argument matches the all-machines item.
																							if(macObj == null && machine == null) {
																										isEqual = true;
																							}
																							else if(macObj != null && machine != null && macObj.ID.Equals(machine.ID)) {
																										isEqual = true;
																							}

																							if(isEqual) {
																										bool add = false;
																										if(this.profile != null && this.mMillStartProfiles != null) {
																													foreach(MillStrategyProfile profItem in this.mMillStartProfiles) {
																																if(!profItem.MillingStrategy.ID.Equals(this.profile.MillingStrategy.ID) && this.mMillStartProfileSet.IsADefault(MillTemplateType.PartTypeDependent(ptObj), this.profile.MaterialFilter, macObj, profItem)) {
																																			add = true;
																																			break;
																																}
																													}
																										}

																										if(!add) {
																													if(!item.Checked) {
																																item.Checked = true;
																													}

																													if(!defaultItem.IsDefault) {
																																defaultItem.IsDefault = true;
																													}
																										}
																							}
																				}
																	}
														}

														this.listViewDefaults.UserCheck = true;
											}
								}

								/// <summary>
								/// Same as the overload above but matches on part type alone, so
								/// every machine item of that type is checked wherever no other
								/// profile holds the default. CheckForOldMachineDefaults calls this
								/// overload.
								/// </summary>
								protected void SetAsDefaultIfPossible (IPartType pType) {
											if(this.profile != null && pType != null) {
														this.listViewDefaults.UserCheck = false;

														foreach(ListViewItem item in this.listViewDefaults.Items) {
																	DefaultItem defaultItem = (DefaultItem)item.Tag;
																	if(defaultItem != null) {
																				RelationItem typeItem = defaultItem.GetRelationItem("General_PartType");
																				RelationItem macItem = defaultItem.GetRelationItem("Milling_Machines");
																				Sylenix.Dental.IPartType ptObj = null;
																				if(typeItem != null && typeItem.RelationObject != null) {
																							ptObj = typeItem.RelationObject as Sylenix.Dental.IPartType;
																				}

																				Sylenix.Dental.Machinetool macObj = null;
																				if(macItem != null && macItem.RelationObject != null) {
																							macObj = macItem.RelationObject as Sylenix.Dental.Machinetool;
																				}

																				if(ptObj != null && ptObj.EqualsPartType(pType)) {
																							bool add = false;
																							if(this.profile != null && this.mMillStartProfiles != null) {
																										foreach(MillStrategyProfile profItem in this.mMillStartProfiles) {
																													if(!profItem.MillingStrategy.ID.Equals(this.profile.MillingStrategy.ID) && this.mMillStartProfileSet.IsADefault(MillTemplateType.PartTypeDependent(ptObj), this.profile.MaterialFilter, macObj, profItem)) {
																																add = true;
																																break;
																													}
																										}
																							}

																							if(!add) {
																										if(!item.Checked) {
																													item.Checked = true;
																										}

																										if(!defaultItem.IsDefault) {
																													defaultItem.IsDefault = true;
																										}
																							}
																				}
																	}
														}

														this.listViewDefaults.UserCheck = true;
											}
								}

								protected void CheckForOldMachineDefaultsSingle (ArrayList oldListView) {
								}

								/// <summary>
								/// Used after the all-machines choice changed and the defaults list
								/// was rebuilt. Each checked part type is passed to
								/// SetAsDefaultIfPossible unless the old list held an unchecked
								/// default item of that type; one such item is enough to skip the
								/// type. Example: type X had an all-machines item checked and a
								/// machine A item unchecked, so X is skipped; type Y with only
								/// checked old items, or none at all, is set as default where no
								/// other profile holds it.
								/// </summary>
								protected void CheckForOldMachineDefaults (ArrayList oldListView) {
											if(this.mBuildModeUtil.IsInBuildMode) {
														return;
											}

											using(this.mBuildModeUtil = BuildModeUtil.Start()) {
														if(oldListView != null) {
																	RelationControlRow partTypeRow = this.GetRow("General_PartType");
																	if(partTypeRow != null) {
																				List<RelationItem> pTypesItems = partTypeRow.GetCheckedItems();
																				if(pTypesItems != null) {
																							foreach(RelationItem pTypItem in pTypesItems) {
																										if(pTypItem != null) {
																													PartTypeItem ptTypItem = pTypItem as PartTypeItem;
																													if(ptTypItem != null && ptTypItem.RelationObject != null) {
																																bool add = true;
																																Sylenix.Dental.IPartType pTypeItem = ptTypItem.RelationObject as Sylenix.Dental.IPartType;
																																if(pTypeItem != null) {
																																			foreach(ListViewItem lvItem in oldListView) {
																																						if(lvItem.Tag != null) {
																																									DefaultItem defItem = lvItem.Tag as DefaultItem;
																																									if(defItem != null) {
																																												RelationItem partTypeItem = defItem.GetRelationItem("General_PartType");
																																												if(partTypeItem != null) {
																																															Sylenix.Dental.IPartType pTypeItem2 = partTypeItem.RelationObject as Sylenix.Dental.IPartType;
																																															if(pTypeItem2 != null && pTypeItem2.EqualsPartType(pTypeItem) && !lvItem.Checked) {
																																																		add = false;
																																															}
																																												}
																																									}
																																						}
																																			}

																																			if(add == true) {
																																						this.SetAsDefaultIfPossible(pTypeItem);
																																			}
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
								/// Re-applies earlier default checks after the list was rebuilt: a
								/// new item is checked and marked default when a checked old item
								/// has the same part-type display text and the same machine name,
								/// or no machine on both sides. Matching here uses names and
								/// display strings rather than the ID comparison of
								/// SetAsDefaultIfPossible, and other profiles are not consulted.
								/// </summary>
								protected void CheckForOldDefaults (ArrayList oldListView) {
											if(this.mBuildModeUtil.IsInBuildMode) {
														return;
											}

											using(this.mBuildModeUtil = BuildModeUtil.Start()) {
														if(oldListView != null) {
																	// UserCheck is off while items are checked in code,
																	// as in SetAsDefaultIfPossible.
																	this.listViewDefaults.UserCheck = false;

																	foreach(ListViewItem item in this.listViewDefaults.Items) {
																				if(item.Tag != null) {
																							DefaultItem defaultItem = (DefaultItem)item.Tag;
																							if(defaultItem != null) {
																										RelationItem partTypeItem = defaultItem.GetRelationItem("General_PartType");
																										RelationItem machineItem = defaultItem.GetRelationItem("Milling_Machines");

																										Sylenix.Dental.IPartType pType = null;
																										if(partTypeItem != null && partTypeItem.RelationObject != null) {
																													pType = partTypeItem.RelationObject as Sylenix.Dental.IPartType;
																										}

																										Sylenix.Dental.Machinetool machine = null;
																										if(machineItem != null && machineItem.RelationObject != null) {
																													machine = machineItem.RelationObject as Sylenix.Dental.Machinetool;
																										}

																										foreach(ListViewItem oldItem in oldListView) {
																													if(oldItem.Tag != null && oldItem.Checked) {
																																DefaultItem oldDefaultItem = oldItem.Tag as DefaultItem;
																																if(oldDefaultItem != null) {
																																			RelationItem partTypeItem2 = oldDefaultItem.GetRelationItem("General_PartType");
																																			RelationItem machineItem2 = oldDefaultItem.GetRelationItem("Milling_Machines");

																																			Sylenix.Dental.IPartType pType2 = null;
																																			if(partTypeItem2 != null && partTypeItem2.RelationObject != null) {
																																						pType2 = partTypeItem2.RelationObject as Sylenix.Dental.IPartType;
																																			}

																																			Sylenix.Dental.Machinetool machine2 = null;
																																			if(machineItem2 != null && machineItem2.RelationObject != null) {
																																						machine2 = machineItem2.RelationObject as Sylenix.Dental.Machinetool;
																																			}

																																			bool isPTypeEqual = false;
																																			bool isMachineEqual = false;

																																			// Machines match when both exist with equal names or
																																			// both are missing; one missing and one present is
																																			// no match.
																																			if(machine != null && machine2 != null) {
																																						if(machine.Name == machine2.Name) {
																																									isMachineEqual = true;
																																						}

																																			}
																																			else if(machine == null && machine2 == null) {
																																						isMachineEqual = true;
																																			}

																																			if(pType != null && pType2 != null && pType.DisplayString == pType2.DisplayString) {
																																						isPTypeEqual = true;
																																			}


																																			if(isMachineEqual) {
																																						if(isPTypeEqual) {
																																									if(!defaultItem.IsDefault) {
																																												defaultItem.IsDefault = true;
																																									}

																																									if(!item.Checked) {
																																												item.Checked = true;
																																									}
																																						}
																																			}
																																}
																													}
																										}
																							}
																				}
																	}

																	this.listViewDefaults.UserCheck = true;
														}
											}
								}

								/// <summary>
								/// Rewrites the set's default entries for profile from the list:
								/// every entry for the profile is removed, then each item flagged
								/// IsDefault with a part type is registered for that type, the
								/// profile's material and the item's machine. Items without a part
								/// type are skipped. The set is written only with SaveImmediatley;
								/// after a failed save the error is shown and the defaults are
								/// rebuilt from the backups.
								/// </summary>
								protected void SetMillStrategyDefaultsSaving () {
											if(this.profile != null && this.mMillStartProfileSet != null) {
														this.mMillStartProfileSet.RemoveAsDefault(profile);

														// Read once, so every default in this pass is
														// registered for the same material.
														Sylenix.Dental.Material mat = this.profile.MaterialFilter;

														foreach(ListViewItem item in this.listViewDefaults.Items) {
																	DefaultItem defaultItem = (DefaultItem)item.Tag;
																	if(defaultItem != null && defaultItem.IsDefault) {
																				RelationItem partTypeItem = defaultItem.GetRelationItem("General_PartType");
																				RelationItem machineItem = defaultItem.GetRelationItem("Milling_Machines");

																				Sylenix.Dental.IPartType pType = null;
																				if(partTypeItem != null && partTypeItem.RelationObject != null) {
																							pType = partTypeItem.RelationObject as Sylenix.Dental.IPartType;
																				}

																				Sylenix.Dental.Machinetool machine = null;
																				if(machineItem != null && machineItem.RelationObject != null) {
																							machine = machineItem.RelationObject as Sylenix.Dental.Machinetool;
																				}

																				if(pType != null) {
																							mMillStartProfileSet.SetAsDefault(MillTemplateType.PartTypeDependent(pType), mat, machine, this.profile);
																				}
																	}
														}

														if(base.SaveImmediatley) {
																	try {
																				mMillStartProfileSet.SaveChanges();
																	}
																	catch(Exception ex) {
																				// After the error message the profile's defaults are
																				// removed again and rebuilt from the backup lists as
																				// every pairing of a valid part type with a valid
																				// machine. Example: two valid types and three valid
																				// machines give six SetAsDefault calls. These
																				// rebuilt defaults are not saved here.
																				Globals.ShowMessageBox(ex.Message, new object[] { MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error });
																				this.mMillStartProfileSet.RemoveAsDefault(profile);
																				foreach(PartTypeItem ptItem in this.partTypesBackup) {
																							if(ptItem != null && ptItem.RelationObject != null) {
																										Sylenix.Dental.IPartType typeObj = ptItem.RelationObject as Sylenix.Dental.IPartType;
																										if(typeObj != null) {
																													if(ptItem.IsValid) {
																																foreach(MachineItem machItem in this.machinetoolsBackup) {
																																			if(machItem != null) {
																																						Machinetool machineObj = null;
																																						if(machItem.RelationObject != null) {
																																									machineObj = machItem.RelationObject as Machinetool;
																																						}

																																						if(machItem.IsValid) {
																																									this.mMillStartProfileSet.SetAsDefault(MillTemplateType.PartTypeDependent(typeObj), this.profile.MaterialFilter, machineObj, this.profile);
																																						}
																																			}
																																}
																													}
																										}
																							}
																				}
																	}
														}
											}
								}
								public bool IsValuesChanged () {
											if(this.profile != null) {
														if(this.profileCopy != null) {
																	return false;
														}
											}
											return false;
								}

								/// <summary>
								/// Writes the panel state into profile: the pending edited copy is
								/// assigned over it and dropped, then the name, material, type
								/// filters and machine filters are taken from the controls, and
								/// finally the default assignments. Only checked row items count
								/// here, not their IsValid flags. Nothing happens with no profile
								/// loaded.
								/// </summary>
								public void SaveDataToObject (string actualProfileName) {
											if(this.profile != null) {
														if(this.profileCopy != null) {
																	this.profile.Assign(this.profileCopy);
																	this.profileCopy = null;
														}

														this.profile.Name = actualProfileName;

														// The material is found by matching the combo text
														// to material names; with no selection the current
														// material filter stays, and if two materials share
														// a name the last one in the array wins.
														foreach(Sylenix.Dental.Material mat in this.mMaterials) {
																	if(comboBoxMaterials.SelectedItem != null && mat.Name == comboBoxMaterials.SelectedItem.ToString()) {
																				profile.MaterialFilter = mat;
																	}
														}

														PartTypeItem ptItem;
														Sylenix.Dental.IPartType ptTypeObj;
														{
																	RelationControlRow partTypeRow = this.GetRow("General_PartType");
																	if(partTypeRow != null) {
																				// Filters are cleared only when the row exists, so a
																				// missing row leaves the old filters in place.
																				profile.RemoveAllTypeFilters();
																				List<RelationItem> items = partTypeRow.GetCheckedItems();
																				if(items != null) {
																							foreach(RelationItem item in items) {
																										if(item != null) {
																													ptItem = item as PartTypeItem;
																													if(ptItem != null && ptItem.RelationObject != null) {
																																ptTypeObj = ptItem.RelationObject as Sylenix.Dental.IPartType;
																																if(ptTypeObj != null) {
																																			profile.AddTypeFilter(MillTemplateType.PartTypeDependent(ptTypeObj));
																																}
																													}
																										}
																							}
																				}
																	}
														}

														MachineItem macItem;
														Sylenix.Dental.Machinetool machineObj;
														{
																	RelationControlRow machinesRow = this.GetRow("Milling_Machines");
																	if(machinesRow != null) {
																				// As with part types, machine filters are cleared
																				// only when the machine row exists.
																				profile.RemoveAllMachinetoolFilters();
																				List<RelationItem> items = machinesRow.GetCheckedItems();
																				if(items != null) {
																							foreach(RelationItem item in items) {
																										if(item != null) {
																													macItem = item as MachineItem;
																													if(macItem != null) {
																																machineObj = null;
																																if(macItem.RelationObject != null) {
																																			machineObj = macItem.RelationObject as Sylenix.Dental.Machinetool;
																																}

																																// RelationObject is null => All Machines
																																profile.AddMachinetoolFilter(machineObj);
																													}
																										}
																							}
																				}
																	}
														}

														// Also stores the defaults, but only writes them to
														// storage when SaveImmediatley is set.
														this.SetMillStrategyDefaultsSaving();
											}
								}

								/// <summary>
								/// Commits the controls to profile and stores the result: material
								/// by combo index, part types from every row item whose IsValid is
								/// set, machines from checked items that are also valid. A failed
								/// save shows the error, rolls back the milling strategy's
								/// transaction and returns false; success commits it and returns
								/// true. With no profile it returns false at once.
								/// </summary>
								protected bool EditSelectedObject () {
											if(this.profile != null) {
														if(this.comboBoxMaterials != null && this.comboBoxMaterials.SelectedIndex > -1) {
																	// Valid because InsertMaterials filled the combo box
																	// in mMaterials order; an index of -1 means nothing
																	// is selected and keeps the current material.
																	this.profile.MaterialFilter = this.mMaterials[this.comboBoxMaterials.SelectedIndex];
														}

														RelationControlRow partTypesRow = this.GetRow("General_PartType");
														if(partTypesRow != null) {
																	this.profile.RemoveAllTypeFilters();

																	List<RelationItem> items = partTypesRow.GetItems();
																	if(items != null) {
																				foreach(RelationItem item in items) {
																							if(item != null && item.RelationObject != null && item.IsValid) {
																										Sylenix.Dental.IPartType pType = item.RelationObject as Sylenix.Dental.IPartType;
																										if(pType != null) {
																													this.profile.AddTypeFilter(MillTemplateType.PartTypeDependent(pType));
																										}
																							}
																				}
																	}
														}

														RelationControlRow machinesRow = this.GetRow("Milling_Machines");
														bool hasMachineObject = false;
														if(machinesRow != null) {
																	this.profile.RemoveAllMachinetoolFilters();
																	List<RelationItem> items = machinesRow.GetCheckedItems();
																	if(items != null) {
																				foreach(RelationItem item in items) {
																							if(item != null && item.IsValid) {
																										Sylenix.Dental.Machinetool machObj = null;
																										if(item.RelationObject != null) {
																													machObj = item.RelationObject as Sylenix.Dental.Machinetool;
																										}
																										this.profile.AddMachinetoolFilter(machObj);
																										hasMachineObject = true;
																							}
																				}
																	}
														}

														// When no machine qualified, a null filter is added
														// so the profile applies to all machines rather than
														// none.
														if(!hasMachineObject) {
																	this.profile.AddMachinetoolFilter(null);
														}


														// With SaveImmediatley set,
														// SetMillStrategyDefaultsSaving has already written
														// the set once before the save below.
														this.SetMillStrategyDefaultsSaving();
														try {
																	mMillStartProfileSet.SaveChanges();
														}
														catch(Exception ex) {
																	Globals.ShowMessageBox(ex.Message, new object[] { MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error });
																	this.profile.MillingStrategy.RollbackTransaction();
																	return false;
														}
														this.profile.MillingStrategy.CommitTransaction();

														return true;
											}
											return false;
								}

								/// <summary>
								/// Opens the milling strategy editor on the working copy and then
								/// decides whether the part-type row must be refilled. A profile
								/// without a material is refused with an error message, and nothing
								/// happens when no command handler instance exists.
								/// </summary>
								private void buttonEditMillStrategy_Click (object sender, EventArgs e) {
											if(this.profile != null) {
														if(this.profile.MaterialFilter == null) {
																	LocString title = new LocString("Msg_Title_Error", "Error");
																	LocString msg = new LocString("Form_Settings_MillStrategyProf_EmptyMaterial", "No material assigned to milling strategy '[name]'.");
																	msg.InsertParameter("name", profile.Name);
																	Globals.ShowMessageBox(msg.GetString(), new object[] { title.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error });
																	return;
														}

														if(valneVex.Commands.CommandHandler.GetInstance() == null) {
																	return;
														}

														Commands.ShowMillStrategy showMillStrategy = new Commands.ShowMillStrategy(this.profileCopy, this.mModel, false);
														valneVex.Commands.CommandHandler.GetInstance().CommandExe(showMillStrategy);
														// Later checks use the copy when one exists, since
														// the editor worked on it; otherwise profile.
														MillStrategyProfile editedProfile = this.profileCopy != null ? this.profileCopy : this.profile;


														// The current material text is kept so it can be
														// restored after the refresh below, which would
														// otherwise select profile's own material.
														string selectedMaterial = this.comboBoxMaterials.SelectedItem.ToString();

														bool added = true;

														Sylenix.Dental.UserPartTypeSet typeSet = new UserPartTypeSet();
														Sylenix.Dental.IPartType[] userTypes = typeSet.GetAllTypesSorted();

														// For each user part type the edited strategy
														// supports, added is reset to true and set to false
														// when the row already holds a type with the same
														// display text. Because each supported type resets
														// the flag, after the loop it reflects the last
														// supported type in sorted order; with no supported
														// types it stays true.
														foreach(Sylenix.Dental.IPartType type in userTypes) {
																	if(editedProfile.MillingStrategy.IsValidFor(MillTemplateType.PartTypeDependent(type))) {
																				added = true;
																				RelationControlRow partTypeRow = this.GetRow("General_PartType");
																				if(partTypeRow != null) {
																							List<RelationItem> items = partTypeRow.GetItems();
																							if(items != null) {
																										foreach(RelationItem item in items) {
																													if(item != null && item.RelationObject != null) {
																																Sylenix.Dental.IPartType tempItem = item.RelationObject as Sylenix.Dental.IPartType;
																																if(tempItem != null && tempItem.DisplayString == type.DisplayString) {
																																			added = false;
																																			break;
																																}
																													}
																										}
																							}
																				}
																	}
														}

														// Even when that type is already listed, the row is
														// refilled if any valid row item is a type the
														// edited strategy does not support.
														if(!added) {
																	RelationControlRow partTypeRow = this.GetRow("General_PartType");
																	if(partTypeRow != null) {
																				List<RelationItem> items = partTypeRow.GetItems();
																				if(items != null) {
																							foreach(RelationItem item in items) {
																										if(item != null && item.RelationObject != null && item.IsValid) {
																													Sylenix.Dental.IPartType tempItem = item.RelationObject as Sylenix.Dental.IPartType;
																													if(tempItem != null && editedProfile.MillingStrategy.IsValidFor(MillTemplateType.PartTypeDependent(tempItem)) == false) {
																																added = true;
																																break;
																													}
																										}
																							}
																				}
																	}
														}

														// Refills the part-type row from the edited profile
														// and puts back the material chosen before the
														// refresh.
														if(added) {
																	this.SetSelectedObjectData(editedProfile);
																	this.comboBoxMaterials.SelectedItem = selectedMaterial;
														}
											}
								}

								/// <summary>
								/// Disposes the components container and detaches the two handlers
								/// wired in InitializeComponent; both steps run only when disposing
								/// and components is non-null.
								/// </summary>
								protected override void Dispose (bool disposing) {
											if(disposing && (components != null)) {
														components.Dispose();
														if(comboBoxMaterials != null) comboBoxMaterials.SelectedIndexChanged -= new EventHandler(comboBoxMaterials_SelectedIndexChanged);
														if(buttonEditMillStrategy != null) buttonEditMillStrategy.Click -= new EventHandler(buttonEditMillStrategy_Click);
											}
											base.Dispose(disposing);
								}

								#region Designer-generated code

								/// <summary>
								/// Required method for Designer support - do not modify
								/// the contents of this method with the code editor.
								/// </summary>
								private void InitializeComponent () {
											this.textBoxFilteringMaterial = new valneVex.Components.CustomTextBox();
											this.labelMaterial = new System.Windows.Forms.Label();
											this.comboBoxMaterials = new System.Windows.Forms.ComboBox();
											this.labelEditMillStrategy = new System.Windows.Forms.Label();
											this.buttonEditMillStrategy = new System.Windows.Forms.Button();
											this.labelName = new System.Windows.Forms.Label();
											// Layout is suspended while the controls are
											// configured and resumed at the end with
											// ResumeLayout(false), which does not force an
											// immediate layout pass.
											this.SuspendLayout();
											// 
											// textBoxFilteringMaterial
											// 
											this.textBoxFilteringMaterial.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
											this.textBoxFilteringMaterial.Name = "textBoxFilteringMaterial";
											this.textBoxFilteringMaterial.ReadOnly = true;
											this.textBoxFilteringMaterial.TabIndex = 5;
											// 
											// labelMaterial
											// 
											this.labelMaterial.Dock = System.Windows.Forms.DockStyle.Fill;
											this.labelMaterial.AutoSize = true;
											// Tags on these controls hold string IDs of the same
											// form passed to LocString and TranslateStringID
											// elsewhere in this class.
											this.labelMaterial.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
											this.labelMaterial.Name = "labelMaterial";
											this.labelMaterial.Size = new System.Drawing.Size(114, 13);
											this.labelMaterial.TabIndex = 10;
											this.labelMaterial.Tag = "General_Material";
											this.labelMaterial.Text = "Material";
											this.labelMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
											// 
											// comboBoxMaterials
											// 
											this.comboBoxMaterials.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
											// DropDownList limits the choice to the listed names,
											// so SelectedItem is either null or one of the
											// material names added by InsertMaterials.
											this.comboBoxMaterials.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
											this.comboBoxMaterials.FormattingEnabled = true;
											this.comboBoxMaterials.Name = "comboBoxMaterials";
											this.comboBoxMaterials.Size = new System.Drawing.Size(286, 21);
											this.comboBoxMaterials.TabIndex = 11;
											// Wired to an empty handler; Dispose detaches it
											// again.
											this.comboBoxMaterials.SelectedIndexChanged += new System.EventHandler(this.comboBoxMaterials_SelectedIndexChanged);
											// 
											// labelEditMillStrategy
											// 
											this.labelEditMillStrategy.Dock = System.Windows.Forms.DockStyle.Fill;
											this.labelEditMillStrategy.AutoSize = true;
											this.labelEditMillStrategy.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
											this.labelEditMillStrategy.Name = "labelEditMillStrategy";
											this.labelEditMillStrategy.Size = new System.Drawing.Size(114, 13);
											this.labelEditMillStrategy.TabIndex = 19;
											this.labelEditMillStrategy.Tag = "Milling_MillStrategy";
											this.labelEditMillStrategy.Text = "Milling  strategy";
											this.labelEditMillStrategy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
											// 
											// buttonEditMillStrategy
											// 
											this.buttonEditMillStrategy.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
											this.buttonEditMillStrategy.Name = "buttonEditMillStrategy";
											this.buttonEditMillStrategy.Size = new System.Drawing.Size(286, 23);
											this.buttonEditMillStrategy.TabIndex = 20;
											this.buttonEditMillStrategy.Tag = "Form_Settings_MillStrategyProf_EditParam";
											this.buttonEditMillStrategy.Text = "Edit parameters";
											this.buttonEditMillStrategy.UseVisualStyleBackColor = true;
											// Dispose detaches this handler again.
											this.buttonEditMillStrategy.Click += new System.EventHandler(this.buttonEditMillStrategy_Click);
											// 
											// labelName
											// 
											this.labelName.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
											this.labelName.AutoSize = true;
											this.labelName.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
											this.labelName.Name = "labelName";
											this.labelName.Size = new System.Drawing.Size(344, 13);
											this.labelName.TabIndex = 21;
											this.labelName.Tag = "General_Name";
											this.labelName.Text = "Name";

											// Placed after every control above has been created
											// and before layout resumes, since the additional-data
											// table takes the label, button and combo box created
											// here.
											this.InitializePanelControls();

											// 
											// MillStrategyDataPanel
											// 
											this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
											this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
											this.Name = "MillStrategyDataPanel";
											this.ResumeLayout(false);
								}

								#endregion
					}
}

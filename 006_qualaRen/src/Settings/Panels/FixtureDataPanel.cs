/*
 * Edits one fixture type's filters, meaning the blank geometries and machines it may be used with,
 * and the (machine, blank geometry) pairs it is the default fixture for. Setting Profile fills the
 * relation rows and the defaults list through SetSelectedObjectData. The check handlers then
 * rebuild the profile's filters from the row items, rebuild the defaults list, and carry earlier
 * default checks over to the new list. SaveBackup and ResetValues snapshot and restore the filters
 * during edit mode. SaveDataToObject needs profileCopy to be set, copies it back, writes filters
 * and defaults, and saves. Most updates run inside a BuildModeUtil scope stored in mBuildModeUtil,
 * and the check handlers return early while that field reports build mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using valneVex;
using valneVex.AppLogic;
using valneVex.Windows.Panels;
using landaRex;
using Sylenix.Dental;
using Sylenix.Utils;

namespace qualaRen.Settings.Panels
{
	/// <summary>
	/// Panel for editing a fixture type.
	/// </summary>
public class FixtureDataPanel : DentalRelationSettingsPanel
{
	/// <summary>
	/// The fixture type being edited. It stays null until Profile is set, and most methods do
	/// nothing or return null/false while it is null.
	/// </summary>
	private FixtureType profile;
	
	/// <summary>
	/// Snapshot of all fixture types, taken once in the constructor. It is used to find other
	/// fixture types that are already default for a pair; fixture types added later are not in it.
	/// </summary>
	private FixtureType[] mFixtureTypes;

	/// <summary>
	/// Working clone of profile, made by SetEditedStrategy or SaveBackup. SaveDataToObject assigns
	/// it back into profile and clears it, and does nothing while it is null.
	/// </summary>
	private FixtureType profileCopy;

	/// <summary>
	/// Copies of the blank geometry row items, each with its IsValid flag, taken by SaveBackup and
	/// read by ResetValues. Because it starts out empty, ResetValues called before any SaveBackup
	/// clears all blank geometry filters.
	/// </summary>
	private System.Collections.ArrayList blankGeometriesBackup;
	/// <summary>
	/// Same role as blankGeometriesBackup, for the machine row items.
	/// </summary>
	private System.Collections.ArrayList machinetoolsBackup;

	private System.ComponentModel.IContainer components;

	#region Properties
	public FixtureType Profile
	{
		get
		{
			return this.profile;
		}
		set
		{
			this.profile = value;
			// Assigning a profile refreshes the rows and the defaults list at once, so the panel
			// never shows data from the previous profile.
			this.SetSelectedObjectData();
		}
	}
	#endregion Properties
	
		/// <summary>
		/// Konstruktor
		/// </summary>
		public FixtureDataPanel(DomainModel model) : base(model)
		{
			InitializeComponent();
			
			// Read once here, so later calls compare against this snapshot rather than a fresh
			// list.
			this.mFixtureTypes = FixtureTypeSet.GetAll();

			this.blankGeometriesBackup = new System.Collections.ArrayList();
			this.machinetoolsBackup    = new System.Collections.ArrayList();

			// The machine row is only inserted when this call returns true. Code that uses
			// GetRow("Milling_Machines") checks the row for null.
			if(hyperDENT.cl("multimachines"))
				this.InsertMachineRelation(true, 4);

			// profile is still null at this point, because the constructor never sets it. The
			// row's real content comes later from SetSelectedObjectData when Profile is assigned.
			this.InsertBlankGeometryRelation(this.profile, true, 8);

			SizeChanged += new System.EventHandler(FixtureDataPanel_SizeChanged);
		}
		
		/// <summary>
		/// Re-lays out the lists on every resize while window redraw is locked.
		/// </summary>
		private void FixtureDataPanel_SizeChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Redraw is locked during layout, and the finally block releases it by passing
				// IntPtr.Zero even if ListViewLayout throws.
				Globals.LockWindowUpdate(this.Handle);
				this.ListViewLayout();
			}
			finally
			{
				Globals.LockWindowUpdate(IntPtr.Zero);
			}
		}
		
			/// <summary>
			/// Sets the strategy to be changed.
			/// Wird verwendet, damit im Baum auf die noch nicht geänderten Daten zugegriffen werden kann.
			/// </summary>
			/// <param name="fixtureType"></param>
		public void SetEditedStrategy(FixtureType fixtureType)
		{
			// profile itself is not changed here. The clone takes the incoming values and is only
			// written back by SaveDataToObject. With no profile, any earlier profileCopy is kept.
			if(this.profile != null)
			{
				this.profileCopy = this.profile.Clone();
				
				if(this.profileCopy != null && fixtureType != null)
					this.profileCopy.Assign(fixtureType);
			}
		}
		
		/// <summary>
		/// The relation boxes and the default box are always enabled in opposite states.
		/// </summary>
		public void SetEditMode(bool isEditModeActive)
		{
			this.EnableRelationBoxes(isEditModeActive);
			this.EnableDefaultBox(!isEditModeActive);

			// Entering edit mode takes a backup, which also replaces profileCopy with a fresh
			// clone. Leaving edit mode takes no backup.
			if(isEditModeActive)
				this.SaveBackup();
		}
		
			/// <summary>
			/// Setzen der Daten im Panel.
			/// </summary>
		public void SetSelectedObjectData()
		{
			// Runs inside a build-mode scope, so check events raised while the rows are filled are
			// skipped by the handlers. The defaults list is rebuilt after both rows, so it
			// reflects their current items.
			using(this.mBuildModeUtil = BuildModeUtil.Start())
			{
				this.UpdateBlankGeometryItems(this.profile);
				// The argument is true only when no profile is selected.
				this.UpdateMachineItems(this.profile == null);
				
				this.InsertDefaults();
				
				this.ListViewDefaultsResize();
				this.ListViewLayout();
			}
		}
		
		/// <summary>
		/// Returns the profile's current blank geometry filters, or null when no profile is
		/// selected.
		/// </summary>
		protected override BlankGeometry[] GetValidBlankGeometries()
		{
			if(this.profile == null)
				return null;
				
			BlankGeometry[] bGeometries = this.profile.GetAllBlankGeometryFilters();
			
			return bGeometries;
		}
		
		protected override Machinetool[] GetValidMachines()
		{
			if(this.profile == null)
				return null;

			return this.profile.GetAllMachinetoolFilters();
		}
		
		/// <summary>
		/// WinForms raises ItemCheck before the check state changes, so the new state is read from
		/// e.NewValue and copied into the item's IsValid. The row's own check marks would still be
		/// stale at this point.
		/// </summary>
		protected override void BlankGeometry_CheckedListBoxItemChecked(object sender, ItemCheckEventArgs e, List<object> checkObjList)
		{
			// Ignores check events raised by this panel's own updates while a build-mode scope is
			// active.
			if(this.mBuildModeUtil.IsInBuildMode)
				return;

			try
			{
				Globals.LockWindowUpdate(this.Handle);
				this.ListUpdate_Begin(sender);
				
				using(this.mBuildModeUtil = BuildModeUtil.Start())
				{
					// A return here still runs the finally block, so ListUpdate_End and the redraw
					// unlock always happen.
					if(this.allBlankGeometries == null || this.profile == null)
						return;
					

					if(this.SaveImmediatley)
						this.profile.RemoveAllBlankGeometryFilters();
					
					bool allChecked = false;
					
					// An item whose RelationObject is null is the "all" entry. If it is in
					// checkObjList, the click is handled as a change to "all" rather than to one
					// geometry.
					if(checkObjList != null && checkObjList.Count > 0)
					{
						foreach(object obj in checkObjList)
						{
							if(obj != null)
							{
								RelationItem relItem = obj as RelationItem;
								
								if(relItem != null && relItem.RelationObject == null)
								{
									allChecked = true;
									break;
								}
							}
						}
					}
		
					if(allChecked)
					{
						// A checked "all" entry is stored as a single null filter, and only when
						// saving immediately. Unchecking "all" adds every known blank geometry as
						// its own filter.
						if(e.NewValue == CheckState.Checked)
						{
							if(this.SaveImmediatley)
								this.profile.AddBlankGeometryFilter(null);
						}
						else
						{
							foreach(BlankGeometry bGeo in this.allBlankGeometries)
							{
								if(bGeo != null)
									this.profile.AddBlankGeometryFilter(bGeo);
							}
						}
						
						if(this.SaveImmediatley)
							this.UpdateBlankGeometryItems(this.profile);
						
						// The current default items are captured before InsertDefaults replaces
						// them, so their check marks can be compared against the new list.
						System.Collections.ArrayList oldListView = new System.Collections.ArrayList();
						
						foreach(ListViewItem lViewI in this.listViewDefaults.Items)
							oldListView.Add(lViewI);

						this.InsertDefaults();
						this.CheckForOldBlankGeoDefaults(oldListView);
					}
					else
					{
						// Guard on the clicked index. The item is then looked up in the row by
						// that same index.
						if(this.allBlankGeometries.Length > e.Index - 1)
						{
							RelationControlRow row = this.GetRow("Milling_BlankGeo");
							
							if(row != null)
							{
								RelationItem relItem = row.GetItem(e.Index);
								
								if(relItem != null && relItem.RelationObject != null)
								{
									BlankGeometryItem bGeoI = relItem as BlankGeometryItem;
									
									if(bGeoI != null)
										bGeoI.IsValid = e.NewValue == CheckState.Checked;
								}
								
								List<RelationItem> relationItems = row.GetItems();
								
								if(relationItems != null)
								{
									// The filter list is rebuilt from scratch using only items
									// marked valid. The "all" entry has a null RelationObject and
									// is skipped, so it adds no filter here.
									this.profile.RemoveAllBlankGeometryFilters();

									foreach(RelationItem item in relationItems)
									{
										if(item != null)
										{
											BlankGeometryItem bGeoI = item as BlankGeometryItem;
											
											if(bGeoI != null && bGeoI.RelationObject != null)
											{
												if(bGeoI.IsValid)
												{
													BlankGeometry bGeo = bGeoI.RelationObject as BlankGeometry;
													
													if(bGeo != null)
														this.profile.AddBlankGeometryFilter(bGeo);
												}
											}
										}
									}
								}


								System.Collections.ArrayList oldListView = new System.Collections.ArrayList();
								
								foreach(ListViewItem lViewI in this.listViewDefaults.Items)
									oldListView.Add(lViewI);

								this.InsertDefaults();
								// Restores checks for every new default pair that matches a
								// checked old pair. For example, an old checked (machine A, all
								// blanks) entry re-checks the new (machine A, all blanks) entry.
								this.CheckForOldDefaults(oldListView);
							}
						}
					}
				}
			}
			finally
			{
				this.ListUpdate_End(sender);
				Globals.LockWindowUpdate(IntPtr.Zero);
			}
		}
		
		/// <summary>
		/// Mirrors the blank geometry handler for the machine row. Without immediate saving, the
		/// "all" toggle also calls ChangeDataMachineCheckedListBox with the new state.
		/// </summary>
		protected override void Machine_CheckedListBoxItemChecked(object sender, ItemCheckEventArgs e, List<object> checkObjList)
		{
			if(this.mBuildModeUtil.IsInBuildMode)
				return;

			try
			{
				Globals.LockWindowUpdate(this.Handle);
				this.ListUpdate_Begin(sender);
				
				using(this.mBuildModeUtil = BuildModeUtil.Start())
				{
					if(this.allMachines == null)
						return;
					
					if(this.profile != null)
					{
						if(this.SaveImmediatley)
							this.profile.RemoveAllMachinetoolFilters();
						
						bool allChecked = false;
						
						if(checkObjList != null && checkObjList.Count > 0)
						{
							foreach(object obj in checkObjList)
							{
								if(obj != null)
								{
									RelationItem relItem = obj as RelationItem;
									
									if(relItem != null && relItem.RelationObject == null)
									{
										allChecked = true;
										break;
									}
								}
							}
						}
						
						if(allChecked)
						{
							if(e.NewValue == CheckState.Checked)
							{
								if(this.SaveImmediatley)
									this.profile.AddMachinetoolFilter(null);
								else
									this.ChangeDataMachineCheckedListBox(true);
							}
							else
							{
								// Unchecking "all" adds each known machine as its own filter,
								// whatever the save mode.
								foreach(Machinetool mach in this.allMachines)
								{
									if(mach != null)
										this.profile.AddMachinetoolFilter(mach);
								}
								
								if(!this.SaveImmediatley)
									this.ChangeDataMachineCheckedListBox(false);
							}
							
							// This runs inside the profile != null block, so the argument is
							// always false here.
							if(this.SaveImmediatley)
								this.UpdateMachineItems(this.profile == null);
							
							System.Collections.ArrayList oldListView = new System.Collections.ArrayList();
							
							foreach(ListViewItem lViewI in this.listViewDefaults.Items)
								oldListView.Add(lViewI);

							this.InsertDefaults();
							this.CheckForOldMachineDefaults(oldListView);
						}
						else
						{
							// Guard on the clicked index. The machine item at e.Index gets
							// e.NewValue as its IsValid, for the same ItemCheck timing reason as
							// in the blank geometry handler.
							if(this.allMachines != null && this.allMachines.Length > e.Index - 1)
							{
								RelationControlRow row = this.GetRow("Milling_Machines");
								
								if(row != null)
								{
									RelationItem relItem = row.GetItem(e.Index);
									
									if(relItem != null && relItem.RelationObject != null)
									{
										MachineItem machI = relItem as MachineItem;
										
										if(machI != null)
											machI.IsValid = e.NewValue == CheckState.Checked;
									}
									
									List<RelationItem> relationItems = row.GetItems();
									
									if(relationItems != null)
									{
										// Filters are rebuilt from the items marked valid. The
										// "all" entry has no RelationObject and adds nothing here.
										this.profile.RemoveAllMachinetoolFilters();
	
										foreach(RelationItem item in relationItems)
										{
											if(item != null)
											{
												MachineItem machI = item as MachineItem;
												
												if(machI != null && machI.RelationObject != null)
												{
													if(machI.IsValid)
													{
														Machinetool mach = machI.RelationObject as Machinetool;
														
														if(mach != null)
															this.profile.AddMachinetoolFilter(mach);
													}
												}
											}
										}
									}


									System.Collections.ArrayList oldListView = new System.Collections.ArrayList();
									
									foreach(ListViewItem lViewI in this.listViewDefaults.Items)
										oldListView.Add(lViewI);
	
									this.InsertDefaults();
									this.CheckForOldDefaults(oldListView);
								}
							}
						}
					}
				}
			}
			finally
			{
				this.ListUpdate_End(sender);
				Globals.LockWindowUpdate(IntPtr.Zero);
			}
		}
		
		#region CheckForOldDefaults
		/// <summary>
		/// Called after the blank geometry "all" entry changes. For each checked machine row item,
		/// it offers that machine's pairs as defaults unless an old default entry blocks it.
		/// </summary>
		protected void CheckForOldBlankGeoDefaults(System.Collections.ArrayList oldListView)
		{
			using(this.mBuildModeUtil = BuildModeUtil.Start())
			{
				if(oldListView != null)
				{
					RelationControlRow machRow = this.GetRow("Milling_Machines");
					
					if(machRow != null)
					{
						List<RelationItem> relationItems = machRow.GetCheckedItems();
						
						if(relationItems != null)
						{
							foreach(RelationItem relItem in relationItems)
							{
								if(relItem != null)
								{
									MachineItem machItem = relItem as MachineItem;
									
									if(machItem != null)
									{
										// An unchecked old entry blocks the offer when it has no
										// machine ("all machines") or the same machine name.
										// Example: an unchecked old (all machines, blank X) entry
										// blocks every machine.
										bool setAsDef = true;
										Machinetool machinetool = null;

										if(machItem.RelationObject != null)
											machinetool = machItem.RelationObject as Machinetool;


										foreach(ListViewItem lViewI in oldListView)
										{
											if(lViewI.Tag != null)
											{
												DefaultItem defItem = lViewI.Tag as DefaultItem;
												
												if(defItem != null)
												{
													Machinetool machinetoolOld = null;
													RelationItem relItemMachOld = defItem.GetRelationItem("Milling_Machines");
													
													if(relItemMachOld != null && relItemMachOld.RelationObject != null)
														machinetoolOld = relItemMachOld.RelationObject as Machinetool;

													if(machinetoolOld == null && !lViewI.Checked)
													{
														setAsDef = false;
													}
													else if(machinetoolOld != null && machinetool != null && machinetoolOld.Name == machinetool.Name && !lViewI.Checked)
													{
														setAsDef = false;
													}
												}
											}
										}
										
										// machinetool is null for the "all machines" entry, and
										// the null overload-free call matches list items whose
										// machine is also null.
										if(setAsDef)
											this.SetAsDefaultIfPossible(machinetool);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Called after the machine "all" entry changes. For each checked blank geometry item, it
		/// offers that geometry's pairs as defaults unless an unchecked old entry blocks it.
		/// </summary>
		protected void CheckForOldMachineDefaults(System.Collections.ArrayList oldListView)
		{
			using(this.mBuildModeUtil = BuildModeUtil.Start())
			{
				if(oldListView != null)
				{
					RelationControlRow blankGeoRow = this.GetRow("Milling_BlankGeo");

					if(blankGeoRow != null)
					{
						List<RelationItem> relationItems = blankGeoRow.GetCheckedItems();
						
						if(relationItems != null)
						{
							foreach(RelationItem relItem in relationItems)
							{
								if(relItem != null)
								{
									BlankGeometryItem bGeoItem = relItem as BlankGeometryItem;
									
									if(bGeoItem != null)
									{
										BlankGeometry bGeo = null;

										if(bGeoItem.RelationObject != null)
											bGeo = bGeoItem.RelationObject as BlankGeometry;
										
										
										bool setAsDef = true;


										foreach(ListViewItem lViewI in oldListView)
										{
											if(lViewI.Tag != null)
											{
												DefaultItem defItem = lViewI.Tag as DefaultItem;
												
												if(defItem != null)
												{
													RelationItem relItemOld = defItem.GetRelationItem("Milling_BlankGeo");
													
													// Old entries are only considered when they carry a
													// blank geometry relation item at all.
													if(relItemOld != null)
													{
														BlankGeometry bGeoOld = null;

														if(relItemOld.RelationObject != null)
															bGeoOld = relItemOld.RelationObject as BlankGeometry;
													
														// An unchecked old entry blocks the offer when it is
														// for all blank geometries, or for a geometry with
														// the same Name and Type.
														if(bGeoOld == null)
														{
															if(!lViewI.Checked)
																setAsDef = false;
														}
														else if(bGeo != null && bGeoOld.Name == bGeo.Name && bGeoOld.Type == bGeo.Type && !lViewI.Checked)
														{
															setAsDef = false;
														}
													}
												}
											}
										}
										
										if(setAsDef)
											this.SetAsDefaultIfPossible(bGeo);
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// For each item in the rebuilt defaults list, it looks for any checked item in the old
		/// snapshot with the same pair. If one is found, the new item is checked and flagged as
		/// default.
		/// </summary>
		protected void CheckForOldDefaults(System.Collections.ArrayList oldListView)
		{
			using(this.mBuildModeUtil = BuildModeUtil.Start())
			{
				if(oldListView != null)
				{
					// UserCheck is cleared around the check changes made from code here and set
					// back afterwards.
					this.listViewDefaults.UserCheck = false;
					
					foreach(ListViewItem lViewI in this.listViewDefaults.Items)
					{
						if(lViewI.Tag != null)
						{
							DefaultItem defItem = (DefaultItem)lViewI.Tag;
							
							if(defItem != null)
							{
								RelationItem relItemBlankGeo = defItem.GetRelationItem("Milling_BlankGeo");
								RelationItem relItemMach     = defItem.GetRelationItem("Milling_Machines");
								
								BlankGeometry blankGeo = null;
	
								if(relItemBlankGeo != null && relItemBlankGeo.RelationObject != null)
									blankGeo = relItemBlankGeo.RelationObject as BlankGeometry;
								
								Machinetool machinetool = null;
								
								if(relItemMach != null && relItemMach.RelationObject != null)
									machinetool = relItemMach.RelationObject as Machinetool;
								
								
								foreach(ListViewItem lViewINew in oldListView)
								{
									if(lViewINew.Tag != null && lViewINew.Checked)
									{
										DefaultItem defItemNew = lViewINew.Tag as DefaultItem;
										
										if(defItemNew != null)
										{
											RelationItem relItemBlankGeoNew = defItemNew.GetRelationItem("Milling_BlankGeo");
											RelationItem relItemMachNew     = defItemNew.GetRelationItem("Milling_Machines");
											
											
											BlankGeometry blankGeoNew = null;
		
											if(relItemBlankGeoNew != null && relItemBlankGeoNew.RelationObject != null)
												blankGeoNew = relItemBlankGeoNew.RelationObject as BlankGeometry;
											
											Machinetool machinetoolNew = null;
											
											if(relItemMachNew != null && relItemMachNew.RelationObject != null)
												machinetoolNew = relItemMachNew.RelationObject as Machinetool;
											
											
											bool blankGeoDefault = false;
											bool machinetoolDefault = false;

											// The machines match when both are null ("all
											// machines") or their names are equal. Blank
											// geometries are matched the same way below, by Name
											// only.
											if(machinetool != null && machinetoolNew != null)
											{
												if(machinetool.Name == machinetoolNew.Name)
													machinetoolDefault = true;
											}
											else if(machinetool == null && machinetoolNew == null)
											{
												machinetoolDefault = true;
											}
											
											
											if(blankGeo != null && blankGeoNew != null)
											{
												if(blankGeo.Name == blankGeoNew.Name)
													blankGeoDefault = true;
											}
											else if(blankGeo == null && blankGeoNew == null)
											{
												blankGeoDefault = true;
											}

											
											if(machinetoolDefault)
											{
												if(blankGeoDefault)
												{
													// Sets both the model flag and the visible check
													// mark, so the two stay in step.
													defItem.IsDefault  = true;
													lViewI.Checked      = true;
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
		#endregion CheckForOldDefaults

		#region Defaults
		/// <summary>
		/// Reads the item's machine and blank geometry, with null meaning "all", and asks
		/// FixtureTypeSet whether the profile is the stored default for that pair.
		/// </summary>
		protected override bool IsDefault(DefaultItem defaultItem)
		{
			if(defaultItem == null || this.profile == null)
				return false;
			
			RelationItem relItemBlankGeo = defaultItem.GetRelationItem("Milling_BlankGeo");
			RelationItem relItemMach     = defaultItem.GetRelationItem("Milling_Machines");
			
			BlankGeometry blankGeo = null;

			if(relItemBlankGeo != null && relItemBlankGeo.RelationObject != null)
				blankGeo = relItemBlankGeo.RelationObject as BlankGeometry;
			
			Machinetool machinetool = null;
			
			if(relItemMach != null && relItemMach.RelationObject != null)
				machinetool = relItemMach.RelationObject as Machinetool;
			
			return FixtureTypeSet.IsADefault(machinetool, blankGeo, this.profile);
		}

		/// <summary>
		/// Checks and flags every list item whose blank geometry matches bGeo, by Name and Type or
		/// both null, unless another fixture type already holds that item's pair as default.
		/// </summary>
		protected void SetAsDefaultIfPossible(BlankGeometry bGeo)
		{
			if(this.profile != null && this.mFixtureTypes != null && this.listViewDefaults != null)
			{
				this.listViewDefaults.UserCheck = false;

				foreach(ListViewItem lViewI in this.listViewDefaults.Items)
				{
					DefaultItem defItem = (DefaultItem)lViewI.Tag;
					
					if(defItem != null)
					{
						RelationItem relItemBlankGeo = defItem.GetRelationItem("Milling_BlankGeo");
						RelationItem relItemMach     = defItem.GetRelationItem("Milling_Machines");
						
						BlankGeometry blankGeo = null;
	
						if(relItemBlankGeo != null && relItemBlankGeo.RelationObject != null)
							blankGeo = relItemBlankGeo.RelationObject as BlankGeometry;
						
						Machinetool machinetool = null;
						
						if(relItemMach != null && relItemMach.RelationObject != null)
							machinetool = relItemMach.RelationObject as Machinetool;
						
						
						bool blankGeoDefault = false;

						if(blankGeo == null && bGeo == null)
							blankGeoDefault = true;
						
						if(blankGeo != null && bGeo != null && blankGeo.Name == bGeo.Name && blankGeo.Type == bGeo.Type)
							blankGeoDefault = true;

						if(blankGeoDefault)
						{
							bool realyDefault = false;
							
							foreach(FixtureType fixtureType in this.mFixtureTypes)
							{
								// A fixture type counts as "another" only when both its Name and
								// its ModelFileName differ from the profile's.
								if(fixtureType.Name != this.profile.Name && fixtureType.ModelFileName != this.profile.ModelFileName
								   && FixtureTypeSet.IsADefault(machinetool, blankGeo, fixtureType))
								{
									realyDefault = true;
									break;
								}
							}
							
							// Existing defaults of other fixture types are never taken over here.
							// Only the interactive check in Defaults_ItemChecked_During asks the
							// user about overwriting.
							if(!realyDefault)
							{
								if(!lViewI.Checked)
									lViewI.Checked = true;

								if(!defItem.IsDefault)
									defItem.IsDefault = true;
							}
						}
					}
				}
				
				this.listViewDefaults.UserCheck = true;
			}
		}
		
		/// <summary>
		/// Same as the blank geometry overload, but matches list items by machine Name, or both
		/// null for "all machines".
		/// </summary>
		protected void SetAsDefaultIfPossible(Machinetool mach)
		{
			if(this.profile != null && this.mFixtureTypes != null && this.listViewDefaults != null)
			{
				this.listViewDefaults.UserCheck = false;

				foreach(ListViewItem lViewI in this.listViewDefaults.Items)
				{
					DefaultItem defItem = (DefaultItem)lViewI.Tag;
					
					if(defItem != null)
					{
						RelationItem relItemBlankGeo = defItem.GetRelationItem("Milling_BlankGeo");
						RelationItem relItemMach     = defItem.GetRelationItem("Milling_Machines");
						
						BlankGeometry blankGeo = null;
	
						if(relItemBlankGeo != null && relItemBlankGeo.RelationObject != null)
							blankGeo = relItemBlankGeo.RelationObject as BlankGeometry;
						
						Machinetool machinetool = null;
						
						if(relItemMach != null && relItemMach.RelationObject != null)
							machinetool = relItemMach.RelationObject as Machinetool;

	
						bool machinetoolDefault = false;

						if(machinetool == null && mach == null)
							machinetoolDefault = true;
						
						if(machinetool != null && mach != null && machinetool.Name == mach.Name)
							machinetoolDefault = true;
						
						if(machinetoolDefault)
						{
							bool realyDefault = false;
							
							foreach(FixtureType fixtureType in this.mFixtureTypes)
							{
								if(fixtureType.Name != this.profile.Name && fixtureType.ModelFileName != this.profile.ModelFileName
									&& FixtureTypeSet.IsADefault(machinetool, blankGeo, fixtureType))
								{
									realyDefault = true;
									break;
								}
							}
							
							if(!realyDefault)
							{
								if(!lViewI.Checked)
									lViewI.Checked = true;

								if(!defItem.IsDefault)
									defItem.IsDefault = true;
							}
						}
					}
				}
				
				this.listViewDefaults.UserCheck = true;
			}
		}

		/// <summary>
		/// Changes only the in-memory IsDefault flag. The stored defaults are written later by
		/// SetFixtureTypeDefaultsSaving. It returns false when there is no profile, fixture list or
		/// item.
		/// </summary>
		protected override bool Defaults_ItemChecked_During(object sender, ItemCheckedEventArgs e)
		{
			if(this.profile == null || this.mFixtureTypes == null)
				return false;
			
			DefaultItem item = (DefaultItem)e.Item.Tag;

			if(item == null)
				return false;
			
			if(e.Item.Checked)
			{
				bool other = false;
				
				RelationItem blankGeoI = item.GetRelationItem("Milling_BlankGeo");
				RelationItem machI     = item.GetRelationItem("Milling_Machines");

				BlankGeometry blankGeo = null;
				
				if(blankGeoI != null && blankGeoI.RelationObject != null)
					blankGeo = blankGeoI.RelationObject as BlankGeometry;


				Machinetool mach = null;
				
				if(machI != null && machI.RelationObject != null)
					mach = machI.RelationObject as Machinetool;
				
				
				// The user is asked once for each other fixture type that already holds this pair.
				// Yes keeps the item as default; No unchecks it with UserCheck suppressed and
				// clears the flag.
				foreach(FixtureType fixtureType in mFixtureTypes)
				{
					if(fixtureType.ModelFileName != profile.ModelFileName && fixtureType.Name != this.profile.Name
					   && FixtureTypeSet.IsADefault(mach, blankGeo, fixtureType))
					{
						other = true;

						// Null machine or blank geometry means "all", so the message shows the
						// translated "all" text instead of a name.
						string strMach = MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_AllMachines", "All machines");
						
						if(mach != null)
							strMach = mach.Name;

						string strBlankGeo = MultiLanguageUtil.TranslateStringID("Form_Settings_MillStrategyProf_AllBlankGeometries", "All blank geometries");

						if(blankGeo != null)
							strBlankGeo = blankGeo.Name;
						
						LocString label = new LocString("Form_Settings_Fixtures_OverwriteDefaultBlankGeoMachine",
						                                "The fixture '[p1]' is already default for the blank geometry '[p2]' and machine '[p3]'. Overwrite?");
						label.InsertParameter("p1", fixtureType.Name);
						label.InsertParameter("p2", strBlankGeo);
						label.InsertParameter("p3", strMach);
												
						LocString title = new LocString("Msg_Title_Warning", "Warning");
						
						InfoBox.InformationBoxResult result = Globals.ShowMessageBox(label.GetString(), title.GetString(),
						                                                             InfoBox.InformationBoxButtons.YesNo,
						                                                             InfoBox.InformationBoxIcon.Warning);
						
						if(result == InfoBox.InformationBoxResult.Yes)
						{
							item.IsDefault = true;
						}
						else
						{
							this.listViewDefaults.UserCheck = false;
							e.Item.Checked    = false;
							this.listViewDefaults.UserCheck = true;
							item.IsDefault     = false;
						}
					}
				}
					
				// With no conflicting fixture type, checking the item makes it default without
				// asking.
				if(!other)
					item.IsDefault = true;
			}
			else
			{
				item.IsDefault = false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Writes defaults only after the last pending item event and only when saving immediately,
		/// so a batch of check changes causes one write.
		/// </summary>
		protected override void Defaults_ItemChecked_After(object sender, ItemCheckedEventArgs e, bool isItemsLeftForEvent)
		{
			if(!isItemsLeftForEvent && base.SaveImmediatley)
				this.SetFixtureTypeDefaultsSaving();
		}

		#endregion Defaults

		public bool IsValuesChanged()
		{
			return false;
		}
		
		/// <summary>
		/// Does nothing unless profileCopy is set by SetEditedStrategy or SaveBackup. The copy is
		/// assigned first, and then the filters are overwritten from the rows' checked items.
		/// </summary>
		public void SaveDataToObject()
		{
			// Werte von Kopie zu Original.
			
			if(this.profile != null && this.profileCopy != null)
			{
				// profileCopy is cleared right after use, so a second call without a new clone
				// saves nothing.
				this.profile.Assign(this.profileCopy);
				this.profileCopy = null;
				
				// -------------------- Blanken setzen --------------------
				RelationControlRow row = this.GetRow("Milling_BlankGeo");

				if(row != null)
				{
					// A checked "all" item has no RelationObject, so it is stored as a null
					// filter. This matches how the check handlers store "all".
					profile.RemoveAllBlankGeometryFilters();

					List<RelationItem> relationItems = row.GetCheckedItems();
					
					if(relationItems != null)
					{
						foreach(RelationItem relItem in relationItems)
						{
							if(relItem != null)
							{
								BlankGeometryItem bGeoItem = relItem as BlankGeometryItem;
								
								if(bGeoItem != null)
								{
									BlankGeometry bGeo = null;

									if(bGeoItem.RelationObject != null)
										bGeo = bGeoItem.RelationObject as BlankGeometry;
									
									this.profile.AddBlankGeometryFilter(bGeo);
								}
							}
						}
					}
				}
				// -------------------------------------------
				
				
				// -------------------- Maschinen setzen --------------------
				RelationControlRow machRow = this.GetRow("Milling_Machines");

				if(machRow != null)
				{
					profile.RemoveAllMachinetoolFilters();

					List<RelationItem> relationItems = machRow.GetCheckedItems();

					if(relationItems != null)
					{
						foreach(RelationItem relItem in relationItems)
						{
							if(relItem != null)
							{
								MachineItem machItem = relItem as MachineItem;
								
								if(machItem != null)
								{
									Machinetool mach = null;

									if(machItem.RelationObject != null)
										mach = machItem.RelationObject as Machinetool;
									
									this.profile.AddMachinetoolFilter(mach);
								}
							}
						}
					}
				}
				// -------------------------------------------
				
				
				// -------------------- Abspeichern --------------------
				try
				{
					// A save error is shown in a message box and not rethrown, so the defaults
					// below are still written.
					FixtureTypeSet.SaveAll();
				}
				catch(Exception exception)
				{
					Globals.ShowMessageBox(exception.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
					                                          InfoBox.InformationBoxButtons.OK,
					                                          InfoBox.InformationBoxIcon.Error);
				}
				// -------------------------------------------
				
				
				// -------------------- Defaults abspeichern --------------------
				this.SetFixtureTypeDefaultsSaving();
				// --------------------------------------------------------------
			}
		}
		
		/// <summary>
		/// Clears every default the profile holds, then registers one default per list item flagged
		/// IsDefault. Items with a null machine or blank geometry register "all" for that side.
		/// </summary>
		protected void SetFixtureTypeDefaultsSaving()
		{
			if(this.profile != null && this.mFixtureTypes != null)
			{
				FixtureTypeSet.RemoveFromDefaults(this.profile);
				
				foreach(ListViewItem lViewI in this.listViewDefaults.Items)
				{
					DefaultItem defItem = (DefaultItem)lViewI.Tag;
					
					if(defItem != null && defItem.IsDefault)
					{
						RelationItem relItemBlankGeo = defItem.GetRelationItem("Milling_BlankGeo");
						RelationItem relItemMach     = defItem.GetRelationItem("Milling_Machines");
						
						BlankGeometry blankGeo = null;
	
						if(relItemBlankGeo != null && relItemBlankGeo.RelationObject != null)
							blankGeo = relItemBlankGeo.RelationObject as BlankGeometry;
						
						Machinetool machinetool = null;
						
						if(relItemMach != null && relItemMach.RelationObject != null)
							machinetool = relItemMach.RelationObject as Machinetool;
						
						FixtureTypeSet.SetAsDefault(machinetool, blankGeo, this.profile);
					}
				}
				
				// Without immediate saving, the FixtureTypeSet defaults are changed in memory
				// only, and SaveDefaults is not called here.
				if(base.SaveImmediatley)
				{
					try
					{
						FixtureTypeSet.SaveDefaults();
					}
					catch(Exception exception)
					{
						Globals.ShowMessageBox(exception.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"),
						                                          InfoBox.InformationBoxButtons.OK,
						                                          InfoBox.InformationBoxIcon.Error);
					}
				}
			}
		}

		#region Reset values
		/// <summary>
		/// Clones the profile into profileCopy and records each row item as a new item object with
		/// its current IsValid. Later toggles of the row items therefore do not change the backup.
		/// </summary>
		protected void SaveBackup()
		{
			if(this.profile == null)
				return;
				
			this.profileCopy = this.profile.Clone();

			if(blankGeometriesBackup == null)
				blankGeometriesBackup = new System.Collections.ArrayList();
			
			blankGeometriesBackup.Clear();
			
			string relKey = "Milling_BlankGeo";
			
			RelationControlRow row = this.GetRow(relKey);
			
			if(row != null)
			{
				List<RelationItem> runnerItems = row.GetItems();
				
				if(runnerItems != null)
				{
					foreach(RelationItem runnerItem in runnerItems)
					{
						BlankGeometryItem item = runnerItem as BlankGeometryItem;
						
						if(item != null)
						{
							BlankGeometry bGeo = null;
							
							if(item.RelationObject != null)
								bGeo = item.RelationObject as BlankGeometry;
							
							// The "all" entry is also backed up, with a null object.
							this.blankGeometriesBackup.Add(new BlankGeometryItem(bGeo, item.IsValid, relKey));
						}
					}
				}
			}
			
			if(machinetoolsBackup == null)
				machinetoolsBackup = new System.Collections.ArrayList();
			
			machinetoolsBackup.Clear();
			
			relKey = "Milling_Machines";
			
			RelationControlRow machRow = this.GetRow(relKey);
			
			if(machRow != null)
			{
				List<RelationItem> runnerItems = machRow.GetItems();
				
				if(runnerItems != null)
				{
					foreach(RelationItem runnerItem in runnerItems)
					{
						MachineItem item = runnerItem as MachineItem;
						
						if(item != null)
						{
							Machinetool mach = null;
							
							if(item.RelationObject != null)
								mach = item.RelationObject as Machinetool;
							
							this.machinetoolsBackup.Add(new MachineItem(mach, item.IsValid, relKey));
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the profile's filters from the backups, using only entries marked valid. A
		/// valid "all" entry becomes a null filter. profileCopy is left untouched.
		/// </summary>
		public void ResetValues()
		{
			if(this.profile == null)
				return;

			using(this.mBuildModeUtil = BuildModeUtil.Start())
			{
				if(this.blankGeometriesBackup != null)
				{
					this.profile.RemoveAllBlankGeometryFilters();

					foreach(BlankGeometryItem item in this.blankGeometriesBackup)
					{
						if(item != null && item.IsValid)
						{
							BlankGeometry bGeo = null;
							
							if(item.RelationObject != null)
								bGeo = item.RelationObject as BlankGeometry;
							
							this.profile.AddBlankGeometryFilter(bGeo);
						}
					}
				}
				
				if(this.machinetoolsBackup != null)
				{
					profile.RemoveAllMachinetoolFilters();
					
					foreach(MachineItem item in this.machinetoolsBackup)
					{
						if(item != null && item.IsValid)
						{
							Machinetool mach = null;
							
							if(item.RelationObject != null)
								mach = item.RelationObject as Machinetool;
							
							this.profile.AddMachinetoolFilter(mach);
						}
					}
				}
			}

			// Runs after the build-mode scope has ended, so the rows and defaults are redrawn from
			// the restored filters.
			this.SetSelectedObjectData();
		}
		
		#endregion Reset values
		/// <summary>
		/// Releases the designer container before the base class disposes the panel.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			
			base.Dispose( disposing );
		}
		
		//  Private Utility methods -----------------------------------------
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}

}

/*
 * Hosts a property grid in a three-row table: an optional toolbar on top, the grid in the middle
 * and an optional profile picker at the bottom. On demand it moves the grid into a split container
 * and puts a category list beside it. Derived panels fill that list through UpdateCategories,
 * which walks an IProperties source, filters categories, reuses or adds rows in order and returns
 * a width that SetCategoryListWidth applies to both the table column and the splitter. Most user
 * actions end in empty virtual hooks that derived panels override, such as save, reset, profile
 * selection, category selection, delete, drop and right-click. The category list must be created
 * by ShowCategoryList(true, …) or the Load handler before any icon, column or drag-drop setting is
 * touched. DisableCategorySelect keeps selection events away from the hook while rows are being
 * rebuilt.
 */
using System;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using Sylenix.Utils;
using Sylenix.Dental;
using valneVex.AppLogic;
using valneVex.Components;
using landaRex;
using InterfaceListView;
using PropertyInfo = Sylenix.Dental.PropertyInfo;

namespace valneVex
{
	public class PropertyGridBasePanel : UserControl
	{
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.ToolStripButton toolStripButtonSave;
		protected System.Windows.Forms.ToolStripButton toolStripButtonReset;
		protected System.Windows.Forms.ToolStripButton toolStripButtonPrint;
		private System.Windows.Forms.ToolStrip toolStrip;
		protected CustomPropertyGrid propertyGrid;
		/// <summary>
		/// Created only when mUseProfileButtonImages is set, and cleared and disposed in
		/// Dispose(true).
		/// </summary>
		private ToolTip mToolTip = null;

		protected CustomTableLayoutPanel CustomTableLayoutPanel;

		// Categories OLV
		protected ProfileObjectListView mCategoriesOLV = null;
		/// <summary>
		/// Becomes true on the first left-button drag over the grid and is never reset here. Its
		/// boxed value is copied into propertyGrid.Tag so code holding only the grid can read it.
		/// </summary>
		private bool mSplitterManualMoved = false;
		/// <summary>
		/// A value of zero or less means SizeChanged leaves the grid's own splitter untouched.
		/// </summary>
		private int splitterPosition = 0;
		protected bool isInBuildMode = false;
		private bool mHasBeenDisposed = false;
		protected CustomSplitContainer splitContainer = null;
		protected bool isCategoryListSplitterMoved = false;
		/// <summary>
		/// While true, categoryOLV_SelectionChanged does not call SelectedCategoryChangedByUser.
		/// UpdateCategories sets it for the duration of a rebuild.
		/// </summary>
		private bool disableCategorySelect = false;
		/// <summary>
		/// Turned on by ApplyChangedValueEvent. Only then do a successful save or a profile switch
		/// reset the profile name colours.
		/// </summary>
		private bool mUseTextColoring = false;
		/// <summary>
		/// The constructor replaces this initial value with HideCategories through
		/// ShowCategoryList(false, …).
		/// </summary>
		protected CategoryMode mCategoryMode = CategoryMode.ShowCategories;
		/// <summary>
		/// Holds the first non-unit factor passed to ScaleControl. Width scales the pixel margins
		/// used in AdjustListWidth.
		/// </summary>
		protected SizeF mCurrentScaleFactor = new SizeF(1, 1);

		// Profile
		private System.Windows.Forms.GroupBox groupBoxProfile;
		private CustomTableLayoutPanel CustomTableLayoutPanelProfile;
		private CustomTableLayoutPanel CustomTableLayoutPanelProfileName;
		private System.Windows.Forms.Button buttonSaveProfile;
		protected CustomColorListComboBox comboBoxProfile;
		private bool mUseProfileButtonImages = true;
		/// <summary>
		/// -1 marks "not yet captured". ShowSelectProfile stores the designer height of table row 2
		/// here before it first sets that row to zero.
		/// </summary>
		private float CustomTableLayoutPanelContentProfileRowSize = -1;
		/// <summary>
		/// Starts true and is cleared by CallDialogCancelEvent. No member shown here sets it back
		/// to true.
		/// </summary>
		private bool mIsValidProfile = true;

		/// <summary>
		/// InitializeComponent must run first, because the calls after it rewrite row and column
		/// styles that it creates. ShowSelectProfile(false) comes before ShowCategoryList so the
		/// profile row height is captured while it still has its designer value.
		/// </summary>
		public PropertyGridBasePanel()
		{
			Font = SystemFonts.MessageBoxFont;
			InitializeComponent();
			ShowSelectProfile(false);
			ShowCategoryList( false, false, false, false, false );
			if ( mUseProfileButtonImages )
			{
				landaRex.ControlUtil.InsertButtonImage( buttonSaveProfile, Globals.imBmpButtonOpProfileSave );
				mToolTip = landaRex.ControlUtil.CreateCommonToolTip();
				mToolTip.SetToolTip( buttonSaveProfile, MultiLanguageUtil.TranslateStringID("General_Save", "Save") );
			}
			ShowToolbar(false);
			SizeChanged += new EventHandler(PropertyGridBasePanel_SizeChanged);
			this.Load += new EventHandler(PropertyGridBasePanel_Load);

			propertyGrid.Tag = mSplitterManualMoved;
			propertyGrid.MouseMove += new MouseEventHandler(propertyGrid_MouseMove);
			// The grid's inner controls raise their own MouseMove events, and these do not reach
			// the grid's handler. Each one is therefore hooked so that a drag over the grid's view
			// also counts as a manual splitter move.
			foreach (Control ctrl in propertyGrid.Controls)
			{
				if (ctrl != null)
				{
					ctrl.MouseMove += new MouseEventHandler(propertyGrid_MouseMove);
				}
			}
		}

		#region CategoryListView Events
#region Form events
		private void PropertyGridBasePanel_Load(object sender, EventArgs e)
		{
			// A panel set to use the category list gets it before the panels fill it.
			if (mCategoryMode == CategoryMode.UseCategoryList && mCategoriesOLV == null)
				ShowCategoryList(true, false, false, false, false);
			// Clears the splitter-moved flag, then sizes the list column to the widest category.
			// If the list is still empty, AdjustListWidth returns 0 and SetCategoryListWidth
			// leaves the width as it is.
			this.isCategoryListSplitterMoved = false;
			SetCategoryListWidth(AdjustListWidth());
			// Subscribed here rather than in the constructor, so profile selections made before
			// the panel loads do not call SelectProfile.
			comboBoxProfile.SelectedIndexChanged += new EventHandler(comboBoxProfile_SelectedIndexChanged);
		}

		/// <summary>
		/// A new value takes effect only at the next SizeChanged, not when it is set.
		/// </summary>
		public int SplitterPosition
		{
			get { return this.splitterPosition; }
			set { this.splitterPosition = value; }
		}

		/// <summary>
		/// Whenever the panel is resized, reapplies splitterPosition to the grid's internal view by
		/// invoking its non-public MoveSplitterTo through reflection.
		/// </summary>
		protected void PropertyGridBasePanel_SizeChanged(object sender, EventArgs e)
		{
			if ( this.splitterPosition > 0 )
			{
				FieldInfo gridView = typeof(PropertyGrid).GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
				// This depends on PropertyGrid internals: a PropertyGrid without the field (Mono's)
				// keeps its own splitter.
				object obj = gridView != null ? gridView.GetValue(this.propertyGrid) : null;
				if (obj != null)
					obj.GetType().InvokeMember("MoveSplitterTo", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.InvokeMethod, null, obj, new object[] {this.splitterPosition} );
			}
		}

		/// <summary>
		/// Only a left-button drag counts. Plain hovering leaves the flag unchanged.
		/// </summary>
		private void propertyGrid_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				mSplitterManualMoved = true;
				this.propertyGrid.Tag = this.mSplitterManualMoved;
			}
		}
#endregion

#region Toolbar
		/// <summary>
		/// The tool bar save button has been clicked. This function must be overriden
		/// by an derived class to perform a save action.
		/// </summary>
		protected virtual void toolStripButtonSave_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The tool bar reset button has been clicked. This function must be overriden
		/// by an derived class to perform a reset action.
		/// </summary>
		protected virtual void toolStripButtonReset_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// This function tells the group box if a part type contains any information.
		/// </summary>
		/// <returns>Returns false. </returns>
		public virtual bool IsNotEmpty()
		{
			return false;
		}
#endregion

#endregion
		
		#region destructor and dispose

		/// <summary>
		/// The finalizer passes false, so Dispose(bool) skips the managed cleanup and only sets the
		/// disposed flag before calling the base class.
		/// </summary>
		~PropertyGridBasePanel()
		{
			Dispose(false);
		}

	
		/// <summary>
		/// Hides Control.Dispose. It runs the full cleanup and then suppresses the finalizer, so
		/// cleanup is not repeated during finalization.
		/// </summary>
		public new void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected override void Dispose( bool disposing )
		{
			// The flag makes repeated calls harmless: only the first call detaches handlers and
			// disposes components.
			if ( mHasBeenDisposed )
			{
				return;
			}
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
				if ( mToolTip != null )
				{
					mToolTip.RemoveAll();
					mToolTip.Dispose();
				}
				if ( mCategoriesOLV != null )
				{
					// Detaches every handler attached in InitializeCategoryOLV, so the list no
					// longer refers back to this panel. Dropped and CanDrop are detached
					// separately, by CategoryOLV_RearrangingDragDrop.
					this.mCategoriesOLV.MouseDown -= new MouseEventHandler(categoriesOLV_MouseDown);
					this.mCategoriesOLV.KeyDown -= new KeyEventHandler(categoriesOLV_KeyDown);
					this.mCategoriesOLV.ItemsChanged -= new EventHandler<ItemsChangedEventArgs>(categoryOLV_ItemsChanged);
					this.mCategoriesOLV.HotItemChanged -= new EventHandler<HotItemChangedEventArgs>(categoryOLV_HotItemChanged);
					this.mCategoriesOLV.CellToolTipShowing -= new EventHandler<ToolTipShowingEventArgs>(categoryOLV_CellToolTipShowing);
					this.mCategoriesOLV.CellRightClick -= new EventHandler<CellRightClickEventArgs>(categoryOLV_CellRightClick);
					this.mCategoriesOLV.CellEditStarting -= new CellEditEventHandler(categoryOLV_CellEditStarting);
					this.mCategoriesOLV.CellEditFinishing -= new CellEditEventHandler(categoryOLV_CellEditFinishing);
					this.mCategoriesOLV.FormatCell -= new EventHandler<FormatCellEventArgs>(ProfileOLV_FormatCell);
					this.mCategoriesOLV.SelectionChanged -= new EventHandler(categoryOLV_SelectionChanged);
				}
			}
			mHasBeenDisposed = true;
			base.Dispose( disposing );
		}

		/// <summary>
		/// Empty virtual base function to ensure compatibility between a mix
		/// of platform and enterprise plug-ins.
		/// </summary>
		public virtual void OnClose()
		{
	
		}
		#endregion

		/// <summary>
		/// Records only the first non-unit factor. For example, a first call with 1.5×1.5 stores
		/// 1.5×1.5, and a later call with 2×2 leaves it unchanged. A call with 1×1 keeps the field
		/// at 1×1, so the next real factor is still captured.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			if ((this.mCurrentScaleFactor.Width == 1) && (this.mCurrentScaleFactor.Height == 1))
			{
				this.mCurrentScaleFactor = new SizeF(this.mCurrentScaleFactor.Width*factor.Width, this.mCurrentScaleFactor.Height*factor.Height);
			}
		}

		public SizeF CurrentScalingFactor
		{
			get { return this.mCurrentScaleFactor; }
		}

		/// <summary>
		/// Hides or shows the toolbar by setting the height of table row 0, as well as hiding the
		/// control, so a hidden toolbar takes up no space.
		/// </summary>
		protected void ShowToolbar(bool show)
		{
			if (show == true)
			{
				CustomTableLayoutPanel.RowStyles[0] = new RowStyle( SizeType.Absolute, Globals.StandardCustomTableLayoutPanelRowHeight );
				toolStrip.Show();
			}
			else
			{
				CustomTableLayoutPanel.RowStyles[0] = new RowStyle( SizeType.Absolute, 0 );
				toolStrip.Hide();
			}
		}

		protected void HideToolbarButtonSave()
		{
			toolStripButtonSave.Visible = false;
		}

		protected void HideToolbarButtonReset()
		{
			toolStripButtonReset.Visible = false;
		}

		#region Category list view

		/// <summary>
		/// This function brings the category list into focus and 
		/// makes sure that it gets the tab order zero.
		/// This is neccessary after an update and refresh of the listview.
		/// The update in seems to screw up the tab order.
		/// </summary>
		public void SetFocusOnCategoryList()
		{
			// Does nothing in the other modes, before the list exists, or when the list already
			// has focus.
			if ( mCategoryMode == CategoryMode.UseCategoryList && mCategoriesOLV != null && !mCategoriesOLV.Focused )
			{
				mCategoriesOLV.Focus();
				mCategoriesOLV.TabIndex = 0 ;
			}
		}
		
		/// <summary>
		/// This method shows and hides the category list which displays the different part
		/// types settings.
		/// </summary>
		/// <param name="show">If true the list will be shown. If false it will be hidden. </param>
		public void ShowCategoryList( bool show, bool allowDragDrop, bool allowEdit, bool allowMultiSelect, bool viewOnly)
		{
			// The split container is built only once. Later calls just show the existing list, so
			// the drag-drop, edit, multi-select and view-only flags take effect only when the list
			// is first created.
			if (show)
			{
				mCategoryMode = CategoryMode.UseCategoryList;
				if (splitContainer == null)
				{
					splitContainer = new valneVex.Components.CustomSplitContainer();
					splitContainer.Dock = DockStyle.Fill;
					splitContainer.Orientation = Orientation.Vertical;
					splitContainer.SplitterMoving += new SplitterCancelEventHandler(splitContainer_SplitterMoving);
					splitContainer.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(splitContainer_MouseDoubleClick);

					// Move the property grid to the new container.
					if (this.propertyGrid != null)
					{
						// The grid is removed from the table here. InitializeCategoryOLV then
						// places it in Panel2 of the split container.
						CustomTableLayoutPanel.Controls.Remove(this.propertyGrid);
					}
					// Add the new container.
					CustomTableLayoutPanel.Controls.Add(this.splitContainer, 0, 1);
					CustomTableLayoutPanel.SetColumnSpan(this.splitContainer, 2);
				}

				if ( mCategoriesOLV == null )
				{
					InitializeCategoryOLV(allowDragDrop, allowEdit, allowMultiSelect, viewOnly );
				}
				else
				{
					mCategoriesOLV.Show();
				}
			}
			else
			{
				// Hiding does not move the grid back out of the split container. It only collapses
				// column 0 and hides the list.
				mCategoryMode = CategoryMode.HideCategories;
				CustomTableLayoutPanel.ColumnStyles[0] = new ColumnStyle( SizeType.Absolute, CurrentScalingFactor.Width * 0 );
				if ( mCategoriesOLV != null )
				{
					mCategoriesOLV.Hide();
				}
			}
		}

		protected void splitContainer_SplitterMoving(object sender, SplitterCancelEventArgs e)
		{
			this.isCategoryListSplitterMoved = true;
		}

		protected void splitContainer_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if ( splitContainer == null )
			{
				return;
			}
			// A double-click counts only on the splitter band, from 2 pixels left to 3 pixels
			// right of SplitterDistance. With a distance of 120, clicks at X 118 to 123 reset the
			// width to fit the widest category.
			int SplitterPositionMinus = this.splitContainer.SplitterDistance - 2;
			int SplitterPositionPlus = this.splitContainer.SplitterDistance + 3;
			if ((e.X >= SplitterPositionMinus) && (e.X <= SplitterPositionPlus))
			{
				SetCategoryListWidth(AdjustListWidth());
			}
		}

		#region Category OLV 

		/// <summary>
		/// Returns 0 while no category list exists.
		/// </summary>
		protected int CategoryCount
		{
			get
			{
				if ( mCategoriesOLV != null )
				{
					return mCategoriesOLV.GetItemCount();
				}
				return 0;
				
			}
		}

		/// <summary>
		/// Return a List containing the index of all currently selected category items.
		/// </summary>
		/// <returns></returns>
		protected List<int> GetSelectedCategoryIndices()
		{
			// Returns null, not an empty list, when no category list exists, so callers must check
			// for null.
			if ( mCategoriesOLV != null )
			{
				return mCategoriesOLV.CustomGetSelectedIndices();
			}
			return null;
		}

		protected int GetLastSelectedCategoryIndex()
		{
			if ( mCategoriesOLV != null )
			{
				return mCategoriesOLV.CustomGetLastSelectedIndex();
			}
			return -1;
		}

		public void SetSelectedCategoryIndex(int i, bool throwSelectionChanged)
		{
			// Does nothing before the list exists.
			if ( mCategoriesOLV != null )
			{
				mCategoriesOLV.SelectedIndex = i;
			}
		}

		public void SetSelectedCategoryByName( string categoryName, bool throwSelectionChanged )
		{
			if ( mCategoriesOLV != null && categoryName != null)
			{
				// i counts only CategoryItem entries, and the first item whose name matches is
				// selected. A null name or no match leaves the selection unchanged.
				int i = 0;
				if ( mCategoriesOLV.Objects != null )
				{
					foreach ( object o in mCategoriesOLV.Objects )
					{
						if ( o != null )
						{
							CategoryItem cItem = o as CategoryItem;
							if ( cItem != null )
							{
								if ( cItem.ItemName == categoryName )
								{
									mCategoriesOLV.SelectedIndex = i ;
									break;
								}
								i = i + 1;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Return a List containing the name of all currently selected category items.
		/// </summary>
		/// <returns></returns>
		protected List<string> GetSelectedCategoryNames()
		{
			if ( mCategoriesOLV != null )
			{
				return mCategoriesOLV.CustomGetSelectedNames();
			}
			return null;
		}

		protected string GetLastSelectedCategoryName()
		{
			if ( mCategoriesOLV != null )
			{
				return mCategoriesOLV.CustomGetLastSelectedName();
			}
			return "";
		}

		/// <summary>
		/// Index 0 is not counted as a second category. Two selected items where one of them is
		/// index 0 give false, for example indices 0 and 3, while indices 2 and 3 give true. Three
		/// or more selected items always give true, and one or none give false.
		/// </summary>
		protected bool MultipleCategoriesSelected()
		{
			if ( mCategoriesOLV != null )
			{
				if ( mCategoriesOLV.CustomGetSelectedIndices().Count > 1 )
				{
					if ( mCategoriesOLV.CustomGetSelectedIndices().Count > 2 )
					{
						return true;
					}
					else
					{
						if ( mCategoriesOLV.CustomGetSelectedIndices()[0] == 0 || mCategoriesOLV.CustomGetSelectedIndices()[1] == 0 )
						{
							return false;
						}
						else
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Loops through all entries in the olv and returns the width needed
		/// to display the widest entry.
		/// </summary>
		private float AdjustListWidth()
		{
			// Starts from a floor of 20 scaled pixels, takes the largest measured text width, then
			// adds a 25-pixel margin and, when it is visible, the icon column plus 1 pixel, both
			// scaled. For example, at scale 1 with a widest text of 80: 80 + 25 = 105, or 156 with
			// a 50-pixel icon column. Text is measured on a 1×1 bitmap, because MeasureString
			// needs a Graphics object but no visible surface.
			float width = 0;
			if (mCategoriesOLV != null && mCategoriesOLV.GetItemCount() > 0)
			{
				try
				{
					width = CurrentScalingFactor.Width * 20;
					using ( Bitmap im = new Bitmap( 1, 1 ) )
					{
						using ( System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage(im) )
						{
							if ( mCategoriesOLV.Objects != null )
							{
								foreach ( object o in mCategoriesOLV.Objects )
								{
									if ( o != null )
									{
										string s = o.ToString();
										int txtWidth = (int)graph.MeasureString(s, mCategoriesOLV.Font).Width;
										// Avoid too small widths.
										if (txtWidth > width)
										{
											width = txtWidth;
										}
									}
								}
							}
						}
					}
					// Add margins.
					float returnWidth = width + 25 * this.CurrentScalingFactor.Width;
					if ( olvCategoryIcon != null && olvCategoryIcon.IsVisible )
					{
						returnWidth = returnWidth + olvCategoryIcon.Width + 1 * this.CurrentScalingFactor.Width;
					}
					return returnWidth;
				}
				catch (Exception ex)
				{
					LocString locMessageBoxTitle = new LocString("Msg_Title_Error", "Error");
					Globals.ShowMessageBox(ex.Message, locMessageBoxTitle.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
			
			// An empty or missing list also yields 0.
			return 0;
		}

		public void SetCategoryWidth()
		{
			SetCategoryListWidth(AdjustListWidth());
		}

		/// <summary>
		/// Sets the witdh of the category list by changing the width of the tab using 
		/// the CustomTableLayoutPanel.
		/// </summary>
		protected void SetCategoryListWidth(float width)
		{
			// Zero or negative widths are ignored, so an empty list never collapses the column.
			if (width > 0)
			{
				if ( CustomTableLayoutPanel != null )
				{
					CustomTableLayoutPanel.ColumnStyles[0] = new ColumnStyle( SizeType.Absolute, width);
				}
				if ( splitContainer != null )
				{
					// The float width is truncated to whole pixels for SplitterDistance.
					splitContainer.SplitterDistance = (int) width;
				}
			}
		}


		// --------------------------------------------------------------
		protected float UpdateCategories( IProperties properties, List<string> catNameList, CategoryFilter catFilter, Dictionary<string,string> extProps )
		{
			// Update the category list.
			float newWidth = 0;
			// Lock windows update while updating the columns.
			try
			{
				// Suspends drawing of this window until the finally block passes IntPtr.Zero, so
				// rows can be added, renamed and removed without flicker.
				Globals.LockWindowUpdate(this.Handle);

				if (mCategoriesOLV != null && properties != null)
				{
					// Stops selection changes caused by the rebuild from reaching
					// SelectedCategoryChangedByUser. It is cleared again at the end of this block.
					this.DisableCategorySelect = true;

					string[] categorizedPartTypeProperties = properties.GetProperties( );
					PropertyInfo propertyInfo = null;

					string curCatName = "";
					string lastCatName = "";
					// Go through all properties.
					int count = 0;
					bool curCatChanged = false;
					string storedCatName = String.Empty;

					// Holds category names taken from extProps for properties that were filtered
					// out. A later property whose category is in this list is accepted even if it
					// is disabled or filtered, and its name is then removed from the list, so each
					// stored name lets one property through.
					List<string> catList = new List<string>();

					foreach (string propName in categorizedPartTypeProperties)
					{
						// Get the property info
						propertyInfo = properties.GetInfo(propName);
						if ( propertyInfo != null )
						{
							// Line breaks are removed so the name fits on one list row and
							// compares equal to names without them.
							curCatName = propertyInfo.Category.GetString().Replace("\n", "");
							// If a different category has been set for the property in the 
							// properties class, use that category now.

							bool storedCategory = false;

							if ( (catList != null) && (catList.Contains(curCatName)) )
							{
								storedCategory = true;
								catList.Remove(curCatName);
							}

							if ( !storedCategory ) 
							{  
								// Ignore disabled properties entirely.
								if (propertyInfo.IsDisabled)
								{
									continue;
								}

								// Check if the current category is relevant. If not, ignore it.
								if ( !UseCategoryInCurrentContext( curCatName, catNameList, catFilter ) )
								{
									if ( UseExtPropInCurrentCategory( propName, catNameList, extProps, out storedCatName ) == false )
									{
										continue;
									}
									else
									{
										catList.Add(storedCatName);
										continue;
									}

								}
							}

							// Check if the category has changed.
							if (curCatName != "" && curCatName != lastCatName)
							{
								lastCatName = curCatName;
								string name = curCatName; 
								// The row at position count is reused if it exists. It is renamed
								// only when its text differs, and a new row is appended only past
								// the end of the list.
								if (this.mCategoriesOLV.GetItemCount()-1 < count || this.mCategoriesOLV.GetModelObject(count).ToString() != name)
								{
									if (this.mCategoriesOLV.GetItemCount()-1 < count)
									{
										this.mCategoriesOLV.AddObject(new CategoryItem( null,
											name, 
											Color.Black,
											null ) );
									}
									else
									{
										CategoryItem cItem = this.mCategoriesOLV.GetModelObject(count) as CategoryItem;
										if ( cItem != null )
										{
											cItem.ItemName = name;
										}
									}
									curCatChanged = true;
								}
								count++;
							}
						}
					}

					// Rows beyond count are left over from the previous, longer category set. They
					// are removed from the end, and the width is then recomputed only when
					// something changed.
					if (curCatChanged || count < this.mCategoriesOLV.GetItemCount())
					{
						// Remove any extra objects left over from a previous use.
						while (count < this.mCategoriesOLV.GetItemCount())
						{
							this.mCategoriesOLV.RemoveObject(this.mCategoriesOLV.GetModelObject(this.mCategoriesOLV.GetItemCount()-1));
						}

						newWidth = this.AdjustListWidth();
					}
					// Collects the non-null model objects so that rows renamed in place are
					// redrawn with their new names.
					ArrayList list = new ArrayList();
					if (this.mCategoriesOLV.Objects != null)
					{
						foreach (object o in this.mCategoriesOLV.Objects)
						{
							if (o != null)
							{
								list.Add(o);
							}
						}
					}
					if (list != null && list.Count > 0)
					{
						this.mCategoriesOLV.RefreshObjects(list);
					}
					if (curCatChanged)
					{
						// Changing the width by one pixel and setting it back raises two resize
						// passes, so the list lays out its resized columns again.
						this.mCategoriesOLV.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
						this.mCategoriesOLV.Width = this.mCategoriesOLV.Width - 1;
						this.mCategoriesOLV.Width = this.mCategoriesOLV.Width + 1;
					}
					this.DisableCategorySelect = false;
				}
			}
			finally
			{
				Globals.LockWindowUpdate(IntPtr.Zero);
			}
			// Returns 0 when nothing changed or when there was no list or property source. Callers
			// pass this to SetCategoryListWidth, which ignores 0.
			return newWidth;
		}

		protected List<string> GetTranslatedCategoryNames(List<string> catNameList)
		{
			// Empty names are skipped, and the rest are translated in their original order. A null
			// input gives an empty list.
			List<string> translatedCatNames = new List<string>();
			if (catNameList != null)
			{
				foreach (string curCatName in catNameList)
				{
					if (!curCatName.Equals(String.Empty))
					{
						// Translate the names before adding them to the list.
						translatedCatNames.Add( MultiLanguageUtil.TranslateStringID( curCatName ) );
					}
				}
			}
			return translatedCatNames;
		}


		protected Dictionary<string, string> GetTranslatedCategoryNames(Dictionary<string, string> extPropList)
		{
			// Keeps property names as keys and translates only the category values. Entries with
			// an empty key or an empty value are dropped.
			Dictionary<string, string> translatedCatNames = new Dictionary<string, string>();
			if (extPropList != null)
			{
				foreach (string propName in extPropList.Keys)
				{
					string storedCatName = string.Empty;
					extPropList.TryGetValue(propName, out storedCatName);
					if (!propName.Equals(String.Empty) && !storedCatName.Equals(String.Empty))
					{
						// Translate the names before adding them to the list.
						translatedCatNames.Add(propName, MultiLanguageUtil.TranslateStringID(storedCatName));
					}
				}
			}
			return translatedCatNames;
		}

		/// <summary>
		/// Checks if the category is useable in the current context
		/// </summary>
		/// <param name="curCatName">The category that should be checked.</param>
		/// <returns>Returns false if the category should be ignored otherwise true.</returns>
		protected bool UseCategoryInCurrentContext( string curCatName, List<string> catList, CategoryFilter catFilter )
		{
			// AllExceptList rejects only categories that are in the list. OnlyList rejects every
			// category when the list is null or empty. Any other filter value accepts everything.
			CategoryFilter catMode = catFilter;
			switch ( catMode )
			{
				case CategoryFilter.AllExceptList:
					if ( catList != null && catList.Contains( curCatName ) )
					{
						return false;
					}
					break;
				case CategoryFilter.OnlyList:
					if ( catList == null || catList.Count == 0 )
					{
						return false;
					}
					if ( !catList.Contains( curCatName ) )
					{
						return false;
					}
					break;
			}

			return true;
		}

		protected bool UseExtPropInCurrentCategory( string propName, List<string> catList, Dictionary<string,string> extProps, out string extCatName )
		{
			// Returns true only when propName has an extProps entry whose category is in catList.
			// That category is then returned in extCatName, and it is empty otherwise.
			extCatName = string.Empty;
			if (extProps == null || catList == null || propName.Equals(String.Empty))
			{
				return false;
			}
			foreach (string propertyName in extProps.Keys)
			{
				if (propertyName.Equals(propName))
				{
					string storedCatName = string.Empty;
					extProps.TryGetValue(propertyName, out storedCatName);

					if (catList.Contains(storedCatName))
					{
						extCatName = storedCatName;
						return true;
					}
				}
			}
			return false;
		}

		public bool DisableCategorySelect
		{
			get { return this.disableCategorySelect; }
			set { this.disableCategorySelect = value; }
		}
		#endregion

		#endregion

		#region Select profile
#region SelectProfile

		protected void ShowSelectProfile( bool show )
		{
			// store row size of ContentProfile
			if (CustomTableLayoutPanelContentProfileRowSize == -1) 
			{
				CustomTableLayoutPanelContentProfileRowSize = CustomTableLayoutPanel.RowStyles[2].Height;
			}
			if ( show )
			{
				CustomTableLayoutPanel.RowStyles[2] = new RowStyle( SizeType.Absolute, CustomTableLayoutPanelContentProfileRowSize );
				groupBoxProfile.Show();
			}
			else
			{
				CustomTableLayoutPanel.RowStyles[2] = new RowStyle( SizeType.Absolute, 0 );
				groupBoxProfile.Hide();
			}
		}

		/// <summary>
		/// Gives the combo box the whole row and collapses the save button column, so the profile
		/// can only be chosen, not saved.
		/// </summary>
		protected void SetNoEdit()
		{
			CustomTableLayoutPanelProfileName.ColumnStyles[0] = new ColumnStyle( SizeType.Percent, 100);
			CustomTableLayoutPanelProfileName.ColumnStyles[1] = new ColumnStyle( SizeType.Absolute, 0);
			buttonSaveProfile.Visible = false;
		}

		/// <summary>
		/// This method sets up the OnValueChanged event handlers for all properties.
		/// </summary>
		protected void ApplyChangedValueEvent(IProperties properties)
		{
			// After this, every FieldChanged raised by the source marks the profile name as
			// modified. A null source leaves text colouring off.
			if ( properties != null )
			{
				properties.FieldChanged += new FieldChangedHandler(propertyDataControl_ValueChanged);
				this.mUseTextColoring = true;
			}
		}

		protected virtual void propertyDataControl_ValueChanged( object sender, string propname )
		{
			SetProfileNameLayout( true );

		}

		protected virtual void SelectProfile()
		{
		}

		protected virtual bool SaveProfile()
		{
			return true;
		}

		protected void SetProfileNameLayout(bool modified)
		{
			// An empty profile name is never highlighted, even when modified is true. It falls
			// through to the normal colours.
			if (modified && comboBoxProfile.Text != "")
			{
				comboBoxProfile.HighlightColor = Color.FromName("Red");
				comboBoxProfile.HighlightTextColor = Color.FromName("Beige");
				comboBoxProfile.ShowBackgroundColor = true;
			}
			else
			{
				comboBoxProfile.HighlightColor = Color.FromName("Window");
				comboBoxProfile.HighlightTextColor = Color.FromName("Black");
				comboBoxProfile.ShowBackgroundColor = false;
			}
		}

		private void buttonSaveProfile_Click(object sender, System.EventArgs e)
		{
			// The colours are reset only when SaveProfile reports success and text colouring is
			// on. The base SaveProfile always returns true.
			if ( SaveProfile() && this.mUseTextColoring )
			{
				SetProfileNameLayout( false );
			}
		}

		protected void comboBoxProfile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SelectedProfileIndexChanged(true);
		}

		protected virtual void SelectedProfileIndexChanged(bool askForPassword)
		{
			// SelectProfile is not called while nothing is selected (index -1), but the colours
			// are still reset.
			if (comboBoxProfile.SelectedIndex > -1)
			{
				SelectProfile();
			}

			if ( this.mUseTextColoring )
			{
				SetProfileNameLayout( false );
			}
		}

		public delegate void DialogCancelEventHandler();
		public event DialogCancelEventHandler DialogCancelEvent;
		/// <summary>
		/// Handlers run first, then the profile is marked invalid.
		/// </summary>
		protected void CallDialogCancelEvent()
		{
			if (DialogCancelEvent != null)
			{
				DialogCancelEvent();
			}
			this.mIsValidProfile = false;
		}

		public bool IsValidProfile
		{
			get { return this.mIsValidProfile; }
		}
#endregion

#endregion

		#region CategoryOLV

		private bool mAllowDragDrop = false;
		private bool mAllowEdit = false;
		private bool mAllowMultiSelect = false;
		private bool mViewOnly = false;
		protected OLVColumn olvCategoryIcon;
		protected OLVColumn olvCategoryName;
		protected OLVColumn olvCategoryDummy;

		/// <summary>
		/// Any existing list is disposed and replaced, so this method can rebuild it. The flags are
		/// stored first because the AllowDragDrop and AllowMultiSelect getters used at the end read
		/// them.
		/// </summary>
		private void InitializeCategoryOLV( bool allowDragDrop, bool allowEdit, bool allowMultiSelect, bool viewOnly )
		{

			this.mAllowDragDrop = allowDragDrop;
			this.mAllowEdit = allowEdit;
			this.mAllowMultiSelect = allowMultiSelect;
			this.mViewOnly = viewOnly;
			if ( this.mCategoriesOLV != null )
			{
				this.mCategoriesOLV.Dispose();
				this.mCategoriesOLV = null;
			}
			//
			// categoriesOLV
			//
			this.mCategoriesOLV = new ProfileObjectListView();
			// Category names are shown in the bold form of the panel font.
			this.mCategoriesOLV.Font = ObjectCache.GetFont( this.Font, FontStyle.Bold );
			
			this.mCategoriesOLV.Dock = DockStyle.Fill;
			this.mCategoriesOLV.MouseDown += new MouseEventHandler(categoriesOLV_MouseDown);
			this.mCategoriesOLV.KeyDown += new KeyEventHandler(categoriesOLV_KeyDown);

			if (this.splitContainer != null)
			{
				this.splitContainer.Panel1.Controls.Add(this.mCategoriesOLV);
				this.splitContainer.Panel1MinSize = 10;
				this.splitContainer.Panel2.Controls.Add(this.propertyGrid);
				this.propertyGrid.Dock = DockStyle.Fill;
				this.splitContainer.Panel2MinSize = 10;
				// Panel1 keeps its width when the panel is resized, so only the grid side grows or
				// shrinks.
				this.splitContainer.FixedPanel = FixedPanel.Panel1;
			}

			// The list stays frozen while columns, handlers and getters are set up, and is
			// unfrozen at the end.
			this.mCategoriesOLV.Frozen = true;

			this.olvCategoryIcon = new OLVColumn();
			this.olvCategoryName = new OLVColumn();
			this.olvCategoryDummy = new OLVColumn();

			this.mCategoriesOLV.EmptyListMsg = EmptyProfileListMessage();
			this.mCategoriesOLV.ItemsChanged += new EventHandler<ItemsChangedEventArgs>(categoryOLV_ItemsChanged);
			this.mCategoriesOLV.HotItemChanged += new EventHandler<HotItemChangedEventArgs>(categoryOLV_HotItemChanged);
			this.mCategoriesOLV.CellToolTipShowing += new EventHandler<ToolTipShowingEventArgs>(categoryOLV_CellToolTipShowing);
			this.mCategoriesOLV.CellRightClick += new EventHandler<CellRightClickEventArgs>(categoryOLV_CellRightClick);
			this.mCategoriesOLV.CellEditStarting += new CellEditEventHandler(categoryOLV_CellEditStarting);
			this.mCategoriesOLV.CellEditFinishing += new CellEditEventHandler(categoryOLV_CellEditFinishing);

			this.olvCategoryName.AspectName = "ItemName";
			this.olvCategoryName.TextAlign = HorizontalAlignment.Left;
			this.olvCategoryName.MinimumWidth = 50;
			this.olvCategoryName.Width = 100;

			this.olvCategoryDummy.AspectName = "";
			this.olvCategoryDummy.MinimumWidth = 0;
			this.olvCategoryDummy.Width = 0;
			this.olvCategoryDummy.FillsFreeSpace = true;
			this.olvCategoryDummy.FillsFreeLastColumnSpace = true;

			this.olvCategoryIcon.AspectName = "ItemIcon";
			this.olvCategoryIcon.HeaderTextAlign = HorizontalAlignment.Center;
			this.olvCategoryIcon.Groupable = false;
			this.olvCategoryIcon.Sortable = false;
			this.olvCategoryIcon.Text = MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_Icon", "Icon");
			this.olvCategoryIcon.TextAlign = HorizontalAlignment.Center;
			this.olvCategoryIcon.Width = 50;
			this.olvCategoryIcon.MinimumWidth = 50;
			this.olvCategoryIcon.MaximumWidth = 50;
			// The icon column shows an image only. Its aspect text is always empty, and the image
			// comes from GetCategoryIcon.
			this.olvCategoryIcon.AspectToStringConverter = delegate(Object x){ return String.Empty; } ;
			this.olvCategoryIcon.AspectGetter = delegate(Object x)
			{
				if ( x == null )
				{
					return null;
				}
				else
				{
					return GetCategoryIcon(x as CategoryItem);
				}
			} ;
			this.olvCategoryIcon.ImageGetter = delegate(object row)
			{ 
				if ( row == null )
				{
					return null;
				}
				return GetCategoryIcon(row as PropertyGridBasePanel.CategoryItem);
			} ;
			// Hides the icon column by default. The setter also builds the column set for the
			// first time.
			this.CategoryOLV_HasIcons = false;

			this.mCategoriesOLV.CheckBoxes = false;
			this.mCategoriesOLV.FormatCell += new EventHandler<FormatCellEventArgs>(ProfileOLV_FormatCell);
			this.mCategoriesOLV.UseCellFormatEvents = true;

			this.mCategoriesOLV.SelectionChanged += new EventHandler(categoryOLV_SelectionChanged);
			// Assigning the property wires or unwires the drag source, the drop sink and the
			// Dropped and CanDrop handlers.
			this.CategoryOLV_RearrangingDragDrop = this.AllowDragDrop ;
			this.mCategoriesOLV.MultiSelect = AllowMultiSelect; 
			this.mCategoriesOLV.Frozen = false;
		}

		public bool AllowDragDrop
		{
			get { return this.mAllowDragDrop; }
		}

		public bool AllowEdit
		{
			get { return this.mAllowEdit; }
		}

		public bool AllowMultiSelect
		{
			get { return this.mAllowMultiSelect; }
		}

		public bool ViewOnly
		{
			get { return this.mViewOnly; }
		}


		/// <summary>
		/// A delegate for the GetCategoryIcon event.
		/// </summary>
		public delegate Image GetCategoryIconHandler(CategoryItem cItem);

		/// <summary>
		/// The GetCategoryIcon event is called each time when an item should ge its icon.
		/// </summary>
		public event GetCategoryIconHandler GetCategoryIconEvent;

		protected virtual Image GetCategoryIcon(CategoryItem cItem)
		{
			// Without a subscriber, no category has an icon.
			if (this.GetCategoryIconEvent != null)
			{
				return this.GetCategoryIconEvent(cItem);
			}
			return null;
		}

		/// <summary>
		/// Rebuilds the columns as name, optional icon and a zero-width dummy column that fills the
		/// free space. A visible icon column is shown first, by display index, even though the name
		/// column is added first.
		/// </summary>
		private void InitializeCategoryOLV_Columns()
		{
			if (this.mCategoriesOLV == null)
			{
				return;
			}
			this.mCategoriesOLV.Columns.Clear();

			this.mCategoriesOLV.AllColumns.Clear();
			this.mCategoriesOLV.AllColumns.Add( this.olvCategoryName );
			if ( this.olvCategoryIcon.IsVisible )
			{
				this.mCategoriesOLV.AllColumns.Add( this.olvCategoryIcon );
			}
			this.mCategoriesOLV.AllColumns.Add( this.olvCategoryDummy);

			this.mCategoriesOLV.Columns.Add(this.olvCategoryName);
			if ( this.olvCategoryIcon.IsVisible )
			{
				this.mCategoriesOLV.Columns.Add(this.olvCategoryIcon);
				this.olvCategoryIcon.DisplayIndex = 0;
				this.olvCategoryName.DisplayIndex = 1;
			}
			else
			{
				this.olvCategoryName.DisplayIndex = 0;
			}
			this.mCategoriesOLV.Columns.Add( this.olvCategoryDummy);
		}

		private void ProfileOLV_FormatCell( object sender, FormatCellEventArgs e )
		{
			object obj = e.Model;
		}

		/// <summary>
		/// The setter does nothing until the icon column exists, and it rebuilds all columns each
		/// time.
		/// </summary>
		public bool CategoryOLV_HasIcons
		{
			get { return this.olvCategoryIcon != null && this.olvCategoryIcon.IsVisible; }
			set 
			{ 
				if ( this.olvCategoryIcon != null )
				{
					this.olvCategoryIcon.IsVisible = value;
					this.InitializeCategoryOLV_Columns();
				}
			}
		}

		private Size categoryOLV_IconSize;
		public Size CategoryOLV_IconSize
		{
			get { return this.categoryOLV_IconSize; }
			// Needs the list and its icon column to exist. The row height is the icon height minus
			// 1, and the icon column is fixed at the icon width plus 6. For example, a 32×32 icon
			// gives rows 31 high and a 38-pixel column.
			set
			{
				this.categoryOLV_IconSize = value;
				this.mCategoriesOLV.RowHeight = this.categoryOLV_IconSize.Height-1;
				int delta = 6;
				this.olvCategoryIcon.MinimumWidth = this.categoryOLV_IconSize.Width+delta;
				this.olvCategoryIcon.Width = this.categoryOLV_IconSize.Width+delta;
				this.olvCategoryIcon.MaximumWidth = this.categoryOLV_IconSize.Width+delta;
			}
		}


		public bool CategoryOLV_RearrangingDragDrop
		{
			// Reading or writing this property requires an existing list.
			get { return this.mCategoriesOLV.DragSource != null; }
			set 
			{ 
				if ( value )
				{
					this.mCategoriesOLV.DragSource = new SimpleDragSource();
					this.mCategoriesOLV.DropSink = new RearrangingDropSink(false);
					this.mCategoriesOLV.Dropped += new EventHandler<OlvDropEventArgs>(categoryOLV_Dropped);
					this.mCategoriesOLV.CanDrop += new EventHandler<OlvDropEventArgs>(categoryOLV_CanDrop);
				}
				else
				{
					this.mCategoriesOLV.DragSource = null;
					this.mCategoriesOLV.DropSink = null;
					this.mCategoriesOLV.Dropped -= new EventHandler<OlvDropEventArgs>(categoryOLV_Dropped);
					this.mCategoriesOLV.CanDrop -= new EventHandler<OlvDropEventArgs>(categoryOLV_CanDrop);
				}
			}
		}

		protected void categoryOLV_Dropped(object sender, InterfaceListView.OlvDropEventArgs e)
		{
			// Ignores drops on an empty list, drops while drag-drop is off, and data that is not
			// an OLVDataObject. Only CategoryItem models are passed on.
			if ( this.mCategoriesOLV.GetItemCount() < 1 || this.mCategoriesOLV.DragSource == null || e.DataObject == null )
			{
				return;
			}
			OLVDataObject obj2 = e.DataObject as OLVDataObject;
			if ( obj2 == null )
			{
				return;
			}
			List<CategoryItem> l = new List<CategoryItem>();
			foreach ( object o in obj2.ModelObjects )
			{
				if ( o != null )
				{
					CategoryItem cItem = o as CategoryItem;
					if ( cItem != null )
					{
						l.Add( cItem );
					}
				}
			}

			// A drop below an item passes -1 to ItemDropped. Any other drop location passes the
			// target row index.
			int dividerIndex = e.DropTargetIndex;
			if ( e.DropTargetLocation == DropTargetLocation.BelowItem )
			{
				dividerIndex = -1;
			}
			ItemDropped( dividerIndex, l );
			// Marks the drop as handled, so ItemDropped alone decides how the categories are
			// rearranged.
			e.Handled = true;
		}

		/// <summary>
		/// Forwards only real user changes: the list must be in use and no rebuild may be running.
		/// </summary>
		void categoryOLV_SelectionChanged(object sender, EventArgs e)
		{
			if ( mCategoryMode == CategoryMode.UseCategoryList && mCategoriesOLV != null )
			{
				if (!this.DisableCategorySelect)
				{
					SelectedCategoryChangedByUser();
				}
			}
		}

		protected void categoryOLV_ItemsChanged(object sender, ItemsChangedEventArgs e)
		{
			// Fits the name column to its widest entry whenever the items change.
			this.olvCategoryName.AutoResize(System.Windows.Forms.ColumnHeaderAutoResizeStyle.ColumnContent);
		}

		protected virtual void categoriesOLV_ListRightClickedEvent(object listItemClicked, MouseEventArgs e)
		{
		}

		private void categoriesOLV_MouseDown(object sender, MouseEventArgs e)
		{
			if ( this.mCategoriesOLV.GetItemCount() < 1 )
			{
				return;
			}
			// A right click first selects the row under the cursor if it is not already selected,
			// so the hook sees the clicked row as the selection. The hook is also called with null
			// when the click hits no row.
			if(e.Button == MouseButtons.Right)
			{				
				object obj = this.mCategoriesOLV.GetItemAt(e.X, e.Y);
				if ( obj != null && obj is OLVListItem )
				{
					OLVListItem item = obj as OLVListItem;
					if (!item.Selected)
					{
						this.mCategoriesOLV.SelectedItem =  item ;
					}
				}
				categoriesOLV_ListRightClickedEvent(obj,e);
			}
		}

		private void categoriesOLV_KeyDown(object sender, KeyEventArgs e)
		{
			// The Delete key reaches the hook only on an editable list that is not view-only, and
			// it is then marked handled.
			if(e.KeyData == Keys.Delete && !this.mViewOnly && this.mAllowEdit)
			{
				mListBoxCategories_DeleteSelectedItemEvent();
				e.Handled = true;
			}
		}

		protected virtual void SelectedCategoryChangedByUser()
		{
		}

		protected virtual void mListBoxCategories_DeleteSelectedItemEvent()
		{
		}

		protected virtual void ItemDropped( int droppedToIndex, List<CategoryItem> draggedCategories )
		{
		}

		protected virtual void categoryOLV_CanDrop( object sender, OlvDropEventArgs e )
		{
		}

		protected virtual string EmptyProfileListMessage()
		{
			return MultiLanguageUtil.TranslateStringID("Form_Settings_General_EmptyListMsg", "This list is empty");
		}

		protected virtual void categoryOLV_HotItemChanged(object sender, HotItemChangedEventArgs e)
		{
		}

		protected virtual void categoryOLV_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
		{
		}

		protected virtual void categoryOLV_CellRightClick(object sender, CellRightClickEventArgs e)
		{
		}

		protected virtual void categoryOLV_CellEditFinishing(object sender, CellEditEventArgs e)
		{
		}

		protected virtual void categoryOLV_CellEditStarting(object sender, CellEditEventArgs e)
		{
		}

		/// <summary>
		/// Description: A CategoryItem is an element that stores an list entry.
		/// </summary>
		public class CategoryItem
		{
			/// <summary>
			/// ToString returns the name, so the width measurement and the row comparison in
			/// UpdateCategories both work on ItemName.
			/// </summary>
			object mObject = null;
			string mName = string.Empty;
			Color mColor = Color.Black;
			private Image mIcon;

			public object ItemObject
			{
				get { return this.mObject; }
				set { this.mObject = value; }
			}
			public string ItemName
			{
				get { return this.mName; }
				set { this.mName = value; }
			}
			public Color ItemColor
			{
				get { return this.mColor; }
				set { this.mColor = value; }
			}
			public Image ItemIcon
			{
				get { return this.mIcon; }
				set { this.mIcon = value; }
			}

			/// <summary>
			/// Initializes an instance of the CategoryItem using the provided parameters.
			/// </summary>
			/// <param name="name">User displayed name.</param>
			/// <param name="color">Color</param>
			public CategoryItem( object obj, string name, Color color, Image icon )
			{
				mObject = obj;
				mName = name;
				mColor = color;
				mIcon = icon;
			}
			public override string ToString()
			{
				return ItemName;
			}
		}

		#endregion
		/// <summary>
		/// Aliases share the numeric value of their base member. For example, CategoriesSplit
		/// equals UseCategoryList in every comparison and switch.
		/// </summary>
		public enum CategoryMode
		{
			HideCategories,
			ShowCategories,
			UseCategoryList,
			// Other spellings of the panels, one meaning each: the split panels show the
			// category list beside the grid, which shows the properties of the category chosen.
			CategoriesNone = HideCategories, compact = HideCategories,
			CategoriesUseList = ShowCategories,
			CategoriesSplit = UseCategoryList, UseSelectedCategoryListBox = UseCategoryList
		}

		/// <summary>
		/// CategoryFilter:
		/// AllExceptList:	Every category except the ones in the list 
		///				is displayed. 
		/// OnlyList:	Only those categories are displayed that are stored
		///				in the list.
		/// </summary>
		public enum CategoryFilter
		{
			/// <summary>
			/// None and All are the same as AllExceptList, which accepts every category when the
			/// list is null or empty.
			/// </summary>
			AllExceptList,
			OnlyList,
			// Other spellings of the panels, one meaning each.
			All = AllExceptList, CATEGORIES_ALL = AllExceptList, None = AllExceptList,
			Include = OnlyList, useSubList = OnlyList, UserLocation = OnlyList
		}


		/// <summary>
		/// Lays out a 3×3 table. Row 0 is the toolbar (35), row 1 holds the grid in column 1 and
		/// row 2 holds the profile group (65). Column 0 is a 40-pixel slot for the category list,
		/// column 1 takes the rest and column 2 is zero width. Several control sizes are replaced
		/// later by ShowToolbar, ShowSelectProfile and ShowCategoryList.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyGridBasePanel));
			this.CustomTableLayoutPanel = new valneVex.Components.CustomTableLayoutPanel();
			this.propertyGrid = new valneVex.Components.CustomPropertyGrid();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonReset = new System.Windows.Forms.ToolStripButton();
			this.groupBoxProfile = new System.Windows.Forms.GroupBox();
			this.CustomTableLayoutPanelProfile = new valneVex.Components.CustomTableLayoutPanel();
			this.CustomTableLayoutPanelProfileName = new valneVex.Components.CustomTableLayoutPanel();
			this.buttonSaveProfile = new System.Windows.Forms.Button();
			this.comboBoxProfile = new valneVex.Components.CustomColorListComboBox();
			this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
			this.CustomTableLayoutPanel.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.groupBoxProfile.SuspendLayout();
			this.CustomTableLayoutPanelProfile.SuspendLayout();
			this.CustomTableLayoutPanelProfileName.SuspendLayout();
			this.SuspendLayout();
			// 
			// CustomTableLayoutPanel
			// 
			this.CustomTableLayoutPanel.ColumnCount = 3;
			this.CustomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.CustomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
			this.CustomTableLayoutPanel.Controls.Add(this.propertyGrid, 1, 1);
			this.CustomTableLayoutPanel.Controls.Add(this.toolStrip, 0, 0);
			this.CustomTableLayoutPanel.Controls.Add(this.groupBoxProfile, 0, 2);
			this.CustomTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.CustomTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.CustomTableLayoutPanel.Name = "CustomTableLayoutPanel";
			this.CustomTableLayoutPanel.RowCount = 3;
			this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
			this.CustomTableLayoutPanel.Size = new System.Drawing.Size(280, 283);
			this.CustomTableLayoutPanel.TabIndex = 1;
			// 
			// propertyGrid
			// 
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid.Location = new System.Drawing.Point(43, 38);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.propertyGrid.Size = new System.Drawing.Size(234, 177);
			this.propertyGrid.TabIndex = 0;
			this.propertyGrid.ToolbarVisible = false;
			// 
			// toolStrip
			// 
			this.toolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.CustomTableLayoutPanel.SetColumnSpan(this.toolStrip, 3);
			this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSave,
            this.toolStripButtonReset,
            this.toolStripButtonPrint});
			this.toolStrip.Location = new System.Drawing.Point(3, 3);
			this.toolStrip.Margin = new System.Windows.Forms.Padding(3);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(274, 29);
			this.toolStrip.TabIndex = 1;
			// 
			// toolStripButtonSave
			// 
			this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSave.Image")));
			this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonSave.Name = "toolStripButtonSave";
			this.toolStripButtonSave.Size = new System.Drawing.Size(28, 26);
			this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
			// 
			// toolStripButtonReset
			// 
			this.toolStripButtonReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonReset.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonReset.Image")));
			this.toolStripButtonReset.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonReset.Name = "toolStripButtonReset";
			this.toolStripButtonReset.Size = new System.Drawing.Size(28, 27);
			this.toolStripButtonReset.Tag = "";
			this.toolStripButtonReset.Click += new System.EventHandler(this.toolStripButtonReset_Click);
			// 
			// groupBoxProfile
			// 
			this.CustomTableLayoutPanel.SetColumnSpan(this.groupBoxProfile, 3);
			this.groupBoxProfile.Controls.Add(this.CustomTableLayoutPanelProfile);
			this.groupBoxProfile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxProfile.Location = new System.Drawing.Point(3, 221);
			this.groupBoxProfile.Name = "groupBoxProfile";
			this.groupBoxProfile.Size = new System.Drawing.Size(274, 59);
			this.groupBoxProfile.TabIndex = 7;
			this.groupBoxProfile.TabStop = false;
			this.groupBoxProfile.Tag = "Form_Operation_SelectProf";
			this.groupBoxProfile.Text = "Select parameter profile";
			// 
			// CustomTableLayoutPanelProfile
			// 
			this.CustomTableLayoutPanelProfile.ColumnCount = 1;
			this.CustomTableLayoutPanelProfile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelProfile.Controls.Add(this.CustomTableLayoutPanelProfileName, 0, 0);
			this.CustomTableLayoutPanelProfile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelProfile.Location = new System.Drawing.Point(3, 16);
			this.CustomTableLayoutPanelProfile.Name = "CustomTableLayoutPanelProfile";
			this.CustomTableLayoutPanelProfile.RowCount = 2;
			this.CustomTableLayoutPanelProfile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
			this.CustomTableLayoutPanelProfile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelProfile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.CustomTableLayoutPanelProfile.Size = new System.Drawing.Size(268, 40);
			this.CustomTableLayoutPanelProfile.TabIndex = 0;
			// 
			// CustomTableLayoutPanelProfileName
			// 
			this.CustomTableLayoutPanelProfileName.ColumnCount = 2;
			this.CustomTableLayoutPanelProfileName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelProfileName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
			this.CustomTableLayoutPanelProfileName.Controls.Add(this.buttonSaveProfile, 1, 0);
			this.CustomTableLayoutPanelProfileName.Controls.Add(this.comboBoxProfile, 0, 0);
			this.CustomTableLayoutPanelProfileName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelProfileName.Location = new System.Drawing.Point(0, 0);
			this.CustomTableLayoutPanelProfileName.Margin = new System.Windows.Forms.Padding(0);
			this.CustomTableLayoutPanelProfileName.Name = "CustomTableLayoutPanelProfileName";
			this.CustomTableLayoutPanelProfileName.RowCount = 1;
			this.CustomTableLayoutPanelProfileName.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelProfileName.Size = new System.Drawing.Size(268, 40);
			this.CustomTableLayoutPanelProfileName.TabIndex = 2;
			// 
			// buttonSaveProfile
			// 
			this.buttonSaveProfile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonSaveProfile.Name = "buttonSaveProfile";
			this.buttonSaveProfile.TabIndex = 0;
			this.buttonSaveProfile.Tag = "General_Save";
			this.buttonSaveProfile.Text = "Save";
			this.buttonSaveProfile.UseVisualStyleBackColor = true;
			this.buttonSaveProfile.Click += new System.EventHandler(this.buttonSaveProfile_Click);
			// 
			// comboBoxProfile
			// 
			this.comboBoxProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.comboBoxProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxProfile.FormattingEnabled = true;
			this.comboBoxProfile.Name = "comboBoxProfile";
			this.comboBoxProfile.TabIndex = 0;
			// 
			// toolStripButtonPrint
			// 
			this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPrint.Image")));
			this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonPrint.Name = "toolStripButtonPrint";
			this.toolStripButtonPrint.Size = new System.Drawing.Size(28, 27);
			this.toolStripButtonPrint.Tag = "General_Print";
			this.toolStripButtonPrint.ToolTipText = "Print";
			// 
			// PropertyGridBasePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.CustomTableLayoutPanel);
			this.Name = "PropertyGridBasePanel";
			this.Margin = new System.Windows.Forms.Padding(0);
			this.CustomTableLayoutPanel.ResumeLayout(false);
			this.CustomTableLayoutPanel.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.groupBoxProfile.ResumeLayout(false);
			this.CustomTableLayoutPanelProfile.ResumeLayout(false);
			this.CustomTableLayoutPanelProfileName.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// ObjectIDAttribute is a custom attribute to tag the Properties in a class
		/// derived from BaseProperties. The attributes are stored within
		/// PartTypeOutputGenericValues to generate the AlfaReports.
		/// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple=false)]  
		public class ObjectIDAttribute: System.Attribute
		{
			/// <summary>
			/// Public field holding the identifier given to the constructor. AllowMultiple=false
			/// permits only one per property.
			/// </summary>
			public string ID;
			public ObjectIDAttribute( string id )
			{
				this.ID = id;
			}
		}
        [AttributeUsage(AttributeTargets.Property, AllowMultiple=false)]  
        public class PropertyInfoAttribute: System.Attribute
        {
            /// <summary>
            /// Read-only after construction. PropertyInfo here is the Sylenix.Dental type named in
            /// the using alias, not System.Reflection.PropertyInfo.
            /// </summary>
            private PropertyInfo propInfo;

            public PropertyInfo PropInfo
            {
                get { return propInfo; }
            }
            
            public PropertyInfoAttribute(PropertyInfo _propInfo)
            {
                propInfo = _propInfo;
            }
        }


	}
}

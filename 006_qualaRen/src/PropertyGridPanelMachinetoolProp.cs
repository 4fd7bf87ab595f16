/*
 * Shows the fields of a MachinetoolProperties source in a WinForms property grid and writes grid
 * edits back to it. The constructor hooks the root PropertyBag's GetValue and SetValue handlers,
 * then InsertProperties(properties) subscribes to the source's change events and rebuilds the bag.
 * The rebuild picks an editor and converter for each row from the property's CustomType, its Type
 * or the value's runtime type, and tags the row with an ObjectIDAttribute holding the source name.
 * The grid reads rows through PropertyBag_GetValue and writes through PropertyBag_SetValue, which
 * both map that ID back to the source. FieldChanged and PropInfoChanged share mPropInfoChanged and
 * mLastValueSetPropName to decide when a source change triggers a rebuild.
 */
#pragma warning disable 108
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using InfoBox;
using landaRex;
using valneVex;
using valneVex.External.Components.PropertyGrid.Flobbster;
using Sylenix.Dental;

namespace qualaRen
{
	public class PropertyGridPanelMachinetoolProp : valneVex.PropertyGridBasePanel
	{
		#region member variables

		/// <summary>
		/// Root bag that becomes the grid's SelectedObject. InsertProperties clears and refills it
		/// in place; category groups hang off it as specs carrying a PropertyNestingAttribute.
		/// </summary>
		PropertyBag				  		mPropertyBag  = null;

		/// <summary>
		/// Data source; its PropertyInfoChanged and FieldChanged events stay subscribed while it is
		/// held and are removed when it is replaced or on dispose.
		/// </summary>
		MachinetoolProperties 			mProperties   = null;

		/// <summary>
		/// When true, every row gets ReadOnlyAttribute.Yes, the same treatment a constant property
		/// gets.
		/// </summary>
		bool							mReadOnly = false;
		
		/// <summary>
		/// The picture box shows mBasisLayerBmp, and paintSecondLayerImage draws mSecondLayerBmp
		/// over it when that is set.
		/// </summary>
		PictureBox					   	mPictureBox   = null;
		System.Drawing.Bitmap		   	mBasisLayerBmp   = null;
		System.Drawing.Bitmap		   	mSecondLayerBmp  = null;
		
		bool							mDisplayPictureBox = false;
		/// <summary>
		/// When false, GetValue stores each freshly built enum list as the spec's DefaultValue, so
		/// the shown value matches the default.
		/// </summary>
		bool							mShowNonSingularValueBold = false;
		/// <summary>
		/// Lets Dispose(bool) run its cleanup once, whether it is reached from Dispose() or from
		/// the finalizer.
		/// </summary>
		bool							mHasBeenDisposed = false;
		bool							mCategoriesInitialized = false;

		/// <summary>
		/// buttonPrint_Click returns without printing unless both of these are set.
		/// </summary>
		protected System.Drawing.Printing.PageSettings		mPrintPageSettings = null;
		protected System.Drawing.Printing.PrinterSettings	mPrinterSettings = null;

		private System.ComponentModel.IContainer components = null;
		
		#endregion

		#region constructors

		/// <summary>
		/// The finalizer passes false, so only the flag and the base dispose run; handlers and
		/// bitmaps are left untouched.
		/// </summary>
		~PropertyGridPanelMachinetoolProp()
		{
			Dispose(false);
		}

		/// <summary>
		/// This hides the inherited parameterless Dispose, which is why warning 108 is disabled at
		/// the top of the file.
		/// </summary>
		public void Dispose() 
		{
			Dispose(true);
			// After a full dispose there is nothing left for the finalizer to do.
			GC.SuppressFinalize(this);
		}

		#endregion

		#region public

		/// <summary>
		/// With category mode off the list box: true turns each category into an expanded nested
		/// bag; false puts the category text on the spec and sorts the grid by category.
		/// </summary>
		private bool mUsePropertyNestingCategories = true;

		bool 	mAutoUpdate = true;
		/// <summary>
		/// When false, FieldChanged only records changes in mPropInfoChanged. Setting it back to
		/// true rebuilds at once if a change was recorded meanwhile.
		/// </summary>
		public bool				AutoUpdate
		{
			get
			{
				return mAutoUpdate;
			}
			set
			{
				mAutoUpdate = value;
				if (mAutoUpdate && mPropInfoChanged){
					InsertProperties();
				}
			}			
		}

		/// <summary>
		/// The handlers are attached before the first rebuild so that the grid, once it gets the
		/// bag, can read values through them.
		/// </summary>
		public PropertyGridPanelMachinetoolProp(MachinetoolProperties properties, bool readOnly)
		{
			InitializeComponent();
			
			mReadOnly	= readOnly;

			mPropertyBag = new PropertyBag();	
			mPropertyBag.GetValue += new	PropertySpecEventHandler(PropertyBag_GetValue);
			mPropertyBag.SetValue += new	PropertySpecEventHandler(PropertyBag_SetValue);

			InsertProperties(properties);

			// Label column sizing needs the grid's final font and layout, so it waits for Load.
			this.Load += new System.EventHandler(PropertyGridPanelMachineToolProp_Load);
			
			mDisplayPictureBox = false;
			if (mDisplayPictureBox){
				mPictureBox = new PictureBox();
				mPictureBox.BorderStyle		= BorderStyle.Fixed3D;
				mPictureBox.Anchor			= (AnchorStyles.Left | AnchorStyles.Right);

				mBasisLayerBmp = new System.Drawing.Bitmap("?????");
				
				System.Drawing.Color backColor = System.Drawing.Color.FromArgb(192,192,192);
				// Pixels of gray 192,192,192 in the bitmap are drawn transparent.
				mBasisLayerBmp.MakeTransparent(backColor);
				mPictureBox.Image = mBasisLayerBmp;

				mPictureBox.Width	= mPictureBox.Image.Width ;
				mPictureBox.Height	= mPictureBox.Image.Height;

				// The picture goes into column 0, row 1, and column 2 is set to the picture width
				// plus 12 pixels.
				if (CustomTableLayoutPanel != null){
					((TableLayoutPanel)CustomTableLayoutPanel).ColumnStyles[2] = new ColumnStyle(SizeType.Absolute, (float)(mPictureBox.Width+12));
					((TableLayoutPanel)CustomTableLayoutPanel).Controls.Add(mPictureBox,0,1);					
				}

				mPictureBox.Paint += new PaintEventHandler(paintSecondLayerImage);			
			}

			// Runs after all controls are created so any added controls are translated too.
			valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);
		}

		/// <summary>
		/// Replaces the data source. The old source is unsubscribed first so its events no longer
		/// rebuild this panel; a null source clears the grid.
		/// </summary>
		public void InsertProperties(MachinetoolProperties properties)
		{
			if (mProperties != null){
				mProperties.PropertyInfoChanged -= PropInfoChanged;
				mProperties.FieldChanged		-= FieldChanged;
			}

			mProperties = properties;

			if (mProperties != null){
				mProperties.PropertyInfoChanged += PropInfoChanged;
				mProperties.FieldChanged		+= FieldChanged;

				if (propertyGrid != null){
					// The grid is pointed at the bag before the rebuild; later rebuilds only
					// refill this same bag.
					propertyGrid.SelectedObject = mPropertyBag;				
				}

				InsertProperties();

				if (propertyGrid != null){
					// If the selection is a row inside a group, this moves it to the first row of
					// that group.
					var selItem = propertyGrid.SelectedGridItem;
					if (selItem != null && selItem.Parent != null){
						propertyGrid.SelectedGridItem = selItem.Parent.GridItems[0];				
					}
				}
			}
			else{
				if (propertyGrid != null){
					propertyGrid.SelectedObject = null;
				}
			}
		}

		#endregion

		#region private

		/// <summary>
		/// Redraws the second layer on each paint, with the same gray treated as transparent.
		/// </summary>
		void	paintSecondLayerImage(Object obj, PaintEventArgs args )
		{
			if (mSecondLayerBmp != null){
				System.Drawing.Color	backColor = System.Drawing.Color.FromArgb(192,192,192);
				mSecondLayerBmp.MakeTransparent(backColor);
				args.Graphics.DrawImage(mSecondLayerBmp , 0,0);
			}
		}

		/// <summary>
		/// In list-box mode only the selected category's rows are built, so a category change needs
		/// a full rebuild; focus then returns to the list.
		/// </summary>
		protected override void SelectedCategoryChangedByUser()
		{
			InsertProperties();
			SetFocusOnCategoryList();
		}

		/// <summary>
		/// Rebuilds every row from mProperties in the order GetProperties returns the names.
		/// Disabled properties are skipped, and in list-box mode so is any categorized property
		/// outside the selected category.
		/// </summary>
		protected void InsertProperties()
		{
			if (mProperties == null){
				return;
			}

			if (mPropertyBag != null && mPropertyBag.Properties != null){
				mPropertyBag.Properties.Clear();
			}

			var useCategories = false;

			// A null name list returns here with the bag already cleared.
			var props = mProperties.GetProperties();
			if (props == null){
				return;
			}

			var category	= "";
			var prevParentCategory = "";

			// UpdateCategories yields the minimum width of the category list, applied at the end
			// unless the user has moved the splitter.
			float minWidth = 0f;
			if (props.Length != 0 && mCategoryMode == CategoryMode.UseSelectedCategoryListBox){
				if (!mCategoriesInitialized){
					mCategoriesInitialized = true;
				}
				minWidth = UpdateCategories(mProperties, null, 0, null);
			}
			// Target bag for new rows. It starts as the root and switches to a fresh nested bag
			// each time a new category begins; an uncategorized row goes into whichever bag is
			// current.
			var propertyBag = mPropertyBag;
			var cur = 0;
			Sylenix.Dental.PropertyInfo prop = null;
			foreach(string propname in props)
			{
				prop = mProperties.GetInfo(propname);
				if (prop == null){
					continue;
				}
				category = prop.Category.GetString();
				if (category != "")
				{
					if (mCategoryMode == CategoryMode.UseSelectedCategoryListBox){
						if (GetLastSelectedCategoryName() != category){
							continue;
						}
					}
					else{
						useCategories = true;

						// A group starts only when the category differs from the previous one. For
						// example, categories A, A, B, A give three groups: A, B and a second A.
						if (category != prevParentCategory){
							prevParentCategory = category;
							if (mUsePropertyNestingCategories){
								// propertyBag is the previous group's nested bag. If it got no
								// rows, the last root spec is that empty group node, so it is
								// removed.
								if (propertyBag != null && propertyBag.Properties.Count == 0 && mPropertyBag.Properties.Count > 0){
									//nesting groups are not removed if they are empty
									mPropertyBag.Properties.Remove(mPropertyBag.Properties[mPropertyBag.Properties.Count-1]);
								}

								//make a new property bag to hold the nested elements
								PropertyNestingAttribute pn = new PropertyNestingAttribute(new PropertyBag());       
								//add the nested properties to the root property bag using PropertySpec.
								mPropertyBag.Properties.Add(
									new PropertySpec(category, 
									typeof(PropertyBag),
									"", 
									"",
									pn.NestedPropertyBag,
									null,
									typeof(PropertyNestingTypeConverter)));

								// The nesting attribute replaces the spec's attributes so GetValue
								// can recognize the node and return its nested bag.
								mPropertyBag.Properties[mPropertyBag.Properties.Count-1].Attributes = new Attribute[] { pn };

								// The nested bag uses the same handlers, so its rows resolve
								// through their ObjectIDAttribute just like root rows.
								pn.NestedPropertyBag.GetValue += new PropertySpecEventHandler(PropertyBag_GetValue);
								pn.NestedPropertyBag.SetValue += new PropertySpecEventHandler(PropertyBag_SetValue);

								//switch to nested bag reference to start updating its child nodes.
								propertyBag = pn.NestedPropertyBag;
							}
						}
					}
				}

				// The current value becomes the spec's initial value, and its runtime type chooses
				// the editor in the generic branch.
				var attr = mProperties.GetValue(propname);
				if (prop != null && !prop.IsDisabled){
					// The spec's visible name is a localized label, so the source name travels in
					// this attribute for GetValue and SetValue to find the field again.
					var tmpID = new ObjectIDAttribute(prop.Name);
					// Some branches add nothing (list or generic with a null value); comparing
					// counts tells whether this pass added a row.
					var rowsBefore = propertyBag.Properties.Count;
					// CustomType is checked before Type, so a scaling value gets the scaling
					// editor whatever its Type.
					if (prop.CustomType == "scalingvalue"){
						propertyBag.Properties.Add(new PropertySpec(prop.LabelPrefix + prop.Label.GetString(),
							attr.GetType(),
							category , 
							prop.Description.GetString(),
							attr,
							typeof(valneVex.Windows.PropertyGrid.ScalingNumericUpDownTypeEditor),
							typeof(ScalingTypeConverter)));							

						if (prop.IsConstant || mReadOnly){
							propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, tmpID };						
						}
						else{
							propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { tmpID };						
						}
					}
					else if (prop.Type == "directory" && attr != null){
						propertyBag.Properties.Add(new PropertySpec(prop.Label.GetString(),
							typeof(UIFolderNameEditor),
							category , 
							prop.Description.GetString(),
							attr,
							typeof(UIFolderNameEditor),
							typeof(PathTypeConverter)));


						// The localized message replaces the [p1] parameter with the property
						// label.
						var selStr = new Sylenix.Utils.LocString("Msg_SelectSpecific", string.Format("Select [p1]", prop.Label.GetString()));
						selStr.InsertParameter("p1", prop.Label.GetString());
						var dialogInfo = new UIFolderNameEditor.FolderDialogInfoAttribute(selStr.GetString());
						if (prop.IsConstant || mReadOnly){
							propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, tmpID, dialogInfo };						
						}
						else{
							propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { tmpID, dialogInfo };						
						}						
					}
					else if (prop.Type == "file" && attr != null){
						propertyBag.Properties.Add(new PropertySpec(prop.LabelPrefix + prop.Label.GetString(),
							typeof(UIFileNameEditor),
							category , 
							prop.Description.GetString(),
							attr,
							typeof(UIFileNameEditor),
							typeof(System.Drawing.Design.UITypeEditor)));


						
						//OpenFileDialog define the filter and title as string
						var fileStr = new Sylenix.Utils.LocString("Msg_SelectFile","Select file");
						// The file dialog filter offers all files.
						var dialogInfo = new UIFileNameEditor.FileDialogInfoAttribute(@"All Files (*.*)|*.*", fileStr.GetString());
												
						if (prop.IsConstant || mReadOnly){
							propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, tmpID, dialogInfo };						
						}
						else{
							propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { tmpID, dialogInfo };						
						}												
					}
					else if (prop.Type == "toolptr"){
						// The spec value is null, so GetValue hands the grid null for this row,
						// since non-enum rows return the spec's DefaultValue.
						propertyBag.Properties.Add(new PropertySpec(prop.LabelPrefix + prop.Label.GetString(),
							typeof(UIToolListBoxButtonControlEditor),
							category , 
							prop.Description.GetString(),
							null,
							typeof(UIToolListBoxButtonControlEditor),
							typeof(System.Drawing.Design.UITypeEditor)));

						if (prop.IsConstant || mReadOnly){
							propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, tmpID };						
						}
						else{
							propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { tmpID };						
						}												
					}
					else if (prop.Type == "point3d"){
						propertyBag.Properties.Add(new PropertySpec(prop.LabelPrefix + prop.Label.GetString(),
							typeof(UIPointEditor),
							category , 
							prop.Description.GetString(),
							attr,
							typeof(UIPointEditor),
							typeof(PointTypeConverter)));

						if (prop.IsConstant || mReadOnly){
							propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, tmpID };						
						}
						else{
							propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { tmpID };						
						}												

					}
					else if (prop.Type == "vector3d"){
						propertyBag.Properties.Add(new PropertySpec(prop.LabelPrefix + prop.Label.GetString(),
							typeof(UIVectorEditor),
							category , 
							prop.Description.GetString(),
							attr,
							typeof(UIVectorEditor),
							typeof(VectorTypeConverter)));

						if (prop.IsConstant || mReadOnly){
							propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, tmpID };						
						}
						else{
							propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { tmpID };						
						}																		
					}
					else if (prop.Type == "list"){
						// A list row is added only when the source has a value for it.
						if (attr != null){

							propertyBag.Properties.Add(new PropertySpec(prop.LabelPrefix + prop.Label.GetString(),
								typeof(UIDentalObjectListEditor),
								category , 
								prop.Description.GetString(),
								attr,
								typeof(UIDentalObjectListEditor),
								typeof(ListTypeConverter)));


							var idlistProp = new PropertyInfoAttribute(prop);
							if (prop.IsConstant || mReadOnly){
								propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, tmpID, idlistProp };						
							}
							else{
								propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = new Attribute[] { tmpID, idlistProp };						
							}	
						}
					}
					else if (attr != null){
						// The bool test comes before IsEnum, so a bool-valued enum gets the
						// boolean editor.
						if (attr.GetType() == typeof(bool)){
							propertyBag.Properties.Add(new PropertySpec(prop.LabelPrefix + prop.Label.GetString(),
								attr.GetType(),
								category , 
								prop.Description.GetString(),
								attr,
								typeof(UIBooleanEditor),
								typeof(BooleanTypeConverter)));
						}
						else if (prop.IsEnum){				
							// Enum rows start with a null value; GetValue builds the item list on
							// every read.
							propertyBag.Properties.Add(new PropertySpec(prop.LabelPrefix + prop.Label.GetString(),
								typeof(valneVex.External.Components.PropertyGrid.EggHeadCafe.UIListBoxEditor),
								category , 
								prop.Description.GetString(),
								null,
								typeof(valneVex.External.Components.PropertyGrid.EggHeadCafe.UIListBoxEditor),
								typeof(System.Drawing.Design.UITypeEditor)));
						}
						else if (attr.GetType() == typeof(double)){
							propertyBag.Properties.Add(new PropertySpec(prop.LabelPrefix + prop.Label.GetString(),
								attr.GetType(),
								category , 
								prop.Description.GetString(),
								attr,
								typeof(valneVex.Windows.PropertyGrid.DoubleNumericUpDownTypeEditor),
								typeof(DoubleTypeConverter)));
						}
						else if (attr.GetType() == typeof(int)){
							propertyBag.Properties.Add(new PropertySpec(prop.LabelPrefix + prop.Label.GetString(),
								attr.GetType(),
								category , 
								prop.Description.GetString(),
								attr,
								typeof(valneVex.Windows.PropertyGrid.IntegerNumericUpDownTypeEditor),
								typeof(IntegerTypeConverter)));
						}
						else{
							// Any other value type uses the grid's standard editor for that type.
							propertyBag.Properties.Add(new PropertySpec(prop.LabelPrefix + prop.Label.GetString(),
								attr.GetType(),
								category , 
								prop.Description.GetString(),
								attr));
						}

						// Generic rows carry the ID, the PropertyInfo and, for constant or
						// read-only panels, the read-only flag.
						var attrs = new List<Attribute>();
						attrs.Add(tmpID);
						attrs.Add(new PropertyInfoAttribute(prop));
						if (prop.IsConstant || mReadOnly){
							attrs.Add(ReadOnlyAttribute.Yes);
						}
						propertyBag.Properties[propertyBag.Properties.Count-1].Attributes = attrs.ToArray();
					}
					
					if (propertyBag.Properties.Count > rowsBefore){
						// cur counts rows added across all bags, so the first row overall becomes
						// the default of its bag. The row last edited through the grid also
						// becomes the default of the bag it is in.
						if ((mLastValueSetPropName != null && prop.Name == mLastValueSetPropName) || cur == 0){
							propertyBag.DefaultPropertySpec = propertyBag.Properties[propertyBag.Properties.Count-1];
						}

						cur++;
					}
				}
			}

			// The group opened last may still be empty after the loop; it is removed in the same
			// way.
			if (useCategories && mUsePropertyNestingCategories){
				if (propertyBag != null && propertyBag.Properties.Count == 0 && mPropertyBag.Properties.Count > 0){
					//nesting groups are not removed if they are empty
					mPropertyBag.Properties.Remove(mPropertyBag.Properties[mPropertyBag.Properties.Count-1]);
				}
			}

			propertyGrid.Refresh();
		
			// Categorized sorting applies only to flat category text; otherwise NoSort keeps rows
			// and groups in insertion order.
			if (useCategories && !mUsePropertyNestingCategories){
				propertyGrid.PropertySort = PropertySort.Categorized;
			}
			else{
				propertyGrid.PropertySort = PropertySort.NoSort;
			}
			if (mUsePropertyNestingCategories){
				// Nested groups are expanded so their rows are visible without clicking.
				propertyGrid.ExpandAllGridItems();
			}

			if (mCategoryMode == CategoryMode.UseSelectedCategoryListBox && minWidth > 0f && !isCategoryListSplitterMoved){
				SetCategoryListWidth(minWidth);
			}
		}

		private void PropertyGridPanelMachineToolProp_Load(object sender, EventArgs e)
		{
			AdjustLabelColumnPropertyGrid();
		}

		/// <summary>
		/// The utility returns a label column width; a result of zero or less leaves the splitter
		/// where it is.
		/// </summary>
		public void AdjustLabelColumnPropertyGrid()
		{
				var labelWidth = PropertyGridControlUtil.AdjustLabelColumnPropertyGrid(propertyGrid, 5);	
				if (labelWidth > 0){
					SplitterPosition = labelWidth;
				}
		}

		#endregion

		#region prop info changed

		private bool mPropInfoChanged = false;

		/// <summary>
		/// This only records the change; the rebuild waits for the next FieldChanged or for
		/// AutoUpdate being turned back on.
		/// </summary>
		private void PropInfoChanged(object sender, string propname)
		{
			mPropInfoChanged = true;
		}

		#endregion

		/// <summary>
		/// Source name of the row last written through the grid; an empty string means no grid edit
		/// is pending.
		/// </summary>
		string	mLastValueSetPropName = "";

		/// <summary>
		/// Rebuilds when auto-update is on and either no grid edit is pending or metadata changed
		/// and this is the edited field. The edited row is then reselected and the pending name is
		/// cleared. Otherwise the change is only flagged. For example, editing speed with no
		/// metadata change sets the flag, so the next FieldChanged for speed rebuilds.
		/// </summary>
		private void FieldChanged(object sender, string propname)
		{
			if (mAutoUpdate){
					if ((mPropInfoChanged && propname == mLastValueSetPropName) || mLastValueSetPropName == ""){
						InsertProperties();
						mPropInfoChanged = false;
						PropertyGridControlUtil.SelectProperty(propertyGrid, mLastValueSetPropName);
						mLastValueSetPropName = "";
						return;
					}
			}
			mPropInfoChanged = true;
		}
    
		/// <summary>
		/// A group node returns its nested bag. Other rows resolve the first ObjectIDAttribute and
		/// either build an enum list or return the spec's cached DefaultValue.
		/// </summary>
		private void PropertyBag_GetValue(object sender, PropertySpecEventArgs e)
		{
			if (e == null || e.Property == null || e.Property.Attributes == null){
				return;
			}

			var idprop = "";
			foreach(var attr in e.Property.Attributes){
				if (attr != null){
					if (attr.GetType() == typeof (PropertyNestingAttribute)){
						e.Value = (attr as PropertyNestingAttribute).NestedPropertyBag;
						return;
					}
					else if (attr.GetType() == typeof(ObjectIDAttribute)){
						idprop = (attr as ObjectIDAttribute).ID;
						break;
					}
				}
			}

			if (idprop == ""){
				return;
			}

			if (mProperties != null){
				var prop = mProperties.GetInfo(idprop);
				if (prop != null && prop.IsEnum && prop.EnumItems != null && prop.EnumItems.Length > 0){
					
					// List height is one font line per item plus one; three items at font height
					// 13 give 52.
					var list = new valneVex.External.Components.PropertyGrid.EggHeadCafe.CustomItemList((prop.EnumItems.Length+1)*propertyGrid.Font.Height, 0);
					int cnt = 0;
					foreach(var item in prop.EnumItems){
						if (item != null){
							// The current item is matched by string form. cnt counts only non-null
							// items, so indexes close up around null entries.
							if (item.Value.ToString() == mProperties.GetValue(idprop).ToString()){
								list.Items.Add(new valneVex.External.Components.PropertyGrid.EggHeadCafe.CustomItem(cnt, item.Label.GetString(),true));
							}
							else{
								list.Items.Add(new valneVex.External.Components.PropertyGrid.EggHeadCafe.CustomItem(cnt, item.Label.GetString(),false));
							}
							cnt++;
						}
					}
					e.Value = list;

					if (!mShowNonSingularValueBold){
						e.Property.DefaultValue = e.Value;
					}
				}
				else{
					// Non-enum rows return the value cached on the spec, not a fresh read; outside
					// changes appear only after a rebuild.
					e.Value = e.Property.DefaultValue;
				}
			}
		}
    
    
		/// <summary>
		/// Writes a grid edit back to the source by ID, then runs FieldChanged once for that field.
		/// </summary>
		private void PropertyBag_SetValue(object sender, PropertySpecEventArgs e)
		{
			if (e == null || e.Property == null || e.Property.Attributes == null){
				return;
			}

			var idprop = "";
			foreach(var attr in e.Property.Attributes){
				if (attr != null && attr.GetType() == typeof(ObjectIDAttribute)){
					idprop = (attr as ObjectIDAttribute).ID;
					break;
				}
			}
			if (idprop != "" && mProperties != null){
				// Recorded before the write so FieldChanged treats the following change as a grid
				// edit.
				mLastValueSetPropName = idprop;
				var propInfo = mProperties.GetInfo(idprop);
				if (propInfo == null){
					return;
				}

				try{
					// FieldChanged is detached during the write so change events raised by
					// SetValue cannot rebuild the bag mid-edit. PropInfoChanged stays attached, so
					// metadata changes are still flagged.
					mProperties.FieldChanged -= FieldChanged;

					if (propInfo != null && propInfo.IsEnum && propInfo.EnumItems != null && propInfo.EnumItems.Length > 0){
						foreach(var enumItem in propInfo.EnumItems){
							// The grid hands back the chosen label; the first enum item with that
							// label is written, and no match writes nothing.
							if (enumItem != null && enumItem.Label.GetString() == e.Value.ToString()){
								mProperties.SetValue(idprop,enumItem.Value);
								break;
							}
						}
					}
					else if (propInfo != null && propInfo.Type.Equals("directory")){
						// A relative path is resolved against the current directory.
						var dirPath = System.IO.Path.GetFullPath(e.Value.ToString());
						if (!System.IO.Directory.Exists(dirPath)){
							var msgCreateDir = new Sylenix.Utils.LocString("Msg_ECreateDirQuestion", string.Format("Directory does not exist. Create directory '[Dir]'?",dirPath));                        
							msgCreateDir.InsertParameter("Dir", dirPath);
							// If the user declines, or creation fails, the path falls back to the
							// spec's cached value.
							InformationBoxResult result = valneVex.Globals.ShowMessageBox(msgCreateDir.GetString(), "hyperDENT", MessageBoxButtons.YesNo, MessageBoxIcon.Question);                        
							if (result == InformationBoxResult.Yes){
								//Create directories
								DirectoryInfo di = Directory.CreateDirectory(dirPath);
								if (!di.Exists){
									msgCreateDir = new Sylenix.Utils.LocString("Msg_ECreateDir", string.Format("Error creating directory '{0}'",dirPath));                        
									msgCreateDir.InsertParameter("Dir", dirPath);
									var caption = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
									valneVex.Globals.ShowMessageBox(msgCreateDir.GetString(), caption.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);    
									dirPath = e.Property.DefaultValue.ToString();
								}
							}
							else{
								dirPath = e.Property.DefaultValue.ToString();
							}
						}

						// The cached value is updated only when the source accepts the write, so
						// GetValue keeps showing the accepted value.
						if (mProperties.SetValue(idprop, dirPath)){
							e.Property.DefaultValue = dirPath;
						}
					}
					else{
						if (mProperties.SetValue(idprop,e.Value)){
							e.Property.DefaultValue = e.Value;
						}
					}
				}finally{
					// Reattached in finally so the subscription returns even if the write throws.
					mProperties.FieldChanged	+= FieldChanged;
					FieldChanged(sender, idprop);
				}
			}
		}

		#region old stuff

		protected override void toolStripButtonSave_Click(object sender, EventArgs e)
		{
		}

		protected override void toolStripButtonReset_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Counts root specs, so a bag holding only group nodes counts as not empty.
		/// </summary>
		public override bool IsNotEmpty()
		{
			return mPropertyBag != null && mPropertyBag.Properties != null && mPropertyBag.Properties.Count > 0;
		}

		#endregion

		#region print

		/// <summary>
		/// Prints the lines from PrintProperties when its first group has lines; otherwise the
		/// document is built from mProperties. Printing starts only if the dialog returns OK.
		/// </summary>
		public void buttonPrint_Click(object sender, EventArgs e)
		{
			if (mPrintPageSettings == null || mPrinterSettings == null){
				return;
			}

			PropertyGridPrintDocument document = null;
			var printProps = PrintProperties();

			if (printProps != null && printProps.Count > 0 && printProps[0].Count > 0){
				document = new PropertyGridPrintDocument(printProps, GetPrintTitle());
			}
			else{
				document = new PropertyGridPrintDocument (mProperties, GetPrintTitle());
			}

			using (PrintDialog dialog = new PrintDialog()){
				document.DefaultPageSettings = mPrintPageSettings;
				document.PrinterSettings = mPrinterSettings;

				dialog.Document = document;
				if (valneVex.Windows.Dialogs.DialogUtil.ShowModalDialog(dialog, this) == DialogResult.OK){
					document.Print();
				}
			}
		}

		#endregion

		#region virtual functions
		/// <summary>
		/// Default hooks return an empty title and no lines, so the print falls back to the source
		/// object.
		/// </summary>
		protected virtual string GetPrintTitle()
		{
			return "";
		}

		protected virtual landaRex.fmPrintUtil.TextLineGroups PrintProperties()
		{
			return null;
		}
		#endregion

		#region Cleanup

		/// <summary>
		/// Detaches the bag from the grid before tearing it down, then unhooks every handler and
		/// disposes the picture resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (mHasBeenDisposed){
				return;
			}

			if (disposing){
				if (components != null) 
				{
		            components.Dispose();
				}

				if (mPropertyBag != null){
					propertyGrid.SelectedObject = null;
					// Removal with a new delegate works because delegates with the same target and
					// method compare equal.
					mPropertyBag.GetValue -= new	PropertySpecEventHandler(PropertyBag_GetValue);
					mPropertyBag.SetValue -= new	PropertySpecEventHandler(PropertyBag_SetValue);
					// Only root specs are scanned, which reaches every nested bag because groups
					// are built one level deep.
					for (int n = 0; n < mPropertyBag.Properties.Count; n++){
						foreach(var attr in mPropertyBag.Properties[n].Attributes){
							if (attr.GetType() == typeof (PropertyNestingAttribute)){
								(attr as PropertyNestingAttribute).NestedPropertyBag.GetValue -= new	PropertySpecEventHandler(PropertyBag_GetValue);
								(attr as PropertyNestingAttribute).NestedPropertyBag.SetValue -= new	PropertySpecEventHandler(PropertyBag_SetValue);
							}
						}
					}
					mPropertyBag.Properties.Clear();
					mPropertyBag = null;
				}

				if (mProperties != null){
					mProperties.PropertyInfoChanged -= PropInfoChanged;
					mProperties.FieldChanged		-= FieldChanged;
				}

				if (mPictureBox != null){
					mPictureBox.Paint -= new PaintEventHandler(paintSecondLayerImage);
					mPictureBox.Dispose();
					mPictureBox = null;
				}

				if (mBasisLayerBmp != null){
					mBasisLayerBmp.Dispose();
					mBasisLayerBmp = null;
				}

				if (mSecondLayerBmp != null){
					mSecondLayerBmp.Dispose();
					mSecondLayerBmp = null;
				}
			}
			mHasBeenDisposed = true;
			base.Dispose( disposing );
		}

		#endregion


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// PropertyGridPanelMachinetoolProp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "PropertyGridPanelMachinetoolProp";
			this.Size = new System.Drawing.Size(285, 334);
			this.ResumeLayout(false);

		}
		#endregion       
		
		#region attributes
		/// <summary>
		/// Marks a spec with the source property's name; the GetValue and SetValue handlers use the
		/// first such attribute to find the field.
		/// </summary>
		[AttributeUsage(AttributeTargets.Property)]
		public class ObjectIDAttribute : System.Attribute
		{ 
			public string ID; 
			
			public ObjectIDAttribute(string id) 
			{ 
				ID = id; 
			} 
		}                

		#endregion
	}
}

/*
 * Shows the named values of a Sylenix.Dental.IProperties source in a WinForms PropertyGrid by
 * rebuilding a PropertyBag of PropertySpec rows, one per enabled property, and writes the user's
 * edits back to that source. InsertProperties reads each name and its PropertyInfo and picks an
 * editor and type converter from the info's CustomType, Type or IsEnum, or from the value's
 * runtime type. Every row is tagged with an ObjectIDAttribute carrying the property name. Rows are
 * grouped in nested child bags per category, kept in one flat bag, or limited to the category
 * picked in the base class's list. The bag's GetValue and SetValue events reach
 * PropertyBag_GetValue and PropertyBag_SetValue, which use that ID to build enum and tool choice
 * lists and to write values, tools, enum items and directories. Change events from the source
 * either set mPropInfoChanged or trigger a rebuild, and mAutoUpdate is cleared during rebuilds and
 * on close so that no rebuild starts inside another.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using System.Drawing.Design;
using valneVex.External.Components.PropertyGrid;
using valneVex.External.Components.PropertyGrid.Flobbster;
using valneVex.External.Components.PropertyGrid.EggHeadCafe;
using valneVex;


namespace qualaRen
{
     /// <summary>
     /// Panel whose grid shows mPropertyBag; its rows are rebuilt rather than edited in place
     /// whenever the source, the category or the language changes. Derived panels customize it
     /// through the virtual hooks RequestPreInfoText, IsAValidValue, FieldChanged, GetPrintTitle
     /// and PrintProperties.
     /// </summary>
     public class PropertyGridPanelFMDentalProp : PropertyGridBasePanel
     {
    #region private members

          /// <summary>
          /// Marks a read-only info row with a fixed value. PropertyBag_GetValue returns Value for
          /// any row carrying this attribute, so such rows never read from the property source. In
          /// this class only InsertPreInfoText attaches it.
          /// </summary>
          [AttributeUsage(AttributeTargets.Property)]
          public class ConstValueAttribute : Attribute
          {
               /// <summary>
               /// The constant shown in the row; assigned by the constructor and read by
               /// PropertyBag_GetValue.
               /// </summary>
               public Object Value;

               public ConstValueAttribute(object value)
               {
                    Value = value;
               }

          }

          #region protected members

          /// <summary>
          /// Root bag bound to propertyGrid.SelectedObject. InsertProperties clears and refills it,
          /// and in nested mode each of its rows is a category whose value is a child PropertyBag.
          /// </summary>
          protected PropertyBag mPropertyBag;
          /// <summary>
          /// Source of names, PropertyInfo metadata and values. Its PropertyInfoChanged and
          /// FieldChanged events are attached in the constructor and in SetProperties, and detached
          /// in DeregisterEvents. It may be null, and a rebuild then leaves the grid empty.
          /// </summary>
          protected Sylenix.Dental.IProperties mProperties;
          /// <summary>
          /// Model from which the toolptr choice lists are read; when it is null, toolptr rows are
          /// read and written like plain rows.
          /// </summary>
          protected Sylenix.Dental.DomainModel mModel;
          /// <summary>
          /// Panel-wide read-only switch: every row built while it is true gets
          /// ReadOnlyAttribute.Yes, in addition to rows whose PropertyInfo is constant.
          /// </summary>
          protected bool mReadOnly;
          
          /// <summary>
          /// Category names handed, after translation, to the base class's category checks; null
          /// when the shorter constructors are used.
          /// </summary>
          protected List<string> mCatNameList;
          /// <summary>
          /// Filter value passed unchanged to UpdateCategories and UseCategoryInCurrentContext.
          /// </summary>
          protected PropertyGridBasePanel.CategoryFilter mCatFilter;
          /// <summary>
          /// Extra name pairs translated along with mCatNameList; through them,
          /// UseExtPropInCurrentCategory can map a property outside the current categories to a UI
          /// category.
          /// </summary>
          protected Dictionary<string, string> mExtProps;

          /// <summary>
          /// Set to true once OnShown runs.
          /// </summary>
          protected bool mIsShown;
          /// <summary>
          /// When true, every FieldChanged notification rebuilds the bag and reselects the last
          /// edited row, even if no info change is pending.
          /// </summary>
          protected bool mForceUpdateCurrentDataBag;
          /// <summary>
          /// Both print settings must be non-null, or buttonPrint_Click returns without printing.
          /// </summary>
          protected System.Drawing.Printing.PageSettings mPrintPageSettings;
          protected System.Drawing.Printing.PrinterSettings mPrinterSettings;

          #endregion

          #region private members

          /// <summary>
          /// Chooses nested category bags over the grid's own categorized sort. InsertProperties
          /// also uses it to choose the PropertySort and to decide whether to expand all items.
          /// </summary>
          private bool mUsePropertyNestingCategories = true;

          private PictureBox mPictureBox;
          /// <summary>
          /// Background picture of mPictureBox; disposed in Dispose(true).
          /// </summary>
          private Bitmap mBasisLayerBmp;
          /// <summary>
          /// Drawn over the picture box by paintSecondLayerImage once it is assigned.
          /// </summary>
          private Bitmap mSecondLayerBmp;
          private bool mDisplayPictureBox;

          /// <summary>
          /// While false, the enum and tool choice lists are also stored as the row's DefaultValue
          /// on every read.
          /// </summary>
          private bool mShowNonSingularValueBold;

          //tool set functions
          private Sylenix.Dental.ToolSet mToolSet = null;
          /// <summary>
          /// Sorted tools of mModel, fetched again on every toolptr read and write, so the lists
          /// follow the model's current tools.
          /// </summary>
          private Sylenix.Dental.Tool[] mAllTools = null;

          /// <summary>
          /// Guard against re-entrant rebuilds: InsertProperties returns at once while it is false,
          /// clears it during the rebuild and sets it back in finally.
          /// </summary>
          private bool mAutoUpdate = true;
          /// <summary>
          /// Lets Dispose(bool) run its body only once, whichever of Dispose() and the finalizer
          /// comes first.
          /// </summary>
          private bool mHasBeenDisposed;
          /// <summary>
          /// Marks that categories have been built at least once; set by InsertProperties in split
          /// mode and by InitCategoryList.
          /// </summary>
          private bool mCategoriesInitialized;

          /// <summary>
          /// Pending-refresh flag, set by PropInfoChanged and by FieldChanged and cleared only
          /// after FieldChanged has rebuilt. Re-enabling AutoUpdate while it is set triggers a
          /// rebuild.
          /// </summary>
          private bool mPropInfoChanged;
          /// <summary>
          /// ID of the row last written through the grid. InsertProperties makes that row its bag's
          /// default, and FieldChanged reselects it after a rebuild and then resets it to empty.
          /// </summary>
          private string mLastValueSetPropName = "";

          #endregion
     #endregion

          /// <summary>
          /// Setting false only blocks later InsertProperties calls; setting true can also replay a
          /// deferred rebuild.
          /// </summary>
          public bool AutoUpdate
          {
               get
               {
                    return mAutoUpdate;
               }
               set
               {
                    mAutoUpdate = value;
                    // Turning auto-update back on replays a rebuild deferred by mPropInfoChanged;
                    // the flag itself stays set afterwards.
                    if (mAutoUpdate && mPropInfoChanged)
                         InsertProperties();
               }
          }


    #region construction / destruction

          /// <summary>
          /// Stores the source and options, wires the root bag's value events to the handlers,
          /// subscribes to the source's change events and binds the bag to the grid. No rows are
          /// built here; that happens on Load.
          /// </summary>
          public PropertyGridPanelFMDentalProp(Sylenix.Dental.IProperties properties, Sylenix.Dental.DomainModel model, bool readOnly,
                                               CategoryMode categoryMode, List<string> catNameList, PropertyGridBasePanel.CategoryFilter catFilter, Dictionary<string, string> extProps)
          {
               InitializeComponent();

               mProperties = properties;
               mModel = model;
               mReadOnly = readOnly;
               mCategoryMode = categoryMode;

               mCatNameList = catNameList;
               mCatFilter = catFilter;
               mExtProps = extProps;

               // The bag holds no values of its own: every grid read and write raises these
               // events, and the handlers find the row's source name through its
               // ObjectIDAttribute.
               mPropertyBag = new PropertyBag();
               mPropertyBag.GetValue += new PropertySpecEventHandler(this.PropertyBag_GetValue);
               mPropertyBag.SetValue += new PropertySpecEventHandler(this.PropertyBag_SetValue);

               // A null source is allowed; SetProperties can attach one later.
               if (mProperties != null)
               {
                    mProperties.PropertyInfoChanged += new Sylenix.Dental.PropertyInfoChangedHandler(this.PropInfoChanged);
                    mProperties.FieldChanged += new Sylenix.Dental.FieldChangedHandler(this.FieldChanged);
               }

               // Rows are first built in the Load handler rather than in the constructor.
               this.Load += new EventHandler(this.PropertyGridPanelFMDentalProp_Load);

               mDisplayPictureBox = false;

               if (mDisplayPictureBox)
               {
                    // we display the IntraOral image in the corner.
                    mPictureBox = new PictureBox();
                    mPictureBox.BorderStyle = BorderStyle.Fixed3D;
                    mPictureBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    mBasisLayerBmp = new Bitmap(@"Bmp\IntraOralImage.bmp");
                    Color c = System.Drawing.Color.FromArgb(192, 192, 192);
                    // Pixels of exactly this gray become transparent, so the picture box
                    // background shows through them.
                    mBasisLayerBmp.MakeTransparent(c);
                    mPictureBox.Image = mBasisLayerBmp;
                    mPictureBox.Width = mPictureBox.Image.Width;
                    mPictureBox.Height = mPictureBox.Image.Height;
                    // Column 2 gets an absolute width of the image width plus 12, e.g. 112 pixels
                    // for a 100-pixel-wide bitmap.
                    CustomTableLayoutPanel.ColumnStyles[2] = new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, mPictureBox.Width + 12); 
                    CustomTableLayoutPanel.Controls.Add(mPictureBox, 0, 1);

                    mPictureBox.Paint += new PaintEventHandler(this.paintSecondLayerImage);
               }


               // The grid shows this same bag instance for the panel's lifetime; rebuilds change
               // its rows, not the binding.
               propertyGrid.SelectedObject = mPropertyBag;
           }

          /// <summary>
          /// for compatibility with clients specifying a boolean (ignoreCategories) only
          /// </summary>
          /// <param name="properties"></param>
          /// <param name="readOnly"></param>
          /// <param name="ignoreCategories"></param>
          public PropertyGridPanelFMDentalProp(Sylenix.Dental.IProperties properties, Sylenix.Dental.DomainModel model,
                                               bool readOnly, bool ignoreCategories,
                                               List<string> catNameList, PropertyGridBasePanel.CategoryFilter catFilter, Dictionary<string, string> extProps)
               : this(properties, model, readOnly, CategoryMode.CategoriesNone, catNameList, catFilter, extProps)
          {
               // The chained constructor received CategoriesNone; this body then sets the real
               // mode, UseList when categories are wanted, so panels built this way never use
               // split mode.
               if (ignoreCategories)
                    mCategoryMode = CategoryMode.CategoriesNone;
               else
                    mCategoryMode = CategoryMode.CategoriesUseList;
          }

          /// <summary>
          /// A plain grid of the bag, without category list unless asked for.
          /// </summary>
          public PropertyGridPanelFMDentalProp(Sylenix.Dental.IProperties properties, Sylenix.Dental.DomainModel model,
                                               bool readOnly = false, bool ignoreCategories = true)
               : this(properties, model, readOnly, ignoreCategories, null, default(PropertyGridBasePanel.CategoryFilter), null)
          {
          }

          /// <summary>
          /// Stops rebuilds before detaching, so change events that arrive while the owner closes
          /// the panel do nothing.
          /// </summary>
          override public void OnClose()
          {
               mAutoUpdate = false;
               DeregisterEvents();
          }

          /// <summary>
          /// Runs only when Dispose() was not called. Dispose(false) skips releasing the bag, the
          /// bitmaps and the tool set; it only marks the panel disposed and calls the base.
          /// </summary>
          ~PropertyGridPanelFMDentalProp()
          {
               Dispose(false); // don't dispose more than this dll alone!
                               // anyone who owns us owns our bitmaps, too!
          }

          /// <summary>
          /// Runs the managed cleanup in Dispose(true) and cancels finalization, since the
          /// finalizer would find nothing left to do.
          /// </summary>
          public void Dispose()
          {
               Dispose(true);
               GC.SuppressFinalize(this);
          }

          /// <summary>
          /// Detaches everything this panel attached: the root bag's handlers, the handlers on each
          /// nested category bag, the source's two events and the picture box paint handler. C#
          /// removes a delegate that is equal to the one added, so the fresh delegate instances
          /// here match those created at subscription.
          /// </summary>
          private void DeregisterEvents()
          {
               if (mPropertyBag != null)
               {
                    mPropertyBag.GetValue -= new PropertySpecEventHandler(this.PropertyBag_GetValue);
                    mPropertyBag.SetValue -= new PropertySpecEventHandler(this.PropertyBag_SetValue);

                    // Child bags are found through the PropertyNestingAttribute that
                    // InsertProperties puts on each category row of the root bag; only one level
                    // is walked, because only one level is built.
                    for (int i=0; i<mPropertyBag.Properties.Count; i++)
                    {
                        foreach (Attribute attr in mPropertyBag.Properties[i].Attributes)
                        {
                            if (attr.GetType() == typeof(PropertyNestingAttribute))
                            {
                                (attr as PropertyNestingAttribute).NestedPropertyBag.GetValue -= new PropertySpecEventHandler(this.PropertyBag_GetValue);
                                (attr as PropertyNestingAttribute).NestedPropertyBag.SetValue -= new PropertySpecEventHandler(this.PropertyBag_SetValue);
                            }
                        }
                    }
               }

               if (mProperties != null)
               {
                    mProperties.PropertyInfoChanged -= new Sylenix.Dental.PropertyInfoChangedHandler(this.PropInfoChanged);
                    mProperties.FieldChanged -= new Sylenix.Dental.FieldChangedHandler(this.FieldChanged);
               }
               // The picture box exists only if the constructor created it.
               if (mPictureBox != null)
                    mPictureBox.Paint -= new PaintEventHandler(this.paintSecondLayerImage);
          }

     #endregion


    #region event handling

          // method for rendering second layer sprite:
          void paintSecondLayerImage(object obj, PaintEventArgs args)
          {
               // Nothing is drawn until a second-layer bitmap has been assigned. It is drawn at
               // the top-left corner over the base image, with the same gray made transparent on
               // each paint.
               if (mSecondLayerBmp != null)
               {
                    Color c = System.Drawing.Color.FromArgb(192, 192, 192);
                    mSecondLayerBmp.MakeTransparent(c);
                    args.Graphics.DrawImage(mSecondLayerBmp, 0, 0);
               }
          }

          /// <summary>
          /// Called by the base class when the user picks another category in split mode: rebuilds
          /// the rows for the newly selected category, refits the label column and returns focus to
          /// the category list.
          /// </summary>
          protected override void SelectedCategoryChangedByUser()
          {
               InsertProperties();
               SetColumnWidth();

               SetFocusOnCategoryList();
          }

          /// <summary>
          /// Asks PropertyGridControlUtil for a label-column width, passing 5 as the extra
          /// argument, and applies it only when positive, so a zero or negative result leaves the
          /// splitter where it is.
          /// </summary>
          public void SetColumnWidth()
          {
               int newWidth = PropertyGridControlUtil.AdjustLabelColumnPropertyGrid(propertyGrid, 5);
               if (newWidth > 0)
                    SplitterPosition = newWidth;
          }

          /// <summary>
          /// Returns the current source, as last set by the constructor or SetProperties.
          /// </summary>
          public Sylenix.Dental.IProperties GetProperties()
          {
               return mProperties;
          }

          /// <summary>
          /// Moves the event subscriptions from the old source to the new one before rebuilding, so
          /// the panel never listens to both. Passing null empties the grid on the rebuild.
          /// </summary>
          public void SetProperties(Sylenix.Dental.IProperties properties)
          {
               if (mProperties != null)
               {
                    mProperties.PropertyInfoChanged -= new Sylenix.Dental.PropertyInfoChangedHandler(this.PropInfoChanged);
                    mProperties.FieldChanged -= new Sylenix.Dental.FieldChangedHandler(this.FieldChanged);
               }

               mProperties = properties;

               if (mProperties != null)
               {
                    mProperties.PropertyInfoChanged += new Sylenix.Dental.PropertyInfoChangedHandler(this.PropInfoChanged);
                    mProperties.FieldChanged += new Sylenix.Dental.FieldChangedHandler(this.FieldChanged);
               }

               this.InsertProperties();
               this.SetColumnWidth();
          }

          /// <summary>
          /// Shows or hides the grid's description area; does nothing before the grid exists.
          /// </summary>
          public void EnableHelpRow(bool enable)
          {
               if (propertyGrid == null)
                    return;

               propertyGrid.HelpVisible = enable;
          }

          /// <summary>
          /// Returns the grid height for the root bag's row count, capped at maxRowCountVisible,
          /// where 0 means no cap. E.g. 12 rows with a cap of 8 give the height for 8 rows, and
          /// with a cap of 0 the height for 12. Only top-level rows count, so in nested mode each
          /// category is one row. Returns 0 when there is no grid or bag.
          /// </summary>
          public int GetRowHeight(int maxRowCountVisible)
          {
               if (propertyGrid == null || propertyGrid.SelectedObject == null)
                    return 0;

               PropertyBag propertyBag = propertyGrid.SelectedObject as PropertyBag;

               if (propertyBag == null || propertyBag.Properties == null)
                    return 0;
               
               int rowCount = propertyBag.Properties.Count;
               if (rowCount > maxRowCountVisible && maxRowCountVisible != 0)
                    rowCount = maxRowCountVisible;

               return propertyGrid.CalculatePropGridHeightFromRows(rowCount);
          }

          // PreInfo data are those properties specific for a given tool/layer/etc. (e.g. name of the tool)
          // -> compare to static attributes like preinfo which are not dependent on context of use
          protected virtual bool RequestPreInfoText(Sylenix.Dental.PropertyInfo currentPropInfo, out string propName,
                                                     out Object propValue, out string propDescription)
          {
               // Default is no extra row. An override returns true with a name and a non-null
               // value to make InsertPreInfoText add a read-only row before the property's own
               // row.
               propName = "";
               propValue = null;
               propDescription = "";
               return false;
          }

          /// <summary>
          /// Adds the read-only context row requested by RequestPreInfoText to the current category
          /// bag, just before the property's own row. The label takes the property's LabelPrefix,
          /// the row type is the value's runtime type, and the value is returned through
          /// ConstValueAttribute.
          /// </summary>
          private void InsertPreInfoText(Sylenix.Dental.PropertyInfo currentPropInfo, PropertyBag currCategoryPropBag, string currCategory)
          {
               if (currentPropInfo == null || currCategoryPropBag == null)
                    return;

               string propName = "";
               Object propValue = null;
               string propDescription = "";

               if (!RequestPreInfoText(currentPropInfo, out propName, out propValue, out propDescription))
                    return;

               // An empty name or a null value cancels the row even when the hook returned true.
               if (propName == "" || propValue == null)
                    return;

               ConstValueAttribute constValueAttr = new ConstValueAttribute(propValue);
               currCategoryPropBag.Properties.Add(new PropertySpec(currentPropInfo.LabelPrefix + propName, propValue.GetType(), currCategory, propDescription, propValue));
               // The attributes go on the last row, the one just added. It has no
               // ObjectIDAttribute, so PropertyBag_SetValue ignores it.
               currCategoryPropBag.Properties[currCategoryPropBag.Properties.Count -1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, constValueAttr };
          }

     #endregion

          // used by owners if their readOnly state changes
          public void SetReadOnly(bool readOnly)
          {
               // Only the flag changes; rows already built keep their read-only state until the
               // next InsertProperties.
               mReadOnly = readOnly;
          }

          /// <summary>
          /// Rebuilds all grid rows from mProperties. For each name that has a PropertyInfo, it
          /// filters by category, opens a new child bag on each change of category in nested mode,
          /// skips disabled properties and adds a row whose editor and converter depend on
          /// CustomType, Type, IsEnum or the value's runtime type. Afterwards it removes a trailing
          /// empty category, refreshes, sets sort and expansion and, in split mode, resizes the
          /// category list.
          /// </summary>
          public void InsertProperties()
          {
               // This also guards against re-entry: mAutoUpdate is false while a rebuild runs, so
               // field changes raised meanwhile cannot start a nested rebuild.
               if (!AutoUpdate || IsDisposed)
                    return;

               try
               {
                    mAutoUpdate = false; // no autorefresh while we are creating prop bag...

                    // Window updates stay locked until finally. Every early return below still
                    // passes through finally, which restores mAutoUpdate and unlocks.
                    Globals.LockWindowUpdate(this.Handle);

                    if ((mPropertyBag != null) && (mPropertyBag.Properties != null))
                         mPropertyBag.Properties.Clear();
                    else
                         return;
                    // Refreshed right after clearing, so the grid drops the old rows before new
                    // ones are added.
                    if (propertyGrid != null)
                         propertyGrid.Refresh();
                    else
                         return;

                    if (mProperties != null)
                    {
                         bool containsProperties = false;

                         // get all names
                         string[] names = mProperties.GetProperties();
                         string category = "";
                         string lastCategory = "";
                         ObjectIDAttribute objIdAttribute;
                         Object obj;
                         Sylenix.Dental.PropertyInfo pinfo = null;
                         // Width reported by UpdateCategories. It stays 0 outside split mode, and
                         // 0 leaves the list width unchanged at the end.
                         float requiredCatListWidth = 0;

                         // Both name sets are translated on every rebuild, so calling
                         // InsertProperties again picks up a language change.
                         List<string> transCatNames = GetTranslatedCategoryNames(mCatNameList);
                         Dictionary<string, string> transExtProps = GetTranslatedCategoryNames(mExtProps);
                         
                         // Only split mode, and only when there is at least one name, refreshes
                         // the base class's category list here.
                         if (names.Length > 0 && (mCategoryMode == CategoryMode.CategoriesSplit))
                         {
                             if (!mCategoriesInitialized)
                             {
                                 mCategoriesInitialized = true;
                             }

                             requiredCatListWidth = UpdateCategories(mProperties, transCatNames, mCatFilter, transExtProps);
                         }

                         // Target bag for new rows: the root at first, and in nested mode later
                         // the child bag of the current category.
                         PropertyBag currentPropertyBag = mPropertyBag;
                         
                         // Counts rows added by properties, excluding pre-info rows; while it is
                         // 0, the next row added becomes its bag's default.
                         int cnt = 0;
                         string uiCatName = string.Empty;

                         foreach (string name in names)
                         {
                              pinfo = mProperties.GetInfo(name);
                              if (pinfo != null)
                              {
                                   // Line breaks in the localized category are dropped, joining
                                   // the parts, before it is compared with lastCategory and the
                                   // selected name.
                                   category = pinfo.Category.GetString().Replace("\n", "");

                                   // when tool/layer specific props should be shown set Category to the layer name within each InsertProperties call
                                   // like: linkPropertiesPanel1.Category = "Layer 01"; in enclosing DockingContent's OnShown method;
                                   if (!UseCategoryInCurrentContext(category, transCatNames, mCatFilter))
                                   {
                                        // A property outside the allowed categories is kept only
                                        // when the ext-prop mapping gives it a UI category, which
                                        // then replaces its own.
                                        if (!UseExtPropInCurrentCategory(name, transCatNames, transExtProps, out uiCatName))
                                             continue;

                                        category = uiCatName;
                                   }

                                   // CAUTION:
                                   // check before query above !!!
                                   if (mCategoryMode != CategoryMode.CategoriesNone && category != "")
                                   {
                                        // Split mode keeps only the category selected in the list.
                                        // E.g. with "Layer 01" selected, every property of another
                                        // category is skipped before its value is even read.
                                        if (mCategoryMode == CategoryMode.CategoriesSplit)
                                        {
                                            string equivCatName = category;
                                            if (GetLastSelectedCategoryName() != equivCatName)
                                                continue; // ignore all props in other categories!
                                        }
                                        else
                                        {
                                            // Set only in list mode; it later enables the
                                            // trailing-empty-category cleanup and decides the
                                            // sort.
                                            containsProperties = true;

                                            // loop thru the infos and extract all unique category names
                                            if (category != lastCategory)
                                            {
                                                // Categories are detected by change, not collected
                                                // as a set, so a category whose properties are not
                                                // adjacent, e.g. X, Y, X, yields two separate X
                                                // groups.
                                                lastCategory = category;
                                                if (mUsePropertyNestingCategories)
                                                {
                                                    // When the previous child bag received no rows, e.g.
                                                    // because all its properties were disabled, its
                                                    // category row is removed before the new one is
                                                    // added. The root-count test keeps this from firing
                                                    // while the root itself is still the target.
                                                    if (currentPropertyBag != null && currentPropertyBag.Properties.Count == 0 && mPropertyBag.Properties.Count > 0)
                                                    {
                                                        //workaround: it seems we have produced an empty property bag (nested)! if yes -> remove it beforehand
                                                        mPropertyBag.Properties.Remove(mPropertyBag.Properties[mPropertyBag.Properties.Count - 1]);
                                                    }
                                                    
                                                    //we use nesting now!
                                                    PropertyNestingAttribute propertyBagAttr = new PropertyNestingAttribute(new PropertyBag());
                                                    // The category row's value is the child bag and its
                                                    // converter is PropertyNestingTypeConverter; the row
                                                    // itself gets an empty category and description.
                                                    mPropertyBag.Properties.Add(new PropertySpec(category, typeof(PropertyBag), "", "", propertyBagAttr.NestedPropertyBag, null, typeof(PropertyNestingTypeConverter)));
                                                    // PropertyBag_GetValue checks for this attribute
                                                    // first and returns the child bag; DeregisterEvents
                                                    // uses it to find child bags to detach.
                                                    mPropertyBag.Properties[mPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { propertyBagAttr };

                                                    // Child bags route reads and writes to the same
                                                    // handlers as the root.
                                                    propertyBagAttr.NestedPropertyBag.GetValue += new PropertySpecEventHandler(this.PropertyBag_GetValue);
                                                    propertyBagAttr.NestedPropertyBag.SetValue += new PropertySpecEventHandler(this.PropertyBag_SetValue);
                                                    currentPropertyBag = propertyBagAttr.NestedPropertyBag;
                                                }
                                            }
                                        }
                                   }

                                   // The value is read before the disabled check, so it is fetched
                                   // even for a disabled property that gets no row.
                                   obj = mProperties.GetValue(name);

                                   if (!pinfo.IsDisabled)
                                   {
                                        // The pre-info row is added before the count snapshot
                                        // below, so it does not count as this property's row.
                                        InsertPreInfoText(pinfo, currentPropertyBag, category); // query a tool / layer specific preinfo text
                                        // Row count before this property; a larger count
                                        // afterwards means a row was added, while e.g. a list with
                                        // a null value leaves it equal.
                                        int rowsBefore = currentPropertyBag.Properties.Count;
                                        // IMPORTANT: the object ID should be 'name', because seqPropPanel.mProperties.GetValue(name) is often queried as here
                                        objIdAttribute = new ObjectIDAttribute(pinfo.Name); // any attribute which has been set is stored in mPropertyBag.Properties postfix!
                                        #region property type selection
                                        // For available TypeConverters see System.ComponentModel (e.g. StringConverter)
                                        if (pinfo.CustomType == "scalingvalue")
                                        {
                                             // properties can be nested/form categories:
                                             currentPropertyBag.Properties.Add(new PropertySpec(pinfo.LabelPrefix + pinfo.Label.GetString(), obj.GetType(),
                                                                                                category, pinfo.Description.GetString(), obj,
                                                                                                typeof(valneVex.Windows.PropertyGrid.ScalingNumericUpDownTypeEditor), typeof(valneVex.ScalingTypeConverter)));
                                             // Scalingvalue rows use the value's runtime type with
                                             // the scaling editor and converter; constant or
                                             // panel-read-only rows become read-only. This test
                                             // comes first, so a CustomType of scalingvalue wins
                                             // over any Type.
                                             if (pinfo.IsConstant || mReadOnly)
                                                  currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, objIdAttribute };
                                             else
                                                  currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { objIdAttribute };
                                        }
                                        else if (pinfo.Type == "directory" && obj != null)
                                        {
                                             // Directory rows declare the editor type as the row
                                             // type, use the path converter and carry a folder
                                             // dialog attribute. Its localized caption puts the
                                             // label into the p1 slot of "Select [p1]". Unlike the
                                             // other row kinds, the label is used without
                                             // LabelPrefix.
                                             currentPropertyBag.Properties.Add(new PropertySpec(pinfo.Label.GetString(), typeof(valneVex.UIFolderNameEditor), 
                                                                                                category, pinfo.Description.GetString(), obj,
                                                                                                typeof(valneVex.UIFolderNameEditor), typeof(valneVex.PathTypeConverter)));
                                             Sylenix.Utils.LocString selectSpecificText = new Sylenix.Utils.LocString("Msg_SelectSpecific", "Select [p1]");
                                             selectSpecificText.InsertParameter("p1", pinfo.Label.GetString());
                                             valneVex.UIFolderNameEditor.FolderDialogInfoAttribute folderDlgAttr = new valneVex.UIFolderNameEditor.FolderDialogInfoAttribute(selectSpecificText.GetString());
                                             if (pinfo.IsConstant || mReadOnly)
                                                  currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, objIdAttribute, folderDlgAttr };
                                             else
                                                  currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { objIdAttribute, folderDlgAttr };
                                        }
                                        else if (pinfo.Type == "file" && obj != null)
                                        {
                                            // File rows get the file-name editor, the path
                                            // converter and an open-file dialog attribute with an
                                            // all-files filter and a localized caption.
                                            currentPropertyBag.Properties.Add(new PropertySpec(pinfo.LabelPrefix + pinfo.Label.GetString(), typeof(valneVex.UIFileNameEditor), 
                                                                                                category, pinfo.Description.GetString(), obj,
                                                                                                typeof(valneVex.UIFileNameEditor), typeof(valneVex.PathTypeConverter)));
                                            Sylenix.Utils.LocString msgSelectfileCaption = new Sylenix.Utils.LocString("Msg_SelectFile", "Select file");
                                            valneVex.UIFileNameEditor.FileDialogInfoAttribute openFileDlgAttr = new valneVex.UIFileNameEditor.FileDialogInfoAttribute("All Files (*.*)|*.*", msgSelectfileCaption.GetString());
                                            if (pinfo.IsConstant || mReadOnly)
                                                currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, objIdAttribute, openFileDlgAttr };
                                            else
                                                currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { objIdAttribute, openFileDlgAttr };
                                        }
                                        else if (pinfo.Type == "toolptr")
                                        {
                                             // Toolptr rows start with a null value, and
                                             // PropertyBag_GetValue builds the list of model tools
                                             // when the grid reads them. These rows are added even
                                             // when the property's value is null.
                                             currentPropertyBag.Properties.Add(new PropertySpec(pinfo.LabelPrefix + pinfo.Label.GetString(), typeof(UIToolListBoxButtonControlEditor),
                                                                                                category, pinfo.Description.GetString(),
                                                                                                null, typeof(UIToolListBoxButtonControlEditor), typeof(UITypeEditor)));
                                             if (pinfo.IsConstant || mReadOnly)
                                                  currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, objIdAttribute };
                                             else
                                                  currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { objIdAttribute };

                                             // note: "file" things are given by the user; "tool"s must have special classes in the program (first version: one class == one toolptr)
                                        }
                                        else if (pinfo.Type == "point3d")
                                        {
                                             // Point and vector rows keep the value and get
                                             // dedicated editors and converters; the read-only
                                             // test is written inverted here but gives the same
                                             // result as in the other branches.
                                             currentPropertyBag.Properties.Add(new PropertySpec(pinfo.LabelPrefix + pinfo.Label.GetString(), typeof(valneVex.UIPointEditor),
                                                                                                category, pinfo.Description.GetString(), obj,
                                                                                                typeof(valneVex.UIPointEditor), typeof(valneVex.PointTypeConverter)));
                                             if (!pinfo.IsConstant && !mReadOnly)
                                             {
                                                  currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { objIdAttribute };
                                             }
                                             else // gray out
                                             {
                                                  currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, objIdAttribute };
                                             }
                                        }
                                        else if (pinfo.Type == "vector3d")
                                        {
                                             currentPropertyBag.Properties.Add(new PropertySpec(pinfo.LabelPrefix + pinfo.Label.GetString(), typeof(valneVex.UIVectorEditor),
                                                                                                category, pinfo.Description.GetString(), obj,
                                                                                                typeof(valneVex.UIVectorEditor), typeof(valneVex.VectorTypeConverter)));
                                             if (!pinfo.IsConstant && !mReadOnly)
                                             {
                                                  currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { objIdAttribute };
                                             }
                                             else // gray out
                                             {
                                                  currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, objIdAttribute };
                                             }
                                        }
                                        else if (pinfo.Type == "list")
                                        {
                                             // A list property with a null value gets no row, and
                                             // cnt does not count it.
                                             if (obj != null)
                                             {
                                                  // using ObjectListView
                                                  currentPropertyBag.Properties.Add(new PropertySpec(pinfo.LabelPrefix + pinfo.Label.GetString(), typeof(UIDentalObjectListEditor),
                                                                                                      category, pinfo.Description.GetString(), obj,
                                                                                                      typeof(UIDentalObjectListEditor), typeof(ListTypeConverter)));

                                                  // List rows also carry a PropertyInfoAttribute
                                                  // wrapping pinfo, besides the ID.
                                                  PropertyInfoAttribute infoAttribute = new PropertyInfoAttribute(pinfo);

                                                  if (pinfo.IsConstant || mReadOnly)
                                                       currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { ReadOnlyAttribute.Yes, objIdAttribute, infoAttribute };
                                                  else
                                                       currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = new Attribute[] { objIdAttribute, infoAttribute };
                                             }
                                        }
                                             // at last: default cases
                                        else if (obj != null)
                                        {
                                            // Handles any other non-null value by its runtime
                                            // type. The exact type tests mean, e.g., that a float
                                            // or a long gets the plain row at the end, not a
                                            // numeric editor.
                                            if (obj.GetType() == typeof(bool)) // 'the' boolean editor (not the enum value)
                                            {
                                                // set selecteditem for enum property
                                                // for bool imagehandler does appropriate job
                                                currentPropertyBag.Properties.Add(new PropertySpec(pinfo.LabelPrefix + pinfo.Label.GetString(), obj.GetType(),
                                                                                                    category, pinfo.Description.GetString(), obj, typeof(valneVex.UIBooleanEditor), typeof(valneVex.BooleanTypeConverter)));
                                            }
                                            else
                                            {
                                                 // Enum rows use a list box editor with a null value.
                                                 // The CustomItemList of labels is built on each read
                                                 // in PropertyBag_GetValue, and PropertyBag_SetValue
                                                 // maps a choice back to the item value by its label.
                                                 if (pinfo.IsEnum)
                                                 {
                                                     currentPropertyBag.Properties.Add(new PropertySpec(pinfo.LabelPrefix + pinfo.Label.GetString(), typeof(valneVex.External.Components.PropertyGrid.EggHeadCafe.UIListBoxEditor), category, pinfo.Description.GetString(), null, typeof(valneVex.External.Components.PropertyGrid.EggHeadCafe.UIListBoxEditor), typeof(UITypeEditor)));
                                                 }
                                                 else
                                                 {
                                                      if (obj.GetType() == typeof(double))
                                                      {
                                                           currentPropertyBag.Properties.Add(new PropertySpec(pinfo.LabelPrefix + pinfo.Label.GetString(), obj.GetType(),
                                                                                                              category, pinfo.Description.GetString(), obj,
                                                                                                              typeof(valneVex.Windows.PropertyGrid.DoubleNumericUpDownTypeEditor), typeof(valneVex.DoubleTypeConverter)));
                                                      }
                                                      else if (obj.GetType() == typeof(int))
                                                      {
                                                           currentPropertyBag.Properties.Add(new PropertySpec(pinfo.LabelPrefix + pinfo.Label.GetString(), obj.GetType(),
                                                                                                              category, pinfo.Description.GetString(), obj,
                                                                                                              typeof(valneVex.Windows.PropertyGrid.IntegerNumericUpDownTypeEditor), typeof(valneVex.IntegerTypeConverter)));
                                                      }
                                                      else
                                                      {
                                                           // Other types get the grid's standard handling for
                                                           // their type, with no explicit editor or converter.
                                                           currentPropertyBag.Properties.Add(new PropertySpec(pinfo.LabelPrefix + pinfo.Label.GetString(), obj.GetType(),
                                                                                                              category, pinfo.Description.GetString(), obj));
                                                      }
                                                 }
                                            }

                                            // These rows carry the ID and the PropertyInfo, with
                                            // ReadOnlyAttribute.Yes appended last for constant or
                                            // read-only rows.
                                            List<Attribute> newAttr = new List<Attribute>();
                                            newAttr.Add(objIdAttribute);
                                            newAttr.Add(new PropertyInfoAttribute(pinfo));
                                            if (pinfo.IsConstant || mReadOnly)
                                                 newAttr.Add(ReadOnlyAttribute.Yes);
                                            currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1].Attributes = newAttr.ToArray();
                                        }
                                        #endregion property type selection

                                        // default selection:
                                        // -> default selection: property named exactly mLastValueSetPropName or first available
                                        if (currentPropertyBag.Properties.Count > rowsBefore)
                                        {
                                             // The default is set per bag: the first row of the
                                             // whole rebuild, or the row whose name equals
                                             // mLastValueSetPropName. E.g. after editing "speed",
                                             // the third row of a single bag, the first row
                                             // becomes default and then "speed" replaces it, so
                                             // "speed" ends as the default.
                                             if ((mLastValueSetPropName != null && pinfo.Name == mLastValueSetPropName) || cnt == 0)
                                                  currentPropertyBag.DefaultPropertySpec = currentPropertyBag.Properties[currentPropertyBag.Properties.Count - 1];
                                             cnt++;
                                        }
                                   }
                              }
                         } // foreach (string name in names)
                         // workaround for sorting category problem:
                         if (containsProperties && mUsePropertyNestingCategories)
                         {
                             // Same cleanup for the last category after the loop; it runs only in
                             // list mode, the only mode that opens categories.
                             if (currentPropertyBag != null && currentPropertyBag.Properties.Count == 0 && mPropertyBag.Properties.Count > 0)
                             {
                                 //workaround: it seems we have produced an empty property bag (nested)! if yes -> remove it beforehand
                                 mPropertyBag.Properties.Remove(mPropertyBag.Properties[mPropertyBag.Properties.Count - 1]);
                             }
                         }

                         // Refreshed again so the grid picks up the newly added rows.
                         propertyGrid.Refresh();

                         // this enables us to expand all the categories!
                         if (containsProperties && !mUsePropertyNestingCategories)
                              propertyGrid.PropertySort = PropertySort.Categorized;
                         else
                              propertyGrid.PropertySort = PropertySort.NoSort;

                         // With nesting, every child bag is expanded, so all rows are visible
                         // without opening each category.
                         if (mUsePropertyNestingCategories)
                             propertyGrid.ExpandAllGridItems();

                         if (mCategoryMode == CategoryMode.CategoriesSplit)
                         {
                              // The list width is changed only when UpdateCategories reported one
                              // and the user has not moved the splitter.
                              if (requiredCatListWidth > 0 && !isCategoryListSplitterMoved)
                              {
                                   SetCategoryListWidth(requiredCatListWidth);
                              }
                         }
                    }
               }
               catch (Exception e)
               {
                    // Any exception while building rows, e.g. from a value read or an editor type,
                    // is shown in an error box instead of reaching the caller; rows built up to
                    // that point remain.
                    Globals.ShowMessageBox(e.Message, valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
               }
               finally
               {
                    // Auto-update is restored even after an early return or an error, so the next
                    // change can rebuild again.
                    mAutoUpdate = true; // enable Autoupdate again

                    Globals.LockWindowUpdate(IntPtr.Zero);
               }
          }

         /// <summary>
         /// Fills the base class's category list from the current source without building any rows;
         /// the Load handler calls it before selecting the first category.
         /// </summary>
         private void InitCategoryList()
         {
             if (mProperties == null)
                 return;

             try
             {
                 List<string> transCatNames = GetTranslatedCategoryNames(mCatNameList);
                 Dictionary<string, string> transExtProps = GetTranslatedCategoryNames(mExtProps);

                 if (!mCategoriesInitialized)
                 {
                     mCategoriesInitialized = true;
                 }
                 float requiredCatListWidth = UpdateCategories(mProperties, transCatNames, mCatFilter, transExtProps);

                 if (mCategoryMode == CategoryMode.CategoriesSplit)
                 {
                     if (requiredCatListWidth > 0 && !isCategoryListSplitterMoved)
                     {
                         SetCategoryListWidth(requiredCatListWidth);
                     }
                 }

             }
             finally
             {
                 // Unlocks window updates in any case; this method does not lock them itself.
                 Globals.LockWindowUpdate(IntPtr.Zero);
             }
         }

         /// <summary>
         /// Only records that the panel was shown; overrides may do more.
         /// </summary>
         public virtual void OnShown()
         {
             mIsShown = true;
         }
#region event handling
          /// <summary>
          /// In split mode, the category list is filled and its first entry selected, with no
          /// InsertProperties call here; other modes build the rows directly.
          /// </summary>
          private void PropertyGridPanelFMDentalProp_Load(object sender, System.EventArgs e)
          {
              if (mCategoryMode == CategoryMode.CategoriesSplit)
              {
                  InitCategoryList();
                  SetSelectedCategoryIndex(0, true);
              }
              else
              {
                  InsertProperties();
              }
          }

          // PropInfoChanged flags that a property grid panel for a given properties object has to be
          // updated, because there is a property name referenced in one of its UI  widgets that is now not in the list any more.
          // Because maybe we don't want to let these changes happen immediately, we use a flag.
          private void PropInfoChanged(object sender, string propname)
          {
               // Only records the change; FieldChanged and the AutoUpdate setter decide when to
               // rebuild.
               mPropInfoChanged = true;
          }

          /// <summary>
          /// Reacts to a value change in the source, except while a rebuild runs or auto-update is
          /// off. It handles a language switch, keeps the category list in step with job-name
          /// fields, and rebuilds when a pending info change meets the field last edited in the
          /// grid, or when a rebuild is forced.
          /// </summary>
          protected virtual void FieldChanged(object sender, string propName)
          {
               if (!AutoUpdate)
                    return;

               // only applicable to this implementation: on language change we refresh all properties!
               if (propName == "language")
               {
                    // Rebuilt so every label is translated again; then the row labeled with the
                    // translated "Language" text is reselected.
                    InsertProperties();

                    string translPropName = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Setup_language", "Language");
                    PropertyGridControlUtil.SelectProperty(propertyGrid, translPropName);
               }

               // hyperDENT does not use this (as it must not exist globally)
               if (propName == "jobname" || 
                   (propName.Length > 7 && propName.Substring(propName.Length - 7) == "jobname"))
               {
                    // Reached for "jobname" or any longer name ending in it, e.g. "layerjobname",
                    // whose last 7 characters are "jobname".
                    string jobName = mProperties.GetValue(propName).ToString();
                    // An empty job name is reset to the selected category's name and the rows are
                    // rebuilt; the return skips the rebuild check below.
                    if (jobName == "")
                    {
                         mProperties.SetValue(propName, GetLastSelectedCategoryName());
                         InsertProperties();
                         return;
                    }

                    List<string> catNames = GetTranslatedCategoryNames(mCatNameList);
                    Dictionary<string, string> extProps = this.GetTranslatedCategoryNames(mExtProps);

                    // A non-empty job name updates the category list and, in split mode, its
                    // width, but does not rebuild the rows.
                    float requiredCatListWidth = UpdateCategories(mProperties, catNames, mCatFilter, extProps);
                    if (mCategoryMode == CategoryMode.CategoriesSplit)
                    {
                         if (requiredCatListWidth > 0 && !isCategoryListSplitterMoved)
                         {
                              this.SetCategoryListWidth(requiredCatListWidth);
                         }
                    }
               }

               // Rebuild when the info has changed and this notification is for the field the user
               // just set, or when a rebuild is forced. E.g. editing "mode" sets
               // mLastValueSetPropName to "mode", and a later FieldChanged("mode") with
               // mPropInfoChanged true rebuilds and reselects "mode". Any other notification only
               // marks a refresh as pending.
               if ((mPropInfoChanged && propName == mLastValueSetPropName) || 
                   mForceUpdateCurrentDataBag)
               {
                    // we have to reset the DefaultPropSpec pointer! (this is done in IsertProps())
                    InsertProperties();
                    mPropInfoChanged = false;

                    // ready for next field change?
                    PropertyGridControlUtil.SelectProperty(propertyGrid, mLastValueSetPropName);
                    // Reset after reselecting, so a later, unrelated notification cannot match it.
                    mLastValueSetPropName = "";
               }
               else
                    mPropInfoChanged = true;
          } 

          /// <summary>
          /// Supplies the value for every bag row the grid reads. The first matching attribute, in
          /// the row's order, decides: a nesting attribute returns the child bag, a
          /// ConstValueAttribute returns its constant, and an ObjectIDAttribute ends the scan with
          /// the source name. Enum and toolptr rows then get freshly built choice lists; all other
          /// rows return the spec's DefaultValue, which PropertyBag_SetValue updates after each
          /// accepted write.
          /// </summary>
          private void PropertyBag_GetValue(object sender, PropertySpecEventArgs e)
          {
              // Rows without attributes get no value from this handler.
              if (e.Property.Attributes == null)
                  return;

               #region get id
               string id = "";
               foreach (Object attrObj in e.Property.Attributes)
               {
                    if (attrObj.GetType() == typeof(PropertyNestingAttribute))
                    {
                         e.Value = (attrObj as PropertyNestingAttribute).NestedPropertyBag;
                         return;
                    }

                    if (attrObj.GetType() == typeof(ObjectIDAttribute))
                    {
                         ObjectIDAttribute objIdAttr = attrObj as ObjectIDAttribute;
                         if (objIdAttr != null)
                              id = objIdAttr.ID;
                         // The scan stops at the ID, so later attributes are not examined; the
                         // rows built here place the ID before every other attribute except
                         // ReadOnlyAttribute.
                         break;
                    }

                    if (attrObj.GetType() == typeof(ConstValueAttribute))
                    {
                         e.Value = (attrObj as ConstValueAttribute).Value;
                         return;
                    }

                    // could contain other attributes
               }
               #endregion get id

               // A row whose ID the source does not know keeps whatever value the bag passed in.
               if (id != "" && mProperties.GetInfo(id) != null)
               {
                    Sylenix.Dental.PropertyInfo pinfo = mProperties.GetInfo(id);

                    if (pinfo.IsEnum)
                    {
                        // The list height is one font line per item plus one extra, e.g. 3 items
                        // at a 13-pixel font give 52 pixels.
                        CustomItemList litems = new CustomItemList((pinfo.EnumItems.Length + 1) * propertyGrid.Font.Height, 0);
                        int i = 0;
                        foreach (Sylenix.Dental.EnumItem item in pinfo.EnumItems)
                        {
                            // The selected item is found by comparing the string forms of the item
                            // value and the current value, so values of different types match when
                            // they print alike.
                            if (item.Value.ToString() == mProperties.GetValue(id).ToString())
                            {
                                litems.Items.Add(new CustomItem(i, item.Label.GetString(), true));
                            }
                            else
                            {
                                litems.Items.Add(new CustomItem(i, item.Label.GetString(), false));
                            }
                            ++i;
                        }
                        e.Value = litems;

                        // Storing the list as DefaultValue too makes the row's value equal to its
                        // default after every read.
                        if (!mShowNonSingularValueBold)
                            e.Property.DefaultValue = e.Value;
                        return;
                    }

                    // With a model, the tool list is built again on every read, so added or
                    // renamed tools appear at once.
                    if ((pinfo.Type == "toolptr") && (mModel != null))
                    {
                         int i = 0; //tool counter
                         mToolSet = new Sylenix.Dental.ToolSet();
                         mAllTools = mToolSet.GetAll(mModel);
                         Array.Sort(mAllTools);

                         // Reserves one line per tool plus two, e.g. 4 tools at 13 pixels give 78
                         // pixels.
                         CustomItemList tools = new CustomItemList((mAllTools.Length + 2) * propertyGrid.Font.Height, 0);
                         //add empty tool string (represents nil value)

                         //check if tool is noone
                         Sylenix.Dental.Tool selectedTool = (mProperties.GetValue(id) as Sylenix.Dental.Tool);
                         if (selectedTool == null)
                         {
                              // The two-space entry stands for "no tool" and is selected when the
                              // current value is not a Tool; PropertyBag_SetValue maps it back to
                              // null.
                              tools.Items.Add(new CustomItem(i,"  ",true));
                         }
                         else
                         {
                              tools.Items.Add(new CustomItem(i, "  ", false));
                         }

                         // fill string items list
                         foreach (Sylenix.Dental.Tool tool in mAllTools)
                         {
                              // Tools are matched by name, not by reference, so the entry stays
                              // selected even when the model returns new Tool objects.
                              if ((selectedTool != null) && ((tool.Name == selectedTool.Name)))
                              {
                                   tools.Items.Add(new CustomItem(i, tool.Name, true));
                              }
                              else
                              {
                                   tools.Items.Add(new CustomItem(i, tool.Name, false));
                              }
                              ++i;
                         }
                         e.Value = tools;

                         if (!mShowNonSingularValueBold)
                              e.Property.DefaultValue = e.Value;
                         return;
                    }
                    // All other rows show the spec's DefaultValue.
                    e.Value = e.Property.DefaultValue;
               }
          }

          /// <summary>
          /// Writes an edit from the grid back to mProperties through the row's ObjectIDAttribute;
          /// rows without an ID, such as pre-info and category rows, are ignored.
          /// </summary>
          private void PropertyBag_SetValue(object sender, PropertySpecEventArgs e)
          {
              if (e.Property.Attributes == null)
                  return;

               string id = "";
               foreach (Object attrObj in e.Property.Attributes)
               {
                    if (attrObj.GetType() == typeof(ObjectIDAttribute))
                    {
                         ObjectIDAttribute objIdAttr = attrObj as ObjectIDAttribute;
                         if (objIdAttr != null)
                              id = objIdAttr.ID;
                         break;
                    }
               }

               if (id != "")
               {
                    mLastValueSetPropName = id; // necessary because Fieldchanged notification impacts UI to loose focus -> reset of focus has to be done in Fieldchanged eventhandler

                    Sylenix.Dental.PropertyInfo pinfo = mProperties.GetInfo(id);
                    // An ID with no info is dropped before the value-changed handler is detached,
                    // so the finally block below is not reached.
                    if (pinfo == null)
                         return;

                    try
                    { 
                         // propertyDataControl_ValueChanged is detached while writing and then
                         // called once directly in finally, whatever events the write raises.
                         // Removing a handler that is not attached does nothing.
                         mProperties.FieldChanged -= new Sylenix.Dental.FieldChangedHandler(propertyDataControl_ValueChanged);

                         if ((pinfo.Type == "toolptr") && (mModel != null))
                         {
                              // The blank entry clears the tool; the name loop below then finds
                              // nothing unless the model has a tool with that name.
                              if (e.Value.ToString() == "  ")
                              {
                                   mProperties.SetValue(id, null);
                              }

                              mToolSet = new Sylenix.Dental.ToolSet();
                              mAllTools = mToolSet.GetAll(mModel);
                              Array.Sort(mAllTools);
                              // Other choices are matched by tool name in the sorted model list;
                              // an unknown name writes nothing.
                              foreach (Sylenix.Dental.Tool tool in mAllTools)
                              {
                                   if (tool.Name == e.Value.ToString())
                                   {
                                        mProperties.SetValue(id, tool);
                                        break;
                                   }
                              }
                         }
                         else if (pinfo.IsEnum)
                         {
                              // The grid returns the chosen label, which is mapped to the first
                              // item with that label; a label that matches none writes nothing.
                              foreach (Sylenix.Dental.EnumItem item in pinfo.EnumItems)
                              {
                                   if (item.Label.GetString() == e.Value.ToString())
                                   {
                                        mProperties.SetValue(id, item.Value);
                                        break;
                                   }
                              }
                         }
                         else if((pinfo != null) && pinfo.Type.Equals("directory"))
                         {
                             // The entered path is made absolute, e.g. a relative "out" becomes a
                             // folder under the process's current directory.
                             string newDirectory = System.IO.Path.GetFullPath(e.Value.ToString());

                                   // For a missing folder the user is asked whether to create it;
                                   // declining, or a failed creation, falls back to the row's
                                   // DefaultValue, the last accepted directory.
                                   if (!System.IO.Directory.Exists(newDirectory))
                                   {
                                       Sylenix.Utils.LocString queryMsgText = new Sylenix.Utils.LocString("Msg_ECreateDirQuestion", string.Format("Directory does not exist. Create directory '[Dir]'?", newDirectory));
                                       queryMsgText.InsertParameter("Dir", newDirectory);
                                       InfoBox.InformationBoxResult res = Globals.ShowMessageBox(queryMsgText.GetString(), "hyperDENT", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                       if (res == InfoBox.InformationBoxResult.Yes)
                                       {
                                           System.IO.DirectoryInfo dirInfo = System.IO.Directory.CreateDirectory(newDirectory);
                                           // Refresh makes Exists report the state on disk after
                                           // the creation call.
                                           dirInfo.Refresh();

                                           if (!dirInfo.Exists)
                                           {
                                               Sylenix.Utils.LocString errMsgText = new Sylenix.Utils.LocString("Msg_ECreateDir", string.Format("Error creating directory '{0}'", newDirectory));
                                               errMsgText.InsertParameter("Dir", newDirectory);
                                               Sylenix.Utils.LocString errCaptionText = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                                               Globals.ShowMessageBox(errMsgText.GetString(), errCaptionText.GetString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                               // reset to the default value
                                               newDirectory = e.Property.DefaultValue.ToString();
                                           }
                                       }
                                       else
                                       {
                                           // reset to the default value
                                           newDirectory = e.Property.DefaultValue.ToString();
                                       }
                                   }
                                  // DefaultValue is updated only when the source accepts the
                                  // value, so a rejected directory leaves the row showing the old
                                  // one.
                                  if(mProperties.SetValue(id, newDirectory))
                                       e.Property.DefaultValue = newDirectory;
                         }
                         else
                         {
                              // IsAValidValue lets derived panels veto a value; a vetoed or
                              // rejected value leaves DefaultValue, and with it the displayed
                              // value, unchanged.
                              if (IsAValidValue(id, e.Value))
                              {

                                   if (mProperties.SetValue(id, e.Value)) // if this returns true we assume the value is set
                                        e.Property.DefaultValue = e.Value;
                              }
                         }
                    }
                    finally
                    {
                         // Reattached even when the write threw, then invoked directly with this
                         // row's ID.
                         mProperties.FieldChanged += new Sylenix.Dental.FieldChangedHandler(propertyDataControl_ValueChanged);

                         this.propertyDataControl_ValueChanged(sender, id);
                    }
               }
          }
     #endregion

          /// <summary>
          /// Validation hook for plain rows; the default accepts every value.
          /// </summary>
          protected virtual bool IsAValidValue(string propName, object value)
          {
               return true;
          }

          protected override void toolStripButtonSave_Click(object sender, EventArgs e)
          {

          }

          protected override void toolStripButtonReset_Click(object sender, EventArgs e)
          {

          }

          /// <summary>
          /// True when the root bag has rows; in nested mode these are category rows, so one
          /// non-empty category is enough.
          /// </summary>
          public override bool IsNotEmpty()
          {
              return mPropertyBag.Properties.Count > 0;
          }

          
          /// <summary>
          /// Prints either the lines from PrintProperties or, if those are missing or the first
          /// group is empty, the source's properties, with the title from GetPrintTitle. Printing
          /// starts only after the user confirms a print dialog that uses the stored page and
          /// printer settings.
          /// </summary>
          public virtual void buttonPrint_Click(object sender, EventArgs e)
          {
              if (mPrintPageSettings == null || mPrinterSettings == null)
                  return;

              PropertyGridPrintDocument printDoc = null;

              try
              {
                  landaRex.fmPrintUtil.TextLineGroups lines = PrintProperties();

                  // E.g. a first group with zero lines falls back to printing mProperties, even if
                  // later groups have lines.
                  if (lines != null && lines.Count > 0 && lines[0].Count>0)
                      printDoc = new PropertyGridPrintDocument(lines, GetPrintTitle());
                  else
                      printDoc = new PropertyGridPrintDocument(mProperties, GetPrintTitle());


                  using (PrintDialog myPrintDialog = new PrintDialog())
                  {
                      printDoc.DefaultPageSettings = mPrintPageSettings;
                      printDoc.PrinterSettings = mPrinterSettings;
                      myPrintDialog.Document = printDoc;
                      if (valneVex.Windows.Dialogs.DialogUtil.ShowModalDialog(myPrintDialog, this) == DialogResult.OK)
                      {
                          printDoc.Print();
                      }
                  }
              }
              catch (Exception exc)
              {
                  // Errors while building or printing the document are shown to the user, not
                  // rethrown.
                  Globals.ShowMessageBox(exc.Message, "hyperDENT", MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
          }

          /// <summary>
          /// Hook for the printed title; empty by default.
          /// </summary>
          protected virtual string GetPrintTitle()
          {
              return "";
          }

        /// <summary>
        /// Customizes property printing
        /// </summary>
        /// <returns>Feed lines for printing</returns>
        protected virtual landaRex.fmPrintUtil.TextLineGroups PrintProperties()
          {
              // Null makes buttonPrint_Click print mProperties directly.
              return null;
          }
        
        #region ##################### Dispose & component designer generated code

         /// <summary>
         /// Called with true, it releases the designer components, empties and drops the bag and
         /// disposes the picture box, bitmaps and tool set; called with false, it only marks the
         /// panel disposed. Either way, mHasBeenDisposed makes the body and the base call run only
         /// once.
         /// </summary>
         protected override void Dispose(bool disposing)
          {
               if (mHasBeenDisposed)
                    return;
               if (disposing)
               {
                    if (components != null)
                    {
                         components.Dispose();
                    }

                    if (mPropertyBag != null)
                    {
                         mPropertyBag.Properties.Clear();
                         mPropertyBag = null;
                    }
                    if (mPictureBox != null)
                    {
                         mPictureBox.Dispose();
                         mPictureBox = null;
                    }
                    if (mBasisLayerBmp != null)
                    {
                         mBasisLayerBmp.Dispose();
                         mBasisLayerBmp = null;
                    }
                    if (mSecondLayerBmp != null)
                    {
                         mSecondLayerBmp.Dispose();
                         mSecondLayerBmp = null;
                    }
                    if (mToolSet != null)
                    {
                         mToolSet.Dispose();
                         mToolSet = null;
                    }
               }
               mHasBeenDisposed = true;
               base.Dispose(disposing);
          }


          /// <summary>
          /// Required designer variable.
          /// </summary>
          private System.ComponentModel.IContainer components = null;
          /// <summary>
          /// Required method for Designer support - do not modify
          /// the contents of this method with the code editor.
          /// </summary>
          private void InitializeComponent()
          {
              this.SuspendLayout();
              // 
              // PropertyGridPanelFMDentalProp
              // 
              this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
              this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
              this.Name = "PropertyGridPanelFMDentalProp";
              this.Size = new System.Drawing.Size(285, 334);
              this.ResumeLayout(false);

          }
     #endregion
     }
}

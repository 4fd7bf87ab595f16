/*
 * Shows a set of named filters (choice lists, free texts and on/off flags) in a property grid with
 * a reset button, and keeps each filter's current and default value so callers can read, set and
 * reset them. Callers register filters through the AddFilter overloads, which store them in three
 * lists; InsertProperties then builds a fresh PropertyBag whose GetValue and SetValue handlers map
 * grid rows back to those lists by property name. An edit in the grid stores the new value, raises
 * FilterValuesUpdatedEvent and rebuilds the bag. The reset button restores the reset values and
 * raises both events. Read-only filters are enforced by moving the grid selection away, but only
 * after the panel has first become visible.
 */
namespace valneVex
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;

    using valneVex;
    using valneVex.AppLogic;
    using valneVex.External.Components.PropertyGrid.Flobbster;
    using valneVex.External.Components.PropertyGrid.EggHeadCafe;

    using valneVex.Components;
    using valneVex.External.Components.PropertyGrid;

    using landaRex;

    /// <summary>
    /// Panel with a property grid of filtering properties and a filtering reset button, 
    /// also used as standalone component for new filtering options (used in combination with layout creation)
    /// </summary>
    public class PropertyGridPanelFiltering : UserControl
    {
        #region delegates

        /// <summary>
        /// Raised with no arguments after a value is changed in the grid, by the reset button, or
        /// by a caller through Filter; subscribers read the new state back through the
        /// GetSelected... methods.
        /// </summary>
        public delegate void FilterValuesUpdatedEventHandler();

        public event FilterValuesUpdatedEventHandler FilterValuesUpdatedEvent;

        /// <summary>
        /// Raised only by the reset button, and always after FilterValuesUpdatedEvent has fired for
        /// the same reset.
        /// </summary>
        public delegate void FilterValuesClearedEventHandler();

        public event FilterValuesClearedEventHandler FilterValuesClearedEvent;

        #endregion

        #region classes

        /// <summary>
        /// One choice of a list filter. Name is the text shown in the grid and matched against the
        /// edited value, ID is the key used by the selection and activation methods, and Active
        /// decides whether InsertProperties offers the choice. The parameterless constructor gives
        /// an active item with empty name and ID.
        /// </summary>
        public class enumItem
        {
            private string name;
            private string id;
            private bool active;

            public string Name { get { return this.name; } set { this.name = value; } }
            public string ID { get { return this.id; } set { this.id = value; } }
            public bool Active { get { return this.active; } set { this.active = value; } }

            public enumItem()
            {
                this.name = "";
                this.id = "";
                this.active = true;
            }

            public enumItem(string _name, string _id, bool _active)
            {
                this.name = _name;
                this.id = _id;
                this.active = _active;
            }
        }


        /// <summary>
        /// A list filter. List holds its enumItem choices in display order, Selected is the current
        /// choice and Default is the choice that deactivation falls back to. The reset button
        /// ignores Default and picks the first entry of List instead.
        /// </summary>
        private class propEnum
        {
            private string name;
            private ArrayList list;
            private enumItem selected;
            private enumItem defaultVal;
            private string description;
            private bool readOnly;

            public string Name { get { return this.name; } set { this.name = value; } }
            public ArrayList List { get { return this.list; } set { this.list = value; } }
            public enumItem Selected { get { return this.selected; } set { this.selected = value; } }
            public enumItem Default { get { return this.defaultVal; } set { this.defaultVal = value; } }
            public string Description { get { return this.description; } set { this.description = value; } }
            public bool ReadOnly { get { return this.readOnly; } set { this.readOnly = value; } }
        }

        /// <summary>
        /// A free-text filter. Selected is the current text and Default the text given at
        /// registration; the reset button sets Selected to an empty string rather than to Default.
        /// </summary>
        private class propString
        {
            private string name;
            private string id;
            private string selected;
            private string defaultVal;
            private string description;
            private bool readOnly;

            public string Name { get { return this.name; } set { this.name = value; } }
            public string ID { get { return this.id; } set { this.id = value; } }
            public string Selected { get { return this.selected; } set { this.selected = value; } }
            public string Default { get { return this.defaultVal; } set { this.defaultVal = value; } }
            public string Description { get { return this.description; } set { this.description = value; } }
            public bool ReadOnly { get { return this.readOnly; } set { this.readOnly = value; } }
        }

        /// <summary>
        /// An on/off filter. IsActive is the current state, and the reset button restores it from
        /// Default.
        /// </summary>
        private class propBoolean
        {
            private string name;
            private string id;
            private bool isActive;
            private bool defaultVal;
            private string description;
            private bool readOnly;

            public string Name { get { return this.name; } set { this.name = value; } }
            public string ID { get { return this.id; } set { this.id = value; } }
            public bool IsActive { get { return this.isActive; } set { this.isActive = value; } }
            public bool Default { get { return this.defaultVal; } set { this.defaultVal = value; } }
            public string Description { get { return this.description; } set { this.description = value; } }
            public bool ReadOnly { get { return this.readOnly; } set { this.readOnly = value; } }
        }
        #endregion

        /// <summary>
        /// The filters in registration order, which is also the row order because the grid uses
        /// PropertySort.NoSort. The name is the only key: the bag handlers search the enum list
        /// first, then the strings, then the booleans, so a name used in two lists resolves to the
        /// first match.
        /// </summary>
        private List<propEnum> propEnums;
        private List<propString> propStrings;
        private List<propBoolean> propBooleans;
        // variable to remember, if first blank type should be explicitly selected
        private bool mSelectFirstBlankType = true;
        // variable for scale factor after scaling event
        private SizeF mCurrentScaleFactor = new SizeF(-1, -1);

        /// <summary>
        /// Owned by this control and disposed in Dispose, because it is not part of the components
        /// container.
        /// </summary>
        private ToolTip mToolTip;

        // value to store if component is just initializing
        // events of property grid are thrown during init so a propAppearance value change
        // is wrongly stored as a default for next control startup
        private bool isInitializing = true;
        // value to store as long as we are in checkForReadOnlyAttribute mode
        private bool isInCheckReadOnlyMode = false;

        private System.ComponentModel.IContainer components;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private valneVex.Components.CustomPropertyGrid propGrid;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelButtons;
        private System.Windows.Forms.Button buttonClearFiltering;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectFirstBlankType"></param>
        public PropertyGridPanelFiltering(bool selectFirstBlankType)
        {
            this.Font = SystemFonts.MessageBoxFont;
            this.InitializeComponent();
            Globals.SetLabelFont(this); // overwrite standard font for labels
            this.AutoSize = true;
            // insert image in reset button
            ControlUtil.InsertButtonImage(this.buttonClearFiltering, 
                ObjectCache.GetBitmap("..\\..\\config\\Images\\", Globals.imageButtonReset, true));

            // The reset button shows only an image, so the tooltip carries its translated caption.
            this.mToolTip = ControlUtil.CreateCommonToolTip();
            this.mToolTip.SetToolTip(
                this.buttonClearFiltering, MultiLanguageUtil.TranslateStringID("General_Clear", "Clear"));


            this.mSelectFirstBlankType = selectFirstBlankType;
			// hide helper command of propGrid, we don't need it here
			this.propGrid.HelpVisible = false;

            this.mSelectFirstBlankType = selectFirstBlankType;

            // event attachement for checking for read only attributes
            this.propGrid.SelectedGridItemChanged += 
                new SelectedGridItemChangedEventHandler(this.propGrid_SelectedGridItemChanged);

            // fill lists for properties and values
            this.propEnums = new List<propEnum>();
            // The lists must exist before InsertProperties runs, since it skips null lists; with
            // them empty the grid gets a bag with no rows but with its value handlers already
            // attached.
            this.propStrings = new List<propString>();
            this.propBooleans = new List<propBoolean>();
            // fill propertygrid
            this.InsertProperties();
        }

        /// <summary>
        /// Builds a new panel with the same blank-type flag and the same filters. The lists are
        /// new, but the filter entries in them are the same objects, so a selection changed through
        /// either panel changes the state read by both. Event subscribers are not carried over.
        /// </summary>
        public PropertyGridPanelFiltering Copy()
        {
            PropertyGridPanelFiltering copy = new PropertyGridPanelFiltering(this.mSelectFirstBlankType);
            // The constructor already ran InsertProperties on empty lists, so the bag is rebuilt
            // once the lists are filled.
            copy.SetEnums(this.propEnums);
            copy.SetStrings(this.propStrings);
            copy.SetBooleans(this.propBooleans);
            copy.InsertProperties();
            return copy;
        }

        /// <summary>
        /// Replaces the contents of the enum list with the given entries, keeping the same objects.
        /// A null list on either side leaves it unchanged. SetStrings and SetBooleans below follow
        /// the same rule for their lists.
        /// </summary>
        private void SetEnums(List<propEnum> _list)
        {
            if (this.propEnums == null || _list == null)
            {
                return;
            }

            this.propEnums.Clear();
            foreach (propEnum list in _list)
            {
                this.propEnums.Add(list);
            }
        }

        private void SetStrings(List<propString> _list)
        {
            if (this.propStrings == null || _list == null)
            {
                return;
            }

            this.propStrings.Clear();
            foreach (propString list in _list)
            {
                this.propStrings.Add(list);
            }
        }

        private void SetBooleans(List<propBoolean> _list)
        {
            if (this.propBooleans == null || _list == null)
            {
                return;
            }

            this.propBooleans.Clear();
            foreach (propBoolean list in _list)
            {
                this.propBooleans.Add(list);
            }
        }

        /// <summary>
        /// Records only the first scaling factor; later calls still scale the control but do not
        /// change the stored value. The (-1, -1) starting value marks "not yet scaled", so a first
        /// factor of 1.25 by 1.25 stays stored even after a later scale by 0.8.
        /// </summary>
        protected override void ScaleControl(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            if (this.mCurrentScaleFactor.Width == -1 && this.mCurrentScaleFactor.Height == -1)
            {
                // remember current scaling as first scaling
                this.mCurrentScaleFactor = new SizeF(factor.Width, factor.Height);
            }
        }

        /// <summary>
        /// Returns (-1, -1) until ScaleControl has run once, and the first factor after that.
        /// </summary>
        public SizeF CurrentScalingFactor
        {
            get
            {
                return mCurrentScaleFactor;
            }
        }

        /// <summary>
        /// Runs Shown on every change to visible while the control is not being disposed, so the
        /// initialization phase ends the first time the panel appears.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible && !this.Disposing)
            {
                this.Shown();
            }
        }

        /// <summary>
        /// Ends the initialization phase. Before this, selection changes raised while the grid is
        /// built are ignored by propGrid_SelectedGridItemChanged; afterwards read-only filters are
        /// enforced. The guard flag is cleared too, so the first check after showing is not
        /// skipped.
        /// </summary>
        protected void Shown()
        {
            this.UpdateColumnSize();
            this.isInitializing = false;
            this.isInCheckReadOnlyMode = false;
        }

        public void UpdateColumnSize()
        {
            PropertyGridControlUtil.AdjustLabelColumnPropertyGrid(this.propGrid, 5);
        }

        /// <summary>
        /// Counts registered filters, including list filters with no entries that InsertProperties
        /// leaves out of the grid, so it can be higher than the visible row count. It is zero while
        /// the grid or any list is missing.
        /// </summary>
        public int NumFilters
        {
            get
            {
                if (this.propGrid == null || this.propEnums == null
                    || this.propStrings == null || this.propBooleans == null)
                {
                    return 0;
                }

                return this.propEnums.Count + this.propStrings.Count + this.propBooleans.Count;
            }
        }

        /// <summary>
        /// Sizes the grid row for at most maxNumFiltersVisible filters, where 0 means no limit.
        /// With 7 filters a limit of 5 gives height for 5 rows, and a limit of 0 gives height for
        /// 7.
        /// </summary>
        public void SetHeightFromRows(int maxNumFiltersVisible)
        {
            if (this.propGrid == null || this.propEnums == null
                || this.propStrings == null || this.propBooleans == null)
            {
                return;
            }

            int maxRows = this.propEnums.Count + this.propStrings.Count + this.propBooleans.Count;

            if (maxRows > maxNumFiltersVisible && maxNumFiltersVisible != 0)
            {
                maxRows = maxNumFiltersVisible;
            }

            // Row 0 of the content table holds the grid and row 1 the reset button strip; only row
            // 0 is resized here.
            this.CustomTableLayoutPanelContent.RowStyles[0] = new RowStyle(SizeType.Absolute,
                (float)this.propGrid.CalculatePropGridHeightFromRows(maxRows));
        }

        // method for making the user select one filter and selecting it in the propGrid directly
        public bool SelectFilter(string filterName)
        {
            // Searches the siblings of the currently selected row, so a row must already be
            // selected; without one the method returns false. Every row whose label matches is
            // selected in turn, so with duplicate labels the last one stays selected.
            if (this.propGrid == null || this.propGrid.SelectedGridItem == null
                || this.propGrid.SelectedGridItem.Parent == null)
            {
                return false;
            }
            bool found = false;
            // The parent of the selected row is the item that holds all filter rows, because the
            // grid shows them unsorted and without categories.
            GridItem appearance = this.propGrid.SelectedGridItem.Parent;

            GridItemCollection items = appearance.GridItems;
            if (items != null)
            {
                foreach (GridItem it in items)
                {
                    if (it != null && it.Label == filterName)
                    {
                        this.propGrid.Select();
                        this.propGrid.SelectedGridItem = it;
                        // TAB is sent to the window that has focus, moving it from the row label
                        // into the value editor of the row just selected.
                        SendKeys.Send("{TAB}");
                        found = true;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Builds a new PropertyBag on every call and assigns it to the grid, so the rows always
        /// reflect the current lists. Any method that changes filter values without calling this
        /// leaves the grid showing the old values until the next rebuild.
        /// </summary>
        public void InsertProperties()
        {
            if (this.propGrid == null)
            {
                return;
            }

            External.Components.PropertyGrid.Flobbster.PropertyBag bag = new External.Components.PropertyGrid.Flobbster.PropertyBag();
            bag.GetValue += new PropertySpecEventHandler(this.PropertyBag_GetValue);
            bag.SetValue += new PropertySpecEventHandler(this.PropertyBag_SetValue);

            if (this.propEnums != null)
            {
                foreach (propEnum enm in this.propEnums)
                {
                    // Only list filters with at least one entry get a row.
                    if (enm.List.Count > 0)
                    {
                        ArrayList items = new ArrayList();
                        for (int i = 0; i < enm.List.Count; i++)
                        {
                            // Entries that are not enumItem objects, and items marked inactive,
                            // are not offered in the grid.
                            enumItem item = enm.List[i] as enumItem;
                            if (item != null && item.Active)
                            {
                                items.Add(new FilterEnumAttribute(item));
                            }
                        }
                        // The offered choices travel in the spec's Attributes; each
                        // FilterEnumAttribute returns its item's name from ToString, and GetValue
                        // and SetValue match choices by that text.
                        FilterEnumAttribute[] filters = items.ToArray(typeof(FilterEnumAttribute)) as FilterEnumAttribute[];
                        // The row's value is not stored in the bag; PropertyBag_GetValue builds a
                        // CustomItemList for it each time the grid asks, and UIListBoxEditor edits
                        // it.
                        PropertySpec newPropSpec = new External.Components.PropertyGrid.Flobbster.PropertySpec(
                            enm.Name, typeof(UIListBoxEditor), "", enm.Description, null, typeof(UIListBoxEditor),
                            typeof(UITypeEditor));
                        newPropSpec.Attributes = filters;
                        bag.Properties.Add(newPropSpec);
                    }
                }
            }
            if (this.propStrings != null)
            {
                foreach (propString txt in this.propStrings)
                {
                    if (txt != null)
                    {
                        // The current text is passed as the row's default value, so a string row
                        // starts out showing the current selection.
                        bag.Properties.Add(new External.Components.PropertyGrid.Flobbster.PropertySpec(
                            txt.Name, typeof(string), "", txt.Description, txt.Selected));
                    }
                }
            }
            if (this.propBooleans != null)
            {
                foreach (propBoolean bol in this.propBooleans)
                {
                    if (bol != null)
                    {
                        // Boolean rows use the project's boolean editor and converter, and the
                        // current state is passed as the default value.
                        bag.Properties.Add(new External.Components.PropertyGrid.Flobbster.PropertySpec(
                            bol.Name, typeof(bool), "", bol.Description, bol.IsActive,
                            typeof(UIBooleanEditor), typeof(BooleanTypeConverter)));
                    }
                }
            }


            // Assigning the new bag makes the grid query PropertyBag_GetValue again for every row.
            this.propGrid.SelectedObject = bag;
            // Clears the guard used by propGrid_SelectedGridItemChanged so the next selection
            // change in the rebuilt grid is checked for read-only filters.
            this.isInCheckReadOnlyMode = false;
            this.propGrid.Refresh();
        }

        /// <summary>
        /// Supplies the value of one grid row by finding the filter with the row's name, searching
        /// enums, then strings, then booleans. A row with no matching filter gets no value from
        /// this handler.
        /// </summary>
        private void PropertyBag_GetValue(object sender, PropertySpecEventArgs e)
        {
            if (e == null || e.Property == null)
            {
                return;
            }

            string name = e.Property.Name;

            if (this.propEnums != null)
            {
                foreach (propEnum p in this.propEnums)
                {
                    if (p != null && name == p.Name)
                    {
                        if (e.Property.Attributes != null)
                        {
                            // The list height is one font height per offered choice plus one. With
                            // 3 choices and a 13 pixel font the list is (3 + 1) * 13 = 52 pixels
                            // high.
                            CustomItemList en =
                                new CustomItemList((e.Property.Attributes.Length + 1) * this.propGrid.Font.Height, 0);
                            // j numbers only the non-null attributes, so item indices are
                            // positions among the offered choices, not positions in the filter's
                            // full List.
                            int j = 0;
                            foreach (object att in e.Property.Attributes)
                            {
                                if (att != null)
                                {
                                    // Without a selection every choice is added unmarked;
                                    // otherwise the choice whose text equals the selected item's
                                    // name is marked.
                                    if (p.Selected == null)
                                    {
                                        en.Items.Add(new CustomItem(j, att.ToString(), false));
                                    }
                                    else
                                    {
                                        en.Items.Add(new CustomItem(j, att.ToString(), 
                                            att.ToString() == p.Selected.Name));
                                    }
                                    j++;
                                }
                            }

                            // When the list reports no selected entry, for example because the
                            // current choice is inactive and not offered, the first offered choice
                            // is shown as selected; the filter's stored Selected is not changed by
                            // this.
                            if (en.SelectedItem == null && en.Items.Count > 0)
                            {
                                en.Items[0].Selected = true;
                            }
                            e.Value = en;
                        }
                        return;
                    }
                }
            }
            if (this.propStrings != null)
            {
                foreach (propString s in this.propStrings)
                {
                    if (s != null && name == s.Name)
                    {
                        // A null text leaves e.Value as the bag supplied it.
                        if (s.Selected != null)
                        {
                            e.Value = s.Selected;
                        }
                        return;
                    }
                }

            }
            if (this.propBooleans != null)
            {
                foreach (propBoolean b in this.propBooleans)
                {
                    if (b != null && name == b.Name)
                    {
                        e.Value = b.IsActive;
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Stores a value edited in the grid into the filter with that row's name, raises
        /// FilterValuesUpdatedEvent through Filter and rebuilds the bag. A null value is ignored.
        /// For list filters the edited text must equal one of the offered choice texts; if none
        /// matches, the search moves on to the string and boolean filters.
        /// </summary>
        private void PropertyBag_SetValue(object sender, PropertySpecEventArgs e)
        {
            if (e == null || e.Property == null || e.Value == null)
            {
                return;
            }

            string name = e.Property.Name;


            if (this.propEnums != null)
            {
                foreach (propEnum p in this.propEnums)
                {
                    if (p != null && name == p.Name)
                    {
                        if (e.Property.Attributes != null)
                        {
                            // find corresponding attribute
                            foreach (object att in e.Property.Attributes)
                            {
                                if (att != null && att.ToString() == e.Value.ToString())
                                {
                                    // A list filter without a List returns here without changing
                                    // the selection or raising any event.
                                    if (p.List != null)
                                    {
                                        // Items are matched by name, and the loop does not stop at
                                        // the first hit, so with two items of the same name the
                                        // later one becomes the selection.
                                        foreach (enumItem item in p.List)
                                        {
                                            if (item != null && item.Name == att.ToString())
                                            {
                                                p.Selected = item;
                                            }
                                        }
                                        // if found, call filter routine
                                        this.Filter();
                                        this.InsertProperties();
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            if (this.propStrings != null)
            {
                foreach (propString s in this.propStrings)
                {
                    if (s != null && name == s.Name)
                    {
                        // String rows are typed as string in InsertProperties, so the edited value
                        // is expected to be a string here.
                        s.Selected = (string)e.Value;
                        // if found, call filter routine
                        this.Filter();
                        this.InsertProperties();
                        // send key words here to jump to propEditorValue
                        SendKeys.Send("{TAB}");
                        SendKeys.Send("{RIGHT}");
                        return;
                    }
                }
            }

            if (this.propBooleans != null)
            {
                foreach (propBoolean b in this.propBooleans)
                {
                    if (b != null && name == b.Name)
                    {
                        // Boolean rows are typed as bool in InsertProperties, so the edited value
                        // is expected to be a bool here.
                        b.IsActive = (bool)e.Value;
                        // if found, call filter routine
                        this.Filter();
                        this.InsertProperties();
                        return;
                    }
                }
            }

        }


        /// <summary>
        /// Raises FilterValuesUpdatedEvent without rebuilding the grid. Callers that change values
        /// through the FilterValueSet... methods can use it to notify subscribers and call
        /// InsertProperties themselves to refresh the grid.
        /// </summary>
        public void Filter()
        {
            if (this.FilterValuesUpdatedEvent != null)
            {
                this.FilterValuesUpdatedEvent();
            }
        }

        /// <summary>
        /// Resets every filter and then notifies subscribers. List filters go to the first entry of
        /// their List, whether or not it is active and regardless of Default; texts become empty;
        /// booleans go back to Default. The grid is rebuilt before either event fires.
        /// </summary>
        private void buttonClearFiltering_Click(object sender, EventArgs e)
        {
            if (this.propEnums != null)
            {
                foreach (propEnum item in this.propEnums)
                {
                    if (item != null && item.List != null && item.List.Count > 0)
                    {
                        // If the first entry is not an enumItem the cast gives null, leaving the
                        // filter with no selection.
                        item.Selected = item.List[0] as enumItem;
                    }
                }
            }
            if (this.propStrings != null)
            {
                foreach (propString item in this.propStrings)
                {
                    if (item != null)
                    {
                        item.Selected = "";
                    }
                }
            }
            if (this.propBooleans != null)
            {
                foreach (propBoolean item in this.propBooleans)
                {
                    if (item != null)
                    {
                        item.IsActive = item.Default;
                    }
                }
            }
            this.InsertProperties();
            if (this.FilterValuesUpdatedEvent != null)
            { 
                this.FilterValuesUpdatedEvent();
            }
            if (this.FilterValuesClearedEvent != null)
            {
                this.FilterValuesClearedEvent();
            }
        }

        /// <summary>
        /// Registers or updates a list filter using the text of the first entry as the selected
        /// text. A null list is ignored, and an empty list is registered with an empty selected
        /// text.
        /// </summary>
        public void AddFilter(ArrayList _arrayList, string _name, bool _readOnly)
        {
            if (_arrayList != null)
            {
                if (_arrayList.Count > 0)
                {
                    this.AddFilter(_arrayList, _name, _arrayList[0].ToString(), _readOnly);
                }
                else
                {
                    this.AddFilter(_arrayList, _name, "", _readOnly);
                }
            }
        }

        /// <summary>
        /// Adds a list filter, or updates the one with the same name, and always rebuilds the grid
        /// afterwards. A new filter gets Selected and Default set to the first item named
        /// _selected, or to the first entry when no item has that name. For example, the list [All,
        /// A, B] with _selected "B" gives Selected = Default = B.
        /// </summary>
        public void AddFilter(ArrayList _arrayList, string _name, string _selected, bool _readOnly)
        {
            if (this.propEnums == null)
            {
                return;
            }

            bool newItem = true;
            foreach (propEnum s in this.propEnums)
            {
                if (s != null && s.Name == _name)
                {
                    s.List = _arrayList;
                    s.ReadOnly = _readOnly;
                    // pos becomes true when any entry of the new list has the same ID as the
                    // current selection; the comparison is by ID, so Selected keeps pointing at
                    // its previous object.
                    bool pos = false;
                    foreach (enumItem sOpt in s.List)
                    {
                        if (sOpt != null && s.Selected != null && sOpt.ID == s.Selected.ID)
                        {
                            pos = true;
                        }
                    }

                    // When the current selection's ID is not in the new list, the selection falls
                    // back to Default, or to the first entry if there is no Default. For example,
                    // Selected B with Default All and the new list [All, A] gives Selected All.
                    if (!pos)
                    {
                        if (s.Default != null)
                        {
                            s.Selected = s.Default;
                        }
                        else if (s.List != null && s.List.Count > 0)
                        {
                            s.Selected = s.List[0] as enumItem;
                        }
                    }

                    // After the selection has been kept or replaced, Default moves to the item
                    // named _selected; if no item has that name, the previous Default is kept.
                    foreach (enumItem item in s.List)
                    {
                        if (item != null && item.Name == _selected)
                        {
                            s.Default = item;
                        }
                    }

                    newItem = false;
                    break;
                }
            }
            if (newItem)
            {
                propEnum _item = new propEnum();
                _item.List = _arrayList;
                _item.Name = _name;
                _item.ReadOnly = _readOnly;
                foreach (enumItem item in _item.List)
                {
                    if (item != null && item.Name == _selected)
                    {
                        _item.Selected = item;
                        _item.Default = item;
                        break;
                    }
                }
                // When no item carries the requested name, both Selected and Default fall back to
                // the first entry; an empty list leaves both null.
                if (_item.Selected == null || _item.Default == null)
                {
                    if (_item.List.Count > 0)
                    {
                        _item.Selected = _item.List[0] as enumItem;
                        _item.Default = _item.List[0] as enumItem;
                    }
                }
                this.propEnums.Add(_item);
            }

            this.InsertProperties();
        }

        /// <summary>
        /// Adds a text filter or overwrites the current and default text of the one with the same
        /// name. Only a new filter triggers a grid rebuild, so after updating an existing one the
        /// grid shows the old text until InsertProperties runs.
        /// </summary>
        public void AddFilter(string _string, string _name, bool _readOnly)
        {
            if (this.propStrings == null)
            {
                return;
            }

            bool newItem = true;
            foreach (propString s in this.propStrings)
            {
                if (s != null && s.Name == _name)
                {
                    s.Selected = _string;
                    s.ReadOnly = _readOnly;
                    s.Default = _string;
                    newItem = false;
                    break;
                }
            }
            if (newItem)
            {
                propString _item = new propString();
                _item.Name = _name;
                _item.Selected = _string;
                _item.ReadOnly = _readOnly;
                _item.Default = _string;
                this.propStrings.Add(_item);

                this.InsertProperties();
            }
        }

        /// <summary>
        /// Adds an on/off filter or overwrites the state and default of the one with the same name.
        /// As with texts, only a new filter triggers a grid rebuild.
        /// </summary>
        public void AddFilter(bool _boolean, string _name, bool _readOnly)
        {
            if (this.propBooleans == null)
            {
                return;
            }

            bool newItem = true;
            foreach (propBoolean s in this.propBooleans)
            {
                if (s != null && s.Name == _name)
                {
                    s.IsActive = _boolean;
                    s.ReadOnly = _readOnly;
                    s.Default = _boolean;
                    newItem = false;
                    break;
                }
            }
            if (newItem)
            {
                propBoolean _item = new propBoolean();
                _item.Name = _name;
                _item.IsActive = _boolean;
                _item.ReadOnly = _readOnly;
                _item.Default = _boolean;
                this.propBooleans.Add(_item);

                this.InsertProperties();
            }
        }

        /// <summary>
        /// Returns the selected item's name of the first list filter with that name that has a
        /// selection. found is false and the result empty when no such filter exists.
        /// </summary>
        public string GetSelectedStringFromEnum(string _name, ref bool found)
        {
            if (this.propEnums != null)
            {
                foreach (propEnum s in this.propEnums)
                {
                    if (s != null && s.Name == _name && s.Selected != null)
                    {
                        found = true;
                        return s.Selected.Name;
                    }
                }
            }
            found = false;
            return "";
        }

        /// <summary>
        /// Same lookup as GetSelectedStringFromEnum, but returns the selected item's ID.
        /// </summary>
        public string GetSelectedIDFromEnum(string _name, ref bool found)
        {
            if (this.propEnums != null)
            {
                foreach (propEnum s in this.propEnums)
                {
                    if (s != null && s.Name == _name && s.Selected != null)
                    {
                        found = true;
                        return s.Selected.ID;
                    }
                }
            }
            found = false;
            return "";
        }

        /// <summary>
        /// Returns the selected item's position in the filter's full List, counting inactive
        /// entries, so it matches the index used by FilterValueSetSelectionIndexEnum rather than
        /// the position in the grid. With List [All, A (inactive), B] and B selected the result is
        /// 2. It returns -1 with found false when nothing matches by ID.
        /// </summary>
        public int GetSelectedIndexFromEnum(string _name, ref bool found)
        {
            if (this.propEnums != null)
            {
                foreach (propEnum s in this.propEnums)
                {
                    if (s != null && s.Name == _name && s.Selected != null)
                    {
                        int index = 0;
                        foreach (enumItem item in s.List)
                        {
                            if (item.ID == s.Selected.ID)
                            {
                                found = true;
                                return index;
                            }
                            index++;
                        }
                    }
                }
            }
            found = false;
            return -1;
        }

        /// <summary>
        /// Returns the name of the entry at _index in the full List. It needs the filter to have a
        /// selection, even though the result does not depend on which item is selected.
        /// </summary>
        public string GetSelectedStringFromIndexEnum(string _name, int _index, ref bool found)
        {
            if (this.propEnums != null)
            {
                foreach (propEnum s in this.propEnums)
                {
                    if (s != null && s.Name == _name && s.Selected != null && _index >= 0 && _index < s.List.Count)
                    {
                        found = true;
                        enumItem option = s.List[_index] as enumItem;
                        return option.Name;
                    }
                }
            }
            found = false;
            return "";
        }

        /// <summary>
        /// found is true whenever a text filter with the name exists, even if its current text is
        /// null, in which case null is returned.
        /// </summary>
        public string GetSelectedFromText(string _name, ref bool found)
        {
            if (this.propStrings != null)
            {
                foreach (propString s in this.propStrings)
                {
                    if (s != null && s.Name == _name)
                    {
                        found = true;
                        return s.Selected;
                    }
                }
            }
            found = false;
            return "";
        }

        /// <summary>
        /// There is no found flag, so an unknown name returns false just like a filter that is
        /// switched off.
        /// </summary>
        public bool GetSelectedFromBoolean(string _name)
        {
            if (this.propBooleans != null)
            {
                foreach (propBoolean s in this.propBooleans)
                {
                    if (s != null && s.Name == _name)
                    {
                        return s.IsActive;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes all filters but does not rebuild the grid, so the grid keeps its old rows until
        /// InsertProperties runs, and their value handlers then find no matching filter.
        /// </summary>
        public void ClearFilter()
        {
            if (this.propEnums != null)
            {
                this.propEnums.Clear();
            }
            if (this.propStrings != null)
            {
                this.propStrings.Clear();
            }
            if (this.propBooleans != null)
            {
                this.propBooleans.Clear();
            }
        }

        /// <summary>
        /// Selects the entry with the given ID in the named list filter, whether or not that entry
        /// is active. It neither rebuilds the grid nor raises an event.
        /// </summary>
        public bool FilterValueSetSelectionEnum(string filterName, string selectionID)
        {
            if (this.propEnums != null)
            {
                foreach (propEnum enm in this.propEnums)
                {
                    if (enm != null && enm.List != null && enm.Name == filterName)
                    {
                        foreach (enumItem s in enm.List)
                        {
                            if (s != null && s.ID == selectionID)
                            {
                                enm.Selected = s;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The index counts all entries of the full List, including inactive ones, as in
        /// GetSelectedIndexFromEnum.
        /// </summary>
        public bool FilterValueSetSelectionIndexEnum(string filterName, int selectionIndex)
        {
            if (this.propEnums != null)
            {
                foreach (propEnum enm in this.propEnums)
                {
                    if (enm != null && enm.List != null && enm.Name == filterName && selectionIndex >= 0 && enm.List.Count > selectionIndex)
                    {
                        enm.Selected = enm.List[selectionIndex] as enumItem;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the text of the named filter without rebuilding the grid or raising an event.
        /// </summary>
        public bool FilterValueSetSelectionString(string filterName, string selected)
        {
            if (this.propStrings != null)
            {
                foreach (propString s in this.propStrings)
                {
                    if (s != null && s.Name == filterName)
                    {
                        s.Selected = selected;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the state of the named on/off filter without rebuilding the grid or raising an
        /// event.
        /// </summary>
        public bool FilterValueSetSelectionBoolean(string filterName, bool isActive)
        {
            if (this.propBooleans != null)
            {
                foreach (propBoolean b in this.propBooleans)
                {
                    if (b != null && b.Name == filterName)
                    {
                        b.IsActive = isActive;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the Active flag of one entry, found by ID. When the currently selected entry is
        /// deactivated, the selection falls back to Default; activating an entry never changes the
        /// selection. The grid shows the change only after the next InsertProperties.
        /// </summary>
        public bool FilterValueSetActive(string filterName, string valueID, bool suitable)
        {
            if (this.propEnums != null)
            {
                foreach (propEnum enm in this.propEnums)
                {
                    if (enm != null && enm.List != null && enm.Name == filterName)
                    {
                        foreach (enumItem s in enm.List)
                        {
                            if (s != null && s.ID == valueID)
                            {
                                s.Active = suitable;
                                // on deactivation, select a valid combination
                                if (enm.Selected != null && enm.Default != null && 
                                    suitable == false && s.ID == enm.Selected.ID)
                                {
                                    enm.Selected = enm.Default;
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Recomputes Active for every entry of the named list filter: an entry is active when its
        /// ID is in activeIDs, and an entry with an empty ID is always kept active. For entries
        /// with IDs "", "1" and "2" and activeIDs {"2"}, the results are active, inactive and
        /// active; if "1" was selected, the selection falls back to Default. A null activeIDs
        /// leaves every entry unchanged.
        /// </summary>
        public void FilterValueSetActiveFromList(string filterName, ArrayList activeIDs)
        {
            if (this.propEnums != null)
            {
                foreach (propEnum enm in this.propEnums)
                {
                    if (enm != null && enm.Name == filterName)
                    {
                        foreach (enumItem s in enm.List)
                        {
                            if (s != null && activeIDs != null)
                            {
                                bool suitable = false;
                                if (s.ID == "")
                                {
                                    // special case for -, no filtering
                                    suitable = true;
                                }
                                else
                                {
                                    foreach (string iD in activeIDs)
                                    {
                                        if (s.ID == iD)
                                        {
                                            suitable = true;
                                            break;
                                        }
                                    }
                                }
                                s.Active = suitable;
                                // on deactivation, select a valid combination
                                if (enm.Selected != null && enm.Default != null && 
                                    suitable == false && enm.Selected.ID == s.ID)
                                {
                                    enm.Selected = enm.Default;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An enum counts as set when its selection's name differs from the translated no-filter
        /// text; a text counts as set when it is non-empty. Booleans are never taken into account.
        /// A text filter with a null Selected counts as not set.
        /// </summary>
        public bool IsFilterSelected()
        {
            bool isFilterSelected = false;
            // The no-filter entry is recognized by its name, so it counts as unset only when its
            // Name equals this translated text.
            string selNone = MultiLanguageUtil.TranslateStringID("General_Filter_None", "-");
            if (this.propEnums != null)
            {
                foreach (propEnum item in this.propEnums)
                {
                    if (item.Selected != null && item.Selected.Name != selNone)
                    {
                        isFilterSelected = true;
                    }
                }
            }
            if (this.propStrings != null)
            {
                foreach (propString item in this.propStrings)
                {
                    if (!string.IsNullOrEmpty(item.Selected))
                    {
                        isFilterSelected = true;
                    }
                }
            }
            return isFilterSelected;
        }

        /// <summary>
        /// Ignores selection changes until the panel has been shown once, so rows selected while
        /// the grid is being built are not moved. The guard flag stops the selection changes made
        /// inside CheckForReadOnlyAttribute, which can raise this event again, from starting
        /// another check.
        /// </summary>
        private void propGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            if (this.isInitializing)
            {
                return;
            }

            if (!this.isInCheckReadOnlyMode)
            {
                this.isInCheckReadOnlyMode = true;

                this.CheckForReadOnlyAttribute(e);

                this.isInCheckReadOnlyMode = false;
            }
        }

        /// <summary>
        /// Undoes the selection of a read-only row. For list and on/off filters the previous row is
        /// selected again; for text filters focus moves to the grid's parent so the text cannot be
        /// edited. Rows are matched by label against filter names, in the same enum, string,
        /// boolean order as the bag handlers.
        /// </summary>
        private void CheckForReadOnlyAttribute(SelectedGridItemChangedEventArgs e)
        {
            string newSelection = e.NewSelection.Label;

            // check if read only, if read only do not allow setting an option
            if (this.propEnums != null)
            {
                foreach (propEnum item in this.propEnums)
                {
                    if (item != null && item.Name == newSelection && item.ReadOnly)
                    {
                        e.OldSelection.Select();
                        return;
                    }
                }
            }

            if (this.propStrings != null)
            {
                foreach (propString item in this.propStrings)
                {
                    if (item != null && item.Name == newSelection && item.ReadOnly)
                    {
                        this.propGrid.Parent.Focus();
                        this.propGrid.Parent.Select();
                        return;
                    }
                }
            }

            if (this.propBooleans != null)
            {
                foreach (propBoolean item in this.propBooleans)
                {
                    if (item != null && item.Name == newSelection && item.ReadOnly)
                    {
                        e.OldSelection.Select();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// A property attribute that carries a text and returns it from ToString.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class FilterAttribute : System.Attribute
        {
            private string value;

            public FilterAttribute(string _value)
            {
                this.value = _value;
            }

            public override string ToString()
            {
                return this.value;
            }
        }

        /// <summary>
        /// Carries one enumItem in a PropertySpec's Attributes. ToString returns the item's name,
        /// which is the text that PropertyBag_GetValue shows and PropertyBag_SetValue matches; it
        /// returns "empty item" when no item is held.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class FilterEnumAttribute : System.Attribute
        {
            private enumItem item;

            public FilterEnumAttribute(enumItem _item)
            {
                this.item = _item;
            }

            public override string ToString()
            {
                if (this.item != null)
                {
                    return this.item.Name;
                }
                return "empty item";
            }
        }

        /// <summary>
        /// Returns the height of the content table, grid row plus button row, or 0 while the
        /// controls are missing.
        /// </summary>
        public float GetAbsoluteHeight()
        {
            if (this.propGrid == null || this.CustomTableLayoutPanelContent == null)
            {
                return 0;
            }
            return ControlUtil.GetTableAbsoluteHeight(this.CustomTableLayoutPanelContent);
        }

        /// <summary>
        /// Collapses the button row to zero height and hides the reset button. SetHeightFromRows
        /// only resizes row 0, so the row stays collapsed afterwards.
        /// </summary>
        public void HideResetButtonRow()
        {
            this.CustomTableLayoutPanelContent.RowStyles[1] = new RowStyle(SizeType.Absolute, 0);
            this.buttonClearFiltering.Hide();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if disposing</param>
        protected override void Dispose(bool disposing)
        {
            // The tooltip is not in the components container, so it is cleared and disposed
            // separately.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                if (this.mToolTip != null)
                {
                    this.mToolTip.RemoveAll();
                    this.mToolTip.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a single-column table: row 0 holds the grid and fills the remaining height, and
        /// row 1 is a 28-pixel strip. The strip's second column, also 28 pixels wide, holds the 28
        /// by 28 reset button anchored to the right. The grid shows its rows unsorted and without a
        /// toolbar, which keeps them in the order InsertProperties adds them.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelButtons = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonClearFiltering = new System.Windows.Forms.Button();
            this.propGrid = new valneVex.Components.CustomPropertyGrid();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.CustomTableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelContent.Padding = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.propGrid, 0, 0);
            this.CustomTableLayoutPanelContent.Controls.Add(this.CustomTableLayoutPanelButtons, 0, 1);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Location = new System.Drawing.Point(0, 0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 2;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelContent.TabIndex = 1;
            // 
            // propGrid
            // 
            this.propGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propGrid.Location = new System.Drawing.Point(3, 3);
            this.propGrid.Name = "propGrid";
            this.propGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propGrid.TabIndex = 0;
            this.propGrid.ToolbarVisible = false;
            // 
            // CustomTableLayoutPanelButtons
            // 
            this.CustomTableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonClearFiltering.Margin = new System.Windows.Forms.Padding(0);
            this.buttonClearFiltering.Padding = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelButtons.ColumnCount = 2;
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanelButtons.Controls.Add(this.buttonClearFiltering, 1, 0);
            this.CustomTableLayoutPanelButtons.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.CustomTableLayoutPanelButtons.Location = new System.Drawing.Point(3, 190);
            this.CustomTableLayoutPanelButtons.Name = "CustomTableLayoutPanelButtons";
            this.CustomTableLayoutPanelButtons.RowCount = 1;
            this.CustomTableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelButtons.TabIndex = 1;
            // 
            // buttonClearFiltering
            // 
            this.buttonClearFiltering.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonClearFiltering.Margin = new System.Windows.Forms.Padding(0);
            this.buttonClearFiltering.Name = "buttonClearFiltering";
            this.buttonClearFiltering.Size = new System.Drawing.Size(28, 28);
            this.buttonClearFiltering.TabIndex = 14;
            this.buttonClearFiltering.UseVisualStyleBackColor = true;
            this.buttonClearFiltering.Click += new System.EventHandler(this.buttonClearFiltering_Click);
            // 
            // BlankFilteringPropGridPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "BlankFilteringPropGridPanel";
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.CustomTableLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

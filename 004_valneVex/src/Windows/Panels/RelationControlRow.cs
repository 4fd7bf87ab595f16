/*
 * Shows one relation as a titled, checkable list and reports the user's check changes.
 * RelationItem carries an object and its valid flag, and DefaultItem groups one RelationItem per
 * row, keyed by the row's string id. RelationControlRow hosts a CustomListView inside a GroupBox
 * and keeps each RelationItem in the Tag of its list item. A user check first updates that item's
 * IsValid and then raises CheckedListBoxItemChecked with the objects that will be checked. Checks
 * made while suppressed, in build mode or on a read-only list do neither; BeginBuildMode and
 * EndBuildMode must be called as a pair.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using landaRex;
using valneVex.AppLogic;
using valneVex.Components;

namespace valneVex.Windows.Panels
{
    /// <summary>
    /// An entry of a relation row (a machine, part type, blank geometry, ...): its object, whether
    /// it is valid (checked), the string id of its row and the key of its icon.
    /// </summary>
    public class RelationItem
    {
        private object mRelationObject;
        private bool mIsValid;
        private string mStringID;
        private string mIcon;

        public RelationItem(object relationObject, bool isValid, string stringID, string icon)
        {
            mRelationObject = relationObject;
            // IsValid sets the initial check mark in RelationControlRow.AddItem, and the row's
            // ItemCheck handler rewrites it when the user toggles the item.
            mIsValid = isValid;
            mStringID = stringID;
            mIcon = icon;
        }

        public object RelationObject
        {
            get { return mRelationObject; }
        }

        public bool IsValid
        {
            get { return mIsValid; }
            set { mIsValid = value; }
        }

        /// <summary>
        /// The string id of the row the item belongs to.
        /// </summary>
        public string StringID
        {
            get { return mStringID; }
        }

        public string Icon
        {
            get { return mIcon; }
        }

        /// <summary>
        /// This is the text of the list item; a null object gives an empty entry instead of
        /// throwing.
        /// </summary>
        public override string ToString()
        {
            return mRelationObject != null ? mRelationObject.ToString() : string.Empty;
        }
    }

    /// <summary>
    /// A row of the default list: one item of each relation row, and whether this combination is
    /// a default.
    /// </summary>
    public class DefaultItem
    {
        /// <summary>
        /// The list may hold several items with the same StringID, and GetRelationItem then returns
        /// the first one added.
        /// </summary>
        private List<RelationItem> mRelationItems = new List<RelationItem>();

        public bool IsDefault { get; set; }

        public List<RelationItem> RelationItems
        {
            get { return mRelationItems; }
        }

        /// <summary>
        /// Null items are dropped, so RelationItems never contains null.
        /// </summary>
        public void AddRelationItem(RelationItem item)
        {
            if (item != null)
                mRelationItems.Add(item);
        }

        /// <summary>
        /// The item of the row with the given string id, or null.
        /// </summary>
        public RelationItem GetRelationItem(string stringID)
        {
            // This is string equality, so a null stringID matches only items whose StringID is
            // null.
            return mRelationItems.Find(delegate(RelationItem item) { return item.StringID == stringID; });
        }
    }

    /// <summary>
    /// One relation of a GenericRelationSettingsPanel: a titled list of RelationItems with check
    /// boxes; a check marks the item valid.
    /// </summary>
    public class RelationControlRow : UserControl
    {
        /// <summary>
        /// A check is about to change; checkObjList holds the objects checked after the change.
        /// </summary>
        public delegate void CheckedListBoxItemCheckedHandler(object sender, ItemCheckEventArgs e, List<object> checkObjList);
        /// <summary>
        /// Raised after the changed item's IsValid has been set, so handlers already see the new
        /// state on the RelationItem.
        /// </summary>
        public event CheckedListBoxItemCheckedHandler CheckedListBoxItemChecked;

        private string mColumnStringID;
        private string mColumnStringName;
        private GroupBox mGroupBox;
        private CustomListView mListView;
        /// <summary>
        /// AddItem and SetUserCheck clear this flag so that changes made by code reach neither
        /// IsValid nor the event.
        /// </summary>
        private bool mUserCheck = true;
        /// <summary>
        /// Starts as a plain instance so ListView_ItemCheck has an object to query before
        /// BeginBuildMode is ever called; BeginBuildMode replaces it with a started one.
        /// </summary>
        private BuildModeUtil mBuildMode = new BuildModeUtil();

        public RelationControlRow(string columnStringID, string columnStringName)
        {
            mColumnStringID = columnStringID;
            mColumnStringName = MultiLanguageUtil.TranslateStringID(columnStringID, columnStringName);

            mListView = new CustomListView();
            mListView.Dock = DockStyle.Fill;
            // The header is hidden, so the group box caption is the only place the title shows.
            mListView.HeaderStyle = ColumnHeaderStyle.None;
            mListView.Columns.Add(mColumnStringName);
            mListView.ItemCheck += new ItemCheckEventHandler(ListView_ItemCheck);

            mGroupBox = new GroupBox();
            mGroupBox.Dock = DockStyle.Fill;
            mGroupBox.Text = mColumnStringName;
            mGroupBox.Controls.Add(mListView);
            Controls.Add(mGroupBox);
        }

        public string GetColumnStringID()
        {
            return mColumnStringID;
        }

        public string GetColumnStringName()
        {
            return mColumnStringName;
        }

        public bool Sorting
        {
            get { return mListView.EnableSorting; }
            set { mListView.EnableSorting = value; }
        }

        /// <summary>
        /// The ItemCheck handler also ignores checks while this parent object is in build mode, so
        /// one shared BuildModeUtil can silence several rows.
        /// </summary>
        public void SetBuildModeFromParent(BuildModeUtil buildMode)
        {
            mListView.BuildModeFromParent = buildMode;
        }

        public void SetImageList(ImageList imageList)
        {
            mListView.SmallImageList = imageList;
        }

        /// <summary>
        /// While false, check changes are not reported.
        /// </summary>
        public void SetUserCheck(bool userCheck)
        {
            mUserCheck = userCheck;
        }

        /// <summary>
        /// BeginUpdate also stops the list from redrawing until EndUpdate, and check changes made
        /// in between update no IsValid and raise no event.
        /// </summary>
        public void BeginBuildMode()
        {
            mBuildMode = BuildModeUtil.Start();
            mListView.BeginUpdate();
        }

        public void EndBuildMode()
        {
            mListView.EndUpdate();
            mBuildMode.Dispose();
        }

        public void Enable(bool enable)
        {
            mListView.SetEnabled(enable);
        }

        public void AddItem(RelationItem item)
        {
            if (item == null)
                return;
            // The previous value is restored in finally instead of being set to true, so
            // suppression stays on inside a SetUserCheck(false) section, even when adding throws.
            bool userCheck = mUserCheck;
            mUserCheck = false;
            try
            {
                ListViewItem listItem = new ListViewItem(item.ToString());
                // GetItems, GetItem, GetCheckedItems and the check handler all find the
                // RelationItem through this Tag and skip list items without one.
                listItem.Tag = item;
                listItem.Checked = item.IsValid;
                if (item.Icon != null)
                    listItem.ImageKey = item.Icon;
                mListView.Items.Add(listItem);
            }
            finally
            {
                mUserCheck = userCheck;
            }
        }

        public void ClearItemList()
        {
            mListView.Items.Clear();
        }

        /// <summary>
        /// The items in the order the list shows them.
        /// </summary>
        public List<RelationItem> GetItems()
        {
            List<RelationItem> items = new List<RelationItem>();
            foreach (ListViewItem listItem in mListView.Items)
            {
                RelationItem item = listItem.Tag as RelationItem;
                if (item != null)
                    items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// An out-of-range index gives null instead of an exception.
        /// </summary>
        public RelationItem GetItem(int index)
        {
            if (index < 0 || index >= mListView.Items.Count)
                return null;
            return mListView.Items[index].Tag as RelationItem;
        }

        /// <summary>
        /// Reads the list's check marks, not IsValid; inside an ItemCheck handler the toggled item
        /// still shows its old state here.
        /// </summary>
        public List<RelationItem> GetCheckedItems()
        {
            List<RelationItem> items = new List<RelationItem>();
            foreach (ListViewItem listItem in mListView.Items)
            {
                RelationItem item = listItem.Tag as RelationItem;
                if (item != null && listItem.Checked)
                    items.Add(item);
            }
            return items;
        }

        public void InitializeColumnWidth()
        {
            mListView.InitializeColumnWidth();
        }

        public void PerformListViewLayout()
        {
            mListView.ListViewResize(true);
        }

        /// <summary>
        /// The height the row needs to show the given number of items.
        /// </summary>
        public float GetRowHeight(int visibleRowCount)
        {
            // Adds a caption line in the control's font, the group box padding and a fixed 8 to
            // the list height; for example, 100 + Font.Height 13 + padding 6 + 8 gives 127.
            return mListView.GetRowHeight(visibleRowCount) + Font.Height + mGroupBox.Padding.Vertical + 8;
        }

        private void ListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Suppressed, building or read-only rows report nothing and leave IsValid unchanged.
            if (!mUserCheck || mBuildMode.IsInBuildMode || mListView.ReadOnly)
                return;
            if (mListView.BuildModeFromParent != null && mListView.BuildModeFromParent.IsInBuildMode)
                return;

            // A row without a RelationItem still gets the event, with only its IsValid update
            // skipped.
            RelationItem changed = GetItem(e.Index);
            if (changed != null)
                changed.IsValid = e.NewValue == CheckState.Checked;

            List<object> checkObjList = new List<object>();
            for (int i = 0; i < mListView.Items.Count; i++)
            {
                // ItemCheck fires before the mark changes, so the toggled item's new state comes
                // from e.NewValue; for example, with items 0 and 2 checked and 2 being unchecked,
                // the list holds only item 0's object.
                bool isChecked = i == e.Index ? e.NewValue == CheckState.Checked : mListView.Items[i].Checked;
                RelationItem item = mListView.Items[i].Tag as RelationItem;
                if (isChecked && item != null)
                    checkObjList.Add(item.RelationObject);
            }

            if (CheckedListBoxItemChecked != null)
                CheckedListBoxItemChecked(this, e, checkObjList);
        }
    }
}

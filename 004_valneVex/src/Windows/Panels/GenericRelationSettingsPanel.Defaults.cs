/*
 * Fills the defaults list view by stepping an index array through the relation rows' items. Each
 * index set becomes a DefaultItem, which is added as a checked or unchecked row. InsertDefaults
 * drives this loop inside a build-mode scope and a list-update bracket, and AddDefaultListItem
 * lays out one row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using landaRex;

namespace valneVex.Windows.Panels
{
    public partial class GenericRelationSettingsPanel
    {
        /// <summary>
        /// Fills the default list with every combination of one valid item of each relation row,
        /// checked where IsDefault says it is a default.
        /// </summary>
        public void InsertDefaults()
        {
            if (listViewDefaults == null || relations == null)
                return;

            // Build mode keeps the checks set here from reaching Defaults_ItemChecked; a caller
            // already in build mode keeps its own scope.
            BuildModeUtil scope = mBuildModeUtil.IsInBuildMode ? null : (mBuildModeUtil = BuildModeUtil.Start());
            try
            {
                ListUpdate_Begin(listViewDefaults);
                try
                {
                    listViewDefaults.Items.Clear();
                    // If the relation list is empty, or any row is null or has no items, the list
                    // is left cleared; the return still runs both finally blocks, so the list
                    // update is ended and a scope started here is disposed.
                    if (relations.Count == 0 || relations.Exists(delegate(RelationControlRow row) { return row == null || row.GetItems().Count == 0; }))
                        return;

                    // All indices start at zero and ListEnded is checked only after that set is
                    // handled, so the first combination is always tried; a null result from
                    // GetDefaultRelation adds no row.
                    Int32[] indices = new Int32[relations.Count];
                    while (true)
                    {
                        DefaultItem item = GetDefaultRelation(indices);
                        if (item != null)
                            AddDefaultListItem(item);
                        if (ListEnded(indices))
                            break;
                        indices = IncrementDefaultIndices(indices);
                    }
                }
                finally
                {
                    ListUpdate_End(listViewDefaults);
                }
            }
            finally
            {
                if (scope != null)
                    scope.Dispose();
            }
        }

        private void AddDefaultListItem(DefaultItem item)
        {
            List<RelationItem> relationItems = item.RelationItems;
            // The first relation item fills the main column and supplies the icon; each further
            // item becomes a sub-item, so the column order follows the order of the relation rows.
            ListViewItem listItem = new ListViewItem(relationItems.Count > 0 ? relationItems[0].ToString() : string.Empty);
            for (int i = 1; i < relationItems.Count; i++)
                listItem.SubItems.Add(relationItems[i].ToString());
            if (relationItems.Count > 0 && relationItems[0].Icon != null)
                listItem.ImageKey = relationItems[0].Icon;

            // The default flag is written back onto the item and mirrored to the check box, and
            // Tag keeps the item so the row can be mapped back to it.
            item.IsDefault = IsDefault(item);
            listItem.Checked = item.IsDefault;
            listItem.Tag = item;
            listViewDefaults.Items.Add(listItem);
        }
    }
}

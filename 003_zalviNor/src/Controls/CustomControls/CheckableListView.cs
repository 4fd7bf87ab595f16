using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using zalviNor.DataBinding;

namespace zalviNor.Controls.CustomControls
{
    /// <summary>
    /// A CustomListView of CheckableDataItem entries. When its items are grouped, each group shows
    /// as an expander whose header check box checks or unchecks every item of the group.
    /// </summary>
    public class CheckableListView : CustomListView
    {
        /// <summary>Resource key of the group container style in zalviNor's style dictionary.</summary>
        private const string GroupItemStyleKey = "CheckableListViewGroupItem";

        private static ResourceDictionary mStyles;

        public CheckableListView()
        {
        }

        /// <summary>
        /// True allows one checked item per group: checking an item through a check box of the
        /// list unchecks the others of its group. False (the default) checks items independently.
        /// </summary>
        public bool AllowSingleChildChecking { get; set; }

        /// <summary>
        /// Groups get the expander with a check box unless the page set a group style of its own.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (GroupStyle.Count == 0)
            {
                GroupStyle groupStyle = new GroupStyle();
                groupStyle.ContainerStyle = (Style)Styles[GroupItemStyleKey];
                GroupStyle.Add(groupStyle);
            }
        }

        /// <summary>
        /// Check boxes inside the list: a group header's box sets its whole group, an item's box
        /// its item (and, with AllowSingleChildChecking, clears the rest of the group).
        /// </summary>
        protected override void Event_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = e.OriginalSource as CheckBox;
            if (checkBox == null)
                return;

            bool isChecked = checkBox.IsChecked == true;
            CollectionViewGroup group = checkBox.DataContext as CollectionViewGroup;
            if (group != null)
            {
                SetChecked(group, isChecked);
                e.Handled = true;
                return;
            }

            CheckableDataItem item = checkBox.DataContext as CheckableDataItem;
            if (item != null && isChecked && AllowSingleChildChecking)
            {
                CollectionViewGroup itemGroup = FindGroup(Items.Groups, item);
                if (itemGroup != null)
                    SetChecked(itemGroup, false);
                item.Checked = true;
            }
        }

        private static void SetChecked(CollectionViewGroup group, bool isChecked)
        {
            foreach (object entry in group.Items)
            {
                CollectionViewGroup subGroup = entry as CollectionViewGroup;
                if (subGroup != null)
                    SetChecked(subGroup, isChecked);

                CheckableDataItem item = entry as CheckableDataItem;
                if (item != null)
                    item.Checked = isChecked;
            }
        }

        /// <summary>
        /// The innermost group that holds the item, or null.
        /// </summary>
        private static CollectionViewGroup FindGroup(System.Collections.ObjectModel.ReadOnlyObservableCollection<object> groups, object item)
        {
            if (groups == null)
                return null;
            foreach (object entry in groups)
            {
                CollectionViewGroup group = entry as CollectionViewGroup;
                if (group == null)
                    continue;
                if (group.IsBottomLevel)
                {
                    if (group.Items.Contains(item))
                        return group;
                }
                else
                {
                    CollectionViewGroup found = FindGroup(group.Items, item);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>
        /// zalviNor's style dictionary, read once.
        /// </summary>
        private static ResourceDictionary Styles
        {
            get
            {
                if (mStyles == null)
                    mStyles = (ResourceDictionary)Application.LoadComponent(new Uri("/zalviNor;component/src/Themes/zalviNorStyles.xaml", UriKind.Relative));
                return mStyles;
            }
        }
    }
}

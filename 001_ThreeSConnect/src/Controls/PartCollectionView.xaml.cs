/*
 * Shows a list of PartItem objects grouped by material and reports the number of checked items to
 * listeners. InitPartCollection fills an ObservableCollection whose CollectionChanged handler
 * attaches a PropertyChanged handler to each added item. Each collection change, and each change
 * of an item's "Checked" property, recounts the checked items and raises OnChecksChangedHandler.
 * CallHyperDent passes the checked items on, and the recording methods tie the list's sort order
 * and column layout to the key "partcollection".
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using static landaRex.Data.Properties;
using zalviNor.DataBinding;
using zalviNor.Settings;
using ThreeSConnect.DataHandling;

namespace ThreeSConnect.Controls
{
    /// <summary>
    /// Interaction logic for PartCollectionView.xaml
    /// </summary>
    public partial class PartCollectionView : UserControl
    {
        /// <summary>
        /// Receives the number of items whose Checked is true; PartSelectionWindow uses it to
        /// enable its load button.
        /// </summary>
        public delegate void OnChecksChangedEvent(int numCheckedItems);
        public event OnChecksChangedEvent OnChecksChangedHandler;

        /// <summary>
        /// InitPartCollection replaces this instance rather than clearing it, then attaches the
        /// handler and ItemsSource to the new one.
        /// </summary>
        private ObservableCollection<PartItem> _PartCollection = new ObservableCollection<PartItem>();
        public ObservableCollection<PartItem> PartCollection
        {
            get
            {
                return _PartCollection;
            }
        }

        public PartCollectionView(List<PartItem> parts)
        {
            InitializeComponent();

            InitPartCollection(parts);
        }

        public void InitPartCollection(List<PartItem> parts)
        {
            if (parts != null)
            {
                _PartCollection = new ObservableCollection<PartItem>();
            }
            
            // Subscribed before the items are added, so each Add hooks that item's
            // PropertyChanged; reversing the order would leave items unhooked and checkbox changes
            // unreported.
            PartCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(PartCollection_CollectionChanged);

            foreach(PartItem item in parts)
            {
                PartCollection.Add(item);
            }

            // register list view for project collection
            listView.ItemsSource = PartCollection;

            // add grouping logic
            {
                CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(PartCollection);
                PropertyGroupDescription groupDescription = new PropertyGroupDescription("Material");
                // Groups are keyed by PartItem.Material, which falls back from "materialname" to
                // "material"; the string must match that property name.
                view.GroupDescriptions.Add(groupDescription);
            }
        }

        protected void PartCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if(e.NewItems != null)
            {
                foreach(PartItem item in e.NewItems)
                {
                    item.PropertyChanged += PartItem_PropertyChanged;
                }
            }
            if(e.OldItems != null)
            {
                foreach(PartItem item in e.OldItems)
                {
                    item.PropertyChanged -= PartItem_PropertyChanged;
                }
            }

            // Fires for adds and removals; while the constructor fills the view no listener is
            // attached yet, so these calls return early.
            OnChecksChanged();
        }

        protected void PartItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Checked")
            {
                OnChecksChanged();
            }
        }

        /// <summary>
        /// Recounts the whole collection each time, skipping null items; with three items of which
        /// two are checked, the listener receives 2.
        /// </summary>
        protected void OnChecksChanged()
        {
            if (OnChecksChangedHandler == null)
            {
                return;
            }

            int numCheckedItems = 0;
            if (PartCollection != null && PartCollection.Count > 0)
            {
                foreach(PartItem item in PartCollection)
                {
                    if (item != null && item.Checked)
                    {
                        numCheckedItems++;
                    }
                }
            }

            OnChecksChangedHandler(numCheckedItems);
        }

        public void CallHyperDent()
        {
            List<PartItem> parts = new List<PartItem>();

            if (PartCollection != null && PartCollection.Count > 0)
            {
                foreach (PartItem item in PartCollection)
                {
                    if (item != null && item.Checked)
                    {
                        parts.Add(item);
                    }
                }
            }

            // The list may be empty; PartSelectionWindow disables the button that leads here while
            // no item is checked.
            HyperDentCaller.CallHD(parts);
        }

        /// <summary>
        /// Sets the default ascending sort on "col_name" first and then applies InitListViewState
        /// for "partcollection"; the cast requires listView to be a CustomListView.
        /// </summary>
        public void InitUserActionRecordings()
        {
            // init sort order
            listView.SetSorting("col_name", ListSortDirection.Ascending);

            // restore column layout
            UserActionRecordings.InitListViewState("partcollection", (zalviNor.Controls.CustomControls.CustomListView) listView);
        }

        /// <summary>
        /// Uses the same "partcollection" key as InitUserActionRecordings; PartSelectionWindow
        /// calls it while closing.
        /// </summary>
        public void ReleaseUserActionRecordings()
        {
            UserActionRecordings.ReleaseListViewState("partcollection", (zalviNor.Controls.CustomControls.CustomListView) listView);
        }
    }
}

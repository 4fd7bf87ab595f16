/*
 * Extends ListView with click-to-sort GridView columns, a double-click cell-edit callback, a Copy
 * context menu and a text form of column layout and sort state. Columns are matched everywhere by
 * the ListViewUtil Name attached property, while each header's Tag holds the property path to sort
 * by or edit. The current sort header and its SortAdorner are kept together in two fields,
 * replaced by SortClick and SetSorting and read by GetSorting and GetStateAsString. A right-button
 * release records the text under the mouse, and the Copy command is enabled only while that text
 * is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;

using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Input;

using zalviNor.Adorners;
using zalviNor.Converter;

using zalviNor.Utilities;
using landaRex;

namespace zalviNor.Controls.CustomControls
{
    public class CustomListView : ListView
    {
        /// <summary>
        /// The header currently sorted on, or null before any sort; it is always replaced together
        /// with _CurAdorner so the arrow can be removed from the matching adorner layer.
        /// </summary>
        protected GridViewColumnHeader _CurSortCol;
        protected SortAdorner _CurAdorner;
        /// <summary>
        /// Text captured by the last right-button release; it feeds the Copy command and is reset
        /// to empty on every release.
        /// </summary>
        private string mLastTextContent;

        /// <summary>
        /// Create a ListView control with extended selection and sorting functionality
        /// </summary>
        public CustomListView()
        {
            SelectionMode = SelectionMode.Extended;
            // Both handlers listen for Click bubbling from any button inside the list; Event_Click
            // is added first, so it still runs for header clicks before Event_ColumnHeaderClick
            // marks them handled.
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Event_Click));
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Event_ColumnHeaderClick));
            MouseDoubleClick     += new MouseButtonEventHandler(Event_DoubleClick);
            PreviewMouseRightButtonUp += new MouseButtonEventHandler(Event_PreviewMouseRightButtonUp);
            KeyDown   += new KeyEventHandler(Event_KeyDown);
            
            InitializeContextMenu();
        }

        ~CustomListView()
        {
            RemoveHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Event_Click));
            RemoveHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Event_ColumnHeaderClick));
            MouseDoubleClick -= new MouseButtonEventHandler(Event_DoubleClick);
            PreviewMouseRightButtonUp -= new MouseButtonEventHandler(Event_PreviewMouseRightButtonUp);
            PreviewKeyDown   -= new KeyEventHandler(Event_KeyDown);
        }

        protected virtual void Event_Click(object sender, RoutedEventArgs e)
        {
        }

        protected virtual void Event_ColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            // Only clicks whose original source is a column header start a sort; other button
            // clicks pass through unhandled.
            GridViewColumnHeader column = e.OriginalSource as GridViewColumnHeader;
            if (column != null)
            {
                SortClick(column, e);
                e.Handled = true;
            }
        }

        protected virtual void Event_DoubleClick(object sender, RoutedEventArgs e)
        {
            if (!IsFocused)
                Focus();
            HandleCellEdit(e);
        }

        protected virtual void Event_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Focus is taken so the list, which holds the Copy command binding, is the focused
            // element when the context menu's Copy command routes.
            if (!IsFocused)
                Focus();
            HandleLastTextContent(e);
        }

        protected virtual void Event_KeyDown(object sender, KeyEventArgs e)
        {
        }

        protected void SortClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader column = sender as GridViewColumnHeader;
            // The header Tag is the property path handed to SortDescription; headers without a Tag
            // are not sortable and the click changes nothing.
            string sortBy = column.Tag as string;
            if (string.IsNullOrEmpty(sortBy))
                return;

            if (_CurSortCol != null)
            {
                // The old arrow and sort are removed before the new ones are added, so at most one
                // column carries a sort.
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                Items.SortDescriptions.Clear();
            }

            ListSortDirection newDir = ListSortDirection.Ascending;
            // Only a repeat click on the column already sorted ascending gives descending; e.g.
            // clicking Name three times gives ascending, descending, ascending, and clicking
            // another column always starts ascending.
            if (_CurSortCol == column && _CurAdorner.Direction == newDir)
                newDir = ListSortDirection.Descending;

            _CurSortCol = column;
            _CurAdorner = new SortAdorner(_CurSortCol, newDir);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
            Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));

            e.Handled = true;
        }

        /// <summary>
        /// Applies a sort to the column whose ListViewUtil Name equals colName, as used when
        /// restoring state. Returns false if colName is empty, no column matches, the matched
        /// header is not a GridViewColumnHeader object, or its Tag is empty; otherwise the sort is
        /// replaced and the result is true only if an adorner layer was found to remove the old
        /// arrow or add the new one.
        /// </summary>
        public bool SetSorting(string colName, ListSortDirection sortDir)
        {
            if (string.IsNullOrEmpty(colName)) return false;
            
            GridViewColumnHeader columnHeader = null;
            if (View != null && View is GridView)
            {
                // this code is according this article http://www.experts-exchange.com/Programming/Languages/VB_NET/Q_22590491.html
                GridView gridView = View as GridView;
                string t;
                foreach (GridViewColumn col in gridView.Columns)
                {
                    if (col != null)
                    {
                        t = ListViewUtil.GetName(col);
                        if (!string.IsNullOrEmpty(t) && t == colName)
                        {
                            // A column whose Header is plain text rather than a
                            // GridViewColumnHeader yields null here, so the call returns false.
                            columnHeader = col.Header as GridViewColumnHeader;
                            break;
                        }
                    }
                }
            }

            // set sorting values
            bool changed = false;
            if (columnHeader != null)
            {
                string colHdrTag = columnHeader.Tag as string;
                if (colHdrTag == null || colHdrTag.Equals(string.Empty))
                {
                    return false;
                }

                AdornerLayer aLayer = null;
                if (_CurSortCol != null)
                {
                    aLayer = AdornerLayer.GetAdornerLayer(_CurSortCol);
                    if (aLayer != null)
                    {
                        aLayer.Remove(_CurAdorner);
                        changed = true;
                    }
                    // Existing sort descriptions are cleared even when no adorner layer is found,
                    // so sorts never stack.
                    Items.SortDescriptions.Clear();
                }

                _CurSortCol = columnHeader;
                _CurAdorner = new SortAdorner(_CurSortCol, sortDir);

                aLayer = AdornerLayer.GetAdornerLayer(_CurSortCol);
                if (aLayer != null)
                {
                    aLayer.Add(_CurAdorner);
                    changed = true;
                }

                // The sort is added whether or not the arrow could be shown.
                Items.SortDescriptions.Add(new SortDescription(colHdrTag, sortDir));
            }

            return changed;
        }

        /// <summary>
        /// Reports the current sort as the sorted column's Name and the adorner's direction; with
        /// no sort it gives an empty name and Ascending, which GetStateAsString treats as nothing
        /// to save.
        /// </summary>
        public void GetSorting(out string colName, out ListSortDirection sortDir)
        {
            colName = string.Empty;
            sortDir = ListSortDirection.Ascending;
            if (_CurSortCol != null && _CurSortCol.Column != null)
            {
                string name = ListViewUtil.GetName(_CurSortCol.Column);
                if (!string.IsNullOrEmpty(name))
                    colName = name;
            }
            if (_CurAdorner != null)
                sortDir = _CurAdorner.Direction;
        }

        #region Event
        public delegate void CellEditHandler(object modelObj, string propName);
        /// <summary>
        /// Backing delegate for CellEdit, read on each double-click in HandleCellEdit.
        /// </summary>
        volatile CellEditHandler cellEditHandler;
        public event CellEditHandler CellEdit
        {
            add
            {
                // Lock-free subscription: the combined delegate is swapped in only if the field
                // still holds the value read; if another thread changed it in between, the loop
                // retries with the new value.
                CellEditHandler compare, value2;
                do
                {
                    compare = cellEditHandler;
                    value2 = (CellEditHandler)Delegate.Combine(compare, value);
                } while (System.Threading.Interlocked.CompareExchange(ref cellEditHandler, value2, compare) != compare);
            }
            remove
            {
                // Removal uses the same compare-and-retry loop.
                CellEditHandler compare, value2;
                do
                {
                    compare = cellEditHandler;
                    value2 = (CellEditHandler)Delegate.Remove(compare, value);
                } while (System.Threading.Interlocked.CompareExchange(ref cellEditHandler, value2, compare) != compare);
            }
        }
        #endregion

        #region CellEdit

        /// <summary>
        /// Finds the column under the current mouse X and the data item under the clicked element,
        /// then raises CellEdit with the item and the header Tag as the property name; nothing is
        /// raised outside a column, outside a row or without subscribers.
        /// </summary>
        private void HandleCellEdit(RoutedEventArgs e)
        {
            GridViewColumn cHit;
            GridViewColumnHeader chHit;
            GetColumnFromMousePosition(out cHit, out chHit);
            if (chHit != null)
            {
                object item = GetListViewItemObject(this, e.OriginalSource);
                if (item != null && chHit.Tag != null && cellEditHandler != null)
                {
                    cellEditHandler(item, chHit.Tag as string);
                }
            }
        }

        private void HandleLastTextContent(MouseButtonEventArgs e)
        {
            GridViewColumn cHit;
            GridViewColumnHeader chHit;
            GetColumnFromMousePosition(out cHit, out chHit);

            // Cleared before any check so a right-click on empty space leaves Copy disabled.
            mLastTextContent = string.Empty;
            if (e == null || e.OriginalSource == null)
                return;

            // Sources are tried in order: TextBlock text, Label string content, Run text, and only
            // then the row item's property named by the column's header Tag, read by reflection
            // and converted with ToString.
            if (e.OriginalSource is TextBlock)
            {
                mLastTextContent = (e.OriginalSource as TextBlock).Text;
            }
            else if (e.OriginalSource is Label)
            {
                Label lbl = (e.OriginalSource as Label);
                if (lbl.Content != null && lbl.Content is string)
                {
                    mLastTextContent = (e.OriginalSource as Label).Content as string;
                }
            }
            else if (e.OriginalSource is Run)
            {
                mLastTextContent = (e.OriginalSource as Run).Text;
            }
            else if (chHit != null)
            {
                object item = GetListViewItemObject(this, e.OriginalSource);
                if (item != null && chHit.Tag != null)
                {
                    string propName = chHit.Tag as string;
                    // An empty or unknown property name gives null, so the text stays empty.
                    System.Reflection.PropertyInfo prop = string.IsNullOrEmpty(propName) ? null : item.GetType().GetProperty(propName);
                    object cellVal = prop != null ? prop.GetValue(item, null) : null;
                    if (cellVal != null)
                    {
                        mLastTextContent = cellVal.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the live mouse position, not the event's, and compares only X: each header's left
        /// edge and the point ActualWidth (truncated to whole units) to its right are translated
        /// into the list's coordinates. Bounds are exclusive, so a header spanning X 10 to 110
        /// matches X 50 but not 10 or 110.
        /// </summary>
        private void GetColumnFromMousePosition(out GridViewColumn columnHit, out GridViewColumnHeader columnHeaderHit)
        {
            // Get mouse click location
            columnHit = null;
            columnHeaderHit = null;

            System.Windows.Point mousePoint = Mouse.GetPosition(this);
            GridView detail = View as GridView;
            if (detail == null)
                return;
            //For each column in the grid view, Check if the location was inbetween...
            for (int i = 0; i < detail.Columns.Count; i++)
            {
                GridViewColumn column = detail.Columns[i];
                // Columns whose Header is not a GridViewColumnHeader object are never hit.
                if (column != null && column.Header != null && column.Header is GridViewColumnHeader)
                {
                    GridViewColumnHeader columnHeader = column.Header as GridViewColumnHeader;
                    System.Windows.Point chPointLeft = columnHeader.TranslatePoint(new System.Windows.Point(0, 0), this);
                    System.Windows.Point chPointRight = columnHeader.TranslatePoint(new System.Windows.Point((int)column.ActualWidth, 0), this);

                    if (mousePoint.X > chPointLeft.X && mousePoint.X < chPointRight.X)
                    {
                        columnHit = column;
                        columnHeaderHit = columnHeader;
                        return;
                    }
                }
            }
        }

        private object GetListViewItemObject(System.Windows.Controls.ListView LV, object originalSource)
        {
            DependencyObject dep = (DependencyObject)originalSource;
            // Walks visual parents until an element of exactly type ListViewItem; a subclassed
            // container is not recognised, the walk reaches null and the method returns null.
            while ((dep != null) && !(dep.GetType() == typeof(ListViewItem)))
            {
                dep = VisualTreeHelper.GetParent(dep);
            }
            if (dep == null)
                return null;
            // Maps the row container back to the data item it displays.
            object item = LV.ItemContainerGenerator.ItemFromContainer(dep);
            return item;
        }

        #endregion

        #region ContexMenu
        /// <summary>
        /// Registers the Copy command on the list itself and puts a single Copy item, with an 18 by
        /// 18 icon, in a new context menu.
        /// </summary>
        private void InitializeContextMenu()
        {
            ContextMenu cm = new ContextMenu();
            CommandBinding cmdBind_Exe = new CommandBinding();
            cmdBind_Exe.Command = ApplicationCommands.Copy;
            cmdBind_Exe.Executed += new ExecutedRoutedEventHandler(cmdBind_Exe_Executed);
            cmdBind_Exe.CanExecute += new CanExecuteRoutedEventHandler(cmdBind_Exe_CanExecute);
            this.CommandBindings.Add(cmdBind_Exe);

            MenuItem copy = new MenuItem();
            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            img.Source = ImageConverter.ConvertImage("copy.bmp");
            img.Width = 18;
            img.Height = 18;
            copy.Icon = img;
            copy.Command = ApplicationCommands.Copy;
            cm.Items.Add(copy);

            this.ContextMenu = cm;
            
        }
        /// <summary>
        /// Lets subclasses append items after the Copy entry; a null item is ignored and a menu is
        /// created if none exists.
        /// </summary>
        protected void AddContextMenuItem(MenuItem menuItem)
        {
            if (menuItem == null) return;

            if (this.ContextMenu == null)
                this.ContextMenu = new ContextMenu();
            
            this.ContextMenu.Items.Add(menuItem);
        }

        protected string LastTextContent
        {
            get
            {
                return mLastTextContent;
            }
        }

        private void cmdBind_Exe_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy is available only when the last right-click captured some text.
            e.CanExecute = !string.IsNullOrEmpty(LastTextContent);
            e.Handled = true;
        }

        private void cmdBind_Exe_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Trace.WriteLine("cmdBind_Exe_Executed");

            if (!string.IsNullOrEmpty(LastTextContent))
                Clipboard.SetText(LastTextContent);

            e.Handled = true;
        }

        #endregion

        #region State Info

        /// <summary>
        /// Serialises layout and sort as name,index,width entries joined by ';', then ':' with the
        /// sort name and asc or desc. E.g. columns A (width 100) and B (width 50.5) sorted on B
        /// descending give A,0,100;B,1,50.5:B,desc. Returns empty when there is no View; a non-grid
        /// view can still yield just the sort part.
        /// </summary>
        public string GetStateAsString()
        {
            if (View == null) return string.Empty;

            StringBuilder sb = new StringBuilder();

            //Column Size
            if (View != null && View is GridView)
            {
                GridView gridInfo = View as GridView;
                string colName;
                int colOrder;
                double actWidth;
                foreach (GridViewColumn col in gridInfo.Columns)
                {
                    if (col != null)
                    {
                        colName = ListViewUtil.GetName(col);
                        // A Name explicitly set to null is written as an empty name, which
                        // SetStateFromString never matches.
                        if (colName == null) colName = string.Empty;

                        // The saved position is the column's current index in the grid.
                        colOrder = gridInfo.Columns.IndexOf(col);
                        actWidth = col.ActualWidth;

                        if (sb.Length > 0)
                            sb.Append(';');
                        sb.Append(string.Format("{0},{1},{2}", colName, colOrder, actWidth));
                    }
                }
            }

            //Sorter
            string sortColName;
            ListSortDirection sortDir;
            GetSorting(out sortColName, out sortDir);
            if (!string.IsNullOrEmpty(sortColName))
                sb.Append(string.Format(":{0},{1}", sortColName, sortDir == ListSortDirection.Ascending ? "asc" : "desc"));
            
            return sb.ToString();
        }

        /// <summary>
        /// Reverses GetStateAsString: columns are taken out of the grid, matched to entries by
        /// Name, given the saved width and re-added in saved order, then the sort is applied. Empty
        /// input, or a View that is not a GridView, leaves everything unchanged.
        /// </summary>
        public void SetStateFromString(string state)
        {
            if (string.IsNullOrEmpty(state)) return;
            
            if (View != null && View is GridView)
            {
                //Use the state
                #region read states

                GridView gridView = View as GridView;

                // unorderedColumns keeps the original order as a fallback; orderedColumns is keyed
                // by saved position, so iterating its keys yields ascending order.
                SortedDictionary<int, GridViewColumn> unorderedColumns = new SortedDictionary<int, GridViewColumn>();
                SortedDictionary<int, GridViewColumn> orderedColumns   = new SortedDictionary<int, GridViewColumn>();
                List<GridViewColumn> tmp = gridView.Columns.ToList();
                for (int i = 0; i < tmp.Count; i++) unorderedColumns.Add(i, tmp[i]);
                // The grid is emptied here; only columns re-added below remain in it.
                gridView.Columns.Clear();

                string temp;
                int tmpInt;
                double tmpDouble;

                //Set the state
                string[] pair = landaRex.StringUtil.SeperateString(state, ':');
                string str1 = pair != null && pair.Length > 0 ? pair[0] : string.Empty;
                string str2 = pair != null && pair.Length > 1 ? pair[1] : string.Empty;

                string [] dim = landaRex.StringUtil.SeperateString(str1, ';');
                if (dim != null && dim.Length > 0)
                {
                    string[] entry;
                    string colName;
                    int colOrder;
                    double actWidth;

                    GridViewColumn col;

                    foreach (string dimstr in dim) if (!string.IsNullOrEmpty(dimstr))
                    {
                        entry = landaRex.StringUtil.SeperateString(dimstr, ',');
                        if (entry != null && entry.Length > 0)
                        {
                            temp    = entry.Length > 0 ? entry[0] : string.Empty; colName = !string.IsNullOrEmpty(temp)  ? temp : string.Empty;
                            // A missing or unparsable order becomes 0, and the same holds for the
                            // width on the next line.
                            temp    = entry.Length > 1 ? entry[1] : string.Empty; colOrder = (!string.IsNullOrEmpty(temp) && int.TryParse(temp, out tmpInt))? tmpInt : 0;
                            temp    = entry.Length > 2 ? entry[2] : string.Empty; actWidth = (!string.IsNullOrEmpty(temp) && double.TryParse(temp, out tmpDouble))? tmpDouble : 0;

                            //Find the correcp column
                            col = null;
                            if (tmp != null && tmp.Count > 0)
                            {
                                string curColName;
                                // Matching runs against the saved copy, since the grid itself is
                                // empty now; entries with empty names never match.
                                foreach (GridViewColumn c in tmp) if (c != null)
                                {
                                    curColName = ListViewUtil.GetName(c);
                                    if (!string.IsNullOrEmpty(curColName) && colName == curColName)
                                    {
                                        col = c;
                                        break;
                                    }
                                }
                            }

                            //Set the column size and order
                            if (col != null)
                            {
                                col.Width = actWidth;

                                int processOrder = colOrder;
                                // Duplicate positions move to the next free key, e.g. two entries
                                // saved at 1 land at keys 1 and 2, in the order they appear.
                                while (orderedColumns.ContainsKey(processOrder))
                                    processOrder += 1;
                                orderedColumns.Add(processOrder, col);
                            }
                        }
                    }
                }

                // If no entry matched any column, the original order is restored; otherwise
                // columns not named in the state are left out of the grid.
                if (orderedColumns == null || orderedColumns.Count == 0)
                    orderedColumns = unorderedColumns;

                GridViewColumn tmpCol = null;
                foreach (int tmpN in orderedColumns.Keys)
                    if (orderedColumns.TryGetValue(tmpN, out tmpCol) && tmpCol != null)
                        gridView.Columns.Add(tmpCol);

                string[] entrySort = landaRex.StringUtil.SeperateString(str2, ',');
                temp = entrySort != null && entrySort.Length > 0 ? entrySort[0] : string.Empty; string sortColName = !string.IsNullOrEmpty(temp) ? temp : string.Empty;
                temp = entrySort != null && entrySort.Length > 1 ? entrySort[1] : string.Empty; string sortStr     = !string.IsNullOrEmpty(temp) ? temp : string.Empty;
                // Any direction text other than asc means Descending; an empty sort name makes
                // SetSorting return at once, leaving the existing sort as it is.
                SetSorting(sortColName, sortStr == "asc" ? ListSortDirection.Ascending : ListSortDirection.Descending);
                #endregion
            }
        }

        #endregion

    }

    /// <summary>
    /// Holds the Name attached property that identifies GridView columns for sorting and state
    /// strings; an unset Name reads as an empty string.
    /// </summary>
    public class ListViewUtil
    {
        #region Name
        /// <summary>
        /// Name Attached Property
        /// </summary>
        public static readonly DependencyProperty NameProperty =
            DependencyProperty.RegisterAttached(
            "Name",
            typeof(string),
            typeof(ListViewUtil),
            new UIPropertyMetadata("")
        );

        /// <summary>
        /// Gets the Name property.
        /// </summary>
        public static string GetName(DependencyObject obj)
        {
            return (string)obj.GetValue(NameProperty);
        }

        /// <summary>
        /// Sets the Name property.
        /// </summary>
        public static void SetName(DependencyObject obj, string value)
        {
            obj.SetValue(NameProperty, value);
        }
        #endregion
    }
}

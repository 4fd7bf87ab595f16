using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using valneVex.Windows.Panels;
using landaRex;

namespace valneVex.Components
{
	/// <summary>
	/// Supports sorting column grid with an icon.
	///
	/// Note: subsitute ListView with SortableListView for sortable column grids
	/// </summary>
	public partial class CustomListView : ListView
	{
		public CustomListView()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
			
			InitializeListView();
        }

		private void InitializeListView()
		{
			// Double buffering keeps the owner-drawn rows from flickering.
			this.SetStyle((ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer), true);
			this.DoubleBuffered = true;

			this.View = System.Windows.Forms.View.Details;
			this.CheckBoxes = true;
			this.FullRowSelect = true;
			this.AllowColumnReorder = false;
			this.MultiSelect = true;

			this.Layout += new LayoutEventHandler(CustomListView_Layout);
			this.ColumnWidthChanged += new ColumnWidthChangedEventHandler(CustomListView_ColumnWidthChanged);
			this.ColumnWidthChanging += new ColumnWidthChangingEventHandler(CustomListView_ColumnWidthChanging);
			this.ColumnClick += new ColumnClickEventHandler(CustomListView_ColumnClick);
			this.ItemCheck += new ItemCheckEventHandler(CustomListView_ItemCheck);
			
			this.listViewSorter = new ColumnSorter();
			this.ListViewItemSorter = listViewSorter;

			// Owner draw is only used to add the separator line; all cells are still drawn by
			// default.
			this.OwnerDraw = true;
			this.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(CustomListView_DrawColumnHeader);
			this.DrawItem += new DrawListViewItemEventHandler(CustomListView_DrawItem);
			this.DrawSubItem += new DrawListViewSubItemEventHandler(CustomListView_DrawSubItem);
		}

		/// <summary>
		/// Deliberately empty so the base resize handling is skipped; column fitting happens in
		/// SetBoundsCore.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
		}

		/// <summary>
		/// Columns shrink before the bounds change and grow after it, so they never exceed the
		/// visible width during the change.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			ResizeColumns(width, true);
			base.SetBoundsCore(x, y, width, height, specified);
			ResizeColumns(width, false);
		}

		private void ResizeColumns(int controlWidth, bool ifShrinking)
		{		
			// Skipped while the user drags a column divider, so the drag is not undone.
			if (Columns.Count < 1 || this.Parent == null || mBuildModeColumnWidthChanging.IsInBuildMode)
				return;

			// Outer minus client width, e.g. width 200 and client 183 leaves 17 for the scroll bar
			// and border.
			int scrollBarWidth = Width - ClientSize.Width;
			int actualControlWidth = controlWidth - scrollBarWidth;
			
			if(GetColumnsWidth() >= actualControlWidth && ifShrinking)
				ListViewResize(false, actualControlWidth);
			
			if(GetColumnsWidth() < actualControlWidth && !ifShrinking)
				ListViewResize(false, actualControlWidth);
		}

		private int GetColumnsWidth()
		{
			int columnsWidth = 0;
			foreach (ColumnHeader col in Columns)
			{
				if(col != null)
					columnsWidth += col.Width;
			}

			return columnsWidth;
		}

		/// <summary>
		/// Initializes list column so as to make it fit the control, and sorts it with the first column.
		///
		/// Note: columns that are not suppose to be sortable, should have the Tag of their column header
		/// (column.Tag) set to false. Else, set to true.
		/// </summary>
		public void InitializeColumnWidth()
		{
			// Columns get uniform widths first, then the initial sort is applied.
			ListViewResize(true);

			bool bSortable = this.EnableSorting;
			if (!bSortable)
				return;

			int columnIndex = 0;
			if (this.Columns.Count > 0 && this.EnableSorting)
			{
				// Build mode makes ListViewResize return at once while the columns are scanned.
				using (mBuildModeUtil = BuildModeUtil.Start())
				{
					//initialize with first column in order it appears on the grid
					foreach (ColumnHeader col in this.Columns)
					{
						if (col != null && col.Tag != null)
						{
							// A non-null Tag must be a bool; any other type throws here.
							bSortable = (bool)col.Tag;

							if (bSortable)
							{
								columnIndex = col.Index;
								break;
							}
						}
					}
				}
			}

			// Columns with a null Tag are passed over; if no column has a Tag, column 0 is sorted;
			// if the last tagged column seen is false, no initial sort is set.
			if (bSortable)
			{
				this.SetSortIcon(columnIndex, SortOrder.Ascending);

				this.listViewSorter.ColumnIndex = columnIndex;
				Sort();
			}
		}

		private void CustomListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
		{
			// The flag stays set for the whole drag, so Layout and ResizeColumns skip and
			// ListViewResize only adjusts the last column.
			mBuildModeColumnWidthChanging.IsInBuildMode = true;

			ListViewResize(false);
		}

		private void CustomListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			ListViewResize(false);
			
			// Cleared after the final resize so normal fitting resumes.
			mBuildModeColumnWidthChanging.IsInBuildMode = false;
		}

		private void CustomListView_Layout(object sender, LayoutEventArgs e)
		{
			//+1/-1 : force layout resize
			if (mBuildModeColumnWidthChanging.IsInBuildMode)
				return;

			// Nudging the width forces SetBoundsCore to run its column fitting.
			this.Width += 1;
			this.Width -= 1;
		
			ListViewResize(false);
		}

		/// <summary>
		/// Returns a build mode utility object that can marked as in build mode.
		/// </summary>
		/// <returns></returns>
		public BuildModeUtil StartBuildMode()
		{
			return mBuildModeUtil = BuildModeUtil.Start();
		}

		/// <summary>
		/// Resize columns to fit control.
		/// </summary>
		/// <param name="sameWidth">Resize all columns to the same width if true</param>
		public void ListViewResize(bool sameWidth)
		{
			ListViewResize(sameWidth, ClientRectangle.Width);
		}

		/// <summary>
		/// Resize columns to fit control.
		/// </summary>
		/// <param name="sameWidth">Resize all columns to the same width if true</param>
		/// <param name="controlWidth">Width of control</param>
		public void ListViewResize(bool sameWidth, int controlWidth)
		{			
			// Changing column widths raises more layout events; this guard stops the re-entry.
			if (mBuildModeUtil.IsInBuildMode)
				return;
			
			using (mBuildModeUtil = BuildModeUtil.Start())
			{
				float totalWidth = 0.0f;
				foreach (ColumnHeader col in this.Columns)
				{
					if(col != null)
						totalWidth += col.Width;
				}

                int columnWidth = controlWidth;

                int totalColumnWidth = 0;
				foreach (ColumnHeader col in this.Columns)
				{
					if (col != null)
					{
                        if (!mBuildModeColumnWidthChanging.IsInBuildMode)
						{
							if (sameWidth)
							{
								// Integer division, e.g. 500 across 3 columns gives 166 each with
								// 2 pixels left over.
								col.Width = columnWidth / Columns.Count;
							}
							else
							{
								// Widths keep their proportions, e.g. columns of 100 and 300 in an
								// 800 wide control become 200 and 600.
								float multiplierForColumnWidth = (float)col.Width / totalWidth;
								col.Width = (int) ((float)columnWidth * multiplierForColumnWidth);
							}
						  
						}
                        else if (col.Index == Columns.Count - 1)
						{
							col.Width = columnWidth - totalColumnWidth;
						}
						else
						{
                            totalColumnWidth += col.Width;
						}
					}
				}		
			}
		}

        /// <summary>
        /// The header is approximated by the menu height, plus 17 pixels for each row.
        /// </summary>
        public int GetRowHeight(int numItems)
        {
            int menuHeight = SystemInformation.MenuHeight;
            int rowHeight = GetDefaultRowHeight();
            return menuHeight + (numItems * rowHeight);
        }

        private int GetDefaultRowHeight()
        {
            return 17;
        }

		/// <summary>
		/// Selects all list items
		/// </summary>
		protected void SelectAllDefaultListItems()
		{
			foreach (ListViewItem item in this.Items)
			{
				item.Selected = true;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// CTRL + A == SELECT ALL LIST ITEMS
			if (keyData == (Keys.A | Keys.Control) && this.Enabled && this.Focused)
			{
				SelectAllDefaultListItems();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void CustomListView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
		}

		private void CustomListView_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			e.DrawDefault = true;

			// A line is drawn just above the first item that follows a special item, separating it
			// from the rest.
			if(e.Item.Index > 0
				&& ColumnSorter.IsSpecialItem(this.Items[e.Item.Index - 1]))
			{
				using (SolidBrush brush = new SolidBrush(Color.LightGray))
				{
					using (Pen pen = new Pen(brush, 1.0f))
					{
						e.Graphics.DrawLine(
							pen,
							new Point(e.Bounds.X, e.Bounds.Y - 1),
							new Point(e.Bounds.X + e.Bounds.Width, e.Bounds.Y - 1));
					}
				}
			}
		}

		private void CustomListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			e.DrawDefault = true;
		}

		public bool EnableSorting
		{
			get
			{
				return this.enableSorting;
			}
			set
			{
				this.enableSorting = value;

				if (this.enableSorting)
				{
					this.HeaderStyle = ColumnHeaderStyle.Clickable;
					this.ListViewItemSorter = this.listViewSorter;
				}
				else
				{
					this.HeaderStyle = ColumnHeaderStyle.Nonclickable;
					// Removing the sorter stops automatic sorting as well as disabling header
					// clicks.
					this.ListViewItemSorter = null;
				}
			}
		}

		private void CustomListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (!EnableSorting)
				return;

			if (e.Column >= this.Columns.Count || this.Columns[e.Column] == null)
				return;
			
			//each column determines whether it want to be sortable or not by using the Tag field of the column header
			if (this.Columns[e.Column].Tag != null)
			{
				bool bSortable = (bool)this.Columns[e.Column].Tag;
				if (!bSortable)
					return;
			}

			// Clicking the sorted column again flips the order; a new column keeps the current
			// order.
			if (listViewSorter.ColumnIndex == e.Column)
			{
				listViewSorter.FlipOrder();
			}

			listViewSorter.ColumnIndex = e.Column;

			this.SetSortIcon(listViewSorter.ColumnIndex, listViewSorter.SortOrder);

			this.Sort();
		}

		public void SetEnabled(bool enable)
		{
			landaRex.ControlUtil.SetEnableDefaultColors(this, enable);

			ReadOnly = !enable;
		}


		public bool ReadOnly
		{
			get { return this.mReadOnly; }
			set { this.mReadOnly = value; }
		}

		public bool UserCheck
		{
			get { return this.mUserCheck; }
			set { this.mUserCheck = value; }
		}

		public BuildModeUtil BuildModeFromParent
		{
			get { return mBuildModeFromParent; }
			set { mBuildModeFromParent = value; }
		}

		private void CustomListView_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			//undo checkbox state change if read-only
			if (ReadOnly && UserCheck)
				e.NewValue = e.CurrentValue;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		private BuildModeUtil mBuildModeColumnWidthChanging = new BuildModeUtil();
		private BuildModeUtil mBuildModeUtil = new BuildModeUtil();

		protected ColumnSorter listViewSorter;
		private bool enableSorting = true;
		private bool mReadOnly = false;
		private bool mUserCheck = true;
		protected BuildModeUtil mBuildModeFromParent = null;
		private System.ComponentModel.IContainer components;
	}


	/// <summary>
	/// This class is an implementation of the 'IComparer' interface.
	/// </summary>
	public class ColumnSorter : IComparer
	{
		// Specifies the column to be sorted
		public int mColumnIndex;

		/// <summary>
		/// Gets or sets the number of the column to which to apply the sorting operation.
		/// </summary>
		public int ColumnIndex
		{
			get
			{
				return mColumnIndex;
			}
			set
			{
				mColumnIndex = value;
			}
		}

		/// <summary>
		/// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
		/// </summary>
		public SortOrder SortOrder
		{
			get
			{
				return mSortOrder;
			}
			set
			{
				mSortOrder = value;
			}
		}

		/// <summary>
		/// Sorts or unsorts
		/// </summary>
		public void FlipOrder()
		{
			mSortOrder = (mSortOrder == SortOrder.Descending)
						? SortOrder.Ascending
						: SortOrder.Descending;
		}

		/// <summary>
		/// Sorts strings based on sort order
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		private int CompareString(string a, string b)
		{
			// Descending order swaps the arguments rather than negating the result.
			return (mSortOrder == SortOrder.Ascending) ? String.Compare(a, b) : String.Compare(b, a);
		}

		/// <summary>
		/// Sorts the 'specialItem' above all the other items in the list
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public int Compare(object x, object y)
		{
			ListViewItem a = (ListViewItem) x;
			ListViewItem b = (ListViewItem) y;
			if (a == null || b == null)
				return 0;

			// A special item always sorts first, whatever the sort order.
			if(IsSpecialItem(a))
				return -1;

			if(IsSpecialItem(b))
				return 1;

			//compare the strings in the two columns
			int ret = CompareString(a.SubItems[mColumnIndex].Text, b.SubItems[mColumnIndex].Text);
			if (ret == 0)
			{
				//if the strings are equal, compare all remaining subitems
				int col = (mColumnIndex != 0) ? 0 : 1;
				while (ret == 0  && col < a.SubItems.Count)
				{
					ret = CompareString(a.SubItems[col].Text, b.SubItems[col].Text);
					col++;

					if (col == mColumnIndex)
						col++;
				}
			}
			return ret;
		}

		public static bool IsSpecialItem(ListViewItem lvItem)
		{
			if (lvItem == null)
				return false;

			if(lvItem.Tag == null)
				return false;

			if(lvItem.Tag is RelationItem)
			{
				RelationItem relItem = lvItem.Tag as RelationItem;
				// A special item is a RelationItem whose RelationObject is null.
				if(relItem != null && relItem.RelationObject == null)
					return true;
			}

			return false;
		}

		// Sort order of the list view ('ascending' or 'descending').
		private SortOrder mSortOrder = SortOrder.Ascending;
	}
}

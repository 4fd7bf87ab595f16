using System;
using System.Collections.Generic;
using System.Windows.Forms;
using valneVex;
using System.Drawing;
using landaRex;

namespace valneVex.Windows.Panels
{
	/// <summary>
	/// GenericListViewPanel
	/// </summary>
	public partial class GenericListViewPanel : UserControl
	{

		/// <summary>
		/// PanelHeightChangedEventHandler
		/// </summary>
		public delegate void PanelHeightChangedEventHandler();

		/// <summary>
		/// PanelHeightChangedEvent
		/// </summary>
		public event PanelHeightChangedEventHandler PanelHeightChangedEvent;

		/// <summary>
		/// AddItemEventHandler
		/// </summary>
		public delegate void AddItemEventHandler();

		/// <summary>
		/// AddItemEvent
		/// </summary>
		public event AddItemEventHandler AddItemEvent;

		/// <summary>
		/// active
		/// </summary>
		protected bool active;

		/// <summary>
		/// addImmediately
		/// </summary>
		protected bool addImmediately;

		/// <summary>
		/// visibleRows
		/// </summary>
		protected int visibleRows = 4;


		/// <summary>
		/// Constructor
		/// </summary>
		public GenericListViewPanel()
		{
			InitializeComponent();

			// Must run after InitializeComponent, which creates listViewData.
			InitializeListView();

			datasets = new List<object>();
		}

		/// <summary>
		/// Initialize the current istView for some 'special' event actions.
		/// </summary>
		private void InitializeListView()
		{
			if (listViewData == null) return;

			//** code sample to get doubleBuffered - Credit: http://stackoverflow.com/questions/442817/c-sharp-flickering-listview-on-update
			typeof(ListView).InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, listViewData, new object[] { true });

			// Columns are only shown in Details view.
			listViewData.View = View.Details;
			listViewData.CheckBoxes = false;
			listViewData.FullRowSelect = true;
			listViewData.Resize += listViewData_Resize;
			
		}

		/// <summary>
		/// Gets called when the data-listView resizes and then resizes its columns for better presentation. See ListViewColumnResize(); for more information.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"> EventArgs</param>
		private void listViewData_Resize(object sender, EventArgs e)
		{
			ListViewDataResize();
		}

		/// <summary>
		/// Public function to resize the datalistView contents in a statistically way for clearer looks. If there is a need to resize the listView, this can be perfomed in another control too.
		/// </summary>
		public void ListViewDataResize()
		{
			if (listViewData == null) return;  //'Sanity test

			int width = listViewData.Width;

			// Rough pixel height of the list content: one menu height for the header plus one
			// tool-window caption height per item. For example, with 20 and 18 px and 5 items,
			// that is 20 + 18 * 5 = 110 px.
			int n_rows = SystemInformation.MenuHeight + SystemInformation.ToolWindowCaptionHeight * listViewData.Items.Count;

			//adjust width with respect to scrollbar visibility, otherwise the listview columns will be falsified wide and cause an unneeded right sroll.
			//in fact the correct way would be to measure the width usage of the strings and adjust the columnwidth in order to the strings (but this makes them still overflowing...)
			if (listViewData.Height < n_rows) //-> horizontal scrollbar visible
			{
				// When the estimated content is taller than the list, a vertical scrollbar takes
				// width from the columns.
				width -= SystemInformation.VerticalScrollBarWidth;
			}

			//Increase factor for the width to get a more steady look -> to visibly increments of the column width the uneven column count and fewer width only leads to a single one-step-column-adjustment. This looks weird.
			//in fact the root problem is the measurement of the string width versus the column resizement.
			int lw_fixer = 1;
			if (listViewData.Columns.Count == 1)
			{
				lw_fixer = 4;
			}

			if (listViewData.Columns != null)
			{
				foreach (ColumnHeader item in listViewData.Columns)
				{
					if (item != null)
					{                                              //sub offsets (horizontal scrollbar/ column count)             
						// Integer division. With a width of 400 and 3 columns, each column gets
						// 400 / 3 - 3 - 1 = 129. With 1 column, it gets 400 - 1 - 4 = 395. With no
						// columns the loop body never runs, so the division is never reached.
						item.Width = (width / listViewData.Columns.Count) - listViewData.Columns.Count - lw_fixer;
					}
				}
			}
		}

		/// <summary>
		/// Returns the panel height for this specific 
		/// </summary>
		/// <returns></returns>
		public int GetPanelHeight()
		{
			if (this.active)
			{
				// Each visible row adds the font height plus 4 px. A 13 px font with 4 rows adds
				// 68 px.
				int additionalRowheights = ((listViewData != null) ? listViewData.Font.Height + 4 : 0);
				return (int)(ControlUtil.GetControlAbsoluteHeight(this, false) + (additionalRowheights) * visibleRows);
			}
			// When collapsed, only the table's own height counts.
			return (int)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContent);
		}
		/// <summary>
		/// Returns the panel height for this specific 
		/// </summary>
		/// <param name="rows">rows</param>
		/// <returns>int</returns>
		public int GetPanelHeight(int rows)
		{
			// The row count is stored, so later calls without an argument keep using it.
			visibleRows = rows;
			return GetPanelHeight();
		}

		/// <summary>
		/// Active
		/// </summary>
		public bool Active
		{
			get
			{
				return active;
			}
			set
			{
				active = value;

				if (radioButtonShow != null)
				{
					radioButtonShow.Checked = active;
				}
				if (active)
				{
					// Row 1 holds the data group box. Collapsing it leaves only the 32 px toggle
					// row.
					ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelContent, 1, 100, true);
					if (CustomTableLayoutPanelContent != null &&
						CustomTableLayoutPanelContent.RowStyles != null &&
						CustomTableLayoutPanelContent.RowStyles.Count >= 1)
					{
						CustomTableLayoutPanelContent.RowStyles[1] = new RowStyle(SizeType.Percent, 100);
					}
				}
				else
				{
					ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelContent, 1, 0, false);
				}
				// Raised on every set, even when the value is unchanged, so the host always
				// re-lays out.
				if (PanelHeightChangedEvent != null)
				{
					PanelHeightChangedEvent();
				}
			}
		}

		/// <summary>
		/// radioButtonShow_Click
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		protected void radioButtonShow_Click(object sender, EventArgs e)
		{
			// A RadioButton cannot be unchecked by clicking it, so the click flips the state here
			// and the Active setter writes Checked back.
			this.Active = !active;
		}

		//** CheckBox

		/// <summary>
		/// AddImmediately
		/// </summary>
		public bool AddImmediately
		{
			get { return addImmediately; }
			set
			{
				// Setting Checked below raises CheckedChanged, which calls this setter again. The
				// second pass writes the same value, so no further event is raised and the
				// recursion stops.
				addImmediately = value;
				if (buttonAdd != null) buttonAdd.SuspendLayout();
				if (checkBoxAddImmediatley != null) checkBoxAddImmediatley.SuspendLayout();
				// While records are added immediately, the add button is disabled.
				if (buttonAdd != null) buttonAdd.Enabled = !addImmediately;
				if (checkBoxAddImmediatley != null) checkBoxAddImmediatley.Checked = addImmediately;
				if (buttonAdd != null) buttonAdd.ResumeLayout(false);
				if (checkBoxAddImmediatley != null) checkBoxAddImmediatley.ResumeLayout(false);
			}
		}

		/// <summary>
		/// buttonAdd_Click
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		protected void buttonAdd_Click(object sender, EventArgs e)
		{
			if (AddItemEvent != null)
			{
				AddItemEvent();
			}
		}

		/// <summary>
		/// checkBoxAddImmediatley_CheckedChanged
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		protected void checkBoxAddImmediatley_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxAddImmediatley != null)
			{
				this.AddImmediately = checkBoxAddImmediatley.Checked;
			}
		}

		/// <summary>
		/// Dataset
		/// </summary>
		protected List<object> datasets;

		/// <summary>
		/// AddColumn
		/// </summary>
		/// <param name="key">string</param>
		/// <param name="name">string</param>
		protected virtual void AddColumn(string key, string name)
		{
			if (listViewData != null && listViewData.Columns != null)
			{
				listViewData.Columns.Add(key, name);
			}
		}

		/// <summary>
		/// AddDataSet
		/// </summary>
		/// <param name="obj">object</param>
		public virtual void AddDataSet(object obj)
		{
			if (datasets != null)
			{
				datasets.Add(obj);
				// UpdateList does nothing here, and subclasses redraw the list. Null entries are
				// accepted but make HasValidDatasets return false.
				this.UpdateList();
			}
		}
		/// <summary>
		/// GetDatasets
		/// </summary>
		/// <returns></returns>
		public List<object> GetDatasets()
		{
			// Returns the live list rather than a copy. Changes made through it skip UpdateList.
			return datasets;
		}

		/// <summary>
		/// HasValidDatasets
		/// </summary>
		/// <returns>bool</returns>
		public bool HasValidDatasets()
		{
			// An empty list counts as invalid, and a single null entry invalidates the whole set.
			if (datasets == null ||
				datasets.Count == 0) return false;

			foreach (object tmp in datasets)
			{
				if (tmp == null) return false;
			}
			return true;
		}

		/// <summary>
		/// UpdateList
		/// </summary>
		protected virtual void UpdateList() { }

		/// <summary>
		/// SetText_ShowButton
		/// </summary>
		/// <param name="text">string</param>
		protected void SetText_ShowButton(string text)
		{
			if (radioButtonShow != null)
			{
				radioButtonShow.Text = text;
			}
		}

		/// <summary>
		/// SetText_AddButton
		/// </summary>
		/// <param name="text">string</param>
		protected void SetText_AddButton(string text)
		{
			if (buttonAdd != null)
			{
				buttonAdd.Text = text;
			}
		}

		/// <summary>
		/// SetText_ImmediatelyButton
		/// </summary>
		/// <param name="text">string</param>
		protected void SetText_ImmediatelyButton(string text)
		{
			if (checkBoxAddImmediatley != null)
			{
				checkBoxAddImmediatley.Text = text;
			}
		}

		/// <summary>
		/// FocusAddButton
		/// </summary>
		public void FocusAddButton()
		{
			if (buttonAdd != null)
			{
				if (buttonAdd.CanFocus && !buttonAdd.Focused)
				{
					buttonAdd.Focus();
				}

				if (buttonAdd.CanSelect)
				{
					buttonAdd.Select();
				}
			}
		}

		/// <summary>
		/// ProcessCmdKey
		/// </summary>
		/// <param name="msg">Message</param>
		/// <param name="keyData">Keys</param>
		/// <returns>bool</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Enter on the focused add button raises AddItemEvent directly. Returning true stops
			// further processing of the key.
			if (keyData == Keys.Return &&
				buttonAdd != null && buttonAdd.Focused)
			{
				// The handler ignores both arguments, so null is passed.
				this.buttonAdd_Click(null, null);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing">bool</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

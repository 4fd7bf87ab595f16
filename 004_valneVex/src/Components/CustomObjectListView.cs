/*
 * Extends ObjectListView with translated context-menu labels, its own column-width fitting and a
 * string form of the saved view state. When free space changes, the resize override either hands
 * off to the base class or, on its first call with uniform width enabled, spreads free space
 * across resizable columns by proportion; every later call stretches or shrinks the rightmost fill
 * column. Both resize methods set isResizeFreeSpaceFillingColumns for their whole run, and the
 * override returns while it is set. SettingEditableObjectListView applies one preset through
 * SetParameters, which can also be applied to any other CustomObjectListView.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Collections.Generic;
using landaRex;
using valneVex.AppLogic;

namespace valneVex.Components
{
	/// <summary>
	/// ObjectListView with custom column resizing and defaults.
	/// </summary>
	public class CustomObjectListView : InterfaceListView.ObjectListView
	{
		public CustomObjectListView()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

            InitializeObjectListView();
		}

        protected void InitializeObjectListView()
        {
            // Of the resize modes, this file tests only NoColumnResize, which turns off all
            // resizing in the override below.
            columResize = ColumnResizeMode.FillFreeSpaceToLastNonfixedColumn;
			ShowCommandMenuOnRightClick = false;
			ShowFilterMenuOnRightClick = false;

			// Each label is looked up by an "OLV_" string ID with English text passed alongside;
			// the '{0}' placeholders are kept in the English text.
			MenuLabelColumns = MultiLanguageUtil.TranslateStringID("OLV_Columns", "Columns");
			MenuLabelGroupBy = MultiLanguageUtil.TranslateStringID("OLV_GroupBy", "Group by '{0}'");
			MenuLabelLockGroupingOn = MultiLanguageUtil.TranslateStringID("OLV_LockGroupingOn", "Lock grouping on '{0}'");
			MenuLabelSelectColumns = MultiLanguageUtil.TranslateStringID("OLV_SelectColumns", "Select Columns...");
			MenuLabelSortAscending = MultiLanguageUtil.TranslateStringID("OLV_SortAscending", "Sort ascending by '{0}'");
			MenuLabelSortDescending = MultiLanguageUtil.TranslateStringID("OLV_SortDescending", "Sort descending by '{0}'");
			MenuLabelTurnOffGroups = MultiLanguageUtil.TranslateStringID("OLV_TurnOffGroups", "Turn off groups");
			MenuLabelUnlockGroupingOn = MultiLanguageUtil.TranslateStringID("OLV_UnlockGroupingOn", "Unlock grouping from '{0}'");
			MenuLabelUnsort = MultiLanguageUtil.TranslateStringID("OLV_Unsort", "Unsort");
        }

        public ColumnResizeMode ColumResize
        {
            get { return columResize; }
            set { columResize = value; }
        }

        public bool InitializeWithUniformColumWidth
        {
            get { return initializeWithUniformColumWidth; }
            set { initializeWithUniformColumWidth = value; }
        }

        /// <summary>
        /// True then resize columns based on its free space propotion property, else resize the last column of the listview to fill the free space.
        /// </summary>
        public bool UseFreeSpaceFilling
        {
            get { return useFreeSpaceFilling; }
            set { useFreeSpaceFilling = value; }
        }

        /// <summary>
        /// The checks run in order: design mode, frozen, no columns and NoColumnResize stop
        /// everything before UseFreeSpaceFilling is even looked at.
        /// </summary>
        protected override void ResizeFreeSpaceFillingColumns(int freeSpace)
        {
            if (DesignMode)
                return;

            if (Frozen)
                return;
            
			if (Columns.Count == 0)
                return;
            
			if (ColumResize == ColumnResizeMode.NoColumnResize)
                return;

            if (UseFreeSpaceFilling)
            {
                base.ResizeFreeSpaceFillingColumns(freeSpace);
                return;
            }
            
			// The flag is set by both resize methods below for their whole run, so a resize
			// started while they set widths returns here.
			if (isResizeFreeSpaceFillingColumns || isUser_HDN_TRACKW)
                return;

            // isFirstCall is cleared before resizing, so uniform sizing runs at most once per
            // instance; every later call goes to last-column filling.
            if (InitializeWithUniformColumWidth && isFirstCall)
            {
                isFirstCall = false;
                ResizeFreeSpaceFillingColumnsUniform(freeSpace);
            }
            else
                ResizeFreeSpaceFillingLastColumn(freeSpace);
        }

		protected void ResizeFreeSpaceFillingLastColumn(int freeSpace)
        {
			try
            {
                BeginUpdate();
                isResizeFreeSpaceFillingColumns = true;

                // The fill column is the FillsFreeLastColumnSpace column with the highest
                // DisplayIndex, i.e. rightmost on screen after any reordering, not last in the
                // Columns collection.
                InterfaceListView.OLVColumn lastColumn = null;
                int totalWidth = 0;
                for (int i = 0; i < Columns.Count; i++)
                {
                    InterfaceListView.OLVColumn col = GetColumn(i);

                    if (col.IsVisible)
                        totalWidth += col.Width;

                    if (col.FillsFreeLastColumnSpace)
                    {
                        if (lastColumn == null || col.DisplayIndex > lastColumn.DisplayIndex)
                            lastColumn = col;
                    }
                }

                // Returning inside try still runs the finally block, so the flag is cleared and
                // EndUpdate balances BeginUpdate.
                if (lastColumn == null)
                    return;

                // Example: Width 500 with a 17-pixel vertical scroll bar gives a target of 479; if
                // visible columns total 400, the fill column grows by 79.
                int allColumnsShouldTakeUpThisMuch = Width - 4;

                if (InterfaceListView.NativeMethods.HasVerticalScrollBar(this))
                    allColumnsShouldTakeUpThisMuch -= SystemInformation.VerticalScrollBarWidth;

                if (totalWidth < allColumnsShouldTakeUpThisMuch)
                    lastColumn.Width += (allColumnsShouldTakeUpThisMuch - totalWidth);
                else
                {
                    // If visible columns total 520 against 479, the fill column shrinks by 41, but
                    // only when the result stays at or above MinimumWidth; otherwise no width
                    // changes and the columns overflow.
                    int newWidth = lastColumn.Width - (totalWidth - allColumnsShouldTakeUpThisMuch);
                    if (newWidth >= lastColumn.MinimumWidth)
                        lastColumn.Width = newWidth;
                }
            }
            finally
            {
                isResizeFreeSpaceFillingColumns = false;
                EndUpdate();
            }
        }

		// Encapsulate it in to a method, so that we can do our own processing!
        protected void ResizeFreeSpaceFillingColumnsUniform(int freeSpace)
        {
            try
            {
                BeginUpdate();
                isResizeFreeSpaceFillingColumns = true;

                int totalProportion = 0;
				List<InterfaceListView.OLVColumn> resizeableColumns = new List<InterfaceListView.OLVColumn>();
                for (int i = 0; i < Columns.Count; i++)
                {
                    InterfaceListView.OLVColumn col = GetColumn(i);
                    // Hidden and fixed-width columns fall to the else branch and have their
                    // current width taken out of the free space; a zero FreeSpaceProportion counts
                    // as 100.
                    if (col.IsVisible && !col.IsFixedWidth)
                    {
                        resizeableColumns.Add(col);
                        int prop = (int) col.FreeSpaceProportion;
                        if (prop == 0)
                            prop = 100;
                        totalProportion += prop;
                    }
                    else
                        freeSpace -= col.Width;
                }
                freeSpace = Math.Max(0, freeSpace);

				List<InterfaceListView.OLVColumn> outsideMinMax = new List<InterfaceListView.OLVColumn>();
				foreach (InterfaceListView.OLVColumn col in resizeableColumns)
                {
                    int proportion = (int)col.FreeSpaceProportion;
                    if (proportion == 0)
                        proportion = 100;
                    // A column keeps this pass's width only when it is clamped to its MinimumWidth
                    // or MaximumWidth; any other column is zeroed here and sized in the second
                    // loop.
                    int newWidth = (freeSpace * proportion) / totalProportion;
                    if (col.MinimumWidth != -1 && newWidth < col.MinimumWidth)
                        newWidth = col.MinimumWidth;
                    else if (col.MaximumWidth != -1 && newWidth > col.MaximumWidth)
                        newWidth = col.MaximumWidth;
                    else
                    {
                        newWidth = 0;
                    }

                    if (newWidth > 0)
                    {
                        col.Width = newWidth;
                        freeSpace -= newWidth;
                        // Clamped columns remove both their width and their proportion, so the
                        // deferred columns share only what remains. Example: 300 free, two columns
                        // at proportion 100, first with MinimumWidth 200: first gets 200, leaving
                        // 100 free and total 100; the second computes 150, is deferred, and gets
                        // 100 below.
                        totalProportion -= proportion;
                    }
                    else
                    {
                        outsideMinMax.Add(col);
                    }
                }

                foreach (InterfaceListView.OLVColumn col in outsideMinMax)
                {
                    int proportion = (int)col.FreeSpaceProportion;
                    if (proportion == 0)
                        proportion = 100;
                    // totalProportion still holds every deferred column's share, so it is above
                    // zero whenever this loop runs; integer division can leave a few pixels
                    // unassigned.
                    col.Width = (freeSpace * proportion) / totalProportion;
                }
            }
            finally
            {
                isResizeFreeSpaceFillingColumns = false;
                EndUpdate();
            }
        }

		public bool AllowSelection
		{
			get { return allowSelection;}
			set { allowSelection = value;}
		}
        
		#region Helper methods

		/// <summary>
		/// Sets the default style of the empty list message of your ObjectListview.
		/// </summary>
		public void InitializeDefaultEmptyListMessageStyle()
		{
            // Only a TextOverlay gets the style; BackColor and Font are taken from the list at
            // call time.
            if (EmptyListMsgOverlay == null)
                return;

            InterfaceListView.TextOverlay textOverlay = EmptyListMsgOverlay as InterfaceListView.TextOverlay;
            if (textOverlay != null)
            {
                textOverlay.TextColor = System.Drawing.Color.Gray;
                textOverlay.BackColor = BackColor;
                textOverlay.BorderWidth = 0.0f;
                textOverlay.Font = Font;
                textOverlay.Alignment = System.Drawing.ContentAlignment.TopCenter;
                textOverlay.Wrap = true;
            }
		}

		public string SaveStateAsString()
		{
			// An empty string stands for "no state", and RestoreStateFromString treats empty or
			// null input as nothing to restore.
			byte[] state = this.SaveState();
			if (state == null || state.Length == 0)
			{
				return String.Empty;
			}
			// The bytes pass through a single-byte encoding before hex encoding, so restoring must
			// use the same code page.
			return StringUtil.EncodeHexCharacters(GetStateEncoding().GetString(state));
		}
		
		public void RestoreStateFromString(String saveState)
		{
			if (saveState == null || saveState.Length == 0)
			{
				return;
			}
			
			// Reverses SaveStateAsString: hex text is decoded to characters, then turned back into
			// bytes with the same encoding choice.
			this.RestoreState(GetStateEncoding().GetBytes(StringUtil.DecodeEncodedHexCharacters(saveState)));
		}

		private static Encoding GetStateEncoding()
		{
			if (Encoding.Default.IsSingleByte)
				return Encoding.Default;
			// ISO-8859-1 maps each of the 256 byte values to one character, so the byte count is
			// kept through the string form.
			return Encoding.GetEncoding("iso-8859-1");
		}

		#endregion
        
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

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


    	#region Private Variables

		protected ColumnResizeMode columResize;
        protected bool initializeWithUniformColumWidth;
        protected bool useFreeSpaceFilling;
        /// <summary>
        /// Stays true until the first uniform resize, which happens only when
        /// InitializeWithUniformColumWidth is set.
        /// </summary>
        protected bool isFirstCall = true;
        protected bool isResizeFreeSpaceFillingColumns;
		private bool allowSelection = true;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion
	}

	/// <summary>
	/// Contains factory methods for common ObjectListView configurations.
	/// </summary>
	public class SettingEditableObjectListView : CustomObjectListView
	{
		public SettingEditableObjectListView()
		{
			// The base constructor has already run InitializeObjectListView, so this preset
			// overrides its values, e.g. ShowCommandMenuOnRightClick goes from false to true.
			SetParameters(this);
		}

		public static void SetParameters(CustomObjectListView olv)
		{
			// Together these make the first free-space resize uniform by proportion and every
			// later one fill the last column, instead of the base class's proportional filling.
			olv.InitializeWithUniformColumWidth = true;
			olv.UseFreeSpaceFilling = false;
			olv.InitializeDefaultEmptyListMessageStyle();
			olv.AdditionalFilter = null;

			olv.AllowColumnReorder = true;
			olv.AllowDrop = false;
			olv.Cursor = System.Windows.Forms.Cursors.Default;
			olv.FullRowSelect = true;
			olv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			olv.HideSelection = false;


			olv.SelectColumnsOnRightClickBehaviour = InterfaceListView.ObjectListView.ColumnSelectBehaviour.Submenu;
			olv.ShowCommandMenuOnRightClick = true;
			olv.ShowGroups = false;
			olv.ShowImagesOnSubItems = true;
			olv.ShowItemToolTips = true;
			olv.UseAlternatingBackColors = false;
			olv.UseCompatibleStateImageBehavior = false;
			olv.UseHotItem = true;
			olv.View = System.Windows.Forms.View.Details;

			olv.CheckBoxes = false;
			olv.OwnerDraw = true;
			
			olv.CellEditActivation = InterfaceListView.ObjectListView.CellEditActivateMode.DoubleClick;
		}
	}
}

/*
 * Shows saved blanks from the model database in a grid and lets the user filter, search, delete
 * and archive them. GetBlanks queries a ModelDatabaseManager with the dialog's filters, builds one
 * row per matching item and stores that item in the row's Tag, which selection, deletion,
 * archiving, height search and hiding read back later. The three public events tell the owner when
 * the selection changes, when a row is double-clicked and when the base class asks for a refill.
 * Column widths, column order and sort settings are loaded at construction and saved again, under
 * the same keys, as the user changes them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sylenix.Utils;
using Sylenix.Dental;


using valneVex;
using valneVex.AppLogic;
using valneVex.Windows.Dialogs;
using landaRex;


using InfoBox;

using System.Collections;

namespace qualaRen.Dialogs.Blank
{
    //**************************************************************************************************

    public class BlankDataGridView: CustomDataGridView
    {
		//---EventHandler-----------
		public delegate void NewBlankSelectedEventHandler( );
		/// <summary>
		/// Raised from the grid's SelectionChanged handler, but not while GetBlanks is rebuilding
		/// the rows. Subscribers usually read SelectedBlank, which is null unless exactly one row
		/// is selected.
		/// </summary>
		public event NewBlankSelectedEventHandler NewBlankSelectedEvent = null;

		public delegate void BlankDblClickedEventHandler( );
		/// <summary>
		/// Raised on a double-click only when the click is not on a column header and at least one
		/// row is selected.
		/// </summary>
		public event BlankDblClickedEventHandler BlankDblClickedEvent = null;

		public delegate void GridUpdateEventHandler( );
		/// <summary>
		/// Raised by the GridUpdate override, which the base class and BuildGridColumns call. It
		/// carries no data, so a subscriber has to refill the grid itself, for example by calling
		/// GetBlanks.
		/// </summary>
		public event GridUpdateEventHandler GridUpdateEvent = null;
		//-------------------------

		
		
		
		
		public BlankDataGridView(bool _filterUsed)
		{
			// -1 is the idle state of the counter that mDataGridView_UserDeletingRow uses to
			// handle one Delete key press as a single deletion.
			mSelectedRowCount = -1;

			// Begin and End bracket the column setup so that width changes made by code are seen
			// as autosizing and are not saved as user widths by mDataGridView_ColumnWidthChanged.
			// Begin returns the previous state so that nested brackets restore it correctly.
			bool oldMsgState = CustomDataGridView.AutomaticSizeChanged.Begin();

			// Key under which the base class stores and loads this grid's column order.
			this.columnOrder = "blank_columns";
			
			
			// The saved column widths must be loaded before BuildGridColumns, because the cell
			// inserts in GetBlanks ask GetSavedColumnWidth whether a width was saved.
			mDictionaryWidth = base.GetDataGridViewColumnWidthDictionary(true);

			
			filterUsed = _filterUsed;
			// Columns must exist before the grid events are hooked below, so building them does
			// not raise the user-width or sort handlers.
			BuildGridColumns();
            
            
			//---EventHandler-----------
			if(null != mDataGridView)
			{
				// These handlers are detached again in Dispose with new delegates of the same
				// target and method, which delegate equality lets -= match.
				mDataGridView.SelectionChanged += new System.EventHandler (this.mDataGridView_SelectionChanged);
				mDataGridView.DoubleClick += new System.EventHandler (this.mDataGridView_DoubleClick);
				mDataGridView.SizeChanged += new System.EventHandler(this.mDataGridView_SizeChanged);
				mDataGridView.MouseDown +=  new System.Windows.Forms.MouseEventHandler(this.mDataGridView_MouseDown);
				mDataGridView.Sorted += new System.EventHandler(this.mDataGridView_Sorted);
				mDataGridView.UserDeletingRow +=new System.Windows.Forms.DataGridViewRowCancelEventHandler(mDataGridView_UserDeletingRow);
				//--- To get another column order -------------------------------------
				mDataGridView.ColumnWidthChanged += new DataGridViewColumnEventHandler(mDataGridView_ColumnWidthChanged);
				//--- As soon the user is clicking on a column header, adjust the context menu position
				//-------
				mDataGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(mDataGridView_ColumnHeaderMouseClick);
			}
			//--------------------------------------

			CustomDataGridView.AutomaticSizeChanged.End(oldMsgState);

        }

		
		//******************************************************************************
		public Sylenix.Dental.ModelDatabaseManagerItem SelectedBlank
        {
			get
			{
				// A multi-row selection returns null as well, so callers that need one blank never
				// act on an arbitrary row of a group.
				if( (0 == mDataGridView.SelectedRows.Count) 
                    || 
                    (mDataGridView.SelectedRows.Count>1)    )
                {
					return null;
				}
				else
                {
                    // The cast with "as" returns null when a row's Tag is not a
                    // ModelDatabaseManagerItem. Otherwise the Tag is the item that GetBlanks
                    // stored for that row.
                    Sylenix.Dental.ModelDatabaseManagerItem result = mDataGridView.SelectedRows[0].Tag as Sylenix.Dental.ModelDatabaseManagerItem;
					return result;
				}
			}
		}


		

		//******************************************************************************
        private void BuildGridColumns()
        {
			// Nested inside the constructor's bracket; End restores the state that Begin returns
			// here.
			bool oldMsgState = CustomDataGridView.AutomaticSizeChanged.Begin();

			//--------- First of all add the columns of the datagridview. These columns are present even
			//          when no models are available in the database.
			AddColumn("savedBlanks_BlankIDParams_Name", "blank_columnName");
			// Each AddColumn pairs a translation ID for the header with the column name that the
			// rest of the class uses to look the column up. The order here is also the default
			// order repeated in ResetColumnOrderToDefault.
			AddColumn("savedBlanks_BlankIDParams_ExtID", "blank_columnExtID");
			AddColumn("savedBlanks_BlankIDParams_Charge", "blank_columnCharge");
			AddColumn("savedBlanks_DisplayedData_BlankType", "blank_columnBlankType");
			AddColumn("savedBlanks_DisplayedData_Material", "blank_columnMaterial");
			AddColumn("savedBlanks_DisplayedData_Color", "blank_columnColor");
			AddColumn("savedBlanks_DisplayedData_Height", "blank_columnHeight");
			AddColumn("savedBlanks_DisplayedData_Fixture", "blank_columnFixture");
			AddColumn("savedBlanks_DisplayedData_Machinetool", "blank_columnMachinetool");

			AddColumn("savedBlanks_FileInfo_TimeStamp", "blank_columnTimeStamp");
			//--- Column '' should be searched as date and not as string --------
			if(true == mDataGridView.Columns.Contains("blank_columnTimeStamp"))
			{
				// Typed as DateTime so that sorting and searching compare dates rather than
				// strings. The cells receive a DateTime from File.GetLastWriteTime in GetBlanks.
				mDataGridView.Columns["blank_columnTimeStamp"].ValueType = typeof(DateTime);
			}
			//--------------------

			AddColumn("savedBlanks_FileInfo_Path", "blank_columnPath");
		
			//---Fill the grid with the data of all models found in the user model database directories
			GridUpdate();

			//--- Load the saved user grid column order------------------------
			SortedDictionary<int, string> defaultOrder=GetDataGridViewColumnOrderDictionary( false );
			// The defaults come from the base dictionary first, and the user's saved order is then
			// applied over them.
			InitializeDataGridViewColumnOrderUserSettings(defaultOrder);
			
			//--- Load the saved sorting setting for the data grid view -------
			string savedSortColumnName=(string)AppGlobals.Instance().GetValue("loadBlankDialogSortingColumnName");
			// These two keys are the ones mDataGridView_Sorted writes, so the last sort the user
			// chose is restored when the dialog opens again.
			string savedSortDirection=(string)AppGlobals.Instance().GetValue("loadBlankDialogSortingType");
			InitializeDataGridViewSorting(savedSortColumnName,savedSortDirection);

			CustomDataGridView.AutomaticSizeChanged.End(oldMsgState);
        }


		//******************************************************************************
        public void GetBlanks(Material materialFilter, BlankType blankTypeFilter, Sylenix.Dental.Color colorFilter, string name, bool heightFilterValid, double minBlankHeight, double maxBlankHeight, bool showEmptyBlanks)
        {
            // Suppresses saving of user widths while InsertDataCellAdjustColumnWidth widens
            // columns to fit the new content.
            bool oldMsgState=CustomDataGridView.AutomaticSizeChanged.Begin();

			ModelDatabaseManager dbManager = new ModelDatabaseManager();
            
			// While the rows are cleared and refilled, each selection change would otherwise raise
			// NewBlankSelectedEvent. The flag is set back to true after the loop and again at the
			// end of the method.
			mAllowSelectionChangedEvent=false;

			// --- 
			ArrayList selectedRecords = new ArrayList();
			// Row indices are recorded before Rows.Clear and handed to ResetSortingSelection once
			// the grid has been refilled.
			foreach (DataGridViewRow row in mDataGridView.Rows)
			{
				if( true==row.Selected )
					selectedRecords.Add( row.Index );
			}
			mDataGridView.Rows.Clear();

			ModelDatabaseManagerItem [] models = null;

			// A null filter means "not selected", so GetAll receives a false flag and does not
			// filter on that property.
			bool materialSelected = materialFilter != null;
			bool blankTypeSelected = blankTypeFilter != null;
			bool colorSelected = colorFilter != null;

			models = dbManager.GetAll(
                materialSelected, materialFilter,
                blankTypeSelected, blankTypeFilter,
                heightFilterValid, minBlankHeight, maxBlankHeight,
                colorSelected, colorFilter);

            // With no models the grid stays empty and no row is selected. The End call and the
            // flag reset below still run.
            if( (models != null)   &&    (models.Length>0) )
			{
				mAllowSelectionChangedEvent=false;
				int idxOfFirstVisibleRow=-1;
				for(int i=0;i<models.Length;i++)
				{
					// An empty name matches every item. Otherwise the name is used as a regular
					// expression pattern against BlankName.
					bool isNameEqual = true;
					if( !name.Equals(string.Empty) )
					{
						isNameEqual = StringUtil.SearchForPattern_RegularExpression(models[i].BlankName, name, true);
					}
					
					if( isNameEqual == true )
					{
						// Despite its name, this flag decides whether the item gets a row. When
						// showEmptyBlanks is false, items with NNestedParts == 0 are skipped; for
						// example, an item with 0 nested parts is listed only when showEmptyBlanks
						// is true.
						bool isEmpty = true;
						if ( showEmptyBlanks == false )
						{
							if( models[i].NNestedParts == 0 )
							{
								isEmpty = false;
							}
						}

						if( isEmpty  == true )
						{
							mDataGridView.Rows.Add();
							
							// The Tag links the row to its database item. SelectedBlank, the
							// delete and archive actions, ClearSearch_Select, SearchBlankHeight
							// and HideBlank all rely on it.
							mDataGridView.Rows[mDataGridView.Rows.Count-1].Tag=models[i];

							if(true==mDataGridView.Columns.Contains("blank_columnMachinetool"))
							{
								String machinetool = models[i].MachinetoolName;
								// The last argument is true only when GetSavedColumnWidth returns
								// -1, so the column is widened to fit its content only when the
								// user has no saved width for it.
								ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "blank_columnMachinetool",  mDataGridView.Rows.Count-1, machinetool ,addWidthContent, maxWidthContent, -1==GetSavedColumnWidth("blank_columnMachinetool") );
							}

							if(true==mDataGridView.Columns.Contains("blank_columnFixture"))
							{
								String fixture = models[i].FixtureName;
								String fixtureInstanceName = models[i].FixtureInstanceName;
								// The instance name is appended in parentheses when it is present;
								// fixture "F1" with instance "A" shows as "F1 (A)".
								if( fixtureInstanceName.Length > 0 )
								{
									fixture = fixture + " (" + fixtureInstanceName + ")";
								}
								ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "blank_columnFixture",  mDataGridView.Rows.Count-1, fixture ,addWidthContent, maxWidthContent, -1==GetSavedColumnWidth("blank_columnFixture") );
							}

							if(true==mDataGridView.Columns.Contains("blank_columnName"))
							{
								ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "blank_columnName",  mDataGridView.Rows.Count-1, models[i].BlankName ,addWidthContent,maxWidthContent, -1==GetSavedColumnWidth("blank_columnName") );
							}

							if(true==mDataGridView.Columns.Contains("blank_columnExtID"))
							{
								ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "blank_columnExtID",  mDataGridView.Rows.Count-1, models[i].BlankExternalId ,addWidthContent, maxWidthContent, -1==GetSavedColumnWidth("blank_columnExtID") );
							}

							if(true==mDataGridView.Columns.Contains("blank_columnCharge"))
							{
								ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "blank_columnCharge",  mDataGridView.Rows.Count-1, models[i].BlankCharge ,addWidthContent, maxWidthContent, -1==GetSavedColumnWidth("blank_columnCharge") );
							}

							if(true==mDataGridView.Columns.Contains("blank_columnBlankType"))
							{
								ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "blank_columnBlankType",  mDataGridView.Rows.Count-1, models[i].BlankTypeName ,addWidthContent, maxWidthContent, -1==GetSavedColumnWidth("blank_columnBlankType") );
							}

							if(true==mDataGridView.Columns.Contains("blank_columnMaterial"))
							{
								ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "blank_columnMaterial",  mDataGridView.Rows.Count-1, models[i].MaterialName ,addWidthContent, maxWidthContent, -1==GetSavedColumnWidth("blank_columnMaterial") );
							}

							if(true==mDataGridView.Columns.Contains("blank_columnColor"))
							{
								// If the top and bottom colours match, one name is shown;
								// otherwise both are shown, for example "White / Blue".
								if( models[i].TopColorName == models[i].BottomColorName )
								{
									ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "blank_columnColor",  mDataGridView.Rows.Count-1, models[i].TopColorName ,addWidthContent, maxWidthContent, 	-1==GetSavedColumnWidth("blank_columnColor")  );
								}
								else
								{
									ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "blank_columnColor",  mDataGridView.Rows.Count-1, models[i].TopColorName + " / " + models[i].BottomColorName ,addWidthContent, maxWidthContent, 	-1==GetSavedColumnWidth("blank_columnColor")  );
								}
							}

							if(true==mDataGridView.Columns.Contains("blank_columnHeight"))
							{
								// The height is stored as text formatted with the application's
								// decimal digit count. SearchBlankHeight converts this text back
								// to a double.
								ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "blank_columnHeight",  mDataGridView.Rows.Count-1, MultiLanguageUtil.FormatDecimalNumber(models[i].BlankHeight, Globals.NrDecimalDigits()) ,addWidthContent, maxWidthContent, -1==GetSavedColumnWidth("blank_columnHeight") );
							}

							// The timestamp is read from the database file's last write time on
							// disk and not from the item. It is inserted without the Contains
							// check used above.
							ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "blank_columnTimeStamp",  mDataGridView.Rows.Count-1, System.IO.File.GetLastWriteTime(models[i].DatabaseFile), addWidthContent, maxWidthContent, -1==GetSavedColumnWidth("blank_columnTimeStamp") );
							ControlUtil.InsertDataCellAdjustColumnWidth(mDataGridView, "blank_columnPath",  mDataGridView.Rows.Count-1, models[i].DatabaseFile, addWidthContent, maxWidthContent, -1==GetSavedColumnWidth("blank_columnPath") );

							if ( (true==models[i].Archived) && (true==mHideArchivedBlanks) )
							{
								// Archived items still get a row but are hidden when
								// mHideArchivedBlanks is set, so ClearSearch_Select can show them
								// again later without a new query.
								mDataGridView.Rows[mDataGridView.Rows.Count-1].Visible = false;
							}
							else if( idxOfFirstVisibleRow == -1 )
							{
								// Records the first row that is shown, so a hidden archived row is
								// never the one selected below.
								idxOfFirstVisibleRow = mDataGridView.Rows.Count-1;
							}
						}
					}
				}
				mAllowSelectionChangedEvent=true;

				// mMaxTextWidth only grows; it becomes the largest width the last column has
				// reached.
				if (mMaxTextWidth < mDataGridView.Columns[mDataGridView.Columns.Count-1].Width)
					mMaxTextWidth = mDataGridView.Columns[mDataGridView.Columns.Count-1].Width;



				// Selecting this row raises SelectionChanged, and because the flag was already set
				// back to true, NewBlankSelectedEvent fires for it.
				if( (idxOfFirstVisibleRow > -1)&&(idxOfFirstVisibleRow<mDataGridView.Rows.Count) )
				{
					// Select the first row of the data grid view which points to a existing part
					mDataGridView.Rows[idxOfFirstVisibleRow].Selected = true;
				}

				// In case it was in sorting mode, reselect the selected row
				// (the selection may get lost otherwise)
				ResetSortingSelection(selectedRecords);
			}

			CustomDataGridView.AutomaticSizeChanged.End(oldMsgState);
			
			// Also needed when no models were found, since the flag was set to false before the
			// query.
			mAllowSelectionChangedEvent=true;
        }
        
		
		
		//******************************************************************************
		//--- Different callback functions from the datagrid view --------------------------
		//--- Selection in datagrid view of dialog has changed
		protected void mDataGridView_SelectionChanged(object obj, System.EventArgs args)
		{
			// False only while GetBlanks is refilling the grid.
			if (false==this.mAllowSelectionChangedEvent) 
				return;

			if( null != NewBlankSelectedEvent )
			{
				NewBlankSelectedEvent(); 
			}
		}

		private void mDataGridView_DoubleClick(object obj, System.EventArgs args)
		{
			// The cursor position is converted for the hit test, because the DoubleClick event
			// carries no coordinates.
			System.Drawing.Point ptMouse = PointToClient(System.Windows.Forms.Cursor.Position);
			DataGridView.HitTestInfo mouseHitInfo = mDataGridView.HitTest(ptMouse.X,ptMouse.Y);

			// A double-click on a header only sorts and does not open a blank.
			if( 
				(false==mouseHitInfo.Type.Equals(DataGridViewHitTestType.ColumnHeader))
				&& (0 < mDataGridView.SelectedRows.Count)
				&&(null != BlankDblClickedEvent)
				)
			{

				BlankDblClickedEvent();
			}
		}
		private void mDataGridView_MouseDown(object sender,MouseEventArgs args)
		{
			if (args.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// A right-click on a row selects that row, so the context menu's delete and
				// archive actions act on the row under the mouse. A click outside the rows gives a
				// negative RowIndex and changes nothing.
				DataGridView.HitTestInfo mouseHitInfo = mDataGridView.HitTest(args.X,args.Y);
				if (0 <= mouseHitInfo.RowIndex)
				{
					mDataGridView.Rows[mouseHitInfo.RowIndex].Selected = true;
				}
			}
		}


		//******************************************************************************
		protected override void OnContextMenuBuild(ContextMenuStrip	 baseCMenu)
		{
			// The two items are kept in fields so that OnContextMenuShown can enable or disable
			// them each time the menu opens.
			if( null != baseCMenu )
			{
				//-------------
				mMenuItemDelete = new ToolStripMenuItem(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_Delete","Delete"),
					valneVex.Globals.GetOverlayBitmap("delete.bmp", true));
				mMenuItemDelete.Click +=new EventHandler(MenuSubItemDelete);
				mMenuItemDelete.Tag = "delete";
				baseCMenu.Items.Add(mMenuItemDelete);

				mMenuItemArchive = new ToolStripMenuItem(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_MoveToArch","Move to archive"),
					valneVex.Globals.GetOverlayBitmap("export.bmp", true));
				mMenuItemArchive.Click +=new EventHandler(MenuSubItemMoveToArchive);
				mMenuItemArchive.Tag = "archive";
				baseCMenu.Items.Add(mMenuItemArchive);
			}
		}


        //******************************************************************************
        protected override void OnContextMenuShown(ContextMenuStrip baseCMenu)
		{
			if( null != mDataGridView )
			{
				if( null != mMenuItemDelete )
				{
					// Enabled only with at least one selected row. MenuSubItemDelete and
					// MenuSubItemMoveToArchive rely on this, since with no selection SelectedBlank
					// is null.
					mMenuItemDelete.Enabled = ( null != mDataGridView.SelectedRows )    &&     (0 < mDataGridView.SelectedRows.Count);
				}
				if( null != mMenuItemArchive )
				{
					mMenuItemArchive.Enabled = ( null != mDataGridView.SelectedRows )    &&     (0 < mDataGridView.SelectedRows.Count);
				}
			}
		}


		private void mDataGridView_Sorted(object sender, EventArgs args)
		{
            // Saves the column name and the lower-case sort order ("ascending" or "descending")
            // under the keys that BuildGridColumns reads at construction.
            Save_DataGridView_Sorting("loadBlankDialogSortingColumnName", mDataGridView.SortedColumn.Name, "loadBlankDialogSortingType", mDataGridView.SortOrder.ToString().ToLowerInvariant());
		}

        //******************************************************************************
        private void MenuSubItemResetColumnWidth(object sender, EventArgs e)
		{
			// Wired into the header context menu built in mDataGridView_ColumnHeaderMouseClick.
			ResetColumnWidthToDefault();
		}

		
        //******************************************************************************
        private void MenuSubItemResetColumnOrder(object sender, EventArgs e)
		{
			// Wired into the header context menu built in mDataGridView_ColumnHeaderMouseClick.
			ResetColumnOrderToDefault();
		}


		//******************************************************************************
		private bool DeleteRow()
		{

			// End is called on both the Yes and the No branch so that the Begin state is always
			// restored.
			bool oldMsgState = CustomDataGridView.AutomaticSizeChanged.Begin();
			//---------
			LocString msg = new LocString("Form_Dialog_LoadBlank_Msg_Delete", string.Format("Delete the blank '{0}' ?", SelectedBlank.BlankName) );
			// Fills the p1 parameter of the translated text. The formatted English text is the
			// fallback used when no translation exists.
			msg.InsertParameter("p1",SelectedBlank.BlankName);
			
			
			LocString caption = new LocString("Msg_Title_Warning","Warning");
			InformationBoxResult deleteMsg = valneVex.Globals.ShowMessageBox( msg.GetString() , new object[] { caption.GetString(), 
				InformationBoxButtons.YesNo,
				InformationBoxIcon.Question });
			
			if(InformationBoxResult.Yes == deleteMsg)
			{
				Sylenix.Dental.ModelDatabaseManager dbMgr = new ModelDatabaseManager();
				// Only the database file is removed here; the caller removes the grid row when
				// this returns true.
				dbMgr.RemoveModelDatabase(SelectedBlank.DatabaseFile);
				
                CustomDataGridView.AutomaticSizeChanged.End(oldMsgState);
				return true;
			}
			else
			{
                CustomDataGridView.AutomaticSizeChanged.End(oldMsgState);
                return false;
			}
			
		}

		
		//******************************************************************************
		private bool DeleteRows()
		{

			bool oldMsgState = CustomDataGridView.AutomaticSizeChanged.Begin();
			//---------
			
			LocString caption = new LocString("Msg_Title_Warning","Warning");
            // One generic question covers all selected blanks, without naming them.
            InformationBoxResult deleteMsg = valneVex.Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_DeleteBlanks", "Delete selected blanks?") ,
                                                        new object[] { caption.GetString(), 
				                                        InformationBoxButtons.YesNo,
				                                        InformationBoxIcon.Question });
			
			if(InformationBoxResult.Yes == deleteMsg)
			{
				Sylenix.Dental.ModelDatabaseManager dbMgr = new ModelDatabaseManager();
				// SelectedRows is not changed inside this loop, so every selected item's file is
				// removed before the caller removes the rows.
				for ( int i = 0; i < mDataGridView.SelectedRows.Count; i++ )
				{
					dbMgr.RemoveModelDatabase( (((ModelDatabaseManagerItem)(mDataGridView.SelectedRows[i].Tag))).DatabaseFile );
				}
				
                CustomDataGridView.AutomaticSizeChanged.End(oldMsgState);
				return true;
			}
			else
			{
                CustomDataGridView.AutomaticSizeChanged.End(oldMsgState);
                return false;
			}
			
		}

	
		//******************************************************************************
        private void MenuSubItemDelete(object sender, EventArgs e)
		{
			// With more than one row selected, the multi-row path is used, because SelectedBlank
			// returns null for a multi-row selection.
			if (mDataGridView.SelectedRows.Count > 1)
			{
				if (DeleteRows())
				{
					// The selected rows are copied first, because removing a row also removes it
					// from SelectedRows, so looping over SelectedRows directly would skip rows.
					List<DataGridViewRow> deletedRows = new List<DataGridViewRow>();
					for (int i = 0; i < mDataGridView.SelectedRows.Count;i++)
					{
						deletedRows.Add(mDataGridView.SelectedRows[i]);
					}
					for (int i = 0; i < deletedRows.Count;i++)
					{
						mDataGridView.Rows.Remove(deletedRows[i]);
					}
				}
			}
			else
			{
				if(DeleteRow())
				{
					mDataGridView.Rows.Remove(mDataGridView.SelectedRows[0]);
				}
			}
			// Reapplies visibility and clears the selection through ClearSearch_Select, so the
			// view is reset after the rows are removed.
			base.ClearSearch();
		}


		 //******************************************************************************
		private void mDataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			// Always cancelled, so the grid never removes rows itself; rows are removed only after
			// the user confirms and the files are gone.
			e.Cancel=true;
			// The grid raises this event once for each selected row. Only the first event, seen
			// while the counter is -1, asks the user and acts on the whole selection; the later
			// events only count down. With 3 rows and the answer No, the counter goes 3, 2, 1, 0
			// over the three events and then back to -1, and the dialog appears once.
			if (mSelectedRowCount == -1)
			{
				mSelectedRowCount = mDataGridView.SelectedRows.Count;
				if (mDataGridView.SelectedRows.Count > 1)
				{
					if (DeleteRows())
					{
						List<DataGridViewRow> deletedRows = new List<DataGridViewRow>();
						for (int i = 0; i < mDataGridView.SelectedRows.Count;i++)
						{
							deletedRows.Add(mDataGridView.SelectedRows[i]);
						}
						for (int i = 0; i < deletedRows.Count;i++)
						{
							mDataGridView.Rows.Remove(deletedRows[i]);
						}
						// The removed rows raise no further events, so this call ends the sequence.
						mSelectedRowCount = 1;
					}
				}
				else
				{
					if(DeleteRow())
					{
						mDataGridView.Rows.Remove(mDataGridView.SelectedRows[0]);
					}
				}
			}
			// For one selected row the counter goes from 1 to 0 and straight back to -1, ready for
			// the next key press.
			mSelectedRowCount--;
			if (mSelectedRowCount == 0)
				mSelectedRowCount = -1;
		}

		
		//******************************************************************************
        private void mDataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if(MouseButtons.Right == e.Button)
			{
				// A separate menu for the header, so the row menu with delete and archive is not
				// shown over a column header.
				ContextMenu cm = new ContextMenu();

				
				cm.MenuItems.Add(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_ResetColumnWidth",
					"Reset width of columns to autosize"),
					new EventHandler(MenuSubItemResetColumnWidth));
				cm.MenuItems.Add(MultiLanguageUtil.TranslateStringID("Form_Dialog_LoadBlank_ResetColumnOrder",
					"Reset order of columns to default"),
					new EventHandler(MenuSubItemResetColumnOrder));
				
				// e.X is relative to the clicked header cell, so the column's offset is added to
				// place the menu under the mouse within this control.
				int ColumnHeaderMousePosition = GetColumnHeaderMousePosition(e.ColumnIndex);
				cm.Show(this, new Point(e.X+ColumnHeaderMousePosition, e.Y));
			}
		}

		//--------------------------------
        private void mDataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
			// ignore any sizing change, if we are currently sizing the colums programmatically
			if( CustomDataGridView.AutomaticSizeChanged.IsInAutosize() )
				return;
			//-----------
			
            String colName = e.Column.Name;
			// Stores the width that the user dragged, under the column name. GetBlanks then keeps
			// this width instead of fitting the column to its content.
			SaveColumnWidth( e.Column.Name, e.Column.Width );
        }


		//******************************************************************************
		protected override void GridUpdate()
		{
			// Does nothing when no owner has subscribed.
			if(null != GridUpdateEvent)
			{
				GridUpdateEvent();
			}
		}

		
		//******************************************************************************
        private void ResetColumnOrderToDefault()
		{
			// Same names and order as the AddColumn calls in BuildGridColumns; a column added
			// there must be added here too, or the reset order will not include it.
			ArrayList arList = new ArrayList();
			
			arList.Add("blank_columnName");
			arList.Add("blank_columnExtID");
			arList.Add("blank_columnCharge");
			arList.Add("blank_columnBlankType");
			arList.Add("blank_columnMaterial");
			arList.Add("blank_columnColor");
			arList.Add("blank_columnHeight");
			arList.Add("blank_columnFixture");
			arList.Add("blank_columnMachinetool");

			arList.Add("blank_columnTimeStamp");
			arList.Add("blank_columnPath");
			
			base.ResetColumnOrderToDefault_Custom(arList);
		}

        //******************************************************************************
		// MENU ITEM MOVE TO ARCHIVE
		//******************************************************************************
		private void MenuSubItemMoveToArchive(object sender, EventArgs e)
		{
			// Same flow as MenuSubItemDelete, but the files are moved to the archive instead of
			// removed, and the rows are still removed from the grid.
			if (mDataGridView.SelectedRows.Count > 1)
			{
				if (MoveBlanksToArchive())
				{
					List<DataGridViewRow> deletedRows = new List<DataGridViewRow>();
					for (int i = 0; i < mDataGridView.SelectedRows.Count;i++)
					{
						deletedRows.Add(mDataGridView.SelectedRows[i]);
					}
					for (int i = 0; i < deletedRows.Count;i++)
					{
						mDataGridView.Rows.Remove(deletedRows[i]);
					}
				}
			}
			else
			{
				if(MoveBlankToArchive())
				{
					mDataGridView.Rows.Remove(mDataGridView.SelectedRows[0]);
				}
			}
			base.ClearSearch();
		}
        //******************************************************************************
		private bool MoveBlankToArchive()
		{
			// Unlike DeleteRow, this does not bracket its work with AutomaticSizeChanged.
			LocString msg = new LocString("Form_Dialog_LoadBlank_Msg_MoveToArch", string.Format("Move the blank '{0}' to archive?", SelectedBlank.BlankName) );

			msg.InsertParameter("p1",SelectedBlank.BlankName);
			
			
			LocString caption = new LocString("Msg_Title_Warning","Warning");
            InformationBoxResult warningMsg = valneVex.Globals.ShowMessageBox(msg.GetString(), new object[] { caption.GetString(), 
				InformationBoxButtons.YesNo,
				InformationBoxIcon.Question });
			
			if(InformationBoxResult.Yes == warningMsg)
			{
				Sylenix.Dental.ModelDatabaseManager dbMgr = new ModelDatabaseManager();
				// Works on the single selected blank; the context menu only allows this when at
				// least one row is selected.
				dbMgr.MoveModelDatabaseToArchive( SelectedBlank.DatabaseFile );
				return true;
			}
			else
			{
                return false;
			}
			
		}

        //******************************************************************************
		private bool MoveBlanksToArchive()
		{
			
			string MsgIDForTranslation = "Form_Dialog_LoadBlank_MoveBlanksToArch";
			string MsgOriginal = "Move selected blanks to archive?";
			// The translated question is shown once for the whole selection.
			string errorMsg = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID(MsgIDForTranslation, MsgOriginal);
			
			LocString caption = new LocString("Msg_Title_Warning","Warning");
            InformationBoxResult warningMsg = valneVex.Globals.ShowMessageBox(errorMsg, new object[] { caption.GetString(), 
				InformationBoxButtons.YesNo,
				InformationBoxIcon.Question });
			
			if(InformationBoxResult.Yes == warningMsg)
			{
				Sylenix.Dental.ModelDatabaseManager dbMgr = new ModelDatabaseManager();
				for ( int i = 0; i < mDataGridView.SelectedRows.Count; i++ )
				{
					// The Tag is cast directly, so every selected row is expected to hold a
					// ModelDatabaseManagerItem as set in GetBlanks.
					dbMgr.MoveModelDatabaseToArchive( (((ModelDatabaseManagerItem)(mDataGridView.SelectedRows[i].Tag))).DatabaseFile );
				}
				return true;
			}
			else
			{
                return false;
			}
			
		}


        /********************************************************************/
        ///<summary>
		/// ClearSearch_Select: Called by the ClearSearch method of the base class.
		/// </summary>
		protected override void ClearSearch_Select(int rowIndex, ref int firstVisibleIndex)
		{
			// The base ClearSearch calls this for each row. It applies the archive rule: archived
			// rows stay hidden while hiding is on, and other rows are shown. The first shown row
			// index is reported back through firstVisibleIndex.
			if ( ((ModelDatabaseManagerItem)mDataGridView.Rows[rowIndex].Tag).Archived == true && mHideArchivedBlanks == true )
			{
				mDataGridView.Rows[rowIndex].Visible = false;
			}
			else
			{
				mDataGridView.Rows[rowIndex].Visible = true;
				if (firstVisibleIndex == -1)
					firstVisibleIndex = rowIndex;
			}

			// Each row is deselected here, so the base class can select the reported first visible
			// row afterwards.
			mDataGridView.Rows[rowIndex].Selected = false;
		}

        /********************************************************************/
		public void SearchBlankHeight(double largerThanEq, double lessThanEq)
		{
			// Returns early on an empty grid and leaves the current selection as it is.
			if( mDataGridView.RowCount == 0 )
			{
				return;
			}

			mDataGridView.ClearSelection();
			double blankHeightOfRow;
			bool firstSelect = false;
			for ( int i = 0; i < mDataGridView.RowCount; i++ )
			{
				// Rows hidden for being archived are left as they are, so the height search never
				// shows them.
				if( !(    ((ModelDatabaseManagerItem)mDataGridView.Rows[i].Tag).Archived == true && mHideArchivedBlanks == true ) )
				{
					// Reads the displayed height text back as a number. Both bounds are inclusive:
					// with a range of 10 to 20 and heights 8, 12 and 15, the row with 8 is hidden,
					// 12 is shown and selected, and 15 is shown.
					blankHeightOfRow = Convert.ToDouble(mDataGridView.Rows[i].Cells["blank_columnHeight"].Value);
					if( largerThanEq <= blankHeightOfRow && blankHeightOfRow <= lessThanEq)
					{
						mDataGridView.Rows[i].Visible = true;
						// Only the first matching row is selected, after ClearSelection above
						// removed any earlier selection.
						if ( firstSelect == false )
						{
							firstSelect = true;
							mDataGridView.Rows[i].Selected = true;
						}
					}
					else
					{
						mDataGridView.Rows[i].Visible = false;
					}
				
				}
			}
		}


        /********************************************************************/
		public void HideBlank( string databaseFile )
		{
			for ( int i = 0; i < mDataGridView.RowCount; i++ )
			{
				// Matching is by the database file path held in the row's Tag; only the first
				// matching row is hidden.
				if (  ( ( ModelDatabaseManagerItem )mDataGridView.Rows[i].Tag).DatabaseFile == databaseFile )
				{
					mDataGridView.Rows[i].Visible = false;
					break;
				}
			}
		}

		
		/// <summary>
		/// Setting this property reapplies visibility at once through ClearSearch, which calls
		/// ClearSearch_Select for each row.
		/// </summary>
		protected bool HideArchivedBlanks
		{ 
            set
            {
			    mHideArchivedBlanks = value;
			    base.ClearSearch();
            }
		}

		
		protected override void Dispose( bool disposing )
		{
            // Guards against a second Dispose, which would otherwise dispose the grid twice.
            if(mHasBeenDisposed)
                return;

			if( disposing )
			{
				if( (null != components) )
				{
					components.Dispose();
				}

				//---Registered listeners-----------
				if( null != NewBlankSelectedEvent )
				{
					// Iterates a snapshot from GetInvocationList, so removing handlers inside the
					// loop is allowed and every subscriber of this event is released.
					foreach( Delegate handler in NewBlankSelectedEvent.GetInvocationList() )
					{
						NewBlankSelectedEvent -= (NewBlankSelectedEventHandler)handler;
					}
				}
				if( null != BlankDblClickedEvent )
				{
					foreach( Delegate handler in BlankDblClickedEvent.GetInvocationList() )
					{
						BlankDblClickedEvent -= (BlankDblClickedEventHandler)handler;
					}
				}

				//*********************
				//---EventHandler-----------
				if(null != this.mDataGridView)
				{
					this.mDataGridView.SelectionChanged -= new System.EventHandler (this.mDataGridView_SelectionChanged);
					this.mDataGridView.DoubleClick -= new System.EventHandler (this.mDataGridView_DoubleClick);
					this.mDataGridView.UserDeletingRow	-= new System.Windows.Forms.DataGridViewRowCancelEventHandler(mDataGridView_UserDeletingRow);
					this.mDataGridView.SizeChanged -= new System.EventHandler(this.mDataGridView_SizeChanged);
					this.mDataGridView.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.mDataGridView_MouseDown);
					this.mDataGridView.Sorted -= new System.EventHandler(this.mDataGridView_Sorted);
					this.mDataGridView.ColumnWidthChanged -=new DataGridViewColumnEventHandler(mDataGridView_ColumnWidthChanged);
					this.mDataGridView.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(mDataGridView_ColumnHeaderMouseClick);
					//--------------

					mDataGridView.Dispose();
					// Set to null so that code checking mDataGridView for null after disposal,
					// such as OnContextMenuShown, does nothing.
					mDataGridView=null;
				}
			}

			// Set in both the disposing and the finalizer path before the base class disposes.
			mHasBeenDisposed=true;

			base.Dispose( disposing );
		}


		
		//******************************************************************************
        private void InitializeComponent()
		{
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "PartDataGridView";
			this.Size = new System.Drawing.Size(152, 152);
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Created in OnContextMenuBuild and null until then; OnContextMenuShown checks them before
		/// changing their Enabled state.
		/// </summary>
		private ToolStripMenuItem mMenuItemDelete;
		private ToolStripMenuItem mMenuItemArchive;
		/// <summary>
		/// Counts down the UserDeletingRow events of one Delete key press; -1 means no deletion is
		/// in progress.
		/// </summary>
		int mSelectedRowCount;

		/// <summary>
		/// When true, archived items are hidden by GetBlanks, ClearSearch_Select and
		/// SearchBlankHeight. It is set through the HideArchivedBlanks property so that the view is
		/// refreshed at once.
		/// </summary>
		protected bool mHideArchivedBlanks = false;
		
		/// <summary>
		/// Disposed in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
    }
}

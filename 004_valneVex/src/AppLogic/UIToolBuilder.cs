/*
 * Reads a menu XML file and an optional overlay file, turns each top-level node into an ItemGroup
 * tree, and fills the matching menu strip, tool strip or context menu with WinForms items whose
 * Tag is either a name key or a CommandEntry. The constructor runs ReadXMLData, which creates the
 * empty strips, fills them through AddToControl, and then reads the shortcut file to give menu
 * items their keys. After that, selection, model, field and click events and command start and end
 * all call UpdateToolBars with the global command context, which re-derives labels, icons, enabled
 * and checked states from each item's CommandEntry. Menu strips are refreshed deeply only when
 * opened, and context menus only when a caller runs UpdateContextMenu or
 * UpdateContextMenuCascading. While ExposeUpdate is true every refresh path returns at once, and
 * clearing it triggers one catch-up refresh.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Utils;
using Sylenix.Graphics;
using landaRex;
using Sylenix.Dental;
using valneVex.Commands;


namespace valneVex.AppLogic
{
	//UIToolBuilder publishes all internal data (i.e. MenuStrips, ToolStrips, StatusStrips) for use in the application
	public class UIToolBuilder
	{
		#region Properties and Variables

		/// <summary>
		/// The four strip lists are created in the constructor before ReadXMLData runs, because
		/// that method appends one strip per top-level XML node and AddToControl then looks strips
		/// up by their string Tag.
		/// </summary>
		private List<MenuStrip> menuStripList;
		private List<ToolStrip> toolStripList;
		private List<ContextMenuStrip> contextMenuList;
		private List<StatusStrip> statusStripList;
		/// <summary>
		/// Created on first use through UIGroupObjectList; BuildToolStrip adds one
		/// ToolStripRadioButtonGroup per radio-group node, and GetUIGroupObjectItem searches the
		/// list by Name.
		/// </summary>
		private List<IGroupItem> uiGroupObjectList;

        /// <summary>
        /// Maps an item-group name to a CommandEntry while items are being built; when it finds
        /// none, the item keeps its name string as Tag and gets a translated label instead.
        /// </summary>
        private CommandEntryBuilder commandEntryBuilder;

		/// <summary>
		/// Stays false unless ReadXMLData finds an "attributes" element in the overlay menu file
		/// whose useOverlayStructure attribute is "true" (any case); the value is handed to
		/// ItemGroup.FillChildItems for every top-level node.
		/// </summary>
		private bool useOverlayStructure;

		protected List<IGroupItem> UIGroupObjectList
		{
			get
			{
				if(uiGroupObjectList == null)
				{
					uiGroupObjectList = new List<IGroupItem>();
				}
				return uiGroupObjectList;
			}
		}

		private ObjectSelection mSelection;
		/// <summary>
		/// Assigning a selection moves the Changed subscription from the old selection to the new
		/// one and refreshes the tool bars at once, so the bars match the new selection even before
		/// it raises any event.
		/// </summary>
		public ObjectSelection Selection
		{
			get
			{
				return this.mSelection;
			}
			set
			{
				if (this.mSelection != null)
				{
					// Detaching the handler from the previous selection keeps a replaced selection
					// from triggering further refreshes of this builder.
					this.mSelection.Changed -= new ChangedHandler(mSelection_Changed);
				}
				this.mSelection = value;
				this.mSelection.Changed += new ChangedHandler(mSelection_Changed);
				UpdateToolBars(Globals.GetCommandContext());
			}
		}

		private DomainModel mModel;

        /// <summary>
        /// Unlike Selection, assigning a model subscribes to nothing; it only stores the value and
        /// refreshes the tool bars once.
        /// </summary>
        public DomainModel Model
		{
			get { return mModel; }
			set
			{
				mModel = value;
				UpdateToolBars(Globals.GetCommandContext());
			}
		}

        /// <summary>
        /// While true, UpdateToolBars, UpdateMenuStrip, UpdateContextMenu and
        /// UpdateContextMenuCascading return without touching any item. Shortcut handling and
        /// EnableMenuStrip do not check it.
        /// </summary>
        private bool exposeUpdate = false;
		#endregion

		#region event handling

		/// <summary>
		/// Refreshes only when the sender is an ObjectSelection whose EnableSelectionChangedEvent
		/// is true; a null sender or any other type is ignored.
		/// </summary>
		private void mSelection_Changed(object sender)
		{
			if(sender == null)
			{
				return;
			}

			ObjectSelection senderSel = sender as ObjectSelection;
			if(senderSel == null)
			{
				return;
			}
			if(senderSel.EnableSelectionChangedEvent)
			{
				UpdateToolBars(Globals.GetCommandContext());
			}
		}
		/// <summary>
		/// Refreshes on every call, whatever the sender or the changed object are.
		/// </summary>
		private void mpGlobals_FieldChanged(object sender, object obj)
		{
			UpdateToolBars(Globals.GetCommandContext());
		}

        /// <summary>
        /// The changed object is expected to be a string naming the state that changed. Null and
        /// non-string values are ignored, and the exact, case-sensitive values "processstatus" and
        /// "nestingtrafo" are skipped; any other string refreshes the bars.
        /// </summary>
        public void nestedPart_FieldChanged(object sender, object obj)
		{
			if (obj == null) return;
			var strState = obj as string;
			if (strState == null) return;
			if (strState.Equals("processstatus")) return;
			if (strState.Equals("nestingtrafo")) return;
			UpdateToolBars(Globals.GetCommandContext());
		}
		/// <summary>
		/// Goes through UpdateToolBars, so it has no effect while ExposeUpdate is true.
		/// </summary>
		public void ForceUpdate()
		{
			UpdateToolBars(Globals.GetCommandContext());
		}
		/// <summary>
		/// Attached only to items whose group has IGF_GENERATE_CHECK_MARK. Handlers run in the
		/// order they were attached, and the build methods attach this one before UIItem_Click, so
		/// other items are refreshed before the clicked command executes.
		/// </summary>
		private void uiItem_Click(object sender, EventArgs e)
		{
			UpdateToolBars(Globals.GetCommandContext());
		}
		#endregion

		#region construction
		public UIToolBuilder(string menuXML, string shortcutXML)
		{
			this.menuStripList = new List<MenuStrip>();
			this.toolStripList = new List<ToolStrip>();
			this.contextMenuList = new List<ContextMenuStrip>();
			this.statusStripList = new List<StatusStrip>();
            // Must exist before ReadXMLData, because the build methods it reaches through
            // AddToControl call FindCommandEntry on it.
            this.commandEntryBuilder = new CommandEntryBuilder();
			// All building happens inside the constructor. A missing or invalid menu file only
			// shows a warning, but a failure to load the shortcut file propagates out of the
			// constructor.
			ReadXMLData(menuXML, shortcutXML);
		}
		#endregion

	    #region exposeUpdate
        /// <summary>
        /// Setting true only stores the flag. Setting false runs one refresh, so changes skipped
        /// while updates were suppressed show up at once.
        /// </summary>
        public bool ExposeUpdate
        {
            get { return exposeUpdate; }
            set 
            {
                exposeUpdate = value;
                if (!exposeUpdate)
                {
                    UpdateToolBars(Globals.GetCommandContext());
                }
            }
        }

		#endregion



		/// <summary>
		/// Matches the group's name case-insensitively against the string Tag of each menu strip,
		/// then each tool strip, then each context menu, and builds into the first match only. A
		/// group that matches no strip is dropped without notice.
		/// </summary>
		private void AddToControl(ItemGroup itemGroup)
		{
			if(menuStripList == null)
			{
				return;
			}
			Logger logger = new Logger("valneVex.AppLogic.UIToolBuilder.AddToControl");

			//add to menu strip
			foreach(MenuStrip tmpMStrip in menuStripList)
			{
				if(tmpMStrip == null || tmpMStrip.Tag == null)
				{
					continue;
				}
				string tmpStr = tmpMStrip.Tag as string;
				if(tmpStr == null)
				{
					continue;
				}
				if(StringUtil.EqualsNonCaseSensitive(tmpStr, itemGroup.GetNameString()))
				{
					// The about entry is injected into the ItemGroup tree here, before
					// BuildMenuStrip turns the tree into items; the context menu named "homemenu"
					// gets the same treatment below.
					if(StringUtil.EqualsNonCaseSensitive(tmpStr, "mainmenu"))
					{
						CheckForCopyrightInformation(itemGroup);
					}
					logger.Log_Trace("AddToControl(...) - MenuStrip");
					BuildMenuStrip(tmpMStrip, itemGroup);
					// UpdateToolBars only relabels the top-level items of menu strips, so the
					// handler attached here refreshes the drop-down states each time the menu is
					// activated.
					tmpMStrip.MenuActivate += new EventHandler(MainMenu_MenuActivate);
					return;
				}
			}
			//add to toolstrip
			if(toolStripList == null)
			{
				return;
			}
			foreach(ToolStrip tmpTStrip in toolStripList)
			{
				if(tmpTStrip == null || tmpTStrip.Tag == null)
				{
					continue;
				}
				string tmpStr = tmpTStrip.Tag as string;
				if(tmpStr == null)
				{
					continue;
				}
				if(StringUtil.EqualsNonCaseSensitive(tmpStr, itemGroup.GetNameString()))
				{
					logger.Log_Trace("AddToControl(...) - ToolStrip");
					BuildToolStrip(tmpTStrip, itemGroup);
					return;
				}
			}
			if(contextMenuList == null)
			{
				return;
			}
			//add to context menu
			foreach(ContextMenuStrip tmpCStrip in contextMenuList)
			{
				if(tmpCStrip == null || tmpCStrip.Tag == null)
				{
					continue;
				}
				string tmpStr = tmpCStrip.Tag as string;
				if(tmpStr == null)
				{
					continue;
				}
				if(StringUtil.EqualsNonCaseSensitive(tmpStr, itemGroup.GetNameString()))
				{
					if(StringUtil.EqualsNonCaseSensitive(tmpStr, "homemenu"))
					{
						CheckForCopyrightInformation(itemGroup);
					}
					logger.Log_Trace("AddToControl(...) - ContextMenu");
					BuildContextMenu(tmpCStrip, itemGroup);
					return;
				}
			}
		}

		/// <summary>
		/// Context menus are searched before menu strips, and within each strip the top-level items
		/// are searched depth-first. The first executable match runs its command and ends the
		/// search; false means no item with these keys could execute.
		/// </summary>
		public bool CheckForShortcuts(Keys keyData)
		{
			if(contextMenuList != null)
			{
				foreach(ContextMenuStrip tmpCStrip in contextMenuList)
				{
					if(tmpCStrip == null)
					{
						continue;
					}
					foreach(object tositem in tmpCStrip.Items)
					{
						// The exact-type comparison skips separators, plain ToolStripMenuItems and
						// any type derived from ToolStripItemEx, along with all of their children.
						if(tositem == null || !tositem.GetType().Equals(typeof(ToolStripItemEx)))
						{
							continue;
						}
						if(CheckForShortcutsDropDown(tositem as ToolStripItemEx, keyData))
						{
							return true;
						}
					}
				}
			}
			if(menuStripList != null)
			{
				foreach(MenuStrip tmpMStrip in menuStripList)
				{
					if(tmpMStrip == null)
					{
						continue;
					}
					foreach(object tositem in tmpMStrip.Items)
					{
						if(tositem == null || !tositem.GetType().Equals(typeof(ToolStripItemEx)))
						{
							continue;
						}
						if(CheckForShortcutsDropDown(tositem as ToolStripItemEx, keyData))
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Depth-first: the item is checked before its children. A matching item whose command
		/// cannot execute, or that has no CommandEntry, does not stop the search, so a child with
		/// the same keys can still run.
		/// </summary>
		public bool CheckForShortcutsDropDown(ToolStripItemEx tItem, Keys keyData)
		{
			if(tItem == null)
			{
				return false;
			}
			// ShortcutKeys are assigned from the shortcut file by FillItemsWithShortcuts; items it
			// never reached keep their default value.
			if(tItem.ShortcutKeys.Equals(keyData))
			{
				if(tItem.Tag != null)
				{
					CommandEntry cmdEntry = tItem.Tag as CommandEntry;
					if(cmdEntry != null && cmdEntry.CmdType != null && cmdEntry.CanBeExecuted(Globals.GetCommandContext()))
					{
						Logger logger = new Logger("valneVex.AppLogic.UIToolbuilder");
						logger.Log_UI("Shortcut triggered: " + cmdEntry.GetLabel(Globals.GetCommandContext()));
						cmdEntry.ExecuteCommandEntry();
						return true;
					}
				}
			}
			foreach(object tIDropitem in tItem.DropDownItems)
			{
				if(tIDropitem == null || !tIDropitem.GetType().Equals(typeof(ToolStripItemEx)))
				{
					continue;
				}
				if(CheckForShortcutsDropDown(tIDropitem as ToolStripItemEx, keyData))
				{
					return true;
				}
			}
			return false;
		}
        /// <summary>
        /// Menu strips only get their top-level labels refreshed, because their deeper state is
        /// refreshed on MenuActivate. On tool strips, items with a string Tag are relabelled only,
        /// while CommandEntry items get Enabled from CanBeExecuted, label and icon from
        /// CheckStatusChanged, and Checked from IsCommandGoalActive when the button is checkable.
        /// Context menus and status strips are not touched.
        /// </summary>
        private void UpdateToolBars(CommandContext cc)
        {
            if (exposeUpdate)
            {
                return;
            }
			if(menuStripList == null)
			{
				return;
			}
			foreach(MenuStrip mStrip in menuStripList)
			{
				if(mStrip == null)
				{
					return;
				}
				mStrip.SuspendLayout();
				foreach(object mItem in mStrip.Items)
				{
					if(mItem == null)
					{
						continue;
					}
					ToolStripItemEx mIl = mItem as ToolStripItemEx;
					if(mIl != null)
					{
						CheckLabelChanged(mIl);
					}
				}
				mStrip.ResumeLayout();
			}

			if(toolStripList  == null)
			{
				return;
			}

			// External_AddToolStrip adds strips to this list too, so they are refreshed here
			// although this builder did not fill them.
			foreach(ToolStrip tStrip in toolStripList)
			{
				if(tStrip == null)
				{
					continue;
				}
				tStrip.SuspendLayout();
				foreach(object tItem in tStrip.Items)
				{
                    if( tItem == null)
                        continue;
					ToolStripItem tStripItem = tItem as ToolStripItem;
					if(tStripItem == null)
					{
						continue;
					}
					// Compares the exact type, so a name-key item only has its label refreshed and
					// skips the command handling below.
					if(tStripItem.Tag != null && tStripItem.Tag.GetType().Equals(typeof(string)))
					{
						CheckLabelChanged(tStripItem);
						continue;
					}
					//now comes the specific treatment for the items:
					if(tStripItem.Tag != null)
					{
						CommandEntry cmdEntry = tStripItem.Tag as CommandEntry;
						if(cmdEntry != null)
						{
							tStripItem.Enabled = cmdEntry.CanBeExecuted(cc);
							CheckStatusChanged(tStripItem, false);
							ToolStripButton button = tStripItem as ToolStripButton;
							// Only buttons built with the checkmark flag have CheckOnClick, so
							// only those mirror the command's goal state; other buttons keep their
							// Checked value.
							if(button != null && button.CheckOnClick)
							{
								button.Checked = cmdEntry.IsCommandGoalActive(cc);
							}
						}
					}
					// Split buttons are checked apart from the Tag test because their enabled
					// state comes from their default item's command, and each drop-down entry is
					// then enabled from its own command.
					ToolStripSplitButton splitButton = tStripItem as ToolStripSplitButton;
					if(splitButton != null)
					{
						if(splitButton.DefaultItem != null)
						{
							CommandEntry cmdEntry = splitButton.DefaultItem.Tag as CommandEntry;
							if(cmdEntry != null)
							{
								splitButton.Enabled = cmdEntry.CanBeExecuted(cc);
								CheckStatusChanged(tStripItem, false);
							}
						}
						if(splitButton.HasDropDownItems)
						{
							foreach(object tItemDrop in splitButton.DropDownItems)
							{
								ToolStripItem tStripItemDrop = tItemDrop as ToolStripItem;
								if(tStripItemDrop != null && tStripItemDrop.Tag != null)
								{
									CommandEntry cmdEntry = tStripItemDrop.Tag as CommandEntry;
									if(cmdEntry != null)
									{
										tStripItemDrop.Enabled = cmdEntry.CanBeExecuted(cc);
									}
								}
							}
						}
					}
				}
				tStrip.ResumeLayout();

				// added because of C-nest issue => ToolStripRadioButtonGroup was not repainted when being disabled
				 //activation of ToolStripRadioButtonGroup is determined by checking enabling-state of each item aka toolstripradiobutton.
				tStrip.Refresh();
			}
        }

        #region public functions

        /// <summary>
        /// The drop-downs are refreshed only when the sender's exact type is MenuStrip, the
        /// application form is a valneVexForm and no operation window is showing; otherwise the
        /// menu opens with the states it had last.
        /// </summary>
        protected void MainMenu_MenuActivate(object sender, EventArgs e)
		{
			if(sender != null)
			{
				if(sender.GetType().Equals(typeof(MenuStrip)))
				{
					Form appForm = Globals.GetApplicationForm();
					if(appForm != null)
					{
						valneVexForm fmInterfaceForm = appForm as valneVexForm;
						if(fmInterfaceForm != null && !fmInterfaceForm.OperationWindowShowing())
						{
							UpdateMenuStrip(Globals.GetCommandContext(), sender as MenuStrip);
						}
					}
				}
			}
		}
		/// <summary>
		/// Uses hideDisabledItems false, so commands that cannot execute are greyed out rather than
		/// hidden, and passes considerMenuIcon true so icons come from the "menu_" set.
		/// </summary>
		public void UpdateMenuStrip(CommandContext cc, MenuStrip menuStrip)
		{
            if (exposeUpdate)
            {
                return;
            }
			if(cc == null || menuStrip == null)
			{
				return;
			}
			menuStrip.SuspendLayout();
			//reload menu strip data
			foreach(object tItem in menuStrip.Items)
			{
				if(tItem == null)
				{
					continue;
				}
				ToolStripItemEx mItem = tItem as ToolStripItemEx;
				if(mItem == null)
				{
					continue;
				}
				CheckLabelChanged(mItem);
				// Whatever UpdateToolItemStatesChilds returns is ignored here, so a top-level
				// entry stays enabled even when none of its children can execute.
				UpdateToolItemStatesChilds(cc, mItem, false, true);
			}
			menuStrip.ResumeLayout();
		}

		/// <summary>
		/// Forces every ToolStripItemEx at every depth to the given state and toggles its shortcut
		/// through EnableShortcut, children before parents. Separators and other item types are
		/// skipped along with everything below them. The next UpdateMenuStrip sets Enabled again
		/// for command items from their CommandEntry.
		/// </summary>
		public void EnableMenuStrip(CommandContext commandContext, MenuStrip menuStrip, bool activate)
		{
			if(menuStrip == null)
			{
				return;
			}
			menuStrip.SuspendLayout();
			foreach(object tItem in menuStrip.Items)
			{
				if(tItem == null)
				{
					continue;
				}
				ToolStripItemEx mItem = tItem as ToolStripItemEx;
				if(mItem == null)
				{
					continue;
				}
				// The recursion runs before the item itself is switched, so a whole subtree ends
				// up in the same state.
				EnableItems(commandContext, mItem, activate);
				mItem.Enabled = activate;
				mItem.EnableShortcut(activate);
			}
			menuStrip.ResumeLayout();
		}
		/// <summary>
		/// Walks only the DropDownItems of the given item; non-ToolStripItemEx children and their
		/// subtrees are left as they are.
		/// </summary>
		protected void EnableItems(CommandContext commandContext, ToolStripItemEx menuStrip, bool activate)
		{
			foreach(object tItem in menuStrip.DropDownItems)
			{
				if(tItem == null)
				{
					continue;
				}
				ToolStripItemEx mItem = tItem as ToolStripItemEx;
				if(mItem == null)
				{
					continue;
				}
				EnableItems(commandContext, mItem, activate);
				mItem.Enabled = activate;
				mItem.EnableShortcut(activate);
			}
		}
        /// <summary>
        /// First strips out the items tagged "commanditem" that an earlier call added. It then
        /// hides the command items that cannot execute, along with separators and section headers
        /// that have no visible item after them. Finally it appends the current command's own
        /// entries and any external items. Returns true when at least one counted entry remains
        /// visible.
        /// </summary>
        public bool UpdateContextMenu(CommandContext cc, ContextMenuStrip contextMenu, List<ToolStripItem> addExternItems)
        {
            if (exposeUpdate)
            {
                return false;
            }
			if(contextMenu == null)
			{
				return false;
			}
			// Layout is suspended for the whole rebuild so the remove, hide and append steps cause
			// one relayout at ResumeLayout.
			contextMenu.SuspendLayout();
			// first remove items with a special tag
			RemoveCommandEntries(contextMenu.Items);
			// headerEntry and separatorEntry hold the last header and separator seen, while
			// headerChildsCount and cChildsCount count the visible items since each.
			// noHeaderCounter counts visible entries across the whole menu and decides both the
			// separator before the command section and the return value.
			ToolStripItemEx headerEntry = null;
			int headerChildsCount = 0;
			ToolStripSeparator separatorEntry = null;
			int cChildsCount = 0;
			int noHeaderCounter = 0;
			//reload context menu strip data
			foreach (object item in contextMenu.Items)
			{
				if(item == null)
				{
					continue;
				}
				// A separator's visibility is settled only when the next separator or the end of
				// the menu is reached: it stays visible if a visible item followed it. Example:
				// [SepA, X hidden, SepB, Y visible] leaves SepA hidden (0 items) and SepB visible
				// (1 item).
				ToolStripSeparator separator = item as ToolStripSeparator;
				if(separator != null)
				{
					if(separatorEntry != null)
					{
						separatorEntry.Visible = (cChildsCount > 0);
					}
					separatorEntry = separator;
					cChildsCount = 0;
					continue;
				}

				ToolStripItemEx mItem = item as ToolStripItemEx;
				if(mItem == null)
				{
					continue;
				}
				if(mItem.Tag != null && mItem.Tag.GetType().Equals(typeof(string)))
				{
					//StatesOfHeaderItems
					CheckLabelChanged(mItem);
				}
				// Items with SetCanSelect false act as section headers; the previous header is
				// shown only if a visible item followed it, and a shown header adds one to
				// noHeaderCounter.
				if(!mItem.SetCanSelect)
				{
					//handling of section headers (bold font, SetCanSelect==false)
					if(headerEntry != null)
					{
						headerEntry.Visible = (headerChildsCount > 0);
						if(headerChildsCount > 0)
						{
							noHeaderCounter++;
						}
					}
					headerEntry = mItem;
					headerChildsCount = 0;
					continue;
				}
				// With hideDisabledItems true, children that cannot execute are hidden. The return
				// value is true only if some child's own CommandEntry can execute, so a leaf
				// without a CommandEntry is hidden below.
				bool somethingEnabled = UpdateToolItemStatesChilds(cc, mItem, true, true);

				// Specific change to commandentry...
				CommandEntry cmdEntry = null;
				if(mItem.Tag != null)
				{
					cmdEntry = mItem.Tag as CommandEntry;
				}
				// Items without a CommandEntry are shown only when one of their children is
				// executable, and only shown items count toward the section totals.
				if(cmdEntry == null)
				{
					mItem.Visible = somethingEnabled;
					if(somethingEnabled)
					{
						cChildsCount++;
						headerChildsCount++;
						noHeaderCounter++;
					}
					continue;
				}
				else
				{
					// Command items are shown only when their command can execute;
					// CheckStatusChanged with true also swaps in the small menu icon.
					bool enableItem = cmdEntry.CanBeExecuted(cc);
					mItem.Visible = enableItem;
					CheckStatusChanged(mItem, true);
					if(enableItem)
					{
						cChildsCount++;
						headerChildsCount++;
						noHeaderCounter++;
					}
					if(mItem.CheckOnClick)
					{
						mItem.Checked = cmdEntry.IsCommandGoalActive(cc);
					}
					// When the command supplies a non-empty dynamic collection, the item's
					// drop-down is replaced by it on every update; an empty or null collection
					// leaves the existing drop-down as it is.
					List<ToolStripItemEx> addItems = cmdEntry.GetCommandDropDownCollection(cc);
					if(addItems != null && addItems.Count > 0)
					{
						mItem.DropDownItems.Clear();
						foreach(ToolStripItemEx dItem in addItems)
						{
							if(dItem != null)
							{
								mItem.DropDownItems.Add(dItem);
							}
						}
					}
				}
			}
			// last item handling for header elements
			if(separatorEntry != null)
			{
				separatorEntry.Visible = (cChildsCount > 0);
			}
			if(headerEntry != null)
			{
				headerEntry.Visible = (headerChildsCount > 0);
			}

			// now insert the command entries from the current command, if they exist..
			if(CommandHandler.GetInstance() != null
				&& CommandHandler.GetInstance().CurrentCommand !=  null)
			{
				// Entries are added only while a current command exists and supplies at least one
				// entry.
				List<ToolStripItemEx> cEntries = CommandHandler.GetInstance().CurrentCommand.GetContextMenuEntries();
				if(cEntries != null && cEntries.Count > 0)
				{
					ToolStripSeparator cmdSeparator;
					// separator, if there was an entry before this...
					if(noHeaderCounter > 0)
					{
						// A separator is inserted only when something visible was counted above,
						// so an otherwise empty menu does not start with a separator.
						cmdSeparator = new ToolStripSeparator();
						cmdSeparator.Visible = true;
						cmdSeparator.Tag = "commanditem";
						contextMenu.Items.Add(cmdSeparator);
					}

					// add header with command label
					CommandEntry currentCmdEntry = new CommandEntry(CommandHandler.GetInstance().CurrentCommand.GetType());
					ToolStripItemEx headerItem = new ToolStripItemEx();
					headerItem.Text = currentCmdEntry.GetLabel(Globals.GetCommandContext());
					headerItem.Tag = "commanditem";
					ControlUtil.SetControlFontToBold(headerItem);
					headerItem.SetCanSelect = false;
					contextMenu.Items.Add(headerItem);

					// add menu entries from the current command
					foreach(ToolStripItemEx cEntry in cEntries)
					{
						// Each entry is retagged "commanditem" so that RemoveCommandEntries strips
						// it again at the start of the next call; this replaces any Tag the
						// command had set.
						if(cEntry != null)
						{
							cEntry.Tag = "commanditem";
							contextMenu.Items.Add(cEntry);
							noHeaderCounter++;
						}
					}
				}
			}

			// now insert the command entries externally added, if they exist..
			if(addExternItems != null && addExternItems.Count > 0)
			{

				// separator
				ToolStripSeparator cmdSeparator = new ToolStripSeparator();
				// Unlike the command section, the external section always starts with a separator,
				// even when nothing above it is visible. Its items are tagged "addExternItems",
				// not "commanditem".
				cmdSeparator.Visible = true;
				cmdSeparator.Tag = "addExternItems";
				contextMenu.Items.Add(cmdSeparator);

					// add externally supplied menu entries
					foreach(ToolStripItem extrnEntry in addExternItems)
					{
						if(extrnEntry != null)
						{
							extrnEntry.Tag = "addExternItems";
							contextMenu.Items.Add(extrnEntry);
							noHeaderCounter++;
						}
					}
				}

			contextMenu.ResumeLayout();

			// Each visible command or childful item, each shown header, each command entry and
			// each external item adds to noHeaderCounter, so any of them makes the result true.
			return noHeaderCounter > 0;
		}

		/// <summary>
		/// Refreshes every top-level ToolStripItemEx and its drop-downs the same way
		/// UpdateMenuStrip does: disabled commands are greyed out rather than hidden. There is no
		/// header or separator handling and no command section.
		/// </summary>
		public void UpdateContextMenuCascading(CommandContext cc, ContextMenuStrip contextMenu)
		{
            if (exposeUpdate)
            {
                return;
            }
			if(contextMenu == null)
			{
				return;
			}
			contextMenu.SuspendLayout();
			//reload context menu strip data
			foreach(object mItem in contextMenu.Items)
			{
				if(mItem == null)
				{
					continue;
				}
				ToolStripItemEx mIl = mItem as ToolStripItemEx;
				if(mIl != null)
				{
					CheckLabelChanged(mIl);
					UpdateToolItemStatesChilds(cc, mIl, false, true);
				}
			}
			contextMenu.ResumeLayout();
		}

		//check for childs and their status:
		private bool UpdateToolItemStatesChilds(CommandContext cc, ToolStripMenuItem mItem, bool hideDisabledItems, bool considerMenuIcon)
		{
			// Recursively sets each child's Visible (hideDisabledItems true) or Enabled (false)
			// from its CommandEntry, or from its own children when it has no entry. Returns true
			// only if some direct child carries a CommandEntry that can execute; a nested submenu
			// without its own entry does not raise the result even when its children are active.
			if(cc == null || mItem == null)
			{
				return false;
			}
			bool active = false;
			// A parent with children is first shown or enabled so the walk starts from a visible
			// state; the caller then overrides it with the returned value.
			if(mItem.DropDownItems.Count > 0)
			{
				if(hideDisabledItems)
				{
					mItem.Visible = true;
				}
				else
				{
					mItem.Enabled = true;
				}
			}
			// sItem is the last separator that had visible items before it, sCounter counts
			// visible items since the last separator, and counter counts all visible items.
			// Example [A visible, S1, B hidden, S2, C visible]: S1 is shown (counter 1) and
			// remembered, S1 is then hidden at S2 (sCounter 0), and S2 is shown at the end
			// (sCounter 1), giving A, S2, C.
			ToolStripSeparator sItem = null;
			int counter = 0;
			int sCounter = 0;
			foreach(object tsmItem in mItem.DropDownItems)
			{
				ToolStripMenuItem tstmItem = null;
			    bool enableItem = false;
			    // The finally block runs on every continue too, so each menu item that ends
			    // visible is counted whatever path it took.
			    try
				{
					if (tsmItem == null)
					{
						continue;
					}
					ToolStripSeparator tssItem = tsmItem as ToolStripSeparator;
					if(tssItem != null)
					{
						// A separator with no remembered predecessor is shown only if a visible
						// item precedes it, so a leading separator is hidden. A later separator's
						// own visibility is settled when the next separator arrives or after the
						// loop.
						if(hideDisabledItems)
						{
							if(sItem != null)
							{
								sItem.Visible = sCounter > 0;
							}
							else
							{
								tssItem.Visible = counter > 0;
							}
							if(counter > 0)
							{
								sItem = tssItem;
							}
							sCounter = 0;
						}
						continue;
					}
					tstmItem = tsmItem as ToolStripMenuItem;
					if(tstmItem == null)
					{
						continue;
					}
					// In hide mode an item starts out visible and counted, so an item with no
					// children and no CommandEntry stays shown.
					if(hideDisabledItems)
					{
						tstmItem.Visible = true;
						enableItem = true;
					}
					else
					{
						tstmItem.Enabled = true;
					}
					// Submenus are relabelled and recursed into first; their visibility follows
					// their children unless a CommandEntry on the submenu itself overrides it
					// below.
					if(tstmItem.DropDownItems.Count > 0)
					{
						CheckLabelChanged(tstmItem);
						bool somethingEnabled = UpdateToolItemStatesChilds(cc, tstmItem, hideDisabledItems, considerMenuIcon);
						if(hideDisabledItems)
						{
							tstmItem.Visible = somethingEnabled;
							enableItem = somethingEnabled;
						}
						else
						{
							tstmItem.Enabled = somethingEnabled;
						}
					}
					// Items without a Tag, or with a name-key Tag, keep the state set above.
					if(tstmItem.Tag == null)
					{
						continue;
					}
					// now treatment for CommandEntry-related items - the base entries...
					CommandEntry entry = tstmItem.Tag as CommandEntry;
					if(entry == null)
					{
						continue;
					}
					// For an item with both children and a CommandEntry, the command's
					// executability replaces the state derived from its children.
					bool enableEntry = entry.CanBeExecuted(cc);
					if(hideDisabledItems)
					{
						tstmItem.Visible = enableEntry;
						enableItem = enableEntry;
					}
					else
					{
						tstmItem.Enabled = enableEntry;
					}
					if(tstmItem.CheckOnClick)
					{
						tstmItem.Checked = entry.IsCommandGoalActive(cc);
					}
					CheckStatusChanged(tstmItem, considerMenuIcon);
					List<ToolStripItemEx> addItems = entry.GetCommandDropDownCollection(cc);
					if(addItems != null && addItems.Count > 0)
					{
						tstmItem.DropDownItems.Clear();
						foreach(ToolStripItemEx dItem in addItems)
						{
							if(dItem != null)
							{
								tstmItem.DropDownItems.Add(dItem);
							}
						}
						// An item that received a dynamic drop-down is enabled regardless of
						// CanBeExecuted, so in grey-out mode its submenu stays reachable.
						tstmItem.Enabled = true;
					}
					if(enableEntry)
					{
						active = true;
					}
				}
				finally
				{
					// Counted only in hide mode and only for real menu items that ended visible;
					// separators and non-menu items never count.
					if(hideDisabledItems && tstmItem != null)
					{
						if(enableItem)
						{
							sCounter++;
							counter++;
						}
					}
				}
			}
			// The last remembered separator is settled here, because no later separator reached
			// the loop to do it.
			if(hideDisabledItems && sItem != null)
			{
				sItem.Visible = sCounter > 0;
			}
			return active;
		}
		/// <summary>
		/// Recurses into submenus first, then removes the items at this level whose string Tag is
		/// "commanditem" (any case). Items are collected first and removed after the loop, because
		/// changing a collection while enumerating it throws.
		/// </summary>
		private void RemoveCommandEntries(ToolStripItemCollection itemCollection)
		{
			if(itemCollection == null)
			{
				return;
			}
			List<ToolStripItem> removeItems = new List<ToolStripItem>();
			foreach(ToolStripItem item in itemCollection)
			{
				if(item == null)
				{
					continue;
				}
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				if(menuItem != null)
				{
					RemoveCommandEntries(menuItem.DropDownItems);
				}
				if(item.Tag != null && item.Tag is string)
				{
					string tString = item.Tag as string;
					if(StringUtil.EqualsNonCaseSensitive(tString, "commanditem"))
					{
						removeItems.Add(item);
					}
				}
			}
			foreach(ToolStripItem item in removeItems)
			{
				if(item != null)
				{
					itemCollection.Remove(item);
				}
			}
		}

			/// <summary>
			/// A string Tag is treated as a translation key; an exact-type CommandEntry Tag
			/// supplies its label. The text is written only when the new label is non-empty and
			/// differs, so an unknown key never blanks an existing label.
			/// </summary>
			private void CheckLabelChanged(ToolStripItem item)
			{
				string tmpStr = string.Empty;
				if(item.Tag != null && item.Tag.GetType().Equals(typeof(string)))
				{
					tmpStr = GetTranslatedString(item.Tag as string);
				}
				// Runs only when the string path produced nothing, so a name-key Tag always takes
				// precedence.
				if(tmpStr.Equals(string.Empty) && item.Tag != null && item.Tag.GetType().Equals(typeof(CommandEntry)))
				{
					//CommandEntry
					CommandEntry cmdEntry = item.Tag as CommandEntry;
					if(cmdEntry != null)
					{
						tmpStr = cmdEntry.GetLabel(Globals.GetCommandContext());
					}
				}
				if(!item.Text.Equals(tmpStr) && !tmpStr.Equals(string.Empty))
				{
					item.Text = tmpStr;
				}
			}

		/// <summary>
		/// Relabels a CommandEntry item and swaps its icon. Items that currently have no image
		/// never receive one, so text-only buttons stay text-only. considerMenuIcon chooses the
		/// small "menu_" icon set (falling back to the item's Name) over the tool bar set.
		/// </summary>
		private void CheckStatusChanged(ToolStripItem toolStripItem, bool considerMenuIcon)
		{
			if(toolStripItem == null || toolStripItem.Tag == null)
			{
				return;
			}
			CommandEntry cmdEntry = toolStripItem.Tag as CommandEntry;
			if(cmdEntry == null)
			{
				return;
			}
			string tString = string.Empty;
			if(cmdEntry != null)
			{
				tString = cmdEntry.GetLabel(Globals.GetCommandContext());
			}
			// Only a non-empty label that differs from the current text is written, which avoids
			// needless repaints.
			if(tString != string.Empty && tString != toolStripItem.Text)
			{
				toolStripItem.Text = tString;
			}
			if(toolStripItem.Image !=null)
			{
				Bitmap cmdEntryImage = null;
				if(considerMenuIcon)
				{
					cmdEntryImage = GetIcon_Menu(cmdEntry);  //migration uses a second icon set for small menu items
					if(cmdEntryImage == null)
					{
						cmdEntryImage = GetIcon_Menu(toolStripItem.Name);
					}
				}
				else
				{
					cmdEntryImage = GetIcon(cmdEntry);
				};
				if(cmdEntryImage != null)
				{
					bool updateOverlay = false;
					string overlayViewString = string.Empty;
					string overlayModelString = string.Empty;
					if(toolStripItem.Image.Tag != null)
					{
						overlayViewString = toolStripItem.Image.Tag as string;
					}
					if(cmdEntryImage.Tag != null)
					{
						overlayModelString = cmdEntryImage.Tag as string;
					}
					// Each loaded icon carries its source name in Image.Tag. The image is replaced
					// when either tag is missing, empty or not a string, or when the names differ.
					// Example: current "undo", new "redo" gives a swap, while both "undo" keeps
					// the current image.
					if(overlayViewString == null || overlayModelString == null ||  overlayViewString == string.Empty || overlayModelString == string.Empty)
					{
						updateOverlay = true;
					}
					else
					{
						 updateOverlay = !overlayViewString.Equals(overlayModelString);
					}
					if(updateOverlay)
					{
						toolStripItem.Image = cmdEntryImage;
					}
				}
			}
		}
		/// <summary>
		/// Returns the registered strip whose Tag equals the identifier exactly and
		/// case-sensitively, unlike the case-insensitive matching in AddToControl. When none
		/// matches, a new empty MenuStrip is returned; it is not in menuStripList, so updates never
		/// reach it.
		/// </summary>
		public MenuStrip GetMenuStrip(string identifier)
		{
			Logger logger = new Logger("valneVex.AppLogic.UIToolBuilder.GetMenuStrip");
			if(menuStripList == null)
			{
				logger.Log_Trace("GetMenuStrip() - menu strip list does not exist - return empty menu strip");
				return new MenuStrip();
			}
			foreach(MenuStrip menuStrip in menuStripList)
			{
				if(menuStrip == null || menuStrip.Tag == null)
				{
					logger.Log_Trace("GetMenuStrip() - menu strip from menu strip list failure");
					continue;
				}
				string tmpStr = menuStrip.Tag as string;
				if(tmpStr == null)
				{
					logger.Log_Trace("GetMenuStrip() - menu strip tag from menu strip list is not a string");
					continue;
				}
				if(tmpStr == identifier)
				{
					logger.Log_Trace("GetMenuStrip() #" + identifier + "# - was found - return successful");
					return menuStrip;
				}
			}
			logger.Log_Trace("GetMenuStrip() #" + identifier + "# - not found - return empty menu strip");
			return new MenuStrip();
		}
		/// <summary>
		/// A hidden or disabled group hides the whole strip and builds nothing. Otherwise each
		/// child becomes a top-level item tagged with its name key and given a translated label.
		/// Hidden or disabled top-level children are still added but made invisible, whereas hidden
		/// drop-down entries are skipped entirely.
		/// </summary>
		private void BuildMenuStrip(MenuStrip menuStrip, ItemGroup itemGroup)
		{
			if(menuStrip == null || itemGroup == null)
			{
				return;
			}
			Logger logger = new Logger("valneVex.AppLogic.UIToolBuilder.BuildMenuStrip");
			if(itemGroup.GetFlag(ItemGroupFlag.IGF_HIDDEN) || !itemGroup.Enabled)
			{
				logger.Log_Trace("BuildMenuStrip() " + menuStrip.Name + " - menu strip is hidden");
				menuStrip.Visible = false;
				return;
			}
			logger.Log_Trace("BuildMenuStrip() " + menuStrip.Name + " - menu strip is visible");
			List<ItemGroup> childItemGroups = itemGroup.GetChildItemGroups();
			logger.Log_Trace("BuildMenuStrip() " + childItemGroups.Count.ToString() + " menu strip items");
			foreach(ItemGroup childItemGroup in childItemGroups)
			{
				//copied from ItemGroup Settings definitions..
				if(childItemGroup == null)
				{
					continue;
				}
				ToolStripItemEx menuItem = new ToolStripItemEx();
				if(childItemGroup.GetFlag(ItemGroupFlag.IGF_GENERATE_CHECK_MARK))
				{
					menuItem.CheckOnClick = true;
					menuItem.Click += new EventHandler(uiItem_Click);
				}
				menuItem.Tag = childItemGroup.GetNameString();
				menuItem.Text = GetTranslatedString(childItemGroup.GetNameString());
				if(childItemGroup.GetFlag(ItemGroupFlag.IGF_BOLD))
				{
					ControlUtil.SetControlFontToBold(menuItem);
				}
				// BuildMenuStripDropDown fills and returns the same instance it was given.
				menuItem = BuildMenuStripDropDown(menuItem, childItemGroup.GetChildItemGroups());
				if(childItemGroup.GetFlag(ItemGroupFlag.IGF_HIDDEN) || !childItemGroup.Enabled)
				{
					menuItem.Visible = false;
				}
				// CheckForExceptions can drop an item together with everything built under it.
				if(CheckForExceptions(menuItem))
				{
					logger.Log_Trace("BuildMenuStrip() - category item " + menuItem.Text + " added");
					menuStrip.Items.Add(menuItem);
				}
				else
				{
					logger.Log_Trace("BuildMenuStrip() - CheckForExceptions() failed for category item " + menuItem.Text);
				}
			}
		}
		/// <summary>
		/// Hidden or disabled groups are skipped outright, and groups of type "separator" (any
		/// case) become separators. Every other group becomes a ToolStripItemEx: its CommandEntry
		/// supplies label, icon and Tag when found, otherwise its name key does. Grandchildren are
		/// built recursively, so menu depth follows the XML depth.
		/// </summary>
		private ToolStripItemEx BuildMenuStripDropDown(ToolStripItemEx menuItem, List<ItemGroup> itemGroups)
		{
			if(menuItem == null || itemGroups == null)
			{
				return menuItem;
			}
			foreach(ItemGroup iGroup in itemGroups)
			{
				//copied from ItemGroup Settings definitions..
				if(iGroup != null && !iGroup.GetFlag(ItemGroupFlag.IGF_HIDDEN) && iGroup.Enabled)
				{
					if(StringUtil.EqualsNonCaseSensitive(iGroup.GetTypeString(), "separator"))
					{
						menuItem.DropDownItems.Add(new ToolStripSeparator());
					}
					else
					{
						ToolStripItemEx mItem = new ToolStripItemEx();
						if(iGroup.GetFlag(ItemGroupFlag.IGF_GENERATE_CHECK_MARK))
						{
							mItem.CheckOnClick = true;
							mItem.Click += new EventHandler(uiItem_Click);
						}
						// try to find CommandEntry for this iGroup and use data of this entry
						CommandEntry cmdEntry = this.commandEntryBuilder.FindCommandEntry(iGroup.GetNameString());
						//Set text based on localized string
						string tString = string.Empty;
						if(cmdEntry != null)
						{
							tString = cmdEntry.GetLabel(Globals.GetCommandContext());
						}
						// Also reached when an entry exists but returns an empty label; the Tag
						// set here is then replaced by the entry at the end.
						if(tString == string.Empty)
						{
							mItem.Tag = iGroup.GetNameString();
							tString = GetTranslatedString(iGroup.GetNameString());
						}
						mItem.Text = tString;
						if(iGroup.GetFlag(ItemGroupFlag.IGF_BOLD))
						{
							ControlUtil.SetControlFontToBold(mItem);
						}
						// The icon lookup tries the entry's "menu_" icon first, then a "menu_"
						// icon named after the group's XML name, each with a fallback to the plain
						// icon name.
						if(!iGroup.GetFlag(ItemGroupFlag.IGF_NO_ICON))
						{
							Bitmap cmdEntryImage = GetIcon_Menu(cmdEntry);  //migration uses a second icon set for small menu items
							if(cmdEntryImage == null)
							{
								cmdEntryImage = GetIcon_Menu(iGroup.GetXmlName());
							}
							if(cmdEntryImage != null)
							{
								mItem.Image = cmdEntryImage;
							}
						}
						// set external (dynamic) command entry
						if(cmdEntry != null)
						{
							mItem.Tag = cmdEntry;
						}
						// Every entry gets UIItem_Click; it does nothing for items that have
						// children or carry no CommandEntry.
						mItem.Click += new EventHandler(UIItem_Click);
						if(CheckForExceptions(mItem))
						{
							menuItem.DropDownItems.Add(BuildMenuStripDropDown(mItem, iGroup.GetChildItemGroups()));
						}
					}
				}
			}
			return menuItem;
		}
		/// <summary>
		/// Same lookup rules as GetMenuStrip: exact case-sensitive Tag match, and an unregistered
		/// empty ToolStrip when there is no match.
		/// </summary>
		public ToolStrip GetToolStrip(string identifier)
		{
			Logger logger = new Logger("valneVex.AppLogic.UIToolBuilder.GetToolStrip");
			if(toolStripList == null)
			{
				logger.Log_Trace("GetToolStrip() - tool strip list does not exist - return empty tool strip");
				return new ToolStrip();
			}
			foreach(ToolStrip toolStrip in toolStripList)
			{
				if(toolStrip == null || toolStrip.Tag == null)
				{
					logger.Log_Trace("GetToolStrip() - tool strip from tool strip list failure");
					continue;
				}
				string tmpStr = toolStrip.Tag as string;
				if(tmpStr == null)
				{
					logger.Log_Trace("GetToolStrip() - tool strip tag from tool strip list is not a string");
					continue;
				}
				if(tmpStr == identifier)
				{
					logger.Log_Trace("GetToolStrip() #" + identifier + "# - was found - return successful");
					return toolStrip;
				}
			}
			logger.Log_Trace("GetToolStrip() #" + identifier + "# - not found - return empty tool strip");
			return new ToolStrip();
		}

        /// <summary>
        /// Registers a strip that was built elsewhere so UpdateToolBars refreshes its command items
        /// too. There is no duplicate check, so adding it twice puts it in the list twice.
        /// </summary>
        public void External_AddToolStrip(ToolStrip tStrip)
        {
            if (toolStripList == null || tStrip == null) return;

            toolStripList.Add(tStrip);
        }

        /// <summary>
        /// List.Remove takes out only the first occurrence of the strip.
        /// </summary>
        public void External_RemoveToolStrip(ToolStrip tStrip)
        {
            if (toolStripList == null || tStrip == null) return;
            toolStripList.Remove(tStrip);
        }


		/// <summary>
		/// Builds a tool strip from its group's children: separators, split buttons for
		/// IGF_DROPDOWN, radio groups for IGF_RADIOGROUP, and plain buttons otherwise. Hidden or
		/// disabled children are skipped. The image scaling size is set from the largest icon at
		/// the end.
		/// </summary>
		private void BuildToolStrip(ToolStrip toolStrip, ItemGroup itemGroup)
		{
			if(toolStrip == null || itemGroup == null)
			{
				return;
			}
			Logger logger = new Logger("valneVex.AppLogic.UIToolBuilder.BuildToolStrip");
            // The grip is hidden only when the global value exists and is false; the value must be
            // a bool, or the cast throws.
            var enableToolBarMovable = Sylenix.Dental.AppGlobals.Instance().GetValue("enableToolBarMovable");
            if (enableToolBarMovable != null)
            {
                if (!(bool)enableToolBarMovable)
                {
                    toolStrip.GripStyle = ToolStripGripStyle.Hidden;
                }
            }

			if(itemGroup.GetFlag(ItemGroupFlag.IGF_HIDDEN) || !itemGroup.Enabled)
			{
				logger.Log_Trace("BuildToolStrip() " + toolStrip.Name + " - tool strip is hidden");
				toolStrip.Visible = false;
				return;
			}
			logger.Log_Trace("BuildToolStrip() " + toolStrip.Name + " - tool strip is visible");
			List<ItemGroup> childItemGroups = itemGroup.GetChildItemGroups();
			logger.Log_Trace("BuildToolStrip() " + childItemGroups.Count.ToString() + " tool strip items");
			foreach(ItemGroup childItemGroup in childItemGroups)
			{
				//copied from ItemGroup Settings definitions..
				if(childItemGroup != null && !childItemGroup.GetFlag(ItemGroupFlag.IGF_HIDDEN) && childItemGroup.Enabled)
				{
					if(StringUtil.EqualsNonCaseSensitive(childItemGroup.GetTypeString(), "separator"))
					{
						toolStrip.Items.Add(new ToolStripSeparator());
					}
					else 
					if(childItemGroup.GetFlag(ItemGroupFlag.IGF_DROPDOWN))
					{
						// The split button's drop-down is filled from the child's own children;
						// see BuildToolStripDropDown.
						ToolStripSplitButtonEx splitButton = new ToolStripSplitButtonEx();
						splitButton = BuildToolStripDropDown(splitButton, childItemGroup.GetChildItemGroups());
						toolStrip.Items.Add(splitButton);
					}
					else 
					if(childItemGroup.GetFlag(ItemGroupFlag.IGF_RADIOGROUP))
					{
						// The radio buttons are built by a recursive call into a temporary
						// ToolStrip and then moved into this strip, so each one gets the same
						// label, icon and command wiring as a plain button.
						ToolStripRadioButtonGroup radioButtonGroup = new ToolStripRadioButtonGroup(childItemGroup.GetNameString());
						ToolStrip toolStripBtns = new ToolStrip();
						BuildToolStrip(toolStripBtns, new ItemGroup(childItemGroup.GetChildItemGroups()));
						if(toolStripBtns != null && toolStripBtns.Items != null && toolStripBtns.Items.Count > 0)
						{
							// The items are copied to a list first, because adding one to
							// toolStrip takes it out of toolStripBtns and would change the
							// collection being enumerated.
							List<ToolStripItem> sItmList = new List<ToolStripItem>();
							foreach(ToolStripItem tItem in toolStripBtns.Items)
							{
								if(tItem != null)
								{
									sItmList.Add(tItem);
								}
							}
							toolStripBtns.Items.Clear();
							foreach(ToolStripItem tItem in sItmList)
							{
								if(tItem != null)
								{
									toolStrip.Items.Add(tItem); // moves the tool strip items from one tool strip to another

									ToolStripButton radioBtn = tItem as ToolStripButton;
									if(radioBtn != null)
									{
										radioButtonGroup.AddItem(radioBtn);
									}
								}
							}
						}
						// The group is registered even when no buttons were produced, and
						// GetUIGroupObjectItem can find it by this name.
						UIGroupObjectList.Add(radioButtonGroup);
					}
					else
					{
						ToolStripButton button = new ToolStripButton();
						if(childItemGroup.GetFlag(ItemGroupFlag.IGF_GENERATE_CHECK_MARK))
						{
							button.CheckOnClick = true;
							button.Click += new EventHandler(uiItem_Click);
						}
						// firstly: try to find command entry
						CommandEntry cmdEntry = this.commandEntryBuilder.FindCommandEntry(childItemGroup.GetNameString());
						string tString = string.Empty;
						if(cmdEntry != null)
						{
							tString = cmdEntry.GetLabel(Globals.GetCommandContext());
						}
						// Unlike the menu builders, the fallback label is the group's type string
						// and is not translated.
						if(tString == string.Empty)
						{
							button.Tag = childItemGroup.GetNameString();
							tString = childItemGroup.GetTypeString();
						}
						button.Text = tString;

						// Buttons with an icon show the image only, while buttons without one (or
						// with IGF_NO_ICON) show their text, so every button has something
						// visible.
						if(!childItemGroup.GetFlag(ItemGroupFlag.IGF_NO_ICON))
						{
							Bitmap cmdEntryImage = GetIcon(cmdEntry);
							if(cmdEntryImage != null)
							{
								button.Image = cmdEntryImage;
								button.DisplayStyle = ToolStripItemDisplayStyle.Image;
                                // The paint hook draws the command's status icon over the button
                                // after each paint.
                                button.Paint += new PaintEventHandler(ItemPaintEvent);
							}
							else
							{
								button.DisplayStyle = ToolStripItemDisplayStyle.Text;
							}
						}
						else
						{
							button.DisplayStyle = ToolStripItemDisplayStyle.Text;
						}
						// finally: set external (dynamic) command entry, if it is available
						if(cmdEntry != null)
						{
							button.Tag = cmdEntry;
						}
						button.Click += new EventHandler(UIItem_Click);
						if(CheckForExceptions(button))
						{
							logger.Log_Trace("BuildToolStrip() - tool strip item " + button.Text + " added");
							toolStrip.Items.Add(button);
						}
						else
						{
							logger.Log_Trace("BuildToolStrip() - CheckForExceptions() failed for tool strip item " + button.Text);
						}
					}
				}
			}
			SetImageScalingSize(toolStrip);
		}

		/// <summary>
		/// Works like BuildMenuStripDropDown but stays one level deep: grandchildren are not built.
		/// IGF_HEADER entries are bold and not selectable, and entries are added through
		/// AddDropDownItem.
		/// </summary>
		private ToolStripSplitButtonEx BuildToolStripDropDown(ToolStripSplitButtonEx menuItem, List<ItemGroup> itemGroups)
		{
			if(menuItem == null || itemGroups == null)
			{
				return menuItem;
			}
			foreach(ItemGroup iGroup in itemGroups)
			{
				//copied from ItemGroup Settings definitions..
				if(iGroup != null && !iGroup.GetFlag(ItemGroupFlag.IGF_HIDDEN) && iGroup.Enabled)
				{
					if(StringUtil.EqualsNonCaseSensitive(iGroup.GetTypeString(), "separator"))
					{
						menuItem.DropDownItems.Add(new ToolStripSeparator());
					}
					else
					{
						ToolStripItemEx mItem = new ToolStripItemEx();
						if(iGroup.GetFlag(ItemGroupFlag.IGF_GENERATE_CHECK_MARK))
						{
							mItem.CheckOnClick = true;
							mItem.Click += new EventHandler(uiItem_Click);
						}
						// try to find CommandEntry for this iGroup and use data of this entry
						CommandEntry cmdEntry = this.commandEntryBuilder.FindCommandEntry(iGroup.GetNameString());
						//Set text based on localized string
						string tString = string.Empty;
						if(cmdEntry != null)
						{
							tString = cmdEntry.GetLabel(Globals.GetCommandContext());
						}
						if(tString == string.Empty)
						{
							mItem.Tag = iGroup.GetNameString();
							tString = GetTranslatedString(iGroup.GetNameString());
						}
						mItem.Text = tString;
						if (iGroup.GetFlag(ItemGroupFlag.IGF_BOLD))
						{
							ControlUtil.SetControlFontToBold(mItem);
						}
						
						if (iGroup.GetFlag(ItemGroupFlag.IGF_HEADER))
						{
							ControlUtil.SetControlFontToBold(mItem);
							mItem.SetCanSelect = false;
						}
						if (!iGroup.GetFlag(ItemGroupFlag.IGF_NO_ICON))
						{
							Bitmap cmdEntryImage = GetIcon_Menu(cmdEntry);  //migration uses a second icon set for small menu items
							if(cmdEntryImage == null)
							{
								cmdEntryImage = GetIcon_Menu(iGroup.GetXmlName());
							}
							if(cmdEntryImage != null)
							{
								mItem.Image = cmdEntryImage;
							}
						}
						// set external (dynamic) command entry
						if(cmdEntry != null)
						{
							mItem.Tag = cmdEntry;
						}
						mItem.Click += new EventHandler(UIItem_Click);
						if(CheckForExceptions(mItem))
						{
							menuItem.AddDropDownItem(mItem);
						}
					}
				}
			}
			return menuItem;
		}
        /// <summary>
        /// On every paint of a button tagged with a CommandEntry, draws the command's current
        /// status icon at the item's top-left corner; nothing extra is drawn when the status icon
        /// is null.
        /// </summary>
        private void ItemPaintEvent(object obj, PaintEventArgs args)
        {
            if (obj == null) return;
            ToolStripItem tsItem = obj as ToolStripItem;
            if (tsItem == null || tsItem.Tag == null) return;
            CommandEntry cmdEntry = tsItem.Tag as CommandEntry;
            if (cmdEntry == null) return;
            Bitmap stateIcon = cmdEntry.GetStatusIcon(Globals.GetCommandContext());
            if (stateIcon != null)
            {
                args.Graphics.DrawImage(stateIcon, 0,0 );
            }
        }
		/// <summary>
		/// Same lookup rules as GetMenuStrip: exact case-sensitive Tag match, and an unregistered
		/// empty ContextMenuStrip when there is no match.
		/// </summary>
		public ContextMenuStrip GetContextMenu(string identifier)
		{
			Logger logger = new Logger("valneVex.AppLogic.UIToolBuilder.GetContextMenu");
			if(contextMenuList == null)
			{
				logger.Log_Trace("GetContextMenu() - context menu strip list does not exist - return empty context menu strip");
				return new ContextMenuStrip();
			}
			foreach(ContextMenuStrip contextMenuStrip in contextMenuList)
			{
				if(contextMenuStrip == null || contextMenuStrip.Tag == null)
				{
					logger.Log_Trace("GetContextMenu() - context menu strip from context menu list failure");
					continue;
				}
				string tmpStr = contextMenuStrip.Tag as string;
				if(tmpStr == null)
				{
					logger.Log_Trace("GetContextMenu() - context menu strip tag from context menu strip list is not a string");
					continue;
				}
				if(tmpStr == identifier)
				{
					logger.Log_Trace("GetContextMenu() #" + identifier + "# - was found - return successful");
					return contextMenuStrip;
				}
			}
			logger.Log_Trace("GetContextMenu() #" + identifier + "# - not found - return empty context menu strip");
			return new ContextMenuStrip();
		}
		/// <summary>
		/// Each non-separator child becomes a section header whose own children are built into a
		/// temporary item. When the group is not cascading, headers are bold and not selectable,
		/// their entries are flattened into the menu itself, and a separator starts every section
		/// but the first. Example: View(2 entries) and Edit(3) give [View, v1, v2, sep, Edit, e1,
		/// e2, e3]. When cascading, the entries become the header's submenu.
		/// </summary>
		private void BuildContextMenu(ContextMenuStrip menuStrip, ItemGroup itemGroup)
		{
			if(menuStrip == null || itemGroup == null)
			{
				return;
			}
			Logger logger = new Logger("valneVex.AppLogic.UIToolBuilder.BuildContextMenu");
			if(itemGroup.GetFlag(ItemGroupFlag.IGF_HIDDEN) || !itemGroup.Enabled)
			{
				logger.Log_Trace("BuildContextMenu() " + menuStrip.Name + " - context menu strip is hidden");
				menuStrip.Visible = false;
				return;
			}
			logger.Log_Trace("BuildContextMenu() " + menuStrip.Name + " - context menu strip is visible");
			bool cascadingChildMenu = itemGroup.GetFlag(ItemGroupFlag.IGF_CASCADING);
			List<ItemGroup> childItemGroups = itemGroup.GetChildItemGroups();
			logger.Log_Trace("BuildContextMenu() " + childItemGroups.Count.ToString() + " context menu strip items");
			foreach(ItemGroup childItemGroup in childItemGroups)
			{
				//copied from ItemGroup Settings definitions..
				if(childItemGroup == null || childItemGroup.GetFlag(ItemGroupFlag.IGF_HIDDEN) || !childItemGroup.Enabled)
				{
					continue;
				}
				// A "separator" child is added directly, even in cascading mode.
				if(StringUtil.EqualsNonCaseSensitive(childItemGroup.GetTypeString(), "separator"))
				{
					menuStrip.Items.Add(new ToolStripSeparator());
				}
				else
				{
					ToolStripItemEx menuItem = new ToolStripItemEx();
					menuItem.Tag = childItemGroup.GetNameString();
					menuItem.Text = GetTranslatedString(childItemGroup.GetNameString());
					if(!cascadingChildMenu)
					{
						ControlUtil.SetControlFontToBold(menuItem);
						//Copyright Entrie is no selctable in non Cascading Mode!
						//->is handled by ToolStripMenuSelectStripEx!
						menuItem.SetCanSelect = false;
					}
					if(childItemGroup.GetFlag(ItemGroupFlag.IGF_GENERATE_CHECK_MARK))
					{
						menuItem.CheckOnClick = true;
						menuItem.Click += new EventHandler(uiItem_Click);
					}
					// second step: check for drop down entries
					ToolStripItemEx itemEx = new ToolStripItemEx();
					// A section whose children all end up hidden, disabled or excluded adds
					// nothing at all, not even its header.
					itemEx = BuildContextMenuDropDown(itemEx, childItemGroup.GetChildItemGroups());
					if(itemEx.DropDownItems.Count > 0)
					{
						if(menuStrip.Items.Count > 0 && !cascadingChildMenu)
						{
							menuStrip.Items.Add(new ToolStripSeparator());
						}
						if(CheckForExceptions(menuItem))
						{
							logger.Log_Trace("BuildContextMenu() - context menu strip item " + menuItem.Text + " added");
							menuStrip.Items.Add(menuItem);
						}
						else
						{
							logger.Log_Trace("BuildToolStrip() - BuildContextMenu() failed for context menu strip item " + menuItem.Text);
						}
						// The entries are copied to an array, because adding an item to another
						// owner removes it from itemEx.DropDownItems while it is being walked.
						ToolStripItem[] copyItems = new ToolStripItem[itemEx.DropDownItems.Count];
						itemEx.DropDownItems.CopyTo(copyItems, 0);
						foreach(ToolStripItem tItem in copyItems)
						{
							if(tItem != null && CheckForExceptions(tItem))
							{
								if(cascadingChildMenu)
								{
									menuItem.DropDownItems.Add(tItem);
								}
								else
								{
									menuStrip.Items.Add(tItem);
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Same construction as BuildMenuStripDropDown, recursing into grandchildren, plus
		/// IGF_HEADER entries that are bold and not selectable, which UpdateContextMenu treats as
		/// section headers.
		/// </summary>
		private ToolStripItemEx BuildContextMenuDropDown(ToolStripItemEx menuItem, List<ItemGroup> itemGroups)
		{
			if(menuItem == null || itemGroups == null)
			{
				return menuItem;
			}
			foreach(ItemGroup iGroup in itemGroups)
			{
				//copied from ItemGroup Settings definitions..
				if(iGroup == null || iGroup.GetFlag(ItemGroupFlag.IGF_HIDDEN) || !iGroup.Enabled)
				{
					continue;
				}
				if(StringUtil.EqualsNonCaseSensitive(iGroup.GetTypeString(), "separator"))
				{
					menuItem.DropDownItems.Add(new ToolStripSeparator());
				}
				else
				{
					ToolStripItemEx mItem = new ToolStripItemEx();
					if(iGroup.GetFlag(ItemGroupFlag.IGF_GENERATE_CHECK_MARK))
					{
						mItem.CheckOnClick = true;
						mItem.Click += new EventHandler(uiItem_Click);
					}
					// try to find CommandEntry for this iGroup and use data of this entry
					CommandEntry cmdEntry = this.commandEntryBuilder.FindCommandEntry(iGroup.GetNameString());
					//Set text based on localized string
					string tString = string.Empty;
					if(cmdEntry != null)
					{
						tString = cmdEntry.GetLabel(Globals.GetCommandContext());
					}
					if(tString == string.Empty)
					{
						mItem.Tag = iGroup.GetNameString();
						tString = GetTranslatedString(iGroup.GetNameString());
					}
					mItem.Text = tString;
					if(iGroup.GetFlag(ItemGroupFlag.IGF_BOLD))
					{
						ControlUtil.SetControlFontToBold(mItem);
					}
					if(iGroup.GetFlag(ItemGroupFlag.IGF_HEADER))
					{
						ControlUtil.SetControlFontToBold(mItem);
						mItem.SetCanSelect = false;
					}
					if(!iGroup.GetFlag(ItemGroupFlag.IGF_NO_ICON))
					{
						Bitmap cmdEntryImage = GetIcon_Menu(cmdEntry);  //migration uses a second icon set for small menu items
						if(cmdEntryImage == null)
						{
							cmdEntryImage = GetIcon_Menu(iGroup.GetXmlName());
						}
						if(cmdEntryImage != null)
						{
							mItem.Image = cmdEntryImage;
						}
					}
					// set external (dynamic) command entry
					if(cmdEntry != null)
					{
						mItem.Tag = cmdEntry;
					}
					mItem.Click += new EventHandler(UIItem_Click);
					if(CheckForExceptions(mItem))
					{
						menuItem.DropDownItems.Add(BuildContextMenuDropDown(mItem, iGroup.GetChildItemGroups()));
					}
				}
			}
			return menuItem;
		}

        /// <summary>
        /// Sets the strip's ImageScalingSize to the widest and the tallest image found, taken
        /// separately, among items whose exact type is ToolStripButton or ToolStripSplitButton.
        /// Example: images of 16x16 and 24x20 give 24x20. With no images the size is 0x0.
        /// </summary>
        public static void SetImageScalingSize(ToolStrip toolStrip)
        {
            if (toolStrip == null)
            {
                return;
            }
            int maxImgWidth = 0;
            int maxImgHeight = 0;
            foreach (object tItem in toolStrip.Items)
            {
                ToolStripButton tsButton = null;
                // The exact-type checks skip derived button types, so their images do not affect
                // the size.
                if (tItem != null && tItem.GetType() == typeof(ToolStripButton))
                {
                    tsButton = (ToolStripButton)tItem;
                    if (tsButton == null || tsButton.Image == null)
                    {
                        continue;
                    }
                    if (tsButton.Image.Size.Width > maxImgWidth)
                    {
                        maxImgWidth = tsButton.Image.Size.Width;
                    }
                    if (tsButton.Image.Size.Height > maxImgHeight)
                    {
                        maxImgHeight = tsButton.Image.Size.Height;
                    }
                }
                ToolStripSplitButton tsSplitButton = null;
                if (tItem != null && tItem.GetType() == typeof(ToolStripSplitButton))
                {
                    tsSplitButton = (ToolStripSplitButton)tItem;
                    if (tsSplitButton == null || tsSplitButton.Image == null)
                    {
                        continue;
                    }
                    if (tsSplitButton.Image.Size.Width > maxImgWidth)
                    {
                        maxImgWidth = tsSplitButton.Image.Size.Width;
                    }
                    if (tsSplitButton.Image.Size.Height > maxImgHeight)
                    {
                        maxImgHeight = tsSplitButton.Image.Size.Height;
                    }
                }
            }
            toolStrip.ImageScalingSize = new Size(maxImgWidth, maxImgHeight);
        }

        /// <summary>
        /// Executes the CommandEntry of the clicked item. Items that have drop-down children are
        /// ignored, so opening a submenu never runs a command. Any exception is caught and its
        /// message shown in an error box.
        /// </summary>
        private void UIItem_Click(object sender, EventArgs e)
        {
            try
            {
                //First find command entry object for this item
                CommandEntry cmdEntry = null;
                ToolStripItemEx commandEntryDropDownItem = sender as ToolStripItemEx;
                if (commandEntryDropDownItem != null)
                {
                    if (commandEntryDropDownItem.DropDownItems.Count > 0)
                    {
                        return;
                    }
                }
                ToolStripItem toolStripItem = sender as ToolStripItem;
                // The menu-item path is tried only when the sender is not a ToolStripItem or has
                // no Tag.
                if (toolStripItem != null && toolStripItem.Tag != null)
                {
                    cmdEntry = toolStripItem.Tag as CommandEntry;
                }
                else
                {
                    MenuItem menuItem = sender as MenuItem;
                    if (menuItem != null && menuItem.Tag != null)
                    {
                        cmdEntry = menuItem.Tag as CommandEntry;
                    }
                }

                if (cmdEntry == null || cmdEntry.CmdType == null)
                {
                    return;
                }


                Logger logger = new Logger("valneVex.AppLogic.UIToolbuilder");
                logger.Log_UI("Button clicked: " + cmdEntry.GetLabel(Globals.GetCommandContext()));
                cmdEntry.ExecuteCommandEntry();
            }
            catch (Exception ex)
            {
                // The exception stops here and is shown to the user rather than passed to the
                // event's raiser.
                Globals.ShowMessageBox(ex.Message, new object[] { "hyperDENT", MessageBoxButtons.OK, MessageBoxIcon.Error });
            }
        }

		/// <summary>
		/// Keys have the form "id|fallback". When splitting on '|' gives at least two parts, the
		/// first two are passed to MultiLanguageUtil.TranslateStringID. Example:
		/// "Menu_HelpAmp|&amp;Help" becomes TranslateStringID("Menu_HelpAmp", "&amp;Help"). A key
		/// without '|' is returned unchanged, and null or empty gives an empty string.
		/// </summary>
		private string GetTranslatedString(string tagString)
		{
			string finalString = string.Empty;
			if(tagString != null && tagString != string.Empty)
			{
				finalString = tagString;
				string [] parts = StringUtil.SeperateString(tagString, '|');
				if(parts != null && parts.Length >= 2)
				{
					finalString = MultiLanguageUtil.TranslateStringID(parts[0], parts[1]);
				}
			}
			return finalString;
		}

		/// <summary>
		/// Order of precedence: a bitmap the entry supplies directly, then a file named by the
		/// entry's icon name, then a file named after the command type.
		/// </summary>
		private Bitmap GetIcon(CommandEntry cmdEntry)
		{
			Bitmap cmdImage = null;
			if(cmdEntry != null)
			{
				Bitmap directAssignedIcon = cmdEntry.GetIcon(Globals.GetCommandContext());
				if(directAssignedIcon != null)
				{
					return directAssignedIcon;
				}
				string iconName = cmdEntry.GetIconName(Globals.GetCommandContext());
				if(iconName == null || iconName == string.Empty)
				{
					iconName = cmdEntry.CmdType.Name;
				}
				cmdImage = GetIcon(iconName);
			}
			return cmdImage;
		}

		/// <summary>
		/// Same precedence as GetIcon(CommandEntry), but file lookups go through GetIcon_Menu so
		/// the "menu_" variant is tried first.
		/// </summary>
		private Bitmap GetIcon_Menu(CommandEntry cmdEntry)
		{
			Bitmap cmdImage = null;
			if(cmdEntry != null)
			{
				Bitmap directAssignedIcon = cmdEntry.GetIcon(Globals.GetCommandContext());
				if(directAssignedIcon != null)
				{
					return directAssignedIcon;
				}
				string iconName = cmdEntry.GetIconName(Globals.GetCommandContext());
				if(iconName == null || iconName == string.Empty)
				{
					iconName = cmdEntry.CmdType.Name;
				}
				cmdImage = GetIcon_Menu(iconName);
			}
			return cmdImage;
		}

		/// <summary>
		/// Lower-cases the name, appends ".bmp" and resolves it through Globals.GetOverlayImageName
		/// under ..\..\config\Images\. The bitmap's Tag is set to the unchanged name, which
		/// CheckStatusChanged compares later. Example: "ShowGrid" is looked up as "showgrid.bmp"
		/// and tagged "ShowGrid". A new bitmap is loaded on every call.
		/// </summary>
		private Bitmap GetIcon(string itemName)
		{
			Bitmap cmdImage = null;
			string tmpName = itemName;
			if(tmpName != null && tmpName != string.Empty)
			{
				string ovrlFilePath = Globals.GetOverlayImageName("..\\..\\config\\Images\\", tmpName.ToLower() + ".bmp");
				cmdImage = PathUtil.GetBitmap("..\\..\\config\\Images\\", ovrlFilePath, true);
				if(cmdImage != null)
				{
					cmdImage.Tag = tmpName;
				}
				else
				{
					// The second attempt uses culture-invariant lower-casing, which differs from
					// ToLower only under cultures with special casing rules.
					ovrlFilePath = Globals.GetOverlayImageName("..\\..\\config\\Images\\", tmpName.ToLowerInvariant() + ".bmp");
					cmdImage = PathUtil.GetBitmap("..\\..\\config\\Images\\", ovrlFilePath, true);
					if(cmdImage != null)
					{
						cmdImage.Tag = tmpName;
					}
				}
			}
			return cmdImage;
		}
		/// <summary>
		/// Menu icons are looked up as "menu_" plus the name, falling back to the plain name; the
		/// resulting Tag differs ("menu_x" versus "x"), which affects the comparison in
		/// CheckStatusChanged.
		/// </summary>
		private Bitmap GetIcon_Menu(string itemName)
		{
			Bitmap cmdImage = GetIcon("menu_" + itemName);
			if(cmdImage == null)
			{
				cmdImage = GetIcon(itemName);  //migration uses a second icon set for small menu items)
			}
			return cmdImage;
		}

		/// <summary>
		/// Exact, case-sensitive Name match; returns null when no group has that name. Reading
		/// UIGroupObjectList creates the list if needed.
		/// </summary>
		public IGroupItem GetUIGroupObjectItem(string identifier)
		{
			if(this.UIGroupObjectList.Count > 0)
			{
				foreach(IGroupItem tGroupItem in this.UIGroupObjectList)
				{
					if(tGroupItem == null)
					{
						continue;
					}
					if(tGroupItem.Name != null && tGroupItem.Name == identifier)
					{
						return tGroupItem;
					}
				}
			}
			return null;
		}

		private void ReadXMLData(string menuXML, string shortcutXML)
		{
			Logger logger = new Logger("valneVex.AppLogic.UIToolBuilder.ReadXMLData");
			logger.Log_Trace("ReadXMLData() Begin");
			XmlDocument xmlDoc = new XmlDocument();
			// With a null XmlResolver the document does not fetch external DTDs or entities while
			// loading.
			xmlDoc.XmlResolver = null;
			XmlDocument xmlDocOverlay = new XmlDocument();
			xmlDocOverlay.XmlResolver = null;

			string xmlPath = PathUtil.GetAbsolutePath("..\\..\\config\\", menuXML);
			logger.Log_Trace("menuXML.xml - path: " + xmlPath);
			string overlayPath = string.Empty;
			if(AppGlobals.Instance().OverlayId() != null)
			{
				overlayPath = PathUtil.GetAbsolutePath("..\\..\\config\\", AppGlobals.Instance().OverlayId() + "_" + menuXML);
			}
			logger.Log_Trace("overlay_menuXML.xml - path: " + overlayPath);
			bool overlayExists = false;
			if(File.Exists(xmlPath))
			{
				try
				{
					xmlDoc.Load(xmlPath);
				}
				catch
				{
					LocString tmpStr = new LocString("Msg_EInvalidXml", string.Format("File '{0}' is not a valid XML-file!", xmlPath));
					tmpStr.InsertParameter("File", xmlPath);
					LocString tmpStr2 = new LocString("Msg_Title_Warning", "Warning");
					Globals.ShowMessageBox(tmpStr.GetString(), tmpStr2.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Warning);
				}
			}
			else
			{
				LocString tmpStr = new LocString("Msg_EFileNotFound", string.Format("File '{0}' not found!", xmlPath));
				tmpStr.InsertParameter("File", xmlPath);
				LocString tmpStr2 = new LocString("Msg_Title_Warning", "Warning");
				Globals.ShowMessageBox(tmpStr.GetString(), tmpStr2.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Warning);
			}
			if(File.Exists(overlayPath))
			{
				try
				{
					overlayExists = true;
					xmlDocOverlay.Load(overlayPath);
					// The overlay's useOverlayStructure switch must be read before ReadXMLData
					// below, because that method hands it to every FillChildItems call.
					string findVal = FindAttribute(xmlDocOverlay, "useOverlayStructure");
					if(!findVal.Equals(string.Empty) && StringUtil.EqualsNonCaseSensitive(findVal, "true"))
					{
						this.useOverlayStructure = true;
					}
				}
				catch
				{
					LocString tmpStr = new LocString("Msg_EInvalidXml", string.Format("File '{0}' is not a valid XML-file!", overlayPath));
					tmpStr.InsertParameter("File", overlayPath);
					LocString tmpStr2 = new LocString("Msg_Title_Warning", "Warning");
					Globals.ShowMessageBox(tmpStr.GetString(), tmpStr2.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Warning);
				}
			}
			// The menu pass must finish before the shortcut pass, because shortcuts are attached
			// to the menu items it created.
			ReadXMLData(overlayExists, xmlDoc, xmlDocOverlay);
			// Fresh documents are used so the shortcut pass cannot see nodes left over from the
			// menu files.
			xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDocOverlay = new XmlDocument();
			xmlDocOverlay.XmlResolver = null;
			xmlPath = PathUtil.GetAbsolutePath("..\\..\\config\\", shortcutXML);
			logger.Log_Trace("shortcutXML.xml - path: " + xmlPath);
			overlayPath = string.Empty;
			if(AppGlobals.Instance().OverlayId() != null)
			{
				overlayPath = PathUtil.GetAbsolutePath("..\\..\\config\\", AppGlobals.Instance().OverlayId() + "_" + shortcutXML);
			}
			logger.Log_Trace("overlay_shortcutXML.xml - path: " + overlayPath);
			// Unlike the menu file, no existence check or catch surrounds this load, so a missing
			// or invalid shortcut file throws out of the constructor.
			xmlDoc.Load(xmlPath);
			if(File.Exists(overlayPath))
			{
				xmlDocOverlay.Load(overlayPath);
			}
			ReadXMLShortcuts(xmlDoc, xmlDocOverlay);
			logger.Log_Trace("ReadXMLData() End");
		}

		/// <summary>
		/// Takes the first top-level node that has children as root, which skips the XML
		/// declaration. Each element child that has content becomes one ItemGroup: its settings are
		/// read, a strip is created for the known types, its "items" children are filled in, and it
		/// is handed to AddToControl. Returns true if any FillChildItems call returned true.
		/// </summary>
		private bool ReadXMLData(bool overlayExists, XmlDocument xmlDocument, XmlDocument xmlDocumentOverlay)
		{
			Logger logger = new Logger("valneVex.AppLogic.UIToolBuilder.ReadXMLData");
			logger.Log_Trace("ReadXMLData() Begin");
			bool specialCallingConditionsExist = false;
			XmlNode xmlNode = xmlDocument.FirstChild;
			//get first node with childs
			while(xmlNode != null && !xmlNode.HasChildNodes)
			{
				xmlNode = xmlNode.NextSibling;
			}
			if(xmlNode == null)
			{
				logger.Log_Trace("ReadXMLData(...) - xmlNode == null");
				return false;
			}
			foreach(XmlNode childNode in xmlNode.ChildNodes)
			{
				// Non-element nodes and empty elements, such as self-closing ones, produce no
				// group.
				if(childNode.NodeType != XmlNodeType.Element || childNode.NodeType == XmlNodeType.Comment || !childNode.HasChildNodes)
				{
					continue;
				}
				string grName = string.Empty;
				string pName = string.Empty;
				// Each flag is a bit indexed by its ItemGroupFlag value, so every flag value used
				// here must be below 8. Settings absent from the XML leave their bit false.
				BitArray itemFlags = new BitArray(8);
				// The overlay node is found by element name anywhere in the overlay document. Each
				// setting then comes from a global value, the overlay node, or the base node, in
				// that order.
				XmlNode ovrlChildNode = UIToolBuilder.GetXmlNodeOverlay(xmlDocumentOverlay, childNode.Name);
				string tmpStr = UIToolBuilder.GetAttributeOverlay(childNode, ovrlChildNode, "name");
				if(!tmpStr.Equals(string.Empty))
				{
					pName = tmpStr;
				}
				tmpStr = UIToolBuilder.GetAttributeOverlay(childNode, ovrlChildNode, "type");
				if(!tmpStr.Equals(string.Empty))
				{
					grName = tmpStr;
				}
				// "true" (any case) always hides the node. "cl:X" hides it when the cl call on X
				// returns true, "!cl:X" hides it when that call returns false, and any other value
				// leaves it shown.
				tmpStr = UIToolBuilder.GetAttributeOverlay(childNode, ovrlChildNode, "hidden");
				if(!tmpStr.Equals(string.Empty))
				{
					if(StringUtil.EqualsNonCaseSensitive(tmpStr, "true"))
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_HIDDEN, true);
					}
					else if(tmpStr.StartsWith("cl:"))
					{
						string shortenValue = tmpStr.Substring(3);
						if(hyperDENT.cl(shortenValue))
						{
							itemFlags.Set((int) ItemGroupFlag.IGF_HIDDEN, true);
						}
						else
						{
							itemFlags.Set((int) ItemGroupFlag.IGF_HIDDEN, false);
						}
					}
					else if(tmpStr.StartsWith("!cl:"))
					{
						string shortenValue = tmpStr.Substring(4);
						if(!hyperDENT.cl(shortenValue))
						{
							itemFlags.Set((int) ItemGroupFlag.IGF_HIDDEN, true);
						}
						else
						{
							itemFlags.Set((int) ItemGroupFlag.IGF_HIDDEN, false);
						}
					}
					else
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_HIDDEN, false);
					}
				}
				tmpStr = UIToolBuilder.GetAttributeOverlay(childNode, ovrlChildNode, "bold");
				if(!tmpStr.Equals(string.Empty))
				{
					if(StringUtil.EqualsNonCaseSensitive(tmpStr, "true"))
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_BOLD, true);
					}
					else
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_BOLD, false);
					}
				}
				tmpStr = UIToolBuilder.GetAttributeOverlay(childNode, ovrlChildNode, "checkmark");
				if(!tmpStr.Equals(string.Empty))
				{
					if(StringUtil.EqualsNonCaseSensitive(tmpStr, "true"))
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_GENERATE_CHECK_MARK, true);
					}
					else
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_GENERATE_CHECK_MARK, false);
					}
				}
				// "category" maps to IGF_HEADER, which makes drop-down entries bold,
				// non-selectable headers.
				tmpStr = UIToolBuilder.GetAttributeOverlay(childNode, ovrlChildNode, "category");
				if(!tmpStr.Equals(string.Empty))
				{
					if(StringUtil.EqualsNonCaseSensitive(tmpStr, "true"))
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_HEADER, true);
					}
					else
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_HEADER, false);
					}
				}
				tmpStr = UIToolBuilder.GetAttributeOverlay(childNode, ovrlChildNode, "hideicon");
				if(!tmpStr.Equals(string.Empty))
				{
					if(StringUtil.EqualsNonCaseSensitive(tmpStr, "true"))
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_NO_ICON, true);
					}
					else
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_NO_ICON, false);
					}
				}
				tmpStr = UIToolBuilder.GetAttributeOverlay(childNode, ovrlChildNode, "cascading");
				if(!tmpStr.Equals(string.Empty))
				{
					if(StringUtil.EqualsNonCaseSensitive(tmpStr, "true"))
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_CASCADING, true);
					}
					else
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_CASCADING, false);
					}
				}
				// "splitelement" maps to IGF_DROPDOWN, so BuildToolStrip builds a split button for
				// the node.
				tmpStr = UIToolBuilder.GetAttributeOverlay(childNode, ovrlChildNode, "splitelement");
				if(!tmpStr.Equals(string.Empty))
				{
					if(StringUtil.EqualsNonCaseSensitive(tmpStr, "true"))
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_DROPDOWN, true);
					}
					else
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_DROPDOWN, false);
					}
				}
				tmpStr = UIToolBuilder.GetAttributeOverlay(childNode, ovrlChildNode, "radiobuttongroup");
				if(!tmpStr.Equals(string.Empty))
				{
					if(StringUtil.EqualsNonCaseSensitive(tmpStr, "true"))
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_RADIOGROUP, true);
					}
					else
					{
						itemFlags.Set((int) ItemGroupFlag.IGF_RADIOGROUP, false);
					}
				}
				// now check for specific type (maybe menu strip items) and add (append) them to their category list
				if(grName != string.Empty && pName != string.Empty)
				{
					// The type is compared case-sensitively. Status strips are created but never
					// filled, because AddToControl does not search them. Other types create no
					// strip, so their group lands nowhere unless its name matches a strip created
					// earlier.
					switch(grName)
					{
						case "MenuStrip":
							MenuStrip menuStrip = new MenuStrip();
							menuStrip.Tag = pName;
							this.menuStripList.Add(menuStrip);
							break;
						case "ToolStrip":
							ToolStrip toolStrip = new ToolStrip();
							toolStrip.BackColor = Color.Transparent;
							toolStrip.Tag = pName;
							this.toolStripList.Add(toolStrip);
							break;
						case "StatusStrip":
							StatusStrip statusStrip = new StatusStrip();
							statusStrip.Tag = pName;
							this.statusStripList.Add(statusStrip);
							break;
						case "ContextMenu":
							ContextMenuStrip contextMenu = new ContextMenuStrip();
							contextMenu.Tag = pName;
							this.contextMenuList.Add(contextMenu);
							break;
					}
				}
				// The strip must exist before AddToControl runs, because that method finds its
				// target by comparing the strip's Tag with this group's name.
				ItemGroup parentItemGroup = new ItemGroup(grName, pName, itemFlags);
				logger.Log_Trace("ReadXMLData(...) - node has " + childNode.ChildNodes.Count.ToString() +  " child nodes");
				foreach(XmlNode iNode in childNode.ChildNodes)
				{
					if(iNode == null)
					{
						logger.Log_Trace("ReadXMLData(...) - child node is null");
						continue;
					}
					if(StringUtil.EqualsNonCaseSensitive(iNode.Name, "items"))
					{
						logger.Log_Trace("ReadXMLData(...) - child node 'Items' found");
						bool result = parentItemGroup.FillChildItems(iNode, childNode.Name, xmlDocument, xmlDocumentOverlay, this.useOverlayStructure);
						// Acts as a logical OR: once any FillChildItems call has returned true,
						// the result stays true.
						specialCallingConditionsExist = specialCallingConditionsExist ? true : result;
					}
				}
				//execute scripts
				parentItemGroup.HandleScripts();
				// Scripts run before AddToControl, so anything they change in the group is in
				// place before items are built.
				AddToControl(parentItemGroup);
			}
			logger.Log_Trace("ReadXMLData(...) End");
			return specialCallingConditionsExist;
		}
		/// <summary>
		/// Depth-first search for the first element whose name equals the identifier in any case; a
		/// null node gives null. When StringUtil.SplitStringAfterChar on '.' yields at least two
		/// parts, a child named like the first part is also searched for the second. The full
		/// identifier is tried in every subtree before that.
		/// </summary>
		public static XmlNode GetXmlNodeOverlay(XmlNode xmlNode, string identifier)
		{
			if(xmlNode == null || identifier.Equals(string.Empty))
			{
				return null;
			}
			if(xmlNode.HasChildNodes)
			{
				foreach(XmlNode childNode in xmlNode.ChildNodes)
				{
					if(childNode == null)
					{
						continue;
					}
					if(childNode.NodeType == XmlNodeType.Element && childNode.NodeType != XmlNodeType.Comment)
					{
						if(StringUtil.EqualsNonCaseSensitive(childNode.Name, identifier))
						{
							return childNode;
						}
						XmlNode tmpNode = GetXmlNodeOverlay(childNode, identifier);
						if(tmpNode != null)
						{
							return tmpNode;
						}
						string[] ary = StringUtil.SplitStringAfterChar(identifier, '.');
						if(ary != null && ary.Length >= 2)
						{
							if(StringUtil.EqualsNonCaseSensitive(childNode.Name, ary[0]))
							{
								tmpNode = GetXmlNodeOverlay(childNode, ary[1]);
								if(tmpNode != null)
								{
									return tmpNode;
								}
							}
						}
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Despite its name, this reads the inner text of a child node rather than an XML
		/// attribute. Example: for &lt;hidden&gt;true&lt;/hidden&gt; under the node, "hidden" gives
		/// "true". A missing child gives an empty string.
		/// </summary>
		public static string GetAttribute(XmlNode xmlNode, string identifier)
		{
			if(xmlNode == null || identifier.Equals(string.Empty))
			{
				return string.Empty;
			}
			foreach(XmlNode namedNode in xmlNode.ChildNodes)
			{
				if(namedNode != null && StringUtil.EqualsNonCaseSensitive(namedNode.Name, identifier))
				{
					return namedNode.InnerText;
				}
			}
			return string.Empty;
		}
			/// <summary>
			/// Looks up the AppGlobals value named "global_&lt;node name&gt;_&lt;identifier&gt;".
			/// Example: node "viewbar" and "hidden" give "global_viewbar_hidden". A missing or
			/// non-string value gives null.
			/// </summary>
			public static string GetGlobalSetting(string name, string identifier)
			{
				if(name == null || identifier == null)
				{
					return null;
				}
                string globalName = "global_" + name + "_" + identifier;
                if (AppGlobals.Instance().GetValue(globalName) != null)
				{
                    return AppGlobals.Instance().GetValue(globalName) as string;
				}
				return null;
			}
		/// <summary>
		/// Precedence is global setting, then overlay node, then base node. An empty value counts
		/// as absent, so an overlay cannot clear a setting from the base file.
		/// </summary>
		public static string GetAttributeOverlay(XmlNode xmlNode, XmlNode xmlNodeOverlay, string identifier)
		{
			string gValue = GetGlobalSetting((xmlNode != null? xmlNode.Name : null), identifier);
			if(gValue == null || gValue.Equals(string.Empty))
			{
				gValue = GetAttribute(xmlNodeOverlay, identifier);
			}
			if(gValue.Equals(string.Empty))
			{
				gValue = GetAttribute(xmlNode, identifier);
			}
			return gValue;
		}

		/// <summary>
		/// Reads a real XML attribute, compared case-insensitively, from the first "attributes"
		/// element anywhere in the document; gives an empty string when there is no such element or
		/// attribute.
		/// </summary>
		private string FindAttribute(XmlDocument xmlDocumentOverlay, string attribName)
		{
			if(xmlDocumentOverlay == null || attribName == null || attribName.Equals(string.Empty))
			{
				return string.Empty;
			}
			XmlNodeList nodeList = xmlDocumentOverlay.GetElementsByTagName("attributes");
			XmlNode attribsNode = null;
			if(nodeList != null && nodeList.Count > 0)
			{
				attribsNode = nodeList[0];
			}
			if(attribsNode == null)
			{
				return string.Empty;
			}
			foreach(XmlAttribute xml in attribsNode.Attributes)
			{
				if(xml != null && StringUtil.EqualsNonCaseSensitive(xml.Name, attribName))
				{
					return xml.Value;
				}
			}
			return string.Empty;
		}
		/// <summary>
		/// Only menu strips and context menus get shortcuts, tool strips do not. A shortcut
		/// document without any node that has children assigns none.
		/// </summary>
		private void ReadXMLShortcuts(XmlDocument xmlDocument, XmlDocument xmlDocumentOverlay)
		{
			XmlNode xmlNode = xmlDocument.FirstChild;
			//get first node with childs
			while(xmlNode != null && !xmlNode.HasChildNodes)
			{
				xmlNode = xmlNode.NextSibling;
			}
			if(xmlNode == null)
			{
				return;
			}
			// let have a search for the shortcut definitions in the menu strips
			if(menuStripList != null)
			{
				// Items are visited by index and cast to ToolStripItemEx; anything else arrives as
				// null and is skipped by FillItemsWithShortcuts.
				foreach(MenuStrip mStrip in menuStripList)
				{
					if(mStrip == null)
					{
						continue;
					}
					for(int x = 0; x < mStrip.Items.Count; x++)
					{
						ToolStripItemEx tItem = mStrip.Items[x] as ToolStripItemEx;
						FillItemsWithShortcuts(tItem, xmlDocument, xmlDocumentOverlay);
					}
				}
			}
			// let have a search for the shortcut definitions in the context menu strips
			if(contextMenuList != null)
			{
				foreach(ContextMenuStrip mStrip in contextMenuList)
				{
					if(mStrip == null)
					{
						continue;
					}
					for(int x = 0; x < mStrip.Items.Count; x++)
					{
						ToolStripItemEx tItem = mStrip.Items[x] as ToolStripItemEx;
						FillItemsWithShortcuts(tItem, xmlDocument, xmlDocumentOverlay);
					}
				}
			}
		}

		/// <summary>
		/// Sets ShortcutKeys and ShortCutBackup of every tagged item in the subtree. Only items
		/// whose Tag is exactly a CommandEntry can get a key other than None. Items without a Tag
		/// keep their keys, but their children are still visited.
		/// </summary>
		private void FillItemsWithShortcuts(ToolStripItemEx parentItem, XmlDocument xmlDocument, XmlDocument xmlDocumentOverlay)
		{
			if(parentItem == null || xmlDocument == null)
			{
				return;
			}
			if(parentItem.Tag != null)
			{
				CommandEntry cmdEntry = null;
				if(parentItem.Tag != null && parentItem.Tag.GetType().Equals(typeof(CommandEntry)))
				{
					cmdEntry = parentItem.Tag as CommandEntry;
				}
				Shortcut menuShortCut = Shortcut.None;
				bool immediately = false;
				if(cmdEntry != null && cmdEntry.CmdType != null)
				{
                    // first step: get shortcut via direct class name definition
                    Type cmdType = cmdEntry.CmdType;
                    bool directType = true;
                    // Walks from the command's type up its base types until some node gives a
                    // known shortcut. Example: DeleteCmd derives from BaseCmd. With no "deletecmd"
                    // node, "basecmd" with value "CtrlD" is used only if that node's useForDerived
                    // is "true"; otherwise the key is None. When no type in the chain gives one,
                    // the key is None as well.
                    while (menuShortCut.Equals(Shortcut.None) && cmdType != null)
				{
					XmlNode xmlNode = GetXmlNodeOverlay(xmlDocument, cmdType.Name.ToLower());
					if(xmlNode == null)
					{
						xmlNode = GetXmlNodeOverlay(xmlDocument, cmdType.Name.ToLowerInvariant());
					}
					XmlNode xmlNodeOverlay = GetXmlNodeOverlay(xmlDocumentOverlay, cmdType.Name.ToLower());
					if(xmlNodeOverlay == null)
					{
						xmlNodeOverlay = GetXmlNodeOverlay(xmlDocumentOverlay, cmdType.Name.ToLowerInvariant());
					}
					// The shortcut is the "value" child of the node named after the lower-cased
					// type name, with the same global and overlay precedence as the menu settings.
					string shortCutID = GetAttributeOverlay(xmlNode, xmlNodeOverlay, "value");
					menuShortCut = GetMenuShortCut(shortCutID, ref immediately);
						if(!immediately)
						{
							cmdType = cmdType.BaseType;
							directType = false;
						}
						else
						{
                            bool bUseForDerived = false;
                            // A shortcut found on the command's own type is always used.
                            if (directType)
                            {
                                break;
                            }
                            // bool.TryParse accepts "true" in any case, and anything unparsable
                            // counts as false.
                            string tmpStr = GetAttributeOverlay(xmlNode, xmlNodeOverlay, "useForDerived");
                            bool.TryParse(tmpStr, out bUseForDerived);
                            if (bUseForDerived)
                            {
                                break;
                            }
                            menuShortCut = Shortcut.None;
                            break;
						}
				}
				}
				// Shortcut values are Keys combinations, so the cast gives the key combination
				// directly; the backup keeps a copy of the same value.
				parentItem.ShortcutKeys = (Keys)menuShortCut;
				parentItem.ShortCutBackup = (Keys)menuShortCut;
			}
            //second step: add shortcut info to available drop down items
			for(int x = 0; x < parentItem.DropDownItems.Count; x++)
			{
				// Drop-down children are visited whatever this item's Tag is, so every level of
				// the menu gets its keys.
				ToolStripItemEx tItem = parentItem.DropDownItems[x] as ToolStripItemEx;
				FillItemsWithShortcuts(tItem, xmlDocument, xmlDocumentOverlay);
			}
		}

		/// <summary>
		/// Compares the text case-insensitively with every Shortcut name. Example: "ctrls" gives
		/// Shortcut.CtrlS with found true. A text of "none" also counts as found, which ends the
		/// base-type search with no key; null or unknown text gives None with found false.
		/// </summary>
		private Shortcut GetMenuShortCut(string shortCutID, ref bool found)
		{
			found = false;
			foreach(Shortcut value in Enum.GetValues(typeof(Shortcut)))
			{
				if(StringUtil.EqualsNonCaseSensitive(value.ToString(), shortCutID))
				{
					found = true;
					return value;
				}
			}
			return Shortcut.None;
		}

		////////////////////////////////////////////////////////////////////////////////
		// Section checks for 
		// 1. an available 'showaboutdialog' command entry
		// if not available: 
		//		create a command entry and add to the Help menu

		private void CheckForCopyrightInformation(ItemGroup itemGroup)
		{
			// Runs before the menu items are built. The whole tree is searched recursively for a
			// "showaboutdialog" entry. When none is found, the last top-level group whose XML name
			// is "help" gets the entry appended. Without such a group, a new Help group keyed
			// "Menu_HelpAmp|&Help" is appended at the end first.
			if(itemGroup == null)
			{
				return;
			}
			if(!this.CheckForCopyrightInformationChilds(itemGroup))
			{
				ItemGroup helpItemGroup = null;
				foreach(ItemGroup tItemGroup in itemGroup.GetChildItemGroups())
				{
					if(tItemGroup == null)
					{
						continue;
					}
					if(StringUtil.EqualsNonCaseSensitive(tItemGroup.GetXmlName(), "help"))
					{
						if(!tItemGroup.GetFlag(ItemGroupFlag.IGF_HIDDEN) || tItemGroup.Enabled)
						{
							helpItemGroup = tItemGroup;
						}
					}
				}
				ItemGroup itemGr = new ItemGroup("MenuStrip", "ShowAboutDialog", null);
				if(helpItemGroup == null)
				{
					helpItemGroup = new ItemGroup("MenuStrip", "Menu_HelpAmp|&Help", null);
					itemGroup.AddChildItem(helpItemGroup);
				}
				helpItemGroup.AddChildItem(itemGr);
			}
		}
		/// <summary>
		/// Depth-first search comparing each group's name with "showaboutdialog" in any case.
		/// </summary>
		private bool CheckForCopyrightInformationChilds(ItemGroup itemGroup)
		{
			if(itemGroup == null)
			{
				return false;
			}
			foreach(ItemGroup tItemGroup in itemGroup.GetChildItemGroups())
			{
				if(tItemGroup != null)
				{
					if(StringUtil.EqualsNonCaseSensitive(tItemGroup.GetNameString(), "showaboutdialog"))
					{
						if(!tItemGroup.GetFlag(ItemGroupFlag.IGF_HIDDEN) || tItemGroup.Enabled)
						{
							return true;
						}
					}
					if(this.CheckForCopyrightInformationChilds(tItemGroup))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false, meaning the item is left out, only for the command type named
		/// "showoperationtiltpartpanel" when the global "opButtonTiltingVisible" is set to false.
		/// Untagged items, name-key items and every other command pass.
		/// </summary>
		private bool CheckForExceptions(ToolStripItemEx item)
		{
			if(item == null)
			{
				return true;
			}
			return item.Tag == null || CheckForExceptions(item.Tag as CommandEntry);
		}

		/// <summary>
		/// Same rule for any ToolStripItem; overload resolution picks the ToolStripItemEx version
		/// for that type. Both reduce to the CommandEntry check.
		/// </summary>
		private bool CheckForExceptions(ToolStripItem item)
		{
			if(item == null)
			{
				return true;
			}
			return item.Tag == null || CheckForExceptions(item.Tag as CommandEntry);
		}

		/// <summary>
		/// The global must hold a bool when present, or the cast throws; when it is absent the item
		/// is kept.
		/// </summary>
		private bool CheckForExceptions(CommandEntry cmdEntry)
		{
			if(cmdEntry == null || cmdEntry.CmdType == null)
			{
				return true;
			}
			if(StringUtil.EqualsNonCaseSensitive(cmdEntry.CmdType.Name, "showoperationtiltpartpanel"))
			{
                if (AppGlobals.Instance().GetValue("opButtonTiltingVisible") != null)
				{
                    return (bool)AppGlobals.Instance().GetValue("opButtonTiltingVisible");
				}
			}
			return true;
		}
        /// <summary>
        /// Commands flagged DirectExec do not trigger a refresh when they start, but every command
        /// end triggers one.
        /// </summary>
        public void CommandStarted(valneVex.Commands.Command cmd)
        {
            if (cmd.DirectExec) return;
            UpdateToolBars(Globals.GetCommandContext());
        }
        public void CommandEnded()
        {
            UpdateToolBars(Globals.GetCommandContext());
        }
        #endregion
	}
}

/*
 * A ToolStripItemEx used as a context-menu entry. The full constructor sets its text, click
 * handler, icon and check state in one call, and the Add methods build its drop-down submenu.
 * ItemChecked makes check-on-click siblings in the owning menu behave like radio buttons.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace valneVex.Commands
{
	public class CommandContextMenuItem : valneVex.AppLogic.ToolStripItemEx
	{
		public delegate void Click_Event(object sender, EventArgs e);

		#region constructor
		public CommandContextMenuItem() {}
		public CommandContextMenuItem(string label, Commands.CommandContextMenuItem.Click_Event click_method, Bitmap icon, bool checkOnClick, bool itemChecked)
		{
			// A null or empty label leaves any existing Text unchanged.
			if (label != null && !label.Equals(string.Empty))
				Text = label;
			SetEventMethod(click_method);
			Icon = icon;
			CheckOnClick = checkOnClick;
			ItemChecked = itemChecked;
		}
		#endregion
		public string Label
		{
			get { return Text; }
			set { Text = value; }
		}
		public Image Icon
		{
			get { return Image; }
			set
			{
				// Assigning null is ignored, so an icon that has been set cannot be cleared
				// through this property.
				if (value != null)
					Image = value;
			}
		}
		public bool ItemChecked
		{
			get { return Checked; }
			set
			{
				// Checking this item first unchecks every check-on-click item in the owner's
				// drop-down, this one included, and then sets this item, so it ends up the only
				// checked one among them. Unchecking affects only this item.
				if (value == true && OwnerItem != null)
				{
					ToolStripMenuItem ownerMenu = OwnerItem as ToolStripMenuItem;
					if (ownerMenu != null)
					{
						foreach (ToolStripItem item in ownerMenu.DropDownItems)
						{
							if (item != null)
							{
								ToolStripMenuItem ToolStripMenuItemItem = (item as ToolStripMenuItem);
								if (ToolStripMenuItemItem != null && ToolStripMenuItemItem.CheckOnClick)
									ToolStripMenuItemItem.Checked = false;
							}
						}
					}
				}
				Checked = value;
			}
		}
		public void SetEventMethod(Click_Event click_method)
		{
			// Each call adds another handler, so passing the same method twice makes it run twice
			// per click. A null method adds nothing.
			if (click_method != null)
				this.Click += new EventHandler(click_method);
		}

		public void AddItem(Commands.CommandContextMenuItem ccMenuItem)
		{
			this.DropDownItems.Add(ccMenuItem);
		}
		public void AddSeparator()
		{
			this.DropDownItems.Add(new ToolStripSeparator());
		}
		public void AddCategory(string label)
		{
			AppLogic.ToolStripItemEx category = new AppLogic.ToolStripItemEx();
			category.Text = label;
			landaRex.ControlUtil.SetControlFontToBold(category);
			// Category entries are bold and cannot be selected, so they act only as headings
			// between groups of items.
			category.SetCanSelect = false;
			this.DropDownItems.Add(category);
		}
		public void AddItemCollection(ToolStripItemCollection itemCollection)
		{
			// A null collection adds nothing.
			if (itemCollection == null)
				return;
			this.DropDownItems.AddRange(itemCollection);
		}
	}
}

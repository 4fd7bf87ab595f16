/*
 * A ComboBox that draws its own rows, so each entry can carry a display label, an attached object,
 * an optional font and a text colour. Items are either wrapped entries added through AddCustomItem
 * or plain objects. Every accessor checks the stored type, then returns the label or attached
 * object for a wrapped entry and the item itself otherwise. The constructor turns on owner drawing
 * and hooks the DrawItem handler, which paints each row with that entry's colour and font.
 */
using System;
using System.Windows.Forms;
using System.Drawing;



namespace valneVex.Components
{
    public class CustomItemDrawComboBox : ComboBox
    {
        /// <summary>
        /// Holds the label that is shown and matched by name lookups, the attached object, an
        /// optional font and the text colour.
        /// </summary>
        private class CustomItem
        {
            public string mName = "";
            public object mObject;
            public Font mFont;
            public Color mColor = Color.Black;

            public CustomItem(object obj, string name, Font font, Color color)
            {
                mObject = obj;
                mName = name;
                mFont = font;
                mColor = color;
            }
        }



        public CustomItemDrawComboBox()
        {
            // OwnerDrawFixed makes the control raise DrawItem for each row, with every row the
            // same height whatever font an entry carries.
            DrawMode = DrawMode.OwnerDrawFixed;
            DrawItem += new DrawItemEventHandler(mComboBox_DrawItem);

            // DropDownList stops typing, so the shown text always comes from a listed entry.
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// For a selected wrapped entry this returns its label instead of base.Text; with no
        /// selection or a plain item it falls back to the base text.
        /// </summary>
        public override string Text
        {
            get
            {
                if (SelectedIndex > -1 && Items[SelectedIndex].GetType() == typeof(CustomItemDrawComboBox.CustomItem))
                {
                    return ((CustomItemDrawComboBox.CustomItem)Items[SelectedIndex]).mName;
                }
                return base.Text;
            }
            // The label replaces the given value only when that value equals the selected item's
            // ToString(); any other value goes straight to base.Text.
            set 
            {
                if (SelectedIndex > -1 && Items[SelectedIndex].GetType() == typeof(CustomItemDrawComboBox.CustomItem) && value == Items[SelectedIndex].ToString())
                {
                    base.Text = ((CustomItemDrawComboBox.CustomItem)Items[SelectedIndex]).mName;
                }
                else
                {
                    base.Text = value;
                }
            }
        }

        /// <summary>
        /// The getter returns a wrapped entry's label, not its attached object (SelectedObject
        /// gives that). The setter selects the first item whose label, reference or ToString()
        /// matches value, and leaves the selection unchanged if none does. Example: with a wrapped
        /// "Red" followed by a plain int 5, setting 5 fails the label test on item 0, then matches
        /// item 1 through ToString() "5", so SelectedIndex becomes 1.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                if (SelectedIndex < 0) return null;
                if (Items[SelectedIndex].GetType() == typeof(CustomItemDrawComboBox.CustomItem))
                    return ((CustomItemDrawComboBox.CustomItem)Items[SelectedIndex]).mName;
                return Items[SelectedIndex];
            }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    object item = Items[i];
                    if ((item.GetType() == typeof(CustomItemDrawComboBox.CustomItem) && ((CustomItemDrawComboBox.CustomItem)item).mName == value.ToString()) || item == value || item.ToString() == value.ToString())
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Read-only: the attached object of a wrapped entry, the raw item for a plain one, or null
        /// when nothing is selected.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                if (SelectedIndex < 0) return null;
                if (Items[SelectedIndex].GetType() == typeof(CustomItemDrawComboBox.CustomItem))
                    return ((CustomItemDrawComboBox.CustomItem)Items[SelectedIndex]).mObject;
                return Items[SelectedIndex];
            }
        }

        /// <summary>
        /// An index at or past Count yields null; a valid index is unwrapped the same way as
        /// SelectedObject.
        /// </summary>
        public object GetObject(int index)
        {
            if (Items.Count > index)
            {
                if (Items[index].GetType() == typeof(CustomItemDrawComboBox.CustomItem))
                    return ((CustomItemDrawComboBox.CustomItem)Items[index]).mObject;
                return Items[index];
            }
            return null;
        }

        public void AddCustomItem(Object obj, string name, Font font, Color color)
        {
            this.Items.Add(new CustomItem(obj, name, font, color));
        }
        /// <summary>
        /// A null font makes the draw handler fall back to the control's own Font.
        /// </summary>
        public void AddCustomItem(Object obj, string name, Color color)
        {
            this.Items.Add(new CustomItem(obj, name, null, color));
        }

        /// <summary>
        /// Matches a wrapped entry's label or any item's ToString(), and stops at the first hit.
        /// </summary>
        public bool ContainsItemName(string name)
        {
            foreach (Object object1 in this.Items)
            {
                if((object1.GetType() == typeof(CustomItemDrawComboBox.CustomItem) && ((CustomItemDrawComboBox.CustomItem)object1).mName == name) || object1.ToString() == name)
                {
                    return true;
                }
            }
            return false;
        }



        void mComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 or one past the list has no item behind it, so nothing is painted.
            if (e.Index == -1 || e.Index >= Items.Count) return;
            
            e.DrawBackground();
            if ((e.State & DrawItemState.Focus) != 0)
            {
                e.DrawFocusRectangle();
            }
            
            Brush myBrush = null;

            try
            {
                // A focused row is always written in white. Other rows use the entry's colour, or
                // black for plain items.
                if ((e.State & DrawItemState.Focus) != 0)
                {
                    myBrush = new SolidBrush(Color.White);
                }
                else
                    if (Items[e.Index] is CustomItemDrawComboBox.CustomItem)
                    {
                        myBrush = new SolidBrush(((CustomItemDrawComboBox.CustomItem)Items[e.Index]).mColor);
                    }
                    else
                    {
                        myBrush = new SolidBrush(Color.Black);
                    }
                if(Items[e.Index] is  CustomItemDrawComboBox.CustomItem)
                {
                    if (((CustomItemDrawComboBox.CustomItem)Items[e.Index]).mFont != null)
                        e.Graphics.DrawString(((CustomItemDrawComboBox.CustomItem)Items[e.Index]).mName,
                            ((CustomItemDrawComboBox.CustomItem)Items[e.Index]).mFont, myBrush, e.Bounds);
                    else
                        e.Graphics.DrawString(((CustomItemDrawComboBox.CustomItem)Items[e.Index]).mName,
                            this.Font, myBrush, e.Bounds);
                }
                else
                {
                    e.Graphics.DrawString(Items[e.Index].ToString(), this.Font, myBrush, e.Bounds);
                }
            }
            finally
            {
                // The brush is disposed in finally so that each repaint releases it even if
                // DrawString throws.
                if (myBrush != null)
                {
                    myBrush.Dispose();
                    myBrush = null;
                }
            }
        }
    }
}

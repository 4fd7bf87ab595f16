/*
 * Shows every part type from a UserPartTypeSet in a two-column list of icon and name, and lets the
 * caller read or set the single selected type. The constructor loads the sorted types once into
 * mAllPartTypes. IntializeSettingsObjectListView then builds the inner list view, wires its column
 * callbacks and gives it that same array as its rows. When drawing, the icon column goes through
 * OLV_GetIcon and the name column indents derived types. SelectedObject and SetSelectedIndex both
 * act on the inner list, and Dispose releases the image list built during setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Sylenix.Dental;
using valneVex.Components;

namespace qualaRen.Dialogs.Object
{
    //---------------------------------------------------------------------------------
    // Description:
    // An advanced list to show the part types a user can select
    //---------------------------------------------------------------------------------

    public class ObjectTypeListView : Control
    {
        //---------------------------------------------------------------------------------
        #region private member variables
        //---------------------------------------------------------------------------------
        private CustomObjectListView mOLVPartTypes;
        /// <summary>
        /// Fixed-width column that shows only an image per row; an AspectToStringConverter set
        /// during setup blanks its text.
        /// </summary>
        private InterfaceListView.OLVColumn mOLVColumnIcon;
        /// <summary>
        /// Column showing the part type's DisplayString, padded for derived types; it takes up the
        /// spare width of the list.
        /// </summary>
        private InterfaceListView.OLVColumn mOLVColumnName;

        /// <summary>
        /// Icons keyed by base identifier string, which OLV_GetIcon uses when a part type has no
        /// bitmap of its own; it is created during setup and disposed in Dispose.
        /// </summary>
        private ImageList mImageList;
        private UserPartTypeSet mUserPartTypeSet;
        /// <summary>
        /// Sorted array read once in the constructor; the same array is the list's row source and
        /// is what AllPartTypes returns, so both see the same objects.
        /// </summary>
        private IPartType[] mAllPartTypes;

        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        //---------------------------------------------------------------------------------
        #endregion private member variables
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        #region constructor
        /// <summary>
        /// The constructor
        /// </summary>
        //---------------------------------------------------------------------------------
        public ObjectTypeListView()
        {
            InitializeComponent();

            mUserPartTypeSet = new UserPartTypeSet();
            // Loaded once here; nothing in this class reloads it, so later changes to the part
            // type set are not shown by an existing instance.
            mAllPartTypes = mUserPartTypeSet.GetAllTypesSorted();
            string[] partTypeDisplayStr = null;
            if (mAllPartTypes != null && mAllPartTypes.Length > 0)
            {
                partTypeDisplayStr = new string[mAllPartTypes.Length];
            }
            for (int i = 0; i < mAllPartTypes.Length; ++i)
            {
                partTypeDisplayStr[i] = mAllPartTypes[i].DisplayString;
            }

            // Must run after mAllPartTypes is filled, because it assigns that array as the list's
            // rows.
            IntializeSettingsObjectListView();

            mOLVPartTypes.Dock = DockStyle.Fill;
            // The inner list is added to Controls, so the base Dispose releases it together with
            // this control.
            Controls.Add(mOLVPartTypes);
        }
        //---------------------------------------------------------------------------------
        #endregion constructor
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        #region properties
        //---------------------------------------------------------------------------------
        public IPartType[] AllPartTypes
        {
            // Returns the internal array itself, not a copy, so changing its elements changes what
            // the list shows.
            get { return mAllPartTypes; }
        }

        public IPartType SelectedObject
        {
            get
            {
                // Null covers three cases: no list, no selection, and a selected object that isn't
                // an IPartType.
                if (mOLVPartTypes == null)
                    return null;
                return mOLVPartTypes.SelectedObject as IPartType;
            }
            set
            {
                if (mOLVPartTypes == null)
                    return;
                // Ignored while the list doesn't exist; otherwise the list view decides which row
                // matches the value.
                mOLVPartTypes.SelectedObject = value;
            }
        }
        //---------------------------------------------------------------------------------
        #endregion properties
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        #region private methods
        /// <summary>
        /// Initializes a new list view for the settings form
        /// </summary>
        //---------------------------------------------------------------------------------
        private void IntializeSettingsObjectListView()
        {
            mOLVPartTypes = new CustomObjectListView();
            mImageList = qualaRen.AppLogic.ImageOperations.GetPartTypeIcons(
                new Size(valneVex.Globals.StandardListIconSize, valneVex.Globals.StandardListIconSize));

            // Freezing here and unfreezing only after the rows are assigned keeps the list from
            // updating while columns and rows are still half set up.
            mOLVPartTypes.Frozen = true;

            SelectionBoxObjectListView.SetParameters(mOLVPartTypes);

            mOLVPartTypes.Dock = DockStyle.Fill;

            // Icon Column
            mOLVColumnIcon = new InterfaceListView.OLVColumn();

            // Name Column
            mOLVColumnName = new InterfaceListView.OLVColumn();

            mOLVPartTypes.AllColumns.Add(mOLVColumnName);
            mOLVPartTypes.AllColumns.Add(mOLVColumnIcon);
            // On screen the icon column comes first and the name second, in the order given here,
            // although the AllColumns order above is the reverse.
            mOLVPartTypes.Columns.AddRange(new ColumnHeader[] { mOLVColumnIcon, mOLVColumnName });
            // Shown when the list has no rows, for example when GetAllTypesSorted returns an empty
            // array.
            mOLVPartTypes.EmptyListMsg = "No part types available";
            mOLVPartTypes.SmallImageList = mImageList;
            // Single selection, so SelectedObject and SelectedItem refer to at most one part type.
            mOLVPartTypes.MultiSelect = false;

            mOLVColumnIcon.AspectName = "Icon";
            mOLVColumnIcon.HeaderTextAlign = HorizontalAlignment.Center;
            mOLVColumnIcon.Groupable = false;
            mOLVColumnIcon.Sortable = false;
            mOLVColumnIcon.Text = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_Icon", "Icon");
            mOLVColumnIcon.TextAlign = HorizontalAlignment.Left;

            int iconWidth = valneVex.Globals.StandardListIconSize;
            int iconBorder = 6;
            // Minimum, width and maximum are equal, so the column keeps one width: the icon size
            // plus a 6-pixel border, e.g. 16 + 6 = 22 pixels.
            mOLVColumnIcon.MinimumWidth = iconWidth + iconBorder;
            mOLVColumnIcon.Width = iconWidth + iconBorder;
            mOLVColumnIcon.MaximumWidth = iconWidth + iconBorder;

            // Set the callback that will be called each time the list view asks
            // for the object that will be displayed in the value column cell
            mOLVColumnIcon.AspectGetter = delegate(object x)
            {
                IPartType iPT = x as IPartType;
                return OLV_GetIcon(iPT);
            };

            // Both the aspect and the image come from OLV_GetIcon, so each request can resize the
            // part type's bitmap again.
            mOLVColumnIcon.ImageGetter = delegate(object row)
            {
                IPartType partType = row as IPartType;
                return OLV_GetIcon(partType);
            };

            // Blanks the cell text so the icon column shows only the image, not a string form of
            // the aspect object.
            mOLVColumnIcon.AspectToStringConverter = delegate(object x)
            {
                return string.Empty;
            };

            mOLVColumnName.AspectName = "DisplayString";
            mOLVColumnName.HeaderTextAlign = HorizontalAlignment.Center;
            mOLVColumnName.Text = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Settings_PartTypeSettings_InternName", "Intern name");
            mOLVColumnName.TextAlign = HorizontalAlignment.Left;
            // 050 is plain decimal 50 in C#; the leading zero has no effect.
            mOLVColumnName.MinimumWidth = 050;
            mOLVColumnName.Width = 100;
            // 100 is only the starting width; FillsFreeSpace lets the column take the remaining
            // width, and it never goes below 50.
            mOLVColumnName.FillsFreeSpace = true;

            // Set the callback that will be called each time the list view asks
            // for the object that will be displayed in the name column cell
            mOLVColumnName.AspectGetter = delegate(object x)
            {
                if (x is IPartType)
                {
                    // A type whose identifier equals its base identifier is shown as is; any other
                    // gets five leading spaces, e.g. a base type "Bridge" stays "Bridge" while a
                    // derived "Bridge B" reads "     Bridge B".
                    if ((x as IPartType).BaseIdentifierString == (x as IPartType).IdentifierString)
                    {
                        return (x as IPartType).DisplayString;
                    }
                    else
                    {
                        return "     " + (x as IPartType).DisplayString;
                    }
                }
                else
                {
                    // Rows that aren't part types get an empty name instead of failing on the
                    // cast.
                    return string.Empty;
                }
            };

            //---------------------------------------------------------------------------------
            // This event is called when a cell is formated
            //---------------------------------------------------------------------------------
            mOLVPartTypes.FormatCell += new EventHandler<InterfaceListView.FormatCellEventArgs>(this.olv_FormatCell);

            // Triggers FormatCell
            mOLVPartTypes.UseCellFormatEvents = true;

            // Assigned after all callbacks exist, so the first display of these rows already has
            // icons and names.
            mOLVPartTypes.Objects = mAllPartTypes;

            mOLVPartTypes.Frozen = false;
        }

        //---------------------------------------------------------------------------------
        #region properties
        //---------------------------------------------------------------------------------
        public CustomObjectListView ObjectListView
        {
            get { return mOLVPartTypes; }
        }
        //---------------------------------------------------------------------------------
        #endregion properties
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        // Icon getter
        //---------------------------------------------------------------------------------
        private Image OLV_GetIcon(IPartType iPT)
        {
            // A null part type, such as a row that wasn't an IPartType, yields no image.
            if (iPT == null)
            {
                return null;
            }

            // A part type's own bitmap takes priority over the shared image list and is scaled to
            // the square standard icon size on every call.
            Bitmap tempBM = iPT.Icon;
            if (tempBM != null)
            {
                return landaRex.GraphicsUtil.ResizeImage(tempBM,
            valneVex.Globals.StandardListIconSize, valneVex.Globals.StandardListIconSize);
            }
            Image icon = null;
            if (iPT != null)
            {
                // Fallback lookup by base identifier, so derived types show their base type's
                // icon; with no matching key the result stays null.
                if (mImageList.Images.ContainsKey(iPT.BaseIdentifierString))
                {
                    icon = mImageList.Images[mImageList.Images.IndexOfKey(iPT.BaseIdentifierString)];
                }
            }
            return icon;
        }
        //--------------------------------------------------------------------------------- 

        //---------------------------------------------------------------------------------
        /// <summary>
        /// This event is called when a cell is formated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //---------------------------------------------------------------------------------
        private void olv_FormatCell(object sender, InterfaceListView.FormatCellEventArgs e)
        {
        }
        //---------------------------------------------------------------------------------

        /// <summary>
        /// Set the selected index
        /// </summary>
        //---------------------------------------------------------------------------------
        public void SetSelectedIndex(int index)
        {
            // Accepts -1 through Count - 1; anything else returns without touching the selection.
            // For example, with 5 rows, 5 and -2 are ignored while 4 and -1 are passed on.
            if (index < -1 || index >= mOLVPartTypes.Items.Count)
            {
                return;
            }

            // This need to be done because of a strange behaviour of the object list view
            mOLVPartTypes.SelectedIndex = index;
            // Scrolls only when a row is actually selected, so -1 never reaches EnsureVisible.
            if (mOLVPartTypes.SelectedItem != null)
            {
                mOLVPartTypes.SelectedItem.EnsureVisible();
            }

            return;
        }
        //---------------------------------------------------------------------------------
        #endregion private methods
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        // Clean up any resources being used.
        //---------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only when disposing is true; otherwise only the base call runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (mOLVPartTypes != null)
                {
                    // Unhooks the handler added during setup, so the list no longer holds a
                    // reference back to this control; the list itself is disposed by the base call
                    // as a child control.
                    mOLVPartTypes.FormatCell -= new EventHandler<InterfaceListView.FormatCellEventArgs>(this.olv_FormatCell);
                }

                if (mImageList != null)
                {
                    // The image list was created during setup and belongs to this control, so it
                    // is released here.
                    mImageList.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        #region Windows Form Designer generated code
        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        //---------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        //---------------------------------------------------------------------------------
        #endregion
        //---------------------------------------------------------------------------------
    }
}

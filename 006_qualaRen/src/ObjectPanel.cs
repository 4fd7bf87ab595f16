/*
 * Hosts a docked side panel that lists the model's NestedPart items as owner-drawn entries, shows
 * details of the current selection in a property grid, and hosts the part toolbar either beneath
 * them or in the main window's top tool strip. The Model setter fills the list and subscribes to
 * the model's add and remove events and to change events on each part and its Part. Removal
 * handling and Dispose undo those subscriptions. Selection is kept in step in both directions:
 * list clicks flow through listBoxSelectionUpdate into the shared ObjectSelection, and that
 * selection's Changed event flows back through Selection_Changed_Update into the list. The
 * mInternUpdate and mExternUpdate flags stop each direction from echoing the other, and
 * mReactOnSelectionChangedEvent drops outside selection changes while a mouse button is held on
 * the list.
 */
using System;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex.Commands;
using valneVex.Graphics;
using valneVex.Components;
using fmUtils;
using System.Collections.Generic;
using valneVex.AppLogic;
using System.Drawing;
using valneVex;
using Color = System.Drawing.Color;

namespace qualaRen
{
    public partial class ObjectPanel : UserControl
    {
        #region MemberAttributes

        private WeifenLuo.WinFormsUI.Docking.DockPanel mDockPanel = null;
        private DomainModel mModel = null;
        private ObjectSelection mSelection = null;
        private ModelView3D mModelView = null;
        private ToolStrip mToolBar = null;
        private PartListBox mPartListBox;
        /// <summary>
        /// Gap in pixels between an item's bounds and its drawn boxes; DrawItem uses it as the left
        /// and top offset and subtracts it from the box height.
        /// </summary>
        private int mItemSpace = 5;
        /// <summary>
        /// Item height handed to the PartListBox constructor; if the list uses it, the drawn boxes
        /// are 40 - 5 - 1 = 34 pixels tall.
        /// </summary>
        private int mItemHeight = 40;
        /// <summary>
        /// Holds the first non-identity scale factor passed to ScaleControl, and stays (1, 1) until
        /// such a call arrives.
        /// </summary>
        private SizeF mCurrentScaleFactor = new SizeF(1f, 1f);
        /// <summary>
        /// Index of the list item hit by the last mouse press. A value of -1 means the press hit
        /// empty space, and listBoxSelectionUpdate then clears the whole selection.
        /// Selection_Changed_Update sets -2 and SelectAllObjects sets 0, and both values take the
        /// diffing branch instead.
        /// </summary>
        private int mCurSelectedIndexFromPoint = -2;
        private PartInfoPropertyGridView mPartInfoDataGridView;
        public delegate void ShowPartListContextMenu(Control control, MouseEventArgs e);
        public event ShowPartListContextMenu ShowPartListContextMenuEvent;
        /// <summary>
        /// Row height last given to the grid's table row, so UpdateSelectedObjectInfo only rewrites
        /// the row style when the grid's total height changes.
        /// </summary>
        private float mLastTableHeight = 0f;
        /// <summary>
        /// True while the panel writes the list's selection into ObjectSelection or reshapes the
        /// list itself; both sync methods skip their work while it is set, which stops a write from
        /// bouncing back.
        /// </summary>
        private bool mInternUpdate = false;
        /// <summary>
        /// True while Selection_Changed_Update copies ObjectSelection into the list, so the
        /// SelectedIndexChanged events this raises do not write back into the selection.
        /// </summary>
        private bool mExternUpdate = false;
        /// <summary>
        /// Cleared on mouse down and set again on mouse up; while it is false, Selection.Changed
        /// events are dropped.
        /// </summary>
        private bool mReactOnSelectionChangedEvent = true;

        #endregion MemberAttributes

        #region ConstructorsDestructors
        /// <summary>
        /// Builds the layout in a fixed order. The list box must exist before Model is assigned,
        /// because the Model setter clears and refills it. The grid and the toolbar are placed in
        /// rows 1 and 2 before UpdateObjectPanel reads them. The toolbar comes from the main form.
        /// When the partToolBarShowInMain setting is true and a top tool strip panel is given, the
        /// toolbar moves there and row 2 collapses to zero height; otherwise it sits in row 2
        /// across both columns.
        /// </summary>
        public ObjectPanel(fmHyperDentForm form, DomainModel model, WeifenLuo.WinFormsUI.Docking.DockPanel dockpanel, ToolStripPanel topToolstripPanel)
        {
            // Set before InitializeComponent, which uses AutoScaleMode.Font, so scaling is
            // measured against this font.
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();
            valneVex.Globals.SetLabelFont(this);

            InitializeListBox();
            Model = model;
            this.mDockPanel = dockpanel;
            mPartInfoDataGridView = new PartInfoPropertyGridView(model);
            // The details grid fills row 1 across both columns; UpdateSelectedObjectInfo sets that
            // row's height later.
            CustomTableLayoutPanelObjects.Controls.Add(mPartInfoDataGridView, 0, 1);
            CustomTableLayoutPanelObjects.SetColumnSpan(mPartInfoDataGridView, 2);
            mPartInfoDataGridView.Dock = DockStyle.Fill;

            mToolBar = form.PartToolBar();

            // The cast unboxes the stored setting, so a missing or non-bool value throws here.
            bool partToolBarShowInMain = (bool)AppGlobals.Instance().GetValue("partToolBarShowInMain");
            if (partToolBarShowInMain && topToolstripPanel != null)
            {
                topToolstripPanel.Controls.Add(mToolBar);
                mToolBar.AllowDrop = true;
                // The toolbar lives in the main window, so the bottom row takes no space.
                // UpdateCustomTableLayoutPanelSize keeps it at zero because it only resizes a row
                // taller than zero.
                CustomTableLayoutPanelObjects.RowStyles[2] = new RowStyle(SizeType.Absolute, 0);
            }
            else
            {
                // Row height is the toolbar icon height plus one margin above and one below; for
                // example, 24 pixel icons with a margin of 3 give 24 + 3 * 2 = 30.
                CustomTableLayoutPanelObjects.RowStyles[2] = new RowStyle(SizeType.Absolute, mToolBar.ImageScalingSize.Height + valneVex.Globals.StandardControlMarginSize * 2);
                CustomTableLayoutPanelObjects.Controls.Add(mToolBar, 0, 2);
                CustomTableLayoutPanelObjects.SetColumnSpan(mToolBar, 2);
                mToolBar.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                mToolBar.GripStyle = ToolStripGripStyle.Hidden;
            }

            AppGlobals.Instance().FieldChanged += new Sylenix.Dental.FieldChangedHandler(AppGlobals_FieldChanged);

            // May override the row 2 height just set. When the toolbar is not shown in the main
            // window, the row gets the standard height if the toolbar is visible and zero
            // otherwise.
            SetPartToolBarVisibility();

            // Lets the property grid know whether a mouse button is currently down in the list.
            mPartListBox.MousePressedChangedEvent += new PartListBox.MousePressedChanged(UpdateMousePressedStatus);

            UpdateObjectPanel();

            UpdateCustomTableLayoutPanelSize();

            // The control paints itself with double buffering, which reduces flicker when entries
            // are redrawn.
            this.SetStyle(ControlStyles.UserPaint |
                           ControlStyles.AllPaintingInWmPaint |
                           ControlStyles.OptimizedDoubleBuffer, true);
            this.DoubleBuffered = true;
        }

        #endregion ConstructorsDestructors

        #region Properties
        /// <summary>
        /// Replacing the model detaches this panel from the old model's add and remove events,
        /// empties the list, and then lists each non-null part of the new model in order. Assigning
        /// the same model again does nothing, and assigning null leaves an empty list.
        /// </summary>
        public DomainModel Model
        {
            set
            {
                if (mModel != value)
                {
                    //remove event handler
                    if (mModel != null)
                    {
                        mModel.ObjectRemoved -= new Sylenix.Dental.ObjectRemovedHandler(DomainModel_OnObjectRemoved);
                        mModel.ObjectAdded -= new Sylenix.Dental.ObjectAddedHandler(DomainModel_OnObjectAdded);
                        mModel = null;
                    }
                    mModel = value;
                    // Needs mPartListBox to exist, which is why the constructor runs
                    // InitializeListBox first.
                    clear();
                    if (mModel != null)
                    {
                        // set new event handler
                        mModel.ObjectRemoved += new Sylenix.Dental.ObjectRemovedHandler(DomainModel_OnObjectRemoved);
                        mModel.ObjectAdded += new Sylenix.Dental.ObjectAddedHandler(DomainModel_OnObjectAdded);

                        NestedPart[] parts = mModel.GetParts();
                        foreach (NestedPart nestedPart in parts)
                        {
                            if (nestedPart != null)
                            {
                                InsertObject(nestedPart);
                            }
                        }
                    }
                }
            }
            get { return mModel; }
        }
        /// <summary>
        /// Setting a different selection subscribes to its Changed event and hands it to the
        /// details grid; assigning the same instance again is ignored.
        /// </summary>
        public ObjectSelection Selection
        {
            set
            {
                if (mSelection != value)
                {
                    mSelection = value;
                    if (mSelection != null)
                    {
                        mSelection.Changed += new Sylenix.Dental.ChangedHandler(Selection_Changed);
                    }
                    mPartInfoDataGridView.Selection = mSelection;
                }
            }
            get
            {
                return mSelection;
            }
        }
        public ModelView3D ModelView
        {
            get { return mModelView; }
            set { mModelView = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Re-translates the control texts, then refreshes the panel so the details grid is rebuilt
        /// with the new language.
        /// </summary>
        public void Translate()
        {
            MultiLanguageUtil.TranslateCtrl(this);
            UpdateObjectPanel();
        }
        /// <summary>
        /// Only a call made while the stored factor is still (1, 1) is recorded. After a 1.25 scale
        /// the field holds (1.25, 1.25), and a later 1.5 call leaves it unchanged, while base
        /// scaling still runs every time.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            if (mCurrentScaleFactor.Width == 1f && mCurrentScaleFactor.Height == 1f)
            {
                mCurrentScaleFactor = new SizeF(mCurrentScaleFactor.Width * factor.Width, mCurrentScaleFactor.Height * factor.Height);
            }
        }
        public void GetImageScalingSize(Size toolStripImageSize)
        {
            toolStripImageSize = mToolBar.ImageScalingSize;
        }
        protected void UpdateMousePressedStatus(bool isMousePressed)
        {
            if (mPartInfoDataGridView != null)
            {
                mPartInfoDataGridView.IsMousePressed = isMousePressed;
            }
        }
        /// <summary>
        /// Recomputes the toolbar row after the toolbar icon size changes, but only while that row
        /// is taller than zero; a collapsed row (toolbar in the main window or hidden) stays
        /// collapsed.
        /// </summary>
        public void UpdateCustomTableLayoutPanelSize()
        {
            if (CustomTableLayoutPanelObjects.RowStyles[2].Height > 0)
            {
                CustomTableLayoutPanelObjects.RowStyles[2] = new RowStyle(SizeType.Absolute, mToolBar.ImageScalingSize.Height + valneVex.Globals.StandardControlMarginSize * 2);
            }
        }
        /// <summary>
        /// Rebuilds the grid contents, then sizes row 1 to the grid's total row height, so the list
        /// in the 100 percent row 0 gets whatever remains. The row style is rewritten and the grid
        /// shown only if the grid is hidden or its height differs from mLastTableHeight. For
        /// example, going from 6 rows of 20 to 7 rows changes 120 to 140 and triggers a resize.
        /// </summary>
        public void UpdateSelectedObjectInfo()
        {
            if (mPartInfoDataGridView == null) return;

            mPartInfoDataGridView.UpdateGrid();

            float rowTotalHeight = mPartInfoDataGridView.GetRowsTotalHeight();
            float colTotalWidth = mPartInfoDataGridView.GetColumnsTotalWidth();

            if (!mPartInfoDataGridView.Visible || mLastTableHeight != rowTotalHeight)
            {
                CustomTableLayoutPanelObjects.RowStyles[1] = new RowStyle(SizeType.Absolute, rowTotalHeight);
                mPartInfoDataGridView.Show();
                mLastTableHeight = rowTotalHeight;
            }
        }
        /// <summary>
        /// Creates the owner-drawn list in row 0 across both columns and wires the drawing, mouse
        /// and selection handlers. The constructor calls it before any model is assigned.
        /// </summary>
        public void InitializeListBox()
        {
            //Initializing ListBox
            mPartListBox = new PartListBox(this, mItemHeight);
            mPartListBox.Dock = DockStyle.Fill;
            mPartListBox.Margin = new Padding(3, 0, 3, 0);

            CustomTableLayoutPanelObjects.Controls.Add(mPartListBox, 0, 0);
            CustomTableLayoutPanelObjects.SetColumnSpan(mPartListBox, 2);

            //EventHandling
            mPartListBox.DrawItem += new DrawItemEventHandler(DrawItem);
            mPartListBox.MouseDown += new MouseEventHandler(mPartListBox_MouseDown);
            mPartListBox.MouseUp += new MouseEventHandler(mPartListBox_MouseUp);
            mPartListBox.SelectedIndexChanged += new EventHandler(listBoxSelectionChanged);
        }
        private void SetHorizontalExtend()
        {
        }
        /// <summary>
        /// Appends the part at the end of the list and subscribes to change events on it and, if
        /// present, on its Part and that Part's user properties. DomainModel_OnObjectRemoved and
        /// Dispose remove the same three handlers. Adding the same part twice lists it twice and
        /// subscribes twice.
        /// </summary>
        private void InsertObject(NestedPart nestedPart) 
        {
            mPartListBox.Items.Add(nestedPart);
            nestedPart.FieldChanged += nestedPart_FieldChanged;

            if (nestedPart.Part != null)
            {
                nestedPart.Part.FieldChanged += Part_FieldChanged;
                nestedPart.Part.UserProperties.FieldChanged += Part_UserProperties_FieldChanged;
            }
            
            SetHorizontalExtend();
        }

        /// <summary>
        /// Does nothing while the list is disabled, which is why clear() enables the list before
        /// calling it.
        /// </summary>
        private void DeselectAll() 
        {
            if (!mPartListBox.IsEnabled) return;

            for (int i = 0; i < mPartListBox.Items.Count; i++)
            {
                mPartListBox.SetSelected(i, false);
            }
        }
        /// <summary>
        /// Asks StatusUtil for the selected NestedPart items in the global command context and
        /// returns one only when exactly one is selected; none or several give null. The lookup is
        /// repeated on every read.
        /// </summary>
        private NestedPart SingleSelectedObject
        {
            get
            {
                List<NestedPart> tempParts = StatusUtil.AtLeastOneObjectSelected<NestedPart>(valneVex.Globals.GetCommandContext());
                if (tempParts != null && tempParts.Count == 1)
                {
                    return tempParts[0];
                }
                return null;
            }
        }

        public bool IsInList(NestedPart nestedPart)
        {
            return mPartListBox.Items.Contains(nestedPart);
        }
        /// <summary>
        /// Selection changes made while the list is disabled are not copied into ObjectSelection.
        /// </summary>
        private void listBoxSelectionChanged(object sender, EventArgs e)
        {
            if (!mPartListBox.IsEnabled) return;

            listBoxSelectionUpdate();
        }
        /// <summary>
        /// Copies the list box selection into ObjectSelection. It skips the work during either sync
        /// or while the selection has DisableChanges set. It mutes the selection's change event
        /// while editing and, in the finally block, turns it back on only if it was on before.
        /// </summary>
        private void listBoxSelectionUpdate()
        {
            if (!mExternUpdate && !mInternUpdate && !mSelection.DisableChanges)
            {
                mInternUpdate = true;
                if (Selection != null)
                {
                    bool eventsAreEnabled = Selection.EnableSelectionChangedEvent;
                    if (eventsAreEnabled)
                    {
                        Selection.EnableSelectionChangedEvent = false;
                    }
                    try
                    {
                        // A value of -1 means the last mouse press hit empty space below the
                        // items, so everything is deselected instead of diffed.
                        if (mCurSelectedIndexFromPoint == -1)
                        {
                            Selection.Clear();
                            DeselectAll();
                            UpdateObjectPanel();
                        }
                        else
                        {
                            NestedPart np = null;
                            bool changed = false;

                            // Two passes make ObjectSelection match the list. The first drops
                            // selected parts that the list no longer has selected, and the second
                            // adds list-selected parts the selection lacks. Selected objects that
                            // are not NestedPart are left alone. Example: with selection {A, B}
                            // and list selection {B, C}, A is removed and C is added.
                            object[] objectsSelected = Selection.GetObjects();
                            foreach (object curObj in objectsSelected)
                            {
                                np = curObj as NestedPart;
                                if (np != null && !mPartListBox.SelectedItems.Contains(np))
                                {
                                    Selection.Remove(np);
                                    changed = true;
                                }
                            }

                            foreach (object curObj in mPartListBox.SelectedItems)
                            {
                                np = curObj as NestedPart;
                                if (np != null && !Selection.IsSelected(np))
                                {
                                    Selection.Add(np);
                                    changed = true;
                                }
                            }

                            // The panel is refreshed only when one of the passes actually changed
                            // the selection.
                            if (changed)
                            {
                                UpdateObjectPanel();
                            }
                        }
                    }
                    finally
                    {
                        if (eventsAreEnabled)
                        {
                            Selection.EnableSelectionChangedEvent = true;
                        }
                    }
                }
                mInternUpdate = false;
            }
        }

        /// <summary>
        /// An index of -1 is ignored rather than clearing the list selection.
        /// </summary>
        private void SelectObject(int index)
        {
            if (index != -1)
            {
                mPartListBox.SelectedIndex = index;
            }
        }
        /// <summary>
        /// Selects every list item, then pushes the result into ObjectSelection in one step. While
        /// the items are being selected, mInternUpdate makes each SelectedIndexChanged handler
        /// return early and the selection's change event is off. Setting mCurSelectedIndexFromPoint
        /// to 0 keeps the later listBoxSelectionUpdate out of its clear-all branch.
        /// Selection_Changed_Update then aligns the list with the final selection.
        /// </summary>
        public void SelectAllObjects()
        {
            if (mPartListBox.IsEnabled)
            {
                mInternUpdate = true;
                Selection.EnableSelectionChangedEvent = false;
                mPartListBox.PartListBox_BeginUpdate();
                DeselectAll();
                Selection.Clear();
                mCurSelectedIndexFromPoint = 0;
                for (int i = 0; i < mPartListBox.Items.Count; i++)
                {
                    mPartListBox.SelectedIndex = i;
                }
                mPartListBox.PartListBox_EndUpdate();
                Selection.EnableSelectionChangedEvent = true;
                mInternUpdate = false;
                listBoxSelectionUpdate();
                Selection_Changed_Update();
            }
        }
        public int ObjectCount()
        {
            return mPartListBox.Items.Count;
        }
        /// <summary>
        /// Deletes through the DeletePart command and leaves the list untouched; list entries are
        /// only removed in DomainModel_OnObjectRemoved. Without a command handler instance, Delete
        /// does nothing.
        /// </summary>
        private void RemoveObject() 
        {
            if (CommandHandler.GetInstance() != null)
            {
                CommandHandler.GetInstance().CommandExe(new DeletePart());
            }
        }
        /// <summary>
        /// Empties the list while keeping its enabled state. The state is saved, the list is
        /// enabled so DeselectAll runs, the items are cleared, and the saved state is put back.
        /// </summary>
        private void clear() 
        {
            bool isEnabled = true;
            if (mPartListBox != null)
            {
                isEnabled = mPartListBox.IsEnabled;
            }
            DisableSelect(false);
            DeselectAll();
            mPartListBox.Items.Clear();
            SetHorizontalExtend();

            if (mPartListBox != null)
            {
                mPartListBox.IsEnabled = isEnabled;
            }
        }

        /// <summary>
        /// Picks the status icon by priority. Red, Green and Yellow process states map to their own
        /// icons. Any other state falls through to the lock checks, where a system lock wins over
        /// existing tool paths, and the plain locked icon is the last resort. A part in the
        /// RemovedMaterial state therefore shows one of the lock icons.
        /// </summary>
        private Bitmap getStatusImage(NestedPart nPart)
        {
            if (nPart.ProcessStatus == ProcessStatus.Red)
            {
                return Globals.imBmpProcessStatusNotReady;
            }
            else if (nPart.ProcessStatus == ProcessStatus.Green)
            {
                return Globals.imBmpProcessStatusReady;
            }
            else if (nPart.ProcessStatus == ProcessStatus.Yellow)
            {
                return Globals.imBmpProcessStatusProblems;
            }
            else if (nPart.GetSystemLocked())
            {
                return Globals.imBmpProcessStatusSystemLocked;
            }
            else if (nPart.GetToolPathsExist())
            {
                return Globals.imBmpProcessStatusLockedCalculated;
            }
            else
            {
                return Globals.imBmpProcessStatusLocked;
            }
        }

        /// <summary>
        /// Resolves the icon for a part's type. A user-defined type with its own icon returns that
        /// icon. Without an icon, the user type is mapped to the built-in type named by its base
        /// identifier string, and if that is not a PartType the Coping default stays. Any other
        /// type is cast to PartType, which gives null for no part, no type or a non-PartType type.
        /// Every case that matches none of the comparisons below gets the Coping icon.
        /// </summary>
        private Bitmap getTypeImage(Part part)
        {
            PartType pType = PartType.Coping();
            IPartType BaseType = null;

            if (part != null && part.Type != null)
            {
                BaseType = part.Type;
            }

            if (BaseType != null && BaseType is UserPartType)
            {
                UserPartType uType = BaseType as UserPartType;
                Bitmap userIcon = uType.Icon;
                if (userIcon != null)
                {
                    return userIcon;
                }
                else 
                {
                    BaseType = PartType.FromPartTypeString(part.Type.BaseIdentifierString);
                    if (BaseType != null && BaseType is PartType)
                    {
                        pType = BaseType as PartType;
                    }
                }
            }
            else
            {
                pType = BaseType as PartType;
            }

            if (pType == PartType.Coping())
            {
                return Globals.imBmpPartIconCoping;
            }
            if (pType == PartType.CopingFine())
            {
                return Globals.imBmpPartIconCopingFine;
            }
            if (pType == PartType.CopingBridge())
            {
                return Globals.imBmpPartIconCopingBridge;
            }
            if (pType == PartType.Crown())
            {
                return Globals.imBmpPartIconCrown;
            }
            if (pType == PartType.CrownBridge())
            {
                return Globals.imBmpPartIconCrownBridge;
            }
            if (pType == PartType.Telescope())
            {
                return Globals.imBmpPartIconTelescope;
            }
            if (pType == PartType.Abutment())
            {
                return Globals.imBmpPartIconAbutment;
            }
            if (pType == PartType.AbutmentCrown())
            {
                return Globals.imBmpPartIconAbutmentCrown;
            }
            if (pType == PartType.AbutmentBridge())
            {
                return Globals.imBmpPartIconAbutmentBridge;
            }
            if (pType == PartType.AbutmentCrownBridge())
            {
                return Globals.imBmpPartIconAbutmentCrownBridge;
            }
            if (pType == PartType.Onlay())
            {
                return Globals.imBmpPartIconOnlay;
            }
            if (pType == PartType.OnlayCrown())
            {
                return Globals.imBmpPartIconOnlayCrown;
            }
            if (pType == PartType.Overpress())
            {
                return Globals.imBmpPartIconOverpress;
            }
            if (pType == PartType.OnlayBridge())
            {
                return Globals.imBmpPartIconOnlayBridge;
            }
            if (pType == PartType.OnlayCrownBridge())
            {
                return Globals.imBmpPartIconOnlayCrownBridge;
            }
            if (pType == PartType.Test())
            {
                return Globals.imBmpPartIconTest;
            }
            if (pType == PartType.Bitesplint())
            {
                return Globals.imBmpPartIconBitesplint;
            }
            if (pType == PartType.Model())
            {
                return Globals.imBmpPartIconModel;
            }
            if (pType == PartType.ModelStump())
            {
                return Globals.imBmpPartIconModelStump;
            }

            return Globals.imBmpPartIconCoping;
        }

        /// <summary>
        /// Reports whether the list box itself has the index selected; negative indices, such as -1
        /// for no item, always give false.
        /// </summary>
        private bool IsItemIndexSelected(int index)
        {
            if (index >= 0 && mPartListBox.SelectedIndices != null)
            {
                if (mPartListBox.SelectedIndices.Contains(index))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Owner-draw handler for one list entry; it draws only during the list's own paint pass
        /// and for a valid index. Each entry has a framed 44 pixel wide box for the type and status
        /// icons and a framed name box 50 pixels further right. For bounds (0, 0, 240, 40), the
        /// icon box is (5, 5, 44, 34) and the name box is (55, 5, 180, 34). Highlighting comes from
        /// ObjectSelection through IsObjectSelected, not from the list's own selection state.
        /// </summary>
        private void DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
            if (e != null && e.Graphics != null && mPartListBox != null 
                    && mPartListBox.Items != null && e.Index != -1
                    && mPartListBox.IsOnPaintEvent)
                {
                    // The cast relies on list items being NestedPart; within this class,
                    // InsertObject is the only place that adds items.
                    NestedPart partItemToDraw = (NestedPart)mPartListBox.Items[e.Index];
                    if (partItemToDraw == null || partItemToDraw.Part == null) return;

                    string partItemName = partItemToDraw.Part.Name;

                    bool isPartItemMaterialRemoved = false;
                    // Parts whose material was removed are drawn greyed, with grey frames and grey
                    // text.
                    if (partItemToDraw.ProcessStatus == ProcessStatus.RemovedMaterial)
                    {
                        isPartItemMaterialRemoved = true;
                    }

                    Image partImage = getStatusImage(partItemToDraw);
                    Bitmap typeIcon = getTypeImage(partItemToDraw.Part);

                    //area for background of name
                    Rectangle bgPictureArea = new Rectangle(
                            e.Bounds.X + mItemSpace, e.Bounds.Y + mItemSpace,
                            44, e.Bounds.Height - mItemSpace - 1);

                    //area for name
                    Rectangle bgTextArea = new Rectangle(
                            e.Bounds.X + mItemSpace + 50, e.Bounds.Y + mItemSpace,
                            e.Bounds.Width - 60, e.Bounds.Height - mItemSpace - 1);

                    // Centres the name horizontally and vertically in the name box.
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;

                    // paint item area
                    if (isPartItemMaterialRemoved) 
                    {
                        using (SolidBrush paintBrush = new SolidBrush(Color.Gray))
                        using (SolidBrush bgBrush = new SolidBrush(Color.White))
                        using (Pen pen = new Pen(paintBrush, 2))
                        {
                            // Frames are drawn before the fills, here and below, so each fill
                            // paints over the inner part of its 2 pixel frame line.
                            e.Graphics.DrawRectangle(pen, bgPictureArea);
                            e.Graphics.FillRectangle(bgBrush, bgPictureArea);
                            e.Graphics.DrawRectangle(pen, bgTextArea);
                        }
                    }
                    else 
                    {
                        using (SolidBrush paintBrush = new SolidBrush(Color.Black))
                        using (SolidBrush bgBrush = new SolidBrush(Color.White))
                        using (Pen pen = new Pen(paintBrush, 2))
                        {
                            e.Graphics.DrawRectangle(pen, bgPictureArea);
                            e.Graphics.FillRectangle(bgBrush, bgPictureArea);
                            e.Graphics.DrawRectangle(pen, bgTextArea);
                        }
                    }

                    // paint backgroundcolor
                    // prüft ob listbox in der das DrawItem grad ist denn überhaupt disabled ist.
                    if (!mPartListBox.IsEnabled)
                    {
                        // With the list disabled, selected parts get light yellow and the rest
                        // light gray, regardless of the removed-material state.
                        if (IsObjectSelected(partItemToDraw))
                        {
                            using (SolidBrush backgroundBrush = new SolidBrush(Color.LightYellow))
                            {
                                e.Graphics.FillRectangle(backgroundBrush, bgTextArea);
                            }
                        }
                        else
                        {
                            using (SolidBrush backgroundBrush = new SolidBrush(Color.LightGray))
                            {
                                e.Graphics.FillRectangle(backgroundBrush, bgTextArea);
                            }
                        }
                    }
                    // prüft und setzt Hinter- und Vordergrund der PartItems wenn ein PartItem highlighted ist
                    else if (e.State == (DrawItemState.NoAccelerator | DrawItemState.NoFocusRect) || !IsObjectSelected(partItemToDraw))
                    {
                        // Reached for an enabled list when the part is not in ObjectSelection, or
                        // when the draw state is exactly NoAccelerator plus NoFocusRect with no
                        // other flag. Removed-material parts get light gray and others white.
                        if (isPartItemMaterialRemoved)
                        {
                            using (SolidBrush backgroundBrush = new SolidBrush(Color.LightGray))
                            {
                                e.Graphics.FillRectangle(backgroundBrush, bgTextArea);
                            }
                        }
                        else
                        {
                            using (SolidBrush backgroundBrush = new SolidBrush(Color.White))
                            {
                                e.Graphics.FillRectangle(backgroundBrush, bgTextArea);
                            }
                        }
                    }
                    else
                    {
                        // A selected part in an enabled list gets light yellow if its material was
                        // removed and full yellow otherwise.
                        if (isPartItemMaterialRemoved)
                        {
                            using (SolidBrush backgroundBrush = new SolidBrush(Color.LightYellow))
                            {
                                e.Graphics.FillRectangle(backgroundBrush, bgTextArea);
                            }
                        }
                        else
                        {
                            using (SolidBrush backgroundBrush = new SolidBrush(Color.Yellow))
                            {
                                e.Graphics.FillRectangle(backgroundBrush, bgTextArea);
                            }
                        }
                    }

                    // The type icon is drawn at its bitmap width and height, 7 pixels in from the
                    // left. The status image follows at x + 34, 3 pixels below the top gap, inside
                    // the right side of the 44 pixel icon box.
                    if (typeIcon != null)
                    {
                        // paint typeimage
                        e.Graphics.DrawImage(typeIcon, e.Bounds.X + 7, e.Bounds.Y + mItemSpace, 
                            typeIcon.Width, typeIcon.Height);
                    }
                    if (partImage != null)
                    {
                        e.Graphics.DrawImage(partImage, e.Bounds.X + 34, e.Bounds.Y + mItemSpace + 3);
                    }

                    // paint Text
                    if (isPartItemMaterialRemoved)
                    {
                        using (SolidBrush fontBrush = new SolidBrush(Color.Gray))
                        {
                            e.Graphics.DrawString(partItemName, mPartListBox.Font, fontBrush,
                                bgTextArea, format);
                        }
                    }
                    else
                    {
                        using (SolidBrush fontBrush = new SolidBrush(Color.Black))
                        {
                            e.Graphics.DrawString(partItemName, mPartListBox.Font, fontBrush,
                                bgTextArea, format);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while drawing is shown in an error message box instead of leaving
                // the paint event.
                valneVex.Globals.ShowMessageBox(ex.Message,
                    new object[] { "hyperDENT", MessageBoxButtons.OK, MessageBoxIcon.Error });
            }
        }
        /// <summary>
        /// Matches by Part.ID rather than by reference, so another NestedPart whose Part has the
        /// same ID also counts as selected. A missing Part or Selection gives false.
        /// </summary>
        private bool IsObjectSelected(NestedPart partItemToDraw)
        {
            if (partItemToDraw == null || partItemToDraw.Part == null || Selection == null) return false;

            object[] objectsSelected = Selection.GetObjects();

            if (objectsSelected == null) return false;

            foreach (object curObj in objectsSelected)
            {
                if (curObj != null)
                {
                    NestedPart np = curObj as NestedPart;
                    if (np != null && np.Part != null && np.Part.ID.Equals(partItemToDraw.Part.ID))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Refreshes the details grid inside a BeginUpdate and EndUpdate pair on the list. It
        /// re-enables the toolbar when the toolbar is disabled, a list item is selected, and the
        /// main form is not in focus-force mode. It never disables the toolbar.
        /// </summary>
        private void UpdateObjectPanel()
        {
            mPartListBox.PartListBox_BeginUpdate();
            UpdateSelectedObjectInfo();

            if (!mToolBar.Enabled && mPartListBox.SelectedIndex != -1)
            {
                fmHyperDentForm form = Globals.GetApplicationForm();
                if (form != null)
                {
                    if (!form.InFocusForceMode())
                    {
                        mToolBar.Enabled = true;
                    }
                }
            }

            mPartListBox.PartListBox_EndUpdate();
        }

        /// <summary>
        /// Prepares state for the selection sync that follows the click. A right-click on an item
        /// keeps the existing multi-selection if the item is already part of it; otherwise it
        /// selects just that item. It then raises ShowPartListContextMenuEvent. A right-click on
        /// empty space clears the list selection and shows no menu. Past the first guard,
        /// mReactOnSelectionChangedEvent stays false until MouseUp.
        /// </summary>
        private void mPartListBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (!mPartListBox.IsEnabled) return;

            mReactOnSelectionChangedEvent = false;

            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                mCurSelectedIndexFromPoint = mPartListBox.IndexFromPoint(e.X, e.Y);

                if (mCurSelectedIndexFromPoint != -1)
                {
                    bool curSelectedIndexAlreadyBe = false;
                    foreach (int curSelectionIndex in mPartListBox.SelectedIndices)
                    {
                        if (curSelectionIndex == mCurSelectedIndexFromPoint)
                        {
                            curSelectedIndexAlreadyBe = true;
                        }
                    }
                    if (!curSelectedIndexAlreadyBe)
                    {
                        mPartListBox.ClearSelected();
                        mPartListBox.SelectedIndex = mCurSelectedIndexFromPoint;
                    }

                    if (ShowPartListContextMenuEvent != null)
                    {
                        Control control = sender as Control;
                        ShowPartListContextMenuEvent(control, e);
                    }
                }
                else
                {
                    mPartListBox.SelectedIndex = -1;
                    return;
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                mCurSelectedIndexFromPoint = mPartListBox.IndexFromPoint(e.X, e.Y);

                // While this flag is set, any SelectedIndexChanged raised below does not write
                // into ObjectSelection.
                mInternUpdate = true;
                // selection for ObjectPanel was not yet started with Ctrl-key
                // -> deselecting
                if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
                {
                    // Without Ctrl, each selected object whose runtime type is not exactly
                    // NestedPart is removed from the selection. Subclasses of NestedPart are
                    // removed too, because the types are compared for equality. DisableChanges is
                    // lowered for the removal and its previous value is restored afterwards.
                    object[] selObjects = Selection.GetObjects();
                    if (selObjects != null)
                    {
                        bool eventsAreEnabled = Selection.DisableChanges;
                        Selection.DisableChanges = false;
                        foreach (object o in selObjects)
                        {
                            if (o != null && !o.GetType().Equals(typeof(NestedPart)))
                            {
                                Selection.Remove(o);
                            }
                        }
                        Selection.DisableChanges = eventsAreEnabled;
                    }
                }
                // A click on empty space clears the list selection; the stored -1 also sends the
                // next listBoxSelectionUpdate into its clear-all branch.
                if (mCurSelectedIndexFromPoint == -1)
                {
                    mPartListBox.SelectedIndex = -1;
                }
                mInternUpdate = false;
            }
        }

        /// <summary>
        /// On release, the details grid is refreshed and Selection.Changed events are honoured
        /// again. Changes that arrived while the button was down are not replayed.
        /// </summary>
        private void mPartListBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (!mPartListBox.IsEnabled) return;

            UpdateSelectedObjectInfo();
            mReactOnSelectionChangedEvent = true;
        }

        /// <summary>
        /// Delete runs RemoveObject only while the list is enabled, and returning true marks the
        /// key as handled. keyData includes modifiers, so Shift+Delete or Ctrl+Delete fall through
        /// to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (!mPartListBox.IsEnabled) return base.ProcessCmdKey(ref msg, keyData);

            if (keyData == (Keys.Delete))
            {
                RemoveObject();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Enables the list when disable is false and disables it when true, writing IsEnabled only
        /// when the value would change.
        /// </summary>
        public void DisableSelect(bool disable)
        {
            if (mPartListBox != null && mPartListBox.IsEnabled == disable)
            {
                mPartListBox.IsEnabled = !disable;
            }
        }
        public void DisablePartInfoEdit(bool disable) 
        {
            
            // Same pattern for the details grid: Enabled is written only when it differs from the
            // requested state.
            if (mPartInfoDataGridView != null && mPartInfoDataGridView.Enabled == disable)
            {
                mPartInfoDataGridView.Enabled = !disable;
            }
        }

        // EventHandling methods:

        private void DomainModel_OnObjectRemoved(object sender, object obj)
        {
            // Ignores objects that are not NestedPart or not listed. Otherwise it removes the same
            // handlers InsertObject added, then drops the entry and refreshes the panel.
            NestedPart removedObject = obj as NestedPart;
            if (removedObject != null && IsInList(removedObject))
            {
                removedObject.FieldChanged -= nestedPart_FieldChanged;

                if (removedObject.Part != null)
                {
                    removedObject.Part.FieldChanged -= Part_FieldChanged;
                    removedObject.Part.UserProperties.FieldChanged -= Part_UserProperties_FieldChanged;
                }
                mPartListBox.Items.Remove(removedObject);

                UpdateObjectPanel();
            }
        }
        private void DomainModel_OnObjectAdded(object sender, object obj)
        {
            // Only NestedPart objects are listed, at the end of the list; other added objects are
            // ignored.
            NestedPart addedObject = obj as NestedPart;
            if (addedObject != null)
            {
                InsertObject(addedObject);
            }
        }

        /// <summary>
        /// Drops outside selection changes while a mouse button is held on the list; MouseUp
        /// re-enables them.
        /// </summary>
        private void Selection_Changed(object sender)
        {
            if (!mReactOnSelectionChangedEvent) return;
            Selection_Changed_Update();
        }
        /// <summary>
        /// Copies ObjectSelection into the list, the reverse of listBoxSelectionUpdate.
        /// mExternUpdate keeps the SelectedIndexChanged events it causes from writing back.
        /// mCurSelectedIndexFromPoint becomes -2, so a stale -1 from an earlier click cannot
        /// trigger a later clear-all. Selected parts are marked in the list and list items missing
        /// from the selection are unmarked, both only while the list is enabled. An empty or null
        /// selection sets -1 and deselects everything.
        /// </summary>
        private void Selection_Changed_Update()
        {
            if (!mInternUpdate && !mSelection.DisableChanges)
            {
                mPartListBox.PartListBox_BeginUpdate();
                mExternUpdate = true;
                mCurSelectedIndexFromPoint = -2;
                try
                {
                    object[] oSelectedArr = Selection.GetObjects();
                    NestedPart np = null;
                    if (oSelectedArr != null && oSelectedArr.Length > 0)
                    {
                        foreach (object o in oSelectedArr)
                        {
                            np = o as NestedPart;
                            if (np != null && !mPartListBox.SelectedItems.Contains(np))
                            {
                                if (mPartListBox.IsEnabled)
                                {
                                    mPartListBox.SetSelected(mPartListBox.Items.IndexOf(np), true);
                                }
                            }
                        }
                        for (int i = 0; i < mPartListBox.Items.Count; i++)
                        {
                            np = mPartListBox.Items[i] as NestedPart;
                            if (np != null && mPartListBox.SelectedItems.Contains(np) && !Selection.IsSelected(np))
                            {
                                if (mPartListBox.IsEnabled)
                                {
                                    mPartListBox.SetSelected(mPartListBox.Items.IndexOf(np), false);
                                }
                            }
                        }
                    }
                    else
                    {
                        mCurSelectedIndexFromPoint = -1;
                        DeselectAll();
                    }

                    UpdateObjectPanel();
                }
                catch
                {

                }
                // These resets come after the catch, which swallows any exception from the sync,
                // so even a failed sync leaves the flag cleared and the list out of update mode.
                mExternUpdate = false;
                mPartListBox.PartListBox_EndUpdate();
            }
        }
        /// <summary>
        /// Reacts to NestedPart changes by field name. A requiredheight or millstrategy change
        /// refreshes the details only when this part is the single selected one. Any of the four
        /// status fields repaints the whole panel so the status icon is redrawn.
        /// </summary>
        private void nestedPart_FieldChanged(object sender, string fieldname)
        {
            // FieldChanged of the Nested Part
            NestedPart nPart = sender as NestedPart;
            if (nPart != null && nPart.Part != null)
            {
                // updates objectpanel infos if a part is selected and changes it's values
                if (SingleSelectedObject == nPart)
                {
                    if (fieldname == "requiredheight" || fieldname == "millstrategy")
                    {
                        UpdateObjectPanel();
                    }
                }
                // repaint if a processstatus is changed in one of the parts
                if (fieldname == "processstatus" || fieldname == "toolpathsexist"
                    || fieldname == "userlocked" || fieldname == "systemlocked")
                {
                    Refresh();
                }
            }
        }
        /// <summary>
        /// A parttype change repaints so the type icon is redrawn. A partinformation change
        /// refreshes the details only when the sender is the Part of the single selected
        /// NestedPart, compared by ID.
        /// </summary>
        private void Part_FieldChanged(object sender, string fieldname)
        {
            // Fieldchanged of the Part-Class
            if (fieldname == "parttype")
            {
                // repaint if a parttype is changed in one of the parts
                Refresh();
            }
            if (fieldname == "partinformation")
            {
                // updates panels infos if informations are changed
                if (SingleSelectedObject != null && SingleSelectedObject.Part.ID == (sender as Part).ID)
                {
                    UpdateObjectPanel();
                }
            }
        }

        private void Part_UserProperties_FieldChanged(object sender, string fieldname)
        {
            // Each user property change refreshes the details, whichever part it belongs to.
            UpdateObjectPanel();
        }
        /// <summary>
        /// The body is empty, so app-wide setting changes cause no update in this panel.
        /// </summary>
        private void AppGlobals_FieldChanged(object obj, string name)
        {

        }

        /// <summary>
        /// Acts only when partToolBarShowInMain is false: row 2 gets the standard row height if the
        /// toolbar is visible and zero height if not. When the setting is true, nothing changes.
        /// </summary>
        private void SetPartToolBarVisibility()
        {
            bool partToolBarVisibility = (bool)AppGlobals.Instance().GetValue("partToolBarShowInMain");

            if (partToolBarVisibility == false)
            {
                if (mToolBar.Visible == true)
                {
                    CustomTableLayoutPanelObjects.RowStyles[2] = new RowStyle(SizeType.Absolute, valneVex.Globals.StandardCustomTableLayoutPanelRowHeight);
                }
                else
                {
                    CustomTableLayoutPanelObjects.RowStyles[2] = new RowStyle(SizeType.Absolute, 0);
                }
            }
        }

        #endregion Methods

        /// <summary>
        /// Detaches from the AppGlobals event, from the three per-part events of each part the
        /// model currently holds, and from the model's add and remove events. It then unhooks the
        /// list's draw and selection handlers before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (AppGlobals.Instance() != null)
                {
                    AppGlobals.Instance().FieldChanged -= AppGlobals_FieldChanged;
                }
                if (mModel != null)
                {
                    NestedPart[] parts = mModel.GetParts();
                    foreach (NestedPart nestedPart in parts)
                    {
                        if (nestedPart != null)
                        {
                            nestedPart.FieldChanged -= nestedPart_FieldChanged;

                            if (nestedPart.Part != null)
                            {
                                nestedPart.Part.FieldChanged -= Part_FieldChanged;
                                nestedPart.Part.UserProperties.FieldChanged -= Part_UserProperties_FieldChanged;
                            }
                        }
                    }
                    mModel.ObjectRemoved -= DomainModel_OnObjectRemoved;
                    mModel.ObjectAdded -= DomainModel_OnObjectAdded;

                    mModel = null;
                }
                if (mPartListBox != null)
                {
                    mPartListBox.DrawItem -= DrawItem;
                    mPartListBox.SelectedIndexChanged -= listBoxSelectionChanged;
                }
            }
            base.Dispose(disposing);
        }
    }
}

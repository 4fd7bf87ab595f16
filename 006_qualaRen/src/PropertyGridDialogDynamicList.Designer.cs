#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using landaRex;
using valneVex.AppLogic;
using Sylenix.Dental;
using valneVex;

namespace qualaRen
{
    public partial class PropertyGridDialogDynamicList : Form
    {
        /// <summary>
        /// Benötigte Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanel1 = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelToolbar = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.panelContent = new System.Windows.Forms.Panel();
            this.CustomTableLayoutPanel1.SuspendLayout();
            this.CustomTableLayoutPanelToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanel1
            // 
            this.CustomTableLayoutPanel1.ColumnCount = 3;
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, valneVex.Globals.StandardDialogButtonAndMarginSize.Width));
            this.CustomTableLayoutPanel1.Controls.Add(this.panelContent, 0, 0);
            this.CustomTableLayoutPanel1.Controls.Add(this.CustomTableLayoutPanelToolbar, 0, 1);
            this.CustomTableLayoutPanel1.Controls.Add(this.buttonOK, 1, 1);
            this.CustomTableLayoutPanel1.Controls.Add(this.buttonCancel, 2, 1);
            this.CustomTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel1.Name = "CustomTableLayoutPanel1";
            this.CustomTableLayoutPanel1.RowCount = 2;
            this.CustomTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.CustomTableLayoutPanel1.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(220, 330);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(77, 33);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Tag = "General_Cancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            landaRex.ControlUtil.SetControlToFixedSize(this.buttonCancel, valneVex.Globals.StandardDialogButtonSize);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(134, 330);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(77, 33);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Tag = "General_OK";
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            landaRex.ControlUtil.SetControlToFixedSize(this.buttonOK, valneVex.Globals.StandardDialogButtonSize);
            // 
            // CustomTableLayoutPanelToolbar
            // 
            this.CustomTableLayoutPanelToolbar.ColumnCount = 3;
            this.CustomTableLayoutPanelToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.CustomTableLayoutPanelToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelToolbar.Controls.Add(this.buttonAdd, 0, 0);
            this.CustomTableLayoutPanelToolbar.Controls.Add(this.buttonRemove, 1, 0);
            this.CustomTableLayoutPanelToolbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelToolbar.Name = "CustomTableLayoutPanelToolbar";
            this.CustomTableLayoutPanelToolbar.RowCount = 1;
            this.CustomTableLayoutPanelToolbar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanel1.TabIndex = 1;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAdd.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.TabIndex = 9;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonRemove.Margin = new System.Windows.Forms.Padding(2);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.TabIndex = 10;
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // panelContent
            // 
            this.CustomTableLayoutPanel1.SetColumnSpan(this.panelContent, 3);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Margin = new System.Windows.Forms.Padding(0);
            this.panelContent.Name = "panelContent";
            this.panelContent.TabIndex = 4;
            // 
            // PropertyGridDialogDynamicList
            // 
            this.InitializePanelControls();
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(300, 366);
            this.Controls.Add(this.CustomTableLayoutPanel1);
            this.Name = "PropertyGridDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Tag = "";
            this.Text = "PropertyGridDialogDynamicList";
            this.CustomTableLayoutPanelToolbar.ResumeLayout(false);
            this.CustomTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private qualaRen.Windows.PropertyGrid.PropertyGridPanelDynamicList mPropertyGridPanel;
        private string frameTitelDefault;
        private string frameTitelID;
        private valneVex.UIObjectListEditor.PropertyList mPropList;                 ///<summary> Properties wird von der Schnittstellenklasse benötigt</summary>
        private DomainModel mModel;                                                        ///<summary> DomainModel wird von der Schnittstellenklasse benötigt</summary> 
        private Boolean mAllowDragDrop;                                                    ///<summary> ist DragDrop erlaubt</summary> 
        private Boolean mAllowMultiSelect;                                                 ///<summary> ist MultiSelect erlaubt</summary> 
        private Boolean mViewOnly;
        private System.Windows.Forms.ToolTip mToolTip;

        private Boolean mHasBeenDisposed = false;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel1;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelToolbar;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonRemove;

        ///<summary>Konstructor der Klasse</summary>
        ///<param name="propList">Liste der Properties, die bearbeitet werden</param>
        ///<param name="titleID">ID des Titels des Frames</param>
        ///<param name="titleDefault">Standardtitel des Frames</param>
        ///<param name="model">DomainModel wird von der Schnittstellenklasse benötigt</param>
        ///<param name="allowDragDrop">ist DragDrop erlaubt</param>
        ///<param name="allowMultiSelect">ist MultiSelect erlaubt</param>
        ///<param name="viewOnly">ist der Ansichtsmodus so eingestellt, dass keine Änderungen gemacht werden dürfen</param>
        public PropertyGridDialogDynamicList(valneVex.UIObjectListEditor.PropertyList propList,
                                             string titleID, string titleDefault, DomainModel model,
                                             Boolean allowDragDrop, Boolean allowMultiSelect, Boolean viewOnly)
        {
            mPropList = propList;
            mModel = model;
            mAllowDragDrop = allowDragDrop;
            mAllowMultiSelect = allowMultiSelect;
            this.mViewOnly = viewOnly;

            this.Font = SystemFonts.MessageBoxFont;

            InitializeComponent();
            valneVex.Globals.SetLabelFont(this);
            InitializeButtons();

            this.Size = new System.Drawing.Size(380, 280);

            frameTitelID = titleID;
            frameTitelDefault = titleDefault;
            this.Text = MultiLanguageUtil.TranslateStringID(frameTitelID, frameTitelDefault);
            MultiLanguageUtil.TranslateCtrl(this);
        }

        ///<summary>fügt den Panel in den vorgesehenen Bereich ein</summary>
        private void InitializePanelControls()
        {
            if (mPropList != null)
            {
                 mPropertyGridPanel = new qualaRen.Windows.PropertyGrid.PropertyGridPanelDynamicList(mPropList,
                                               mModel, mAllowDragDrop, mAllowMultiSelect, mViewOnly);
                InsertPropertyGridPanel();
                mPropertyGridPanel.OLVSelectionChanged += OLVSelectionChanged;
            }
        }

        ///<summary>Erzeugt die Toolbar Buttons</summary>
        private void InitializeButtons()
        {
            ControlUtil.InsertButtonImage(buttonAdd, PathUtil.GetBitmap("..\\..\\config\\Images\\",
                                                             valneVex.Globals.imageButtonAdd, true));
            mToolTip = ControlUtil.CreateCommonToolTip();
            mToolTip.SetToolTip(buttonAdd, MultiLanguageUtil.TranslateStringID("General_Add", "Add"));
            buttonAdd.Enabled = !mViewOnly;

            ControlUtil.InsertButtonImage(buttonRemove, PathUtil.GetBitmap("..\\..\\config\\Images\\",
                                                             valneVex.Globals.imageButtonRemove, true));
            mToolTip.SetToolTip(buttonRemove, MultiLanguageUtil.TranslateStringID("General_Remove", "Remove"));
            buttonRemove.Enabled = !mViewOnly;
        }


        ///<summary>Fügt den Panel in den dafür vorgesehenen Content-Panel ein</summary>
        private void InsertPropertyGridPanel()
        {
            panelContent.Controls.Add(mPropertyGridPanel);
            mPropertyGridPanel.Dock = DockStyle.Fill;
        }


        ///<summary>Eventhandler für das Event des PropertyGrids, was Auskunft darüber gibt ob eine Zeile selektiert wurde</summary>
        ///<param name="list">über eine List.Count kann die Selection bestimmt werden</param>
        private void OLVSelectionChanged(List<PropertyGridBasePanel.CategoryItem> list)
        {
            if(list == null)
                return;

            buttonRemove.Enabled = !mViewOnly && (list.Count > 0);
        }

        /// <summary>
        /// Eventhandler für das Event aus der Ok-Button
        /// </summary>
        /// <param name="sender">Sender des Events</param>
        /// <param name="e">zusätzliche Parameter werden hier nicht benutzt</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Eventhandler für das Event aus der Cancel-Button
        /// </summary>
        /// <param name="sender">Sender des Events</param>
        /// <param name="e">zusätzliche Parameter werden hier nicht benutzt</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Eventhandler für das Event aus der Add-Button
        /// </summary>
        /// <param name="sender">Sender des Events</param>
        /// <param name="e">zusätzliche Parameter werden hier nicht benutzt</param>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if(mPropertyGridPanel != null)
            {
              mPropertyGridPanel.AddListItem();
            }
        }

        /// <summary>
        /// Eventhandler für das Event aus der Remove-Button
        /// </summary>
        /// <param name="sender">Sender des Events</param>
        /// <param name="e">zusätzliche Parameter werden hier nicht benutzt</param>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (mPropertyGridPanel != null)
            {
                mPropertyGridPanel.RemoveListItem();
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Destruktor
        /// </summary>
        ~PropertyGridDialogDynamicList()
        {
            Dispose(false);
        }
        /// <summary>
        /// Explizites Dispose
        /// </summary>
        public new void Dispose()
        {

            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Objekte aufräumen
        /// <param name="disposing">ist disposing == true, muss von <paramref name="disposing">disposing</paramref> == false differenziert werden</param>
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                if (mToolTip != null)
                {
                    mToolTip.RemoveAll();
                    mToolTip.Dispose();
                }

                if (mPropertyGridPanel != null)
                {
                    mPropertyGridPanel.OLVSelectionChanged -= OLVSelectionChanged;
                    mPropertyGridPanel.Dispose();
                    mPropertyGridPanel = null;
                }
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
        #endregion
    }
}

#pragma warning restore 1591

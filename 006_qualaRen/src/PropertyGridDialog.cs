using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using landaRex;
using valneVex.AppLogic;
using Sylenix.Dental;
using valneVex;

namespace qualaRen
{
    /// <summary>
    /// Die Klasse ist eine Ableitung von der Klasse System.Windows.Forms.Form
    /// Hier wird der Dialog zur Anzeigen von PropertyGrids erzeugt.
    /// </summary>
    public partial class PropertyGridDialog : Form
    {

        private string frameTitelDefault;
        private string frameTitelID;
        private Sylenix.Dental.Properties mProperties;                                     ///<summary> Properties wird von der Schnittstellenklasse benötigt</summary>
        private DomainModel mModel;                                                         ///<summary> DomainModel wird von der Schnittstellenklasse benötigt</summary> 
        private Boolean mShow;                                                              ///<summary> können die Categorien angezeigt werden </summary> 
        private Boolean mAllowDragDrop;                                                     ///<summary> ist DragDrop erlaubt</summary> 
        private Boolean mAllowEdit;                                                         ///<summary> sind Änderungen erlaubt</summary> 
        private Boolean mAllowMultiSelect;                                                  ///<summary> ist MultiSelect erlaubt</summary> 
        private Boolean mReadOnly;                                                          ///<summary> ist der Ansichtsmodus so eingestellt, dass keine Änderungen gemacht werden dürfen</summary>
        private List<String> mCatNameList;                                       ///<summary> wenn nur bestimmte Kategorien angezeigt werden dann steht der Name in der Liste<br>
                                                                                 ///(catFilter = catFilter.only)</summary>
        private PropertyGridBasePanel.CategoryFilter mCatFilter;                ///<summary> Kategorien ausgeschlossen werden dann steht der Name in der Liste<br>
                                                                                ///(catFilter = catFilter.except)</summary>
        private Dictionary<String, String> mExtProps;
        private PropertyGridPanelFMDentalProp mPropertyGridPanel;
        protected Boolean mHasBeenDisposed = false;

        ///<summary>liefert den eingefügten PropertyGrid-Panel</summary>
        public PropertyGridPanelFMDentalProp PropertyGridPanel
        {
            get { return mPropertyGridPanel; }
        }

        ///<summary>Konstructor der Klasse</summary>
        ///<param name="properties">Properties wird von der Schnittstellenklasse benötigt</param>
        ///<param name="titleID">ID des Titels des Frames</param>
        ///<param name="titleDefault">Standardtitel des Frames</param>
        ///<param name="model">DomainModel wird von der Schnittstellenklasse benötigt</param>
        ///<param name="show">soll show (Icons) gezeigt werdern kann von außen angesteurt werden</param>
        ///<param name="allowDragDrop">ist DragDrop erlaubt</param>
        ///<param name="allowEdit">sind Änderungen erlaubt</param>
        ///<param name="allowMultiSelect">ist MultiSelect erlaubt</param>
        ///<param name="readOnly">ist der Ansichtsmodus so eingestellt, dass keine Änderungen gemacht werden dürfen</param>
        ///<param name="catNameList">wenn nur bestimmte Kategorien angezeigt werden dann hier die Liste</param>
        ///<param name="catFilter">Filter für Kategorien (z.B. only)</param>
        ///<param name="extProps">enthält zusätzliche Informationen die von Datenbankfeldern nicht gezeigt oder gedacht werden (z.B. Groups)</param>
        public PropertyGridDialog(Sylenix.Dental.Properties properties, string titleID, string titleDefault,
                        DomainModel model, Boolean show, Boolean allowDragDrop, Boolean allowEdit,
                        Boolean allowMultiSelect, Boolean readOnly, List<String> catNameList,
                        PropertyGridBasePanel.CategoryFilter catFilter, Dictionary<String, String> extProps)
        {
            // These fields must be set before InitializeComponent, because it calls
            // InitializePanelControls, which reads them to build the panel.
            mProperties = properties;
            mModel = model;
            mShow = show;
            mAllowDragDrop = allowDragDrop;
            mAllowEdit = allowEdit;
            mAllowMultiSelect = allowMultiSelect;
            mReadOnly = readOnly;
            mCatNameList = catNameList;
            mCatFilter = catFilter;
            mExtProps = extProps;

            // The font is set before the designer layout is built, so the controls are created
            // with the message box font.
            this.Font = SystemFonts.MessageBoxFont;

            // InitializeComponent calls the virtual InitializePanelControls. A subclass override
            // therefore runs before the subclass constructor body, so its own fields are not yet
            // set.
            InitializeComponent();
            valneVex.Globals.SetLabelFont(this);

            // The title ID and default are kept so FieldChanged can translate the title again when
            // the language changes.
            frameTitelID = titleID;
            frameTitelDefault = titleDefault;
            this.Text = MultiLanguageUtil.TranslateStringID(frameTitelID, frameTitelDefault);
            MultiLanguageUtil.TranslateCtrl(this);
        }

        ///<summary>fügt den Panel in den vorgesehenen Bereich ein</summary>
        virtual protected void InitializePanelControls()
        {
            // With null properties no panel is created. The dialog then shows an empty content
            // area, and PropertyGridPanel returns null.
            if (mProperties != null)
            {
                mPropertyGridPanel = new PropertyGridPanelFMDentalProp(mProperties, mModel, mReadOnly,
                                                          PropertyGridBasePanel.CategoryMode.compact,
                                                          mCatNameList, mCatFilter, mExtProps);
                InsertPropertyGridPanel();
                // This subscription ties the dialog to mProperties. Dispose removes it, so a
                // closed dialog no longer receives FieldChanged.
                mProperties.FieldChanged += FieldChanged;
                // The category list is configured before InsertProperties fills the panel.
                mPropertyGridPanel.ShowCategoryList(mShow, mAllowDragDrop, mAllowEdit, mAllowMultiSelect, mReadOnly);
                mPropertyGridPanel.InsertProperties();
                // The first category is selected only after the properties are inserted, so index
                // 0 refers to a filled list.
                mPropertyGridPanel.SetSelectedCategoryIndex(0, true);
            }
        }

        ///<summary>Fügt den Panel in den dafür vorgesehenen Content-Panel ein</summary>
        private void InsertPropertyGridPanel()
        {
            panelContent.Controls.Add(mPropertyGridPanel);
            mPropertyGridPanel.Dock = DockStyle.Fill;
        }


        ///<summary>sorgt für die Größenanpassung der Properties Spalten</summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (mPropertyGridPanel != null)
            {
                // Column widths are set here rather than in the constructor, because the panel has
                // its final docked size only once the form is shown.
                mPropertyGridPanel.SetColumnWidth();
            }
        }

        /// <summary>
        /// Eventhandler für das Event aus dem Panel durch das mitgeteilt wird, 
        /// das sich Eigentschaften verändert haben.
        /// </summary>
        /// <param name="sender">Sender des Events</param>
        /// <param name="propName">Der Name der geänderte Property</param>
        virtual protected void FieldChanged(object sender, String propName)
        {
            // Only a change of the "language" property triggers a retranslation. Other property
            // names are ignored.
            if (propName == "language")
            {
                MultiLanguageUtil.TranslateCtrl(this);
                // The title is set again from the stored ID and default after TranslateCtrl has
                // translated the controls.
                this.Text = MultiLanguageUtil.TranslateStringID(frameTitelID, frameTitelDefault);
                // The application's main UI is rebuilt as well, so it follows the new language.
                Globals.GetApplicationForm().UpdateUIBuilder();
            }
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

        protected override void OnClosing(CancelEventArgs e)
        {
            if (mPropertyGridPanel != null)
            {
                // The panel is told about the close before base.OnClosing. This call happens even
                // if a Closing handler later cancels the close.
                mPropertyGridPanel.OnClose();
            }
            base.OnClosing(e);
        }

        #region IDisposable Members
        /// <summary>
        /// Destruktor
        /// </summary>
        ~PropertyGridDialog()
        {
            // The finalizer passes false, so only the flag and the base class are handled, not
            // managed members.
            Dispose(false);
        }
        /// <summary>
        /// Explizites Dispose
        /// </summary>
        public new void Dispose()
        {

            Dispose(true);
            // Once Dispose has run, the finalizer is not needed and is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Objekte aufräumen
        /// <param name="disposing">ist disposing == true, muss von <paramref name="disposing">disposing</paramref> == false differenziert werden</param>
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A repeated Dispose, for example an explicit call followed by one from the form,
            // returns at once, so the handler is not removed twice and the panel is not disposed
            // twice.
            if (mHasBeenDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                if (mProperties != null)
                {
                    // The handler is removed before the panel is disposed, so a late FieldChanged
                    // does not reach a half-disposed dialog.
                    mProperties.FieldChanged -= FieldChanged;
                }

                if (mPropertyGridPanel != null)
                {
                    mPropertyGridPanel.Dispose();
                    // The field is cleared so OnShown and OnClosing skip the panel after disposal.
                    mPropertyGridPanel = null;
                }

            }
            // The flag is set before base.Dispose, so a re-entrant call from the base returns at
            // the guard.
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
        #endregion
    }
}

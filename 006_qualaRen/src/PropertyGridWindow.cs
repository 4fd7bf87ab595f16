using System;
using System.Text;
using System.Windows.Forms;

using valneVex;

using WeifenLuo.WinFormsUI.Docking;

using Sylenix.Dental;

namespace qualaRen
{
    /// <summary>
    /// Stellt ein Docking-Fenster zur Verfügung, das ein <see cref="valneVex.PropertyGridBasePanel">PropertyGridBasePanel</see> aufnehmen kann.
    /// </summary>
    public partial class PropertyGridWindow : DockContent
    {
        /// <summary>
        /// Stays null when a constructor got a null dock panel or object, so ShowWindow then shows
        /// on no panel.
        /// </summary>
        private DockPanel mDockPanel = null;
        private DockState mDefaultDockState;
        private PropertyGridBasePanel mPropertyGridPanel = null;

        /// <summary>
        /// Guards Dispose(bool) so the panel and components are released only once, even when both
        /// Dispose() and the finalizer run.
        /// </summary>
        private bool mHasBeenDisposed = false;

        /// <summary>
        /// Fügt den Grid-Panel in das Fenster ein, sodass er die gesamte Fläche ausfüllt.
        /// </summary>
        private void InsertPropertyGridPanel()
        {
            // The panel must be added to Controls before Dock is set, so that Fill applies to this
            // window's client area.
            Controls.Add(mPropertyGridPanel);
            mPropertyGridPanel.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Initialisiert die Instanz.
        /// Erstellt per Default die Instanz <see cref="PropertyGridPanelObject"/> für eigene Objekte.
        /// Über diesen Kontruktor werden alle Properties des Properties-Objektes im Property-Grid präsentiert, wenn diese nicht versteckt sind.
        /// </summary>
        /// <param name="dockPanel">DockPanel, an welchem die GridView angedockt werden soll.</param>
        /// <param name="defaultDockState">Dort Position, an welcher die GridView positioniert werden soll.</param>
        /// <param name="obj">Instanz, welche im DockPanel präsentiert werden soll.</param>
        /// <param name="title">Titel</param>
        /// <param name="hideReadOnlyProperties">True, wenn die Properties die ein <see cref="ReadOnlyAttribute"/> haben versteckt werden sollen</param>
        /// <param name="model">Model, in dem sich das Properties-Objekt befindet.</param>
        /// <seealso cref="InsertPropertyGridPanel"/>
        public PropertyGridWindow(DockPanel dockPanel, DockState defaultDockState, object obj, String title, bool hideReadOnlyProperties, DomainModel model)
        {
            InitializeComponent();

            // The panel is created and inserted before the null check, so the window always holds
            // a panel even when dockPanel or obj is null; it then just stays empty.
            mPropertyGridPanel = new valneVex.PropertyGridPanelObject();
            InsertPropertyGridPanel();

            // With a null dock panel or object, nothing is inserted, the tab keeps the designer
            // text and ShowWindow will report an empty list.
            if ((dockPanel != null) && (obj != null))
            {
                // Set properties
                mDockPanel = dockPanel;
                mDefaultDockState = defaultDockState;
                TabText = title;

                // Init PropertyGrid
                (mPropertyGridPanel as PropertyGridPanelObject).Insert(obj, hideReadOnlyProperties, model);
            }
        }

        /// <summary>
        /// Initialisiert die Instanz.
        /// Die Construktion nutzt <see cref="PropertyGridPanelObject"/> für eigene Objekte.
        /// Über diesen Konstruktor werden alle Properties des Properties-Objektes im Property-Grid präsentiert, wenn diese nicht versteckt sind.
        /// </summary>
        /// <param name="dockPanel">DockPanel, an welchem die GridView angedockt werden soll.</param>
        /// <param name="defaultDockState">Dort Position, an welcher die GridView positioniert werden soll.</param>
        /// <param name="obj">Instanz, welche im DockPanel präsentiert werden soll.</param>
        /// <param name="title">Titel</param>
        /// <param name="propertyNames">Property-Namen, welche angeziegt werden sollen</param>
        /// <param name="model">Model, in dem sich das Properties-Objekt befindet.</param>
        public PropertyGridWindow(DockPanel dockPanel, DockState defaultDockState, object obj, String title, string[] propertyNames, DomainModel model)
        {
            InitializeComponent();

            // Same order as the first constructor: panel first, content only when both dockPanel
            // and obj are given.
            mPropertyGridPanel = new valneVex.PropertyGridPanelObject();
            InsertPropertyGridPanel();

            if ((dockPanel != null) && (obj != null))
            {
                // Set properties
                mDockPanel = dockPanel;
                mDefaultDockState = defaultDockState;
                TabText = title;

                // Init PropertyGrid
                (mPropertyGridPanel as PropertyGridPanelObject).Insert(obj, propertyNames, model);
            }
        }

        /// <summary>
        /// Initialisiert die Instanz.
        /// Über diesen Konstruktor werden die Properties des Properties-Objektes mit dem <see cref="PropertyGridPanelFMDentalProp"/> angezeigt.
        /// Diese Form wird für dental-Parameter verwendet, die intern über einen Property-String dargestellt werden.
        /// </summary>
        /// <param name="dockPanel">DockPanel, an welchem die GridView angedockt werden soll.</param>
        /// <param name="defaultDockState">Dort Position, an welcher die GridView positioniert werden soll.</param>
        /// <param name="properties">Properties, welche angezeigt werden sollen.</param>
        /// <param name="title">Titel</param>
        /// <param name="model">Model, in dem sich das Properties-Objekt befindet.</param>
        /// <param name="readOnly">true, wenn der Panel nur lesbar sein soll</param>
        public PropertyGridWindow(DockPanel dockPanel, DockState defaultDockState, Properties properties, String title, DomainModel model,Boolean readOnly)
        {
            InitializeComponent();

            // Unlike the other constructors, here the panel is created only inside the check, so
            // with a null dockPanel or properties mPropertyGridPanel stays null and ShowWindow
            // would fail on it.
            if ((dockPanel != null) && (properties != null))
            {
                // The readOnly flag is handed to the panel at construction; it cannot be changed
                // afterwards through this window.
                mPropertyGridPanel = new PropertyGridPanelFMDentalProp(properties, model, readOnly);
                InsertPropertyGridPanel();

                // Set properties
                mDockPanel = dockPanel;
                mDefaultDockState = defaultDockState;
                TabText = title;
                
            }
        }

        /// <summary>
        /// Initialisiert die Instanz ohne Grid-Panel.
        /// Das Panel kann durch eine der Insert-Methoden nachträglich eingefügt werden.
        /// </summary>
        /// <param name="dockPanel">DockPanel, an welchem die GridView angedockt werden soll.</param>
        /// <param name="defaultDockState">Dort Position, an welcher die GridView positioniert werden soll.</param>
        /// <param name="title">Titel</param>
        /// <see cref="InsertGenericRow{T}"/>
        /// <see cref="InsertGenericRow(string, string, string[], string, string)"/>
        /// <see cref="PropertyGridPanelGeneric"/>
        public PropertyGridWindow(DockPanel dockPanel, DockState defaultDockState, String title)
        {
            InitializeComponent();

            // The generic panel starts empty; rows are added later through InsertGenericRow, and
            // ShowWindow refuses to show it until at least one row exists.
            mPropertyGridPanel = new PropertyGridPanelGeneric();
            InsertPropertyGridPanel();

            if (dockPanel != null)
            {
                // Set properties
                mDockPanel = dockPanel;
                mDefaultDockState = defaultDockState;
                TabText = title;
            }
        }

        /// <summary>
        /// Fügt eine neue Zeile in den Panel ein, wenn dieser ein <see cref="PropertyGridPanelGeneric"/> ist.
        /// </summary>
        /// <typeparam name="T">Typ des einzufügenden Werts</typeparam>
        /// <param name="category">Kategoriename</param>
        /// <param name="name">Prompt</param>
        /// <param name="value">Wert</param>
        /// <param name="description">Beschreibung</param>
        /// <param name="editable">true, wenn der Wert editierbar sein soll</param>
        public void InsertGenericRow<T>(string category, string name, T value, string description, bool editable)
        {
            // Rows can only be added to the generic panel; for any other panel type the call shows
            // an error box and adds nothing, with no exception for the caller.
            if (!(mPropertyGridPanel is PropertyGridPanelGeneric))
            {
                Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox("The grid panel is not of the correct type.", title.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                return;
            }

            (mPropertyGridPanel as PropertyGridPanelGeneric).Insert(category, name, value, description, editable);
        }

        /// <summary>
        /// Fügt eine neue Zeile in den Panel ein, wenn dieser ein <see cref="PropertyGridPanelGeneric"/> ist.
        /// </summary>
        /// <param name="category">Kategoriename</param>
        /// <param name="name">Prompt</param>
        /// <param name="itemList">Liste, aus welchem eine Auswahl getroffen werden muss</param>
        /// <param name="selectedItem">Ausgewähltes Element zur Voreinstellung</param>
        /// <param name="description">Beschreibung</param>
        public void InsertGenericRow(string category, string name, string[] itemList, string selectedItem, string description)
        {
            // Same type check as the generic overload; a window built by another constructor never
            // gets a selection row.
            if (!(mPropertyGridPanel is PropertyGridPanelGeneric))
            {
                Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox("The grid panel is not of the correct type.", title.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                return;
            }

            // Editor-Attribut erstellen
            PropertyGridPanelGeneric.ItemListAttribute editorAttribute = new PropertyGridPanelGeneric.ItemListAttribute(itemList);

            (mPropertyGridPanel as PropertyGridPanelGeneric).Insert(category, name, selectedItem, description, editorAttribute);
        }

        /// <summary>
        /// Zeigt den Panel. Die Methode ist public und stellt nur den Weg zur Basismethoden <see cref="DockContent"/> dar.
        /// </summary>
        public void ShowWindow()
        {
            // An empty panel is never shown; the user gets an error box instead, and the caller
            // cannot tell which happened.
            if (mPropertyGridPanel.IsNotEmpty())
            {
                // mDockPanel and mDefaultDockState come from the constructor; the default dock
                // state must be one the designer DockAreas allow (left, right, top or bottom).
                Show(mDockPanel, mDefaultDockState);
            }
            else
            {
                Sylenix.Utils.LocString title = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");
                valneVex.Globals.ShowMessageBox("The property list is empty", title.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
            }
        }

        #region Dispose member functions

        /// <summary>
        /// Destruktor.
        /// Dieser setzt Dispose(false) auf.
        /// </summary>
        ~PropertyGridWindow()
        {
            // Runs only when Dispose() was not called, because Dispose() suppresses finalization;
            // with false, managed members are left alone.
            Dispose(false);
        }

        /// <summary>
        /// Standardimplementierung für eine Dispose()-Methode.
        /// </summary>
        public new void Dispose()
        {
            // Hides the Form Dispose with new, so a call through a Form or IDisposable reference
            // goes to the base Dispose, which still ends up in the override below.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Methode, welche beim Beenden von Managed und Unmanaged Objekte ausgerufen wird.
        /// Wenn disposing true ist, werden Managed Objekte freigegeben.
        /// </summary>
        /// <param name="disposing">True wenn alle Objekte freigegeben werden sollen.</param>
        protected override void Dispose(bool disposing)
        {
            if (!mHasBeenDisposed)
            {
                if (disposing)
                {
                    // Dispose the managed resources here...
                    if (components != null)
                    {
                        components.Dispose();
                    }

                    // Gridview-Panels deinitialisieren
                    if (mPropertyGridPanel != null)
                    {
                        // Each known panel type is cast before Dispose so that a Dispose hidden
                        // with new in that type is reached; a plain call would run only the
                        // Control version.
                        if (mPropertyGridPanel is PropertyGridPanelObject)
                        {
                            (mPropertyGridPanel as PropertyGridPanelObject).Dispose();
                        }
                        else if (mPropertyGridPanel is PropertyGridPanelFMDentalProp)
                        {
                            (mPropertyGridPanel as PropertyGridPanelFMDentalProp).Dispose();
                        }
                        else if (mPropertyGridPanel is PropertyGridPanelGeneric)
                        {
                            (mPropertyGridPanel as PropertyGridPanelGeneric).Dispose();
                        }
                        else
                        {
                            mPropertyGridPanel.Dispose();
                        }
                        // Cleared so that later calls such as ShowWindow or InsertGenericRow see
                        // no panel instead of a disposed one.
                        mPropertyGridPanel = null;
                    }
                }

                // Call the base class's Dispose(Boolean) method
                mHasBeenDisposed = true;
                // The flag is set before the base call, so a re-entrant Dispose from the base
                // class returns at once.
                base.Dispose(disposing);
            }
        }

        #endregion
    }
}

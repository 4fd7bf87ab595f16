/*
 * Provides a list-box editor that lists the tools of the current model's tool set, with a
 * tool-type filter, an icon for each tool and a tooltip. List_Init_Custom sets up the filter panel
 * and icon handling, and the filter entries come from FilterOperations. Each filter change
 * rebuilds the list through InternUpdateItemList and GetProfileList. GetProfileList stores the
 * sorted tool array in mAllTools, and the tooltip and icon handlers index that array by each
 * item's IntegerID, so they rely on the list having been built first. Viewing an item opens the
 * tool settings dialog and rebuilds the list afterwards. Dispose removes the handlers attached
 * during initialization.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.External.Components.PropertyGrid.EggHeadCafe;
using valneVex.Windows.Dialogs;

using qualaRen.AppLogic;
using qualaRen.Settings.Dialogs;

using Sylenix.Dental;

using landaRex;

namespace qualaRen
{
    /// <summary>
    /// Stellt in einem <see cref="DialogInputProperties">Eingabe-Dialogfeld</see> einen Tooleigenschaftenwert
    /// von <see cref="Sylenix.Dental.ParamListParameter">ParamListParameter</see> dar.
    /// </summary>
    public class UIToolListBoxButtonControlEditor : UIListBoxButtonControlEditor
    {
        /// <summary>
        /// Model taken from the application form at construction; it stays null if no model existed
        /// then.
        /// </summary>
        private DomainModel mModel = null;

        /// <summary>
        /// Created only together with mModel; while it is null, GetProfileList yields just the
        /// blank first entry.
        /// </summary>
        private Sylenix.Dental.ToolSet mToolSet;
        /// <summary>
        /// Sorted tools from the last GetProfileList call; each list item's IntegerID is an index
        /// into this array.
        /// </summary>
        private Sylenix.Dental.Tool[] mAllTools;
        /// <summary>
        /// Created anew on each InitializeFilter call, using the model captured in the constructor.
        /// </summary>
        private FilterOperations filterOperations;
        /// <summary>
        /// Tool types that fill the filter's selection list.
        /// </summary>
        private Sylenix.Dental.EnumItem[] mToolTypes;

        /// <summary>
        /// Keeps Dispose from running its cleanup twice.
        /// </summary>
        private bool mHasBeenDisposed = false;

        /// <summary>
        /// Initialisiert die Instanz.
        /// </summary>
        public UIToolListBoxButtonControlEditor()
            : base()
        {
            // In Liste eintragen, wenn Model vorhanden ist.
            if (Globals.GetApplicationForm().Model != null)
            {
                // The model is captured once here, and later calls use this reference.
                mModel = Globals.GetApplicationForm().Model;
                mToolSet = new ToolSet();
            }
        } // UIToolListBoxButtonControlEditor()

        /// <summary>
        /// Implementation für Initialisierung der Klasse und Zeichenfläche.
        /// </summary>
        protected override void List_Init_Custom()
        {
            // Without a list control there is nothing to set up, and the icon handler is not
            // attached.
            if (mListBoxButtonControl == null)
            {
                return;
            }

            // The filter is set up before the icon settings.
            InitializeFilterPanel();

            // Icons für Items einrichten
            int iconSize = valneVex.Globals.StandardListIconSize;

            // Icons are square, with both sides set to the standard list icon size.
            mListBoxButtonControl.ProfileOLV_HasIcons = true;
            mListBoxButtonControl.ProfileOLV_IconSize = new System.Drawing.Size(iconSize, iconSize);

            // This handler is removed again in Dispose.
            mListBoxButtonControl.GetIconEvent += new UIListBoxButtonControl.GetIcon(mListBoxButtonControl_GetIconEvent);
        } // List_Init_Custom()

        /// <summary>
        /// Initialisiert den Filterpanel.
        /// <see cref="mListBoxButtonControl.FilterPanel"/> 
        /// </summary>
        protected void InitializeFilterPanel()
        {
            if (mListBoxButtonControl == null)
            {
                return;
            }

            // The filter is only filled and hooked up when the control actually provides a filter
            // panel.
            mListBoxButtonControl.ShowFilterPanel = true;
            if (mListBoxButtonControl.FilterPanel != null)
            {
                InitializeFilter();
                // Every change of the filter value rebuilds the tool list; this handler is removed
                // in Dispose.
                mListBoxButtonControl.FilterPanel.FilterValuesUpdatedEvent += new valneVex.PropertyGridPanelFiltering.FilterValuesUpdatedEventHandler(FilterPanel_FilterValuesUpdatedEvent);
            }
        }

        /// <summary>
        /// Initialisiert den sachbezogenen Filter im Filterpanel.
        /// <see cref="InitializeFilterPanel"/> 
        /// </summary>
        protected void InitializeFilter()
        {
            if (mListBoxButtonControl == null)
            {
                return;
            }

            try
            {
                // Without a model no filter is built at all.
                if (Globals.GetApplicationForm().Model == null)
                {
                    return;
                }

                // Globale Operator initialisieren
                filterOperations = new FilterOperations(mModel);
                filterOperations.InitializeToolTypes();

                mToolTypes = filterOperations.GetToolTypes();

                // Existing filters are cleared first, so a repeated call does not add the
                // tool-type filter a second time.
                mListBoxButtonControl.FilterPanel.ClearFilter();

                string filterArrayEntryNone = MultiLanguageUtil.TranslateStringID("General_Filter_None", "-");

                System.Collections.ArrayList filterArray1 = new System.Collections.ArrayList();
                // The first choice is the "none" entry with an empty ID; GetProfileList cannot
                // parse that ID as an integer and so lists all tools.
                filterArray1.Add(new PropertyGridPanelFiltering.enumItem(filterArrayEntryNone, "", true));

                if (mToolTypes != null)
                {
                    foreach (Sylenix.Dental.EnumItem item in mToolTypes)
                    {
                        if (item != null)
                        {
                            // Each tool type's Value becomes the entry's ID as a string; for
                            // example, value 3 becomes "3", which GetProfileList parses back and
                            // passes to GetAll(mModel, 3).
                            filterArray1.Add(new PropertyGridPanelFiltering.enumItem(item.Label.GetString(), item.Value.ToString(), true));
                        }
                    }
                }

                // The filter is registered under the translated "Tool type" label, and
                // GetProfileList reads the selection back under that same label; the "none" entry
                // is preselected.
                mListBoxButtonControl.FilterPanel.AddFilter(
                    filterArray1,
                    MultiLanguageUtil.TranslateStringID("Tool_type", "Tool type"),
                    filterArrayEntryNone,
                    false);

                mListBoxButtonControl.SetFilterPanelHeight();
            }
            catch (Exception e)
            {
                valneVex.Globals.ShowMessageBox(e.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                // After a failure the list is still rebuilt.
                InternUpdateItemList();
            }
        }

        /// <summary>
        /// Event wird bei Änderung des Filterwertes ausgerufen.
        /// </summary>
        protected void FilterPanel_FilterValuesUpdatedEvent()
        {
            // Rebuilds the list with the newly selected filter value.
            InternUpdateItemList();
        }

        /// <summary>
        /// Zu anzeigendes Objekt in <see cref="UIListBoxButtonControl"/> anzeigen.
        /// Öffnet <see cref="ToolSettingsDialog"/> für den ausgewählten Eintrag.
        /// </summary>
        /// <param name="selected">Zu anzeigender Eintrag.</param>
        /// <param name="parentCtrl">Parentcontrol-</param>
        protected override void mListBoxButtonControl_ViewCustomItemEvent(CustomItem selected, Control parentCtrl)
        {
            // Opens the tool settings dialog for the current model.
            using (ToolSettingsDialog dlg = new ToolSettingsDialog(mModel))
            {
                using (valneVex.Globals.SetFormIcon(dlg, "ShowToolSettingsDialog.bmp"))
                {
                    // The tool is preselected by the item's trimmed text, which is the tool name
                    // set in GetProfileList.
                    dlg.SelectTool(selected.ToString().Trim());
                    dlg.FormBorderStyle = FormBorderStyle.Fixed3D;
                    // The dialog position is restored and saved under a fixed key.
                    DialogUtil.InitDialogPosition("toolSettingsDialog", dlg, dlg.Top, dlg.Left);
                    DialogUtil.ShowModalDialog(dlg, parentCtrl);
                    DialogUtil.SaveDialogPosition("toolSettingsDialog", dlg);
                    // The list is rebuilt after the dialog closes, so it reflects the tool set as
                    // it is at that point.
                    InternUpdateItemList();
                }
            }
        }

        /// <summary>
        /// Text für Listeneintrag-Tooltip.
        /// </summary>
        /// <param name="selected">Item, für welches der Tooltip angezeigt werden soll.</param>
        /// <returns>Text für Listeneintrag-Tooltip.</returns>
        protected override string mListBoxButtonControl_GetCustomItemDataEvent(CustomItem selected)
        {
            // The blank first entry gets no tooltip; it also carries ID 0, so this check is what
            // keeps it from showing the first tool's data.
            if ((selected == null) || (selected.ToString().Trim() == String.Empty))
            {
                return "";
            }

            string returnValue = "";
            // IntegerID indexes mAllTools as built by the last GetProfileList call.
            if ((mAllTools != null) && (mAllTools.Length > selected.IntegerID))
            {
                Sylenix.Dental.Tool tool = mAllTools[selected.IntegerID];

                // The number and diameter are unboxed, so the stored values must be an int and a
                // double.
                int toolNumber = (int)tool.GetValue("number");
                double toolDiameter = (double)tool.GetValue("diameter");

                // For example, number 12 and diameter 2.5 give two lines, "12" and "2.5 mm", with
                // the decimal separator taken from the current culture.
                returnValue += toolNumber.ToString() + "\r\n";
                returnValue += toolDiameter.ToString() + " " + MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm");
            }
            return returnValue;
        }

        /// <summary>
        /// Liste der Items, die <see cref="UIListBoxButtonControl"/> zur Anzeige bereitstellt.
        /// </summary>
        /// <param name="selected">Item, das als ausgewähltes Item im <see cref="UIListBoxButtonControl"/> angezeigt werden soll.</param>
        /// <returns>Liste der Items, die <see cref="UIListBoxButtonControl"/> zur Anzeige bereitstellt.</returns>
        protected override CustomItemList GetProfileList(CustomItem selected)
        {
            if (mListBoxButtonControl == null)
            {
                return null;
            }

            string filterArrayEntryNone = MultiLanguageUtil.TranslateStringID("General_Filter_None", "-");
            bool isValid = true;
            // The selected filter ID is used only when the panel reports it as valid and it parses
            // as an integer; otherwise all tools are fetched.
            string filterValue = mListBoxButtonControl.FilterPanel.GetSelectedIDFromEnum(MultiLanguageUtil.TranslateStringID("Tool_type", "Tool type"), ref isValid);
            int filterValueToolType = -1;
            // With no tool set, mAllTools becomes null, and the list holds only the blank entry.
            if (mToolSet == null)
            {
                mAllTools = null;
            }
            else if (isValid && Int32.TryParse(filterValue, out filterValueToolType))
            {
                mAllTools = mToolSet.GetAll(mModel, filterValueToolType);
            }
            else
            {
                mAllTools = mToolSet.GetAll(mModel);
            }

            int id = 0;
            if (selected == null)
            {
                // With no item passed in, the control's current selection is used, so a rebuild
                // keeps the selected tool marked.
                selected = mListBoxButtonControl.GetSelectedItem();
            }

            if (mAllTools != null)
            {
                // Sorting happens before IDs are assigned, so each item's ID matches its tool's
                // position in the sorted mAllTools.
                Array.Sort(mAllTools);
            }

            // The blank first entry is selected only when nothing is selected.
            CustomItemList profiles = new CustomItemList();

            // Initialeintrag
            profiles.Items.Add(
                new CustomItem(
                    id,
                    "  ",
                    selected == null)
                    );


            // Einträge hinzufügen
            foreach (Sylenix.Dental.Tool tool in (mAllTools ?? new Sylenix.Dental.Tool[0]))
            {
                // A tool is marked as selected when its name equals the trimmed text of the
                // selected item.
                if (tool != null)
                {
                    profiles.Items.Add(
                        new CustomItem(
                            id,
                            tool.Name,
                            (selected != null) ?
                                (selected.ToString().Trim() == tool.Name) :
                                false)
                                );
                    // For sorted tools A and B, the IDs are 0 for the blank entry, 0 for A and 1
                    // for B.
                    ++id;
                }
            }

            // Rückgabe
            return profiles;
        } // GetProfileList(CustomItem selected)

        /// <summary>
        /// Aktualisiert die Einträge in <see cref="mListBoxButtonControl"/> mit den verfügbaren Werkzeugen.
        /// </summary>
        private void InternUpdateItemList()
        {
            if (mListBoxButtonControl != null)
            {
                // Passing null makes GetProfileList fall back to the control's current selection.
                mListBoxButtonControl.InsertData(null, GetProfileList(null));
            }
        }

        /// <summary>
        /// Erstellt eine kleine Vorschau für das Werkzeug.
        /// </summary>
        /// <param name="cItem">Einzelner Zu verarbeitender Listeneintrag</param>
        /// <returns></returns>
        private Image mListBoxButtonControl_GetIconEvent(CustomItem cItem)
        {
            if (cItem == null)
            {
                return null;
            }

            // Items with empty text, such as the blank first entry, and IDs outside mAllTools get
            // no icon.
            if ((mAllTools != null) &&
                (cItem.Description.Trim() != String.Empty) &&
                (cItem.IntegerID >= 0) &&
                (cItem.IntegerID < mAllTools.Length)
                )
            {
                Sylenix.Dental.Tool tool = mAllTools[cItem.IntegerID];
                // The tool icon is scaled to the square standard list icon size.
                return GraphicsUtil.ResizeImage(ImageOperations.GetToolIcon(tool), valneVex.Globals.StandardListIconSize, valneVex.Globals.StandardListIconSize);
            }
            return null;
        }

        /// <summary>
        /// Methode, welche beim Beenden von Managed und Unmanaged Objekte ausgerufen wird.
        /// Wenn disposing true ist, werden Managed Objekte freigegeben.
        /// </summary>
        /// <param name="disposing">True wenn alle Objekte freigegeben werden sollen.</param>
        protected override void Dispose(bool disposing)
        {
            // Bail out if the object has been disposed of already...
            if (mHasBeenDisposed == true)
                return;

            // Execute only if disposing
            if (disposing)
            {
                if (mListBoxButtonControl != null)
                {
                    // A new delegate for the same method and target still removes the handler,
                    // because delegates compare by target and method.
                    mListBoxButtonControl.GetIconEvent -= new UIListBoxButtonControl.GetIcon(mListBoxButtonControl_GetIconEvent);

                    if (mListBoxButtonControl.FilterPanel != null)
                    {
                        mListBoxButtonControl.FilterPanel.FilterValuesUpdatedEvent -= new valneVex.PropertyGridPanelFiltering.FilterValuesUpdatedEventHandler(FilterPanel_FilterValuesUpdatedEvent);
                    }
                }
            }

            // Call the base class's Dispose(Boolean) method
            mHasBeenDisposed = true;
            // The base class is always disposed on the first call, whether or not disposing is
            // true.
            base.Dispose(disposing);
        } // Dispose(bool disposing)
    }
}

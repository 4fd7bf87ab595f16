/*
 * Edits a list of dental properties in a modal dynamic-list property grid dialog, working only on
 * clones of its entries. EditObjectList copies each non-null entry into a working list and hands
 * that list to the dialog. Only when the dialog returns OK is the original list refilled from the
 * edited entries. On cancel the original list is left as it was, and an exception is shown in a
 * message box. The dialog's position and size are restored before it opens and saved after it
 * closes, under a fixed key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using valneVex;
using valneVex.Windows.Dialogs;
using valneVex.External.Components.PropertyGrid.EggHeadCafe;

using Sylenix.Dental;

namespace qualaRen
{
    /// <summary>
    /// Stellt in einem <see cref="DialogInputProperties">Eingabe-Dialogfeld</see> einen Property-Wert
    /// von <see cref="Sylenix.Dental.ParamListParameter">ParamListParameter</see> dar.
    /// </summary>
    public class UIDentalObjectListEditor : UIObjectListEditor
    {
        /// <summary>
        /// Stellt eine Liste von <see cref="Properties">Properties</see> in einem Editor dar.
        /// </summary>
        /// <param name="propList">Liste mit den Properties.</param>
        /// <param name="_dialogTitle">Titel des Dialogs.</param>
        /// <returns>Liste mit veränderten Properties.</returns>
        protected override PropertyList EditObjectList(PropertyList propList, string _dialogTitle)
        {
            // Entries are cloned so that edits in the dialog touch only the copies until the user
            // confirms; null entries are dropped from the copy.
            List<Sylenix.Dental.Properties> propCopy = new List<Sylenix.Dental.Properties>();
            if ((propList != null) && (propList.PropList != null))
            {
                foreach (Sylenix.Dental.Properties prop in propList.PropList)
                {
                    if (prop != null)
                    {
                        propCopy.Add(prop.Clone());
                    }
                }
            }

            // The working list keeps the source list's PropInfo, so the dialog describes the
            // copied entries the same way as the originals.
            PropertyList returnList = new PropertyList((propList as PropertyList).PropInfo, propCopy);

            using (PropertyGridDialogDynamicList inputDlg = new PropertyGridDialogDynamicList(returnList, "", _dialogTitle, valneVex.Globals.GetCommandContext().Model, false, true, false))
            {
                using (System.Drawing.Icon icon = valneVex.Globals.SetFormIcon(inputDlg, "app_icon.bmp"))
                {
                    DialogUtil.SetScreenCheckedMinimumSize(inputDlg, inputDlg.Width, inputDlg.Height);
                    DialogUtil.InitDialogPositionAndSize("propGridListDialog", inputDlg, inputDlg.Top, inputDlg.Left, inputDlg.Width, inputDlg.Height);

                    try
                    {
                        if (DialogUtil.ShowModalDialog(inputDlg) == DialogResult.OK)
                        {
                            if ((propList != null) && (propList.PropList != null))
                            {
                                // The original PropList is cleared and refilled in place, so
                                // anyone holding that list object sees the result; each edited
                                // entry is cloned again, so the dialog's copies are not shared
                                // with it.
                                propList.PropList.Clear();
                                foreach (Sylenix.Dental.Properties prop in returnList.PropList)
                                {
                                    if (prop != null)
                                    {
                                        propList.PropList.Add(prop.Clone());
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception from showing the dialog or copying back is shown as a
                        // message box; the dialog position is still saved afterwards.
                        valneVex.Globals.ShowMessageBox(e.Message, "hyperDENT", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    DialogUtil.SaveDialogPositionAndSize("propGridListDialog", inputDlg);
                }
            }
            // Returns the same instance that was passed in, changed only when the dialog ended
            // with OK.
            return propList;
        } // EditObjectList()
    }
}

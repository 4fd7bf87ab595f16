using System.Windows.Forms;
using valneVex.Components;

namespace qualaRen.Dialogs.Object
{
    /// <summary>
    /// A list view used as a selection box (a drop-down list to pick one entry from): one click
    /// picks, nothing is edited, reordered or dragged.
    /// </summary>
    public class SelectionBoxObjectListView : CustomObjectListView
    {
        public SelectionBoxObjectListView()
        {
            SetParameters(this);
        }

        /// <summary>
        /// Static so any CustomObjectListView can take the same settings.
        /// </summary>
        public static void SetParameters(CustomObjectListView olv)
        {
            olv.InitializeWithUniformColumWidth = false;
            olv.UseFreeSpaceFilling = true;
            olv.InitializeDefaultEmptyListMessageStyle();
            olv.AdditionalFilter = null;

            olv.AllowColumnReorder = false;
            olv.AllowDrop = false;
            olv.Cursor = Cursors.Default;
            olv.FullRowSelect = true;
            olv.HeaderStyle = ColumnHeaderStyle.None;
            olv.HideSelection = false;
            olv.MultiSelect = false;

            olv.ShowCommandMenuOnRightClick = false;
            olv.ShowGroups = false;
            olv.ShowImagesOnSubItems = true;
            olv.ShowItemToolTips = true;
            olv.UseAlternatingBackColors = false;
            olv.UseCompatibleStateImageBehavior = false;
            olv.UseHotItem = true;
            olv.View = View.Details;

            olv.CheckBoxes = false;
            olv.OwnerDraw = true;

            olv.CellEditActivation = InterfaceListView.ObjectListView.CellEditActivateMode.None;
        }
    }
}

#region using

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Dental;
using InterfaceListView;

#endregion

namespace qualaRen
{
  #region class ChangeObjectTypeDialog

  /// <summary>
  /// Dialog to change the mNestedParts types.
  /// </summary>
  public class ChangeObjectTypeDialog
    : valneVex.Windows.Dialogs.GenericDataDialog
  {
    #region member variable declaration

    private List<NestedPart> mNestedParts;
    private qualaRen.Dialogs.Object.ObjectTypeListView
      mObjectTypeListView;

    private bool mHasBeenDisposed;

    private System.ComponentModel.IContainer components;

    #endregion

    #region constructor/destructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public ChangeObjectTypeDialog(
      List<NestedPart> nestedParts,
      bool initWithDisabledApply
      )
      : base(
        "",
        (int)Math.Round(
          (double)valneVex.Globals.StandardDataPanelWidth),
        (int)(valneVex.Globals.StandardDataPanelLabelColumnWidth / 2f),
        0, false, false)
    {
      // The base sizes the dialog from its rows; SetAutoDialogHeight is turned off below so the
      // fixed 280 row height passed to AddDataRow decides the height instead.
      InitializeComponent();

      MaximizeBox = false;
      Text = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID(
        "Form_Dialog_ChangePartType",
        "Change object type");

      // Overwrite size from parent
      SetAutoDialogHeight = false;

      mObjectTypeListView = new qualaRen.Dialogs.Object.ObjectTypeListView();
      mObjectTypeListView.Dock = DockStyle.Fill;
      int preselectedIndex = -1;

      // A null or empty list leaves mNestedParts null, so no type is preselected and OK changes
      // nothing.
      if (nestedParts != null && nestedParts.Count > 0)
      {
        mNestedParts = nestedParts;
      }

      // Set selected entries
      IPartType[] allPartTypes = mObjectTypeListView.AllPartTypes;
      IPartType selectedPartType = null;
      bool hasToBeUnselected = true;

      // Preselection rule: a type is preselected only when every part that has a type in the list
      // shares it. With parts of types A, A, B the second distinct type clears hasToBeUnselected
      // and nothing is selected.
      for (int i = 0; i < allPartTypes.Length; i++)
      {
        if (hasToBeUnselected && mNestedParts != null)
        {
          foreach (NestedPart np in mNestedParts)
          {
            if (np != null && np.Part != null &&
              allPartTypes[i].EqualsPartType(np.Part.Type))
            {
              if (selectedPartType == null)
              {
                selectedPartType = np.Part.Type;
                preselectedIndex = i;
              }
              else if (!selectedPartType.EqualsPartType(np.Part.Type))
              {
                // A second distinct type ends the search; the outer loop keeps running but skips
                // its body from now on.
                hasToBeUnselected = false;
                break;
              }
            }
          }

        }
      }

      
      DataPanel.AddDataRow(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("General_Type", "Type"),
        "", mObjectTypeListView, null, 280f, true, true);
      DataPanel.ControlWithInitFocus = mObjectTypeListView.ObjectListView;

      // -1 leaves the list without a selection when the parts disagree or none matched.
      mObjectTypeListView.SetSelectedIndex(hasToBeUnselected ? preselectedIndex : -1);

      mObjectTypeListView.ObjectListView.CellToolTipShowing
        += OLV_CellToolTipShowing;
      mObjectTypeListView.ObjectListView.SelectedIndexChanged
        += this.olv_SelectedIndexChanged;
      mObjectTypeListView.ObjectListView.DoubleClick
        += olv_DoubleClick;

      // With OK disabled, the user has to pick a type before applying; olv_SelectedIndexChanged
      // turns it back on.
      if (initWithDisabledApply)
      {
        EnableOKButton(false);
      }
    }

    private void OLV_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
    {
      e.Text = valneVex.AppLogic.MultiLanguageUtil.TranslateStringID(
        "Form_Dialog_ChangePartType_DoubleClickToolTip",
        "Double click to assign part type to object(s)");
    }

    private void olv_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (mObjectTypeListView != null && mObjectTypeListView.ObjectListView != null)
      {
        EnableOKButton(mObjectTypeListView.ObjectListView.SelectedIndex > -1);
      }
    }

    /// <summary>
    /// A double click applies only when a row is selected, so an empty-area click does not close
    /// the dialog through OK.
    /// </summary>
    void olv_DoubleClick(object sender, EventArgs e)
    {
      if (mObjectTypeListView != null && mObjectTypeListView.ObjectListView != null &&
        mObjectTypeListView.ObjectListView.SelectedIndex > -1)
      {
        TriggerOKButton();
      }
    }

    // Deletes all unmanaged.
    // Use C# destructor syntax for finalization code.
    // This destructor will run only if the Dispose method
    // does not get called.
    // It gives your base class the opportunity to finalize.
    // Do not provide destructors in types derived from this class.
    ~ChangeObjectTypeDialog()
    {
      Dispose(false);
    }

    /// <summary>
    /// Disposes the object and its unmanaged resources.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #region protected methods

    #region override methods

    /// <summary>
    /// Performs the user defined action if the okButton is clicked.
    /// </summary>
    /// <param name="sender">
    /// Sender object.
    /// </param>
    /// <param name="e">Arguments.</param>
    override protected void buttonOK_Click(object sender, EventArgs e)
    {
      using (valneVex.Components.WaitCursor.Show())
      {
        if (mObjectTypeListView != null && mNestedParts != null &&
          mNestedParts.Count > 0)
        {
          // Disabled so no second click or edit gets in while the types are being written.
          Enabled = false;

          // stop updating of end mesh updating
          foreach (NestedPart np in mNestedParts)
          {
            if (np != null && np.Part != null)
              np.UpdateDependents = false;
          }

          IPartType selectedPartType = mObjectTypeListView.SelectedObject;
          // Set types
          if (selectedPartType != null)
          {
            foreach (NestedPart np in mNestedParts)
            {
              if (np != null && np.Part != null)
              {
                np.Part.Type = selectedPartType;
              }
            }
          }

          // restart updating of end mesh updating
          foreach (NestedPart np in mNestedParts)
          {
            if (np != null && np.Part != null)
              np.UpdateDependents = true;
          }
        }
      }
      // Runs even when nothing was changed, so the base closing behaviour always follows.
      base.buttonOK_Click(sender, e);
    }

    /// <summary>
    /// Dispose unmanaged things.
    /// </summary>
    /// <param name="disposing">
    /// To distiguish between explicit call (might dispose managed things
    /// aswell) from implicit Garbage Collector cleanup call.
    /// </param>
    override protected void Dispose(bool disposing)
    {
      // Guards against a second call, e.g. an explicit Dispose followed by the container's.
      if (mHasBeenDisposed)
      {
        return;
      }

      if (disposing)
      {
        #region free managed resources

        if (components != null)
        {
          components.Dispose();
        }

        // Handlers are detached so the list view holds no reference back to this dialog.
        if (mObjectTypeListView != null)
        {
          mObjectTypeListView.ObjectListView.CellToolTipShowing
            -= OLV_CellToolTipShowing;
          mObjectTypeListView.ObjectListView.SelectedIndexChanged
            -= olv_SelectedIndexChanged;
          mObjectTypeListView.ObjectListView.DoubleClick
            -= olv_DoubleClick;
        }

        #endregion
      }

      #region free unmanaged resources

      #endregion

      mHasBeenDisposed = true;

      base.Dispose(disposing);
    }

    #endregion

    #endregion

    #region private methods

    #region methods to initialize the components

    /// <summary>
    /// This method is called from the constructor to initialize all
    /// components.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Text = "ChangeObjectTypeDialog2";
    }

    #endregion

    #endregion
  }
  #endregion
}

/*
 * Shows a 3D preview of a geometry file chosen by path, with a checkbox that turns the preview on
 * or off. The designer setup calls InitializePanelControls, which creates the ModelView3D before
 * the constructor restores the checkbox state from the "defaultShowPreview" property.
 * InsertPreviewData records the path and, if the preview is checked, loads the object through
 * UpdateModelPreview. A load asked for before the scene is ready is skipped and replayed once by
 * the scene-ready handler. Dispose writes the checkbox state back to the same property and
 * releases the draw control and the view.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using valneVex.Components;
using valneVex.AppLogic;
using valneVex.Windows;
using valneVex.Windows.Dialogs;
using landaRex;
using static valneVex.OpenGLHandler;
using Sylenix.Graphics;
using Sylenix.Dental;
using Sylenix.Geo;

using valneVex.Graphics;

using WeifenLuo.WinFormsUI.Docking;

using WeifenLuo.WinFormsUI;
using Color = System.Drawing.Color;

#endregion

namespace qualaRen
{

  /// <summary>
  /// Panel to preview a geometry file.
  /// </summary>
  public class GeometryPreviewPanel : UserControl
  {
    #region member variable declaration

    /// <summary>
    /// Empty means no file is selected; InsertPreviewData sets a path here only after File.Exists
    /// succeeds, and UpdateModelPreview returns at once while it is empty.
    /// </summary>
    private string mCurrentPartFileName = "";

    private ModelView3D mGraphicsView3d = null;
    private PartDrawControl mPartDrawControl = null;
    private NestedPart mNestedPart = null;

    /// <summary>
    /// The value (-1, -1) means no scaling has happened yet; ScaleControl replaces it only on its
    /// first call.
    /// </summary>
    private System.Drawing.SizeF mCurrentScaleFactor = new SizeF(-1, -1);
    private ToolTip toolTipLabelSelectedGeometry;

    // to indicate that the scene is ready
    private bool mSceneReady = false;

    private bool mHasBeenDisposed;

    private System.ComponentModel.IContainer components;

    private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanel;
    private GroupBox groupBoxPreview;
    private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelPreview;
    protected DockPanel dockPanel;
    private Label labelGeometryName;
    private Label labelSelectedGeometryName;
    private CheckBox checkBoxPreview;

    #endregion

    #region constructor/destructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public GeometryPreviewPanel()
    {
      Font = SystemFonts.MessageBoxFont;
      InitializeComponent();

      valneVex.Globals.SetLabelFont(this);

      LoadSettings();

      // Replace all names by their translation.
      valneVex.AppLogic.MultiLanguageUtil.TranslateCtrl(this);
    }

    private void InitializePanelControls()
    {
      // The view gets a fresh domain model with no fixture, so the preview scene holds only the
      // loaded part.
      DomainModel dm = new DomainModel(true);
      dm.SetFixture(null);
      mGraphicsView3d = new ModelView3D(dm);

      // The rotation key binding comes from the shared application properties, so the preview
      // rotates like the rest of the program.
      int trackballStyle = (int)((Sylenix.Dental.Properties)Sylenix.Dental.AppGlobals.Instance()).GetValue("rotateMouseKeyBindings");
      mGraphicsView3d.RotateMouseKeyBinding = new MouseKeyBinding(trackballStyle);
      mGraphicsView3d.SceneReadyEvent += mGraphicsView3d_SceneReadyEvent;

      toolTipLabelSelectedGeometry = new ToolTip();
    }

    /// <summary>
    /// UpdateModelPreview skips loading while mSceneReady is false, so this handler replays the
    /// last recorded file and then unsubscribes itself so it runs only once.
    /// </summary>
    void mGraphicsView3d_SceneReadyEvent()
    {
      mSceneReady = true;

      if (mCurrentPartFileName != "")
      {
        InsertPreviewData(mCurrentPartFileName);
      }

      mGraphicsView3d.SceneReadyEvent -= mGraphicsView3d_SceneReadyEvent;
    }

    private void LoadSettings()
    {
      // The saved value is applied only when the property exists; otherwise the designer default
      // of checked stays, and changing Checked here runs checkBoxPreview_CheckedChanged.
      if (((Sylenix.Dental.Properties)Sylenix.Dental.AppGlobals.Instance()).GetValue("defaultShowPreview") != null)
      {
        if ((bool)((Sylenix.Dental.Properties)Sylenix.Dental.AppGlobals.Instance()).GetValue("defaultShowPreview"))
        {
          if (!checkBoxPreview.Checked)
          {
            checkBoxPreview.Checked = true;
          }
        }
        else
        {
          if (checkBoxPreview.Checked)
          {
            checkBoxPreview.Checked = false;
          }
        }
      }
    }

    private void SaveSettings()
    {
      ((Sylenix.Dental.Properties)Sylenix.Dental.AppGlobals.Instance()).SetValue("defaultShowPreview", checkBoxPreview.Checked);
    }

    /// <summary>
    /// Reading this property also resets row 0 of the outer table to the group box height plus the
    /// inner table height before it measures the whole table.
    /// </summary>
    public float AbsoluteHeight
    {
      get
      {
        CustomTableLayoutPanel.RowStyles[0] = new RowStyle(
          SizeType.Absolute,
          ControlUtil.GetGroupBoxHeight(
            groupBoxPreview) +
            ControlUtil.GetTableAbsoluteHeight(
          CustomTableLayoutPanelPreview));
        return ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanel);
      }
    }

    /// <summary>
    /// With load false the part already held is reused, and only the draw control, the name label
    /// and the zoom are refreshed.
    /// </summary>
    private void UpdateModelPreview(bool load)
    {
      if (mCurrentPartFileName == "")
      {
        return;
      }

      // While the scene is not ready nothing is loaded, and mNestedPart keeps whatever value it
      // had.
      if (load && mSceneReady)
      {
   
       mNestedPart = mGraphicsView3d.LoadObject(mCurrentPartFileName);
      }

      if (mNestedPart != null && mNestedPart.Part != null &&
        mGraphicsView3d.Handler.Scene != null)
      {
        // The old draw control is detached and disposed before the new one is attached, so only
        // one draw control is ever in the scene.
        if (mPartDrawControl != null)
        {
          mPartDrawControl.DetachFromScene();
          mPartDrawControl.Dispose();
        }
        mPartDrawControl = new PartDrawControl(mNestedPart, (Sylenix.Graphics.Scene)mGraphicsView3d.Handler.Scene);
        mPartDrawControl.AttachToScene();
        labelSelectedGeometryName.Text = mNestedPart.Part.Name;
      }

      ControlUtil.SetToolTipForLongTextInLabels(
        ref labelSelectedGeometryName,
        ref this.toolTipLabelSelectedGeometry, Color.Black);

      // The view is docked into dockPanel on first use or after the checkbox hid it.
      if (mGraphicsView3d.IsHidden)
      {
        // shows the domain visualistion and the surface
        mGraphicsView3d.Show(dockPanel);
      }

      if (mNestedPart != null && mGraphicsView3d.Handler.Scene != null)
      {
        // The zoom box is the part's bounding box widened by 20% of its size on each side of every
        // axis; for X from 0 to 10, delta is 2, the box spans -2 to 12, and it is 1.4 times as
        // wide.
        BoundingBox3d newBox = new BoundingBox3d(mNestedPart.BoundingBox.Minimum,
          mNestedPart.BoundingBox.Maximum);
        double delta = (newBox.Maximum.X - newBox.Minimum.X) * 0.2;
        newBox.Minimum.X -= delta;
        newBox.Maximum.X += delta;
        delta = (newBox.Maximum.Y - newBox.Minimum.Y) * 0.2;
        newBox.Minimum.Y -= delta;
        newBox.Maximum.Y += delta;
        delta = (newBox.Maximum.Z - newBox.Minimum.Z) * 0.2;
        newBox.Minimum.Z -= delta;
        newBox.Maximum.Z += delta;

        ((Sylenix.Graphics.Scene)mGraphicsView3d.Handler.Scene).ZoomToImmediate(newBox);
      }
    }

    public void InsertPreviewData(string partFileName)
    {

      // The previous draw control and part are released only while the preview is on; with the
      // preview off they stay until the next load.
      if (checkBoxPreview.Checked)
      {
        if (mPartDrawControl != null)
        {
          mPartDrawControl.DetachFromScene();
          mPartDrawControl.Dispose();
          mPartDrawControl = null;
        }
        if (mNestedPart != null)
        {
          mNestedPart.SetDeleted();
          mNestedPart.Dispose();
          mNestedPart = null;
        }
      }

      // The path is cleared first, so a file that does not exist leaves no stale path, and the
      // label is emptied.
      mCurrentPartFileName = "";

      if (File.Exists(partFileName))
      {
        mCurrentPartFileName = partFileName;
        labelSelectedGeometryName.Text = Path.GetFileNameWithoutExtension(mCurrentPartFileName);
        if (checkBoxPreview.Checked)
        {
          UpdateModelPreview(true);
        }
      }
      else
      {
        labelSelectedGeometryName.Text = "";
      }
    }

    /// <summary>
    /// Without a view, for example after ClearPreviewGraphic, toggling the checkbox does nothing.
    /// </summary>
    private void checkBoxPreview_CheckedChanged(object sender, EventArgs e)
    {
      if (mGraphicsView3d == null)
      {
        return;
      }
      if (checkBoxPreview.Checked && mGraphicsView3d.IsHidden)
      {
        if (File.Exists(mCurrentPartFileName))
        {
          // The file is reloaded when no part is held or when the held part's model path plus file
          // name differs from the recorded path.
          if (mNestedPart == null ||
           mCurrentPartFileName != mNestedPart.Part.ModelPath + mNestedPart.Part.ModelFilename)
          {
            // The old part is marked deleted and its draw control detached; UpdateModelPreview
            // then loads the new file and attaches a new draw control.
            if (mNestedPart != null)
            {
              if (mPartDrawControl != null)
              {
                mPartDrawControl.DetachFromScene();
                mPartDrawControl = null;
              }
              mNestedPart.SetDeleted();
            }

            UpdateModelPreview(true);
          }
          else
          {
            UpdateModelPreview(false);
          }

        }
        else
        {
          // With no readable file the part already held is shown again, or the method returns
          // early if no path is recorded.
          UpdateModelPreview(false);
        }
      }
      else if (!checkBoxPreview.Checked && mGraphicsView3d.Visible)
      {
        mGraphicsView3d.Hide();
      }
    }

    private void labelSelectedGeometryName_Enter(object sender, EventArgs e)
    {
      throw new Exception("The method or operation is not implemented.");
    }

    // Deletes all unmanaged.
    // Use C# destructor syntax for finalization code.
    // This destructor will run only if the Dispose method
    // does not get called.
    // It gives your base class the opportunity to finalize.
    // Do not provide destructors in types derived from this class.
    ~GeometryPreviewPanel()
    {
      Dispose(false);
    }

    /// <summary>
    /// Disposes the object and its unmanaged resources.
    /// </summary>
    public new void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #region public methods

    /// <summary>
    /// Scales the control and all their children.
    /// </summary>
    /// <param name="factor">Scaling factor.</param>
    /// <param name="specified">
    /// The <see cref="BoundsSpecified"/> value of the bounds parameter
    /// that is passed to <see cref="Control.SetBoundsCore"/>.
    /// </param>
    protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
    {
      base.ScaleControl(factor, specified);

      // Only the first scale factor is kept, so CurrentScalingFactor reports the initial scaling
      // and not later rescales.
      if (mCurrentScaleFactor.Width == -1 && mCurrentScaleFactor.Height == -1)
      {
        mCurrentScaleFactor = new SizeF(factor.Width, factor.Height);
      }
    }

    /// <summary>
    /// Gets the current scaling factor.
    /// </summary>
    public SizeF CurrentScalingFactor { get { return mCurrentScaleFactor; } }

    /// <summary>
    /// This disposes the view and sets it to null, after which checkBoxPreview_CheckedChanged
    /// returns early.
    /// </summary>
    public void ClearPreviewGraphic()
    {
      if (mPartDrawControl != null)
      {
        mPartDrawControl.DetachFromScene();
        mPartDrawControl.Dispose();
      }
      mPartDrawControl = null;

      if (mGraphicsView3d != null)
      {
        mGraphicsView3d.ClearAll();
        mGraphicsView3d.Dispose();
      }
      mGraphicsView3d = null;
    }

    #endregion

    #region protected methods

    #region override methods

    /// <summary>
    /// Dispose unmanaged things.
    /// </summary>
    /// <param name="disposing">
    /// To distiguish between explicit call (might dispose managed things
    /// aswell) from implicit Garbage Collector cleanup call.
    /// </param>
    override protected void Dispose(bool disposing)
    {
      // A repeated call returns here, so resources are released only once.
      if (mHasBeenDisposed)
      {
        return;
      }

      if (disposing)
      {
        #region free managed resources

        // The checkbox state is saved before anything is torn down, so the next panel starts with
        // the same preview setting.
        SaveSettings();

        if (components != null)
        {
          components.Dispose();
        }

        if (toolTipLabelSelectedGeometry != null)
        {
          toolTipLabelSelectedGeometry.RemoveAll();
          toolTipLabelSelectedGeometry.Dispose();
          toolTipLabelSelectedGeometry = null;
        }

        if (mPartDrawControl != null)
        {
          mPartDrawControl.DetachFromScene();
          mPartDrawControl.Dispose();
        }
        mPartDrawControl = null;

        if (mGraphicsView3d != null)
        {
          // The handler is removed here as well, because it removes itself only when the scene
          // became ready.
          mGraphicsView3d.SceneReadyEvent -= mGraphicsView3d_SceneReadyEvent;
          mGraphicsView3d.ClearAll();
          mGraphicsView3d.Dispose();
        }
        mGraphicsView3d = null;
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
      this.CustomTableLayoutPanel = new valneVex.Components.CustomTableLayoutPanel();
      this.groupBoxPreview = new System.Windows.Forms.GroupBox();
      this.CustomTableLayoutPanelPreview = new valneVex.Components.CustomTableLayoutPanel();
      this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
      this.labelGeometryName = new System.Windows.Forms.Label();
      this.labelSelectedGeometryName = new System.Windows.Forms.Label();
      this.checkBoxPreview = new System.Windows.Forms.CheckBox();
      this.CustomTableLayoutPanel.SuspendLayout();
      this.groupBoxPreview.SuspendLayout();
      this.CustomTableLayoutPanelPreview.SuspendLayout();
      this.SuspendLayout();
      // 
      // CustomTableLayoutPanel
      // 
      this.CustomTableLayoutPanel.ColumnCount = 1;
      this.CustomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.CustomTableLayoutPanel.Controls.Add(this.groupBoxPreview, 0, 0);
      this.CustomTableLayoutPanel.Controls.Add(this.checkBoxPreview, 0, 1);
      this.CustomTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.CustomTableLayoutPanel.Name = "CustomTableLayoutPanel";
      this.CustomTableLayoutPanel.RowCount = 3;
      this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
      this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.CustomTableLayoutPanel.TabIndex = 1;
      // 
      // groupBoxPreview
      // 
      this.groupBoxPreview.Controls.Add(this.CustomTableLayoutPanelPreview);
      this.groupBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBoxPreview.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.groupBoxPreview.Name = "groupBoxPreview";
      this.groupBoxPreview.TabIndex = 0;
      this.groupBoxPreview.TabStop = false;
      this.groupBoxPreview.Tag = "General_Preview";
      this.groupBoxPreview.Text = "Preview";
      // 
      // CustomTableLayoutPanelPreview
      // 
      this.CustomTableLayoutPanelPreview.BackColor = System.Drawing.SystemColors.Control;
      this.CustomTableLayoutPanelPreview.ColumnCount = 2;
      this.CustomTableLayoutPanelPreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
      this.CustomTableLayoutPanelPreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.CustomTableLayoutPanelPreview.Controls.Add(this.dockPanel, 0, 0);
      this.CustomTableLayoutPanelPreview.SetColumnSpan(this.dockPanel, 2);
      this.CustomTableLayoutPanelPreview.Controls.Add(this.labelGeometryName, 0, 1);
      this.CustomTableLayoutPanelPreview.Controls.Add(this.labelSelectedGeometryName, 1, 1);
      this.CustomTableLayoutPanelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
      this.CustomTableLayoutPanelPreview.Name = "CustomTableLayoutPanelPreview";
      this.CustomTableLayoutPanelPreview.RowCount = 3;
      this.CustomTableLayoutPanelPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 250F));
      this.CustomTableLayoutPanelPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
      this.CustomTableLayoutPanelPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      // 
      // dockPanel
      // 
      this.dockPanel.ActiveAutoHideContent = null;
      this.dockPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
      this.dockPanel.Name = "dockPanel";
      this.dockPanel.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.dockPanel.RightToLeftLayout = true;
      this.dockPanel.TabIndex = 1;
      // 
      // labelGeometryName
      // 
      this.labelGeometryName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.labelGeometryName.Font = landaRex.ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelGeometryName.Name = "labelPartName";
      this.labelGeometryName.TabIndex = 14;
      this.labelGeometryName.Tag = "General_Name";
      this.labelGeometryName.Text = "Name";
      // 
      // labelSelectedGeometryName
      // 
      this.labelSelectedGeometryName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.labelSelectedGeometryName.Name = "labelSelectedPartName";
      this.labelSelectedGeometryName.TabIndex = 30;
      this.labelSelectedGeometryName.Enter += new System.EventHandler(this.labelSelectedGeometryName_Enter);
      // 
      // checkBoxPreview
      // 
      this.checkBoxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.checkBoxPreview.Checked = true;
      this.checkBoxPreview.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxPreview.Margin = new System.Windows.Forms.Padding(9, 3, 3, 3);
      this.checkBoxPreview.Name = "checkBoxPreview";
      this.checkBoxPreview.TabIndex = 9;
      this.checkBoxPreview.Tag = "General_Preview";
      this.checkBoxPreview.Text = "Preview";
      this.checkBoxPreview.UseVisualStyleBackColor = true;
      this.checkBoxPreview.CheckedChanged += new System.EventHandler(this.checkBoxPreview_CheckedChanged);
      //
      // GeometryPreviewPanel
      //
      this.InitializePanelControls();
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.CustomTableLayoutPanel);
      this.Name = "GeometryPreviewPanel";
      this.CustomTableLayoutPanelPreview.ResumeLayout(false);
      this.CustomTableLayoutPanel.ResumeLayout(false);
      this.CustomTableLayoutPanel.PerformLayout();
      this.groupBoxPreview.ResumeLayout(false);
      this.groupBoxPreview.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    #endregion
  }
}

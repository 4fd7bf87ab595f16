/*
 * Hosts a docked operation panel for one selected nested part, with up to three tabbed sub-panels:
 * preparation line, pontic and interface geometry. InitializeComponent builds the tab pages and
 * then calls InitializeTabPanels, which creates the sub-panels and removes any tab that does not
 * apply to the part. InitializePartControl hooks the part's ObjectAdded and ObjectRemoved events,
 * isolates the part in the scene, sets the view direction and activates the first tab. Each tab
 * switch ends all running commands and leaves only the selected tab's sub-panel active.
 * OnCloseDown can turn a close request into clearing a command's current selection, and CloseDown
 * tears down in a fixed order.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using WeifenLuo.WinFormsUI.Docking;

using Sylenix.Dental;
using Sylenix.Geo;

using valneVex;
using valneVex.Commands;
using valneVex.Graphics;
using valneVex.AppLogic;

using landaRex;

using qualaRen.Operations;
using qualaRen.Commands;

namespace qualaRen
{
  public class OperationFeatureDetectionPanel : OperationBasePanel
  {
    /// <summary>
    /// Each sub-panel field stays null when its tab is removed or no part was found, so most uses
    /// test for null first.
    /// </summary>
    private OperationFeatureDetection_PrepLinePanel panelPreparationLine;
    private OperationFeatureDetection_PonticPanel panelPontic;
    private OperationFeatureDetection_InterfaceGeometryPanel panelInterfaceGeometry;

    /// <summary>
    /// Set first in InitializeTabPanels from the command context, then reassigned in
    /// InitializePartControl from the first selected object.
    /// </summary>
    private NestedPart mSelectedPart;

    /// <summary>
    /// Set true at the start of CloseDown and never reset; read through IsCloseDown.
    /// </summary>
    private bool isCloseDown;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CustomTabControl tabControl;
    private System.Windows.Forms.TabPage tabPagePrepLine;
    private System.Windows.Forms.TabPage tabPagePontics;
    private System.Windows.Forms.TabPage tabPageScrewChannel;

    public OperationFeatureDetectionPanel() : base()
    {
      // The font is set before InitializeComponent, so the controls created there start from this
      // font.
      Font = System.Drawing.SystemFonts.MessageBoxFont;
      InitializeComponent();
      Globals.SetLabelFont(this);
      InitializeButtonImages();
      disableSelect = true;
    }

    public override void OnPanelLoad()
    {
      // Forwards the load notification to each sub-panel that was created.
      if (panelPreparationLine != null) panelPreparationLine.OnPanelLoad();
      if (panelPontic != null) panelPontic.OnPanelLoad();
      if (panelInterfaceGeometry != null) panelInterfaceGeometry.OnPanelLoad();
    }

    private void InitializeButtonImages()
    {
    }

    protected override int BasisHeight
    {
      // The total is the base height plus the tab strip height plus the tallest sub-panel.
      // InitializePartControl uses it to size the panel.
      get { return base.BasisHeight + ControlUtil.GetTabControlHeight(tabControl) + CustomTableLayoutPanelParametersHeight; }
    }

    public ObjectSelection Selection
    {
      get { return mSelection; }
    }

    public ModelView3D ModelView
    {
      get { return mModelView; }
    }

    public FloatWindow GetBaseFloatWindow()
    {
      return base.GetFloatWindow();
    }

    #region Dockable interface and events
    /// <summary>
    /// Returns true only if the base call succeeds, the view, scene and selection are non-null, and
    /// the first selected object is a NestedPart with a Part. The selection must hold at least one
    /// object, because element 0 is read without a check.
    /// </summary>
    public override bool InitializePartControl(DockPanel dockPanel, ModelView3D modelView, ObjectSelection selection, bool saveRestoreView)
    {
      if (base.InitializePartControl(dockPanel, modelView, selection, saveRestoreView))
      {
        if (modelView != null && modelView.Handler.Scene != null && selection != null)
        {
          mModelScene = mModelView.Handler.Scene;

          // An object of another type gives null here, and the method then returns false without
          // touching the scene.
          mSelectedPart = selection.GetObjects()[0] as NestedPart;
          if (mSelectedPart != null && mSelectedPart.Part != null)
          {
            // Both subscriptions are removed again in ReleaseEvents and in CloseDown.
            mSelectedPart.Part.ObjectAdded += Part_ObjectAdded;
            mSelectedPart.Part.ObjectRemoved += Part_ObjectRemoved;

            mModelScene.HideAll();
            mModelScene.Show(mSelectedPart, true);

            // Positioning the view opposite to the right ortho view
            CommandContext cc = Globals.GetCommandContext();
            if (cc != null && cc.Scene != null)
            {
              // The part-space -Z axis is passed through the inverse base transformation, negated
              // and mapped into world space. The result becomes the custom view direction around
              // the graphic view pivot.
              Vector3d v = mSelectedPart.Part.BaseTransformation.Inverse() * new Vector3d(0.0, 0.0, -1.0);
              v = mSelectedPart.PartToWorldTransformation * (v * -1.0);
              cc.Scene.SetCustomViewDirection(v.X, v.Y, v.Z, GraphicViewUtilities.GetGraphicViewPivotPoint());
            }

            // BasisHeight counts the sub-panels' PanelHeight, so it relies on InitializeTabPanels
            // having already created them.
            Size = new System.Drawing.Size((int)Math.Round(Globals.OperationPanelMinWidth), BasisHeight);
            SetLockedSize();

            mModelScene.ZoomAll();

            // The explicit CallTabEvent activates the first sub-panel even when that tab was
            // already selected and no Selected event fires.
            tabControl.SelectTab(tabPagePrepLine);
            CallTabEvent();
            return true;
          }
        }
      }
      return false;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Runs inside InitializeComponent after the tab pages exist. If ExactlyOneFreeObjectSelected
    /// returns null, no sub-panel is created, no tab is removed and no icons are set.
    /// </summary>
    private void InitializeTabPanels()
    {
      mSelectedPart = StatusUtil.ExactlyOneFreeObjectSelected<NestedPart>(Globals.GetCommandContext());
      if (mSelectedPart != null && mSelectedPart.Part != null)
      {
        panelPreparationLine = new OperationFeatureDetection_PrepLinePanel(this, mSelectedPart);
        tabPagePrepLine.Controls.Clear();
        tabPagePrepLine.Controls.Add(panelPreparationLine);
        // tabPage images
        tabPagePrepLine.ImageIndex = 0;

        // The pontic tab is kept only for parts whose type derives from one of these six bridge
        // base types. Otherwise it is taken out of the tab control, but its field still refers to
        // the page.
        if (!mSelectedPart.Part.Type.IsFromBaseType(PartType.CopingBridge()) &&
            !mSelectedPart.Part.Type.IsFromBaseType(PartType.CrownBridge()) &&
            !mSelectedPart.Part.Type.IsFromBaseType(PartType.AbutmentBridge()) &&
            !mSelectedPart.Part.Type.IsFromBaseType(PartType.AbutmentCrownBridge()) &&
            !mSelectedPart.Part.Type.IsFromBaseType(PartType.OnlayBridge()) &&
            !mSelectedPart.Part.Type.IsFromBaseType(PartType.OnlayCrownBridge()))
        {
          tabControl.TabPages.Remove(tabPagePontics);
        }
        else
        {
          panelPontic = new OperationFeatureDetection_PonticPanel(this, mSelectedPart);
          tabPagePontics.Controls.Clear();
          tabPagePontics.Controls.Add(panelPontic);
        }

        // The interface geometry tab is kept only when FindInterfaceGeo can run in the current
        // command context.
        if (!FindInterfaceGeo.CanBeExecuted(Globals.GetCommandContext()))
        {
          tabControl.TabPages.Remove(tabPageScrewChannel);
        }
        else
        {
          panelInterfaceGeometry = new OperationFeatureDetection_InterfaceGeometryPanel(this, mSelectedPart);
          tabPageScrewChannel.Controls.Clear();
          tabPageScrewChannel.Controls.Add(panelInterfaceGeometry);
        }
        SetTabPageImages();
      }
    }

    /// <summary>
    /// The dictionary keys must match the ImageKey strings assigned below. ImageList scales every
    /// icon to its 24x24 ImageSize.
    /// </summary>
    private void SetTabPageImages()
    {
      if (tabControl != null)
      {
        Dictionary<string, System.Drawing.Bitmap> dict = new Dictionary<string, System.Drawing.Bitmap>();
        dict.Add("preparationline", Globals.GetPreFilteredTabIcon("PreparationLine.bmp"));
        dict.Add("pontic", Globals.GetPreFilteredTabIcon("pontic.png"));
        dict.Add("interfacegeometry", Globals.GetPreFilteredTabIcon("interfacegeometry.png"));

        System.Drawing.Size sz = GraphicsUtil.GetMaxImgSize(new List<System.Drawing.Bitmap>(dict.Values));
        // The image list is attached only when the size from GetMaxImgSize is above 1 in both
        // width and height. Otherwise the tabs keep no icons.
        if (sz.Width > 1 && sz.Height > 1)
        {
          ImageList il = new ImageList();
          il.ImageSize = new System.Drawing.Size(24, 24);
          GraphicsUtil.DictionaryToImageList(dict, il);
          tabControl.ImageList = il;

          if (tabPagePrepLine != null)
            tabPagePrepLine.ImageKey = "preparationline";
          if (tabPagePontics != null)
            tabPagePontics.ImageKey = "pontic";
          if (tabPageScrewChannel != null)
            tabPageScrewChannel.ImageKey = "interfacegeometry";
        }
      }
    }

    /// <summary>
    /// Tabs are matched by Name, and only the visible tab's sub-panel is refreshed. This path does
    /// not test the sub-panel for null.
    /// </summary>
    private void UpdatePanel()
    {
      if (tabControl.SelectedTab.Name == tabPagePrepLine.Name)
      {
        panelPreparationLine.UpdatePanel();
      }
      else if (tabControl.SelectedTab.Name == tabPagePontics.Name)
      {
        panelPontic.UpdatePanel();
      }
      else if (tabControl.SelectedTab.Name == tabPageScrewChannel.Name)
      {
        panelInterfaceGeometry.UpdatePanel();
      }
    }
    #endregion

    #region Events
    /// <summary>
    /// Any object added to or removed from the part refreshes the visible tab, whatever obj is.
    /// </summary>
    public void Part_ObjectAdded(Object sender, Object obj)
    {
      UpdatePanel();
    }

    public void Part_ObjectRemoved(Object sender, Object obj)
    {
      UpdatePanel();
    }

    /// <summary>
    /// Sub-panels release their events first, then the part handlers are detached. CloseDown
    /// repeats the detach; in C#, removing a handler that is not attached does nothing.
    /// </summary>
    public override void ReleaseEvents()
    {
      if (panelPreparationLine != null) panelPreparationLine.ReleaseEvents();
      if (panelPontic != null) panelPontic.ReleaseEvents();
      if (panelInterfaceGeometry != null) panelInterfaceGeometry.ReleaseEvents();

      if (mSelectedPart != null && mSelectedPart.Part != null)
      {
        mSelectedPart.Part.ObjectAdded -= Part_ObjectAdded;
        mSelectedPart.Part.ObjectRemoved -= Part_ObjectRemoved;
      }
    }

    public bool IsCloseDown { get { return isCloseDown; } }

    #region Closing of tab screen
    /// <summary>
    /// Runs in this order: set the flag, close each sub-panel, end all commands, detach the part
    /// and control handlers, reselect the part, then call the base CloseDown.
    /// </summary>
    public override void CloseDown()
    {
      isCloseDown = true;

      // Preparation line
      if (panelPreparationLine != null)
      {
        panelPreparationLine.Closing();
      }
      // Pontics
      if (panelPontic != null)
      {
        panelPontic.Closing();
      }
      // Interface geometry
      if (panelInterfaceGeometry != null)
      {
        panelInterfaceGeometry.Closing();
      }

      // Make sure that all commands are closed upon closing of the operation
      if (CommandHandler.GetInstance() != null)
        CommandHandler.GetInstance().EndAllCommands();

      if (mSelectedPart != null && mSelectedPart.Part != null)
      {
        mSelectedPart.Part.ObjectAdded -= Part_ObjectAdded;
        mSelectedPart.Part.ObjectRemoved -= Part_ObjectRemoved;
      }

      this.Enter -= OperationFeatureDetectionPanel_Enter;
      // Detaching Selected stops CallTabEvent from running while the panel is torn down.
      tabControl.Selected -= tabControl_Selected;

      // Hands the part back to the command context as the selected object once the operation ends.
      Globals.GetCommandContext().Handler.SelectObject(mSelectedPart);

      base.CloseDown();
    }
    #endregion

    /// <summary>
    /// Does nothing when no tab is selected. Otherwise it ends all commands, turns off every
    /// sub-panel whose tab is not selected, and only then turns on the selected one, so at most one
    /// sub-panel is active.
    /// </summary>
    private void CallTabEvent()
    {
      if (tabControl.SelectedTab == null) 
        return;

      if (CommandHandler.GetInstance() != null) CommandHandler.GetInstance().EndAllCommands();

      if (panelPreparationLine != null && tabControl.SelectedTab.Name != tabPagePrepLine.Name)
      {
        panelPreparationLine.IsActive = false;
      }
      if (panelPontic != null && tabControl.SelectedTab.Name != tabPagePontics.Name)
      {
        panelPontic.IsActive = false;
      }
      if (panelInterfaceGeometry != null && tabControl.SelectedTab.Name != tabPageScrewChannel.Name)
      {
        panelInterfaceGeometry.IsActive = false;
      }

      if (panelPreparationLine != null && tabControl.SelectedTab.Name == tabPagePrepLine.Name)
      {
        panelPreparationLine.IsActive = true;
      }
      if (panelPontic != null && tabControl.SelectedTab.Name == tabPagePontics.Name)
      {
        panelPontic.IsActive = true;
      }
      if (panelInterfaceGeometry != null && tabControl.SelectedTab.Name == tabPageScrewChannel.Name)
      {
        panelInterfaceGeometry.IsActive = true;
      }
    }

    private void tabControl_Selected(object sender, TabControlEventArgs e)
    {
      CallTabEvent();
    }

    #region Adapt Panel
    private void OperationFeatureDetectionPanel_Enter(object sender, EventArgs e)
    {
    }
    #endregion
    #endregion

    #region CustomTableLayoutPanelParametersHeight
    public int CustomTableLayoutPanelParametersHeight
    {
      get
      {
        int tabPagePrepLineHeight = 0;
        if (tabControl.Controls.Contains(tabPagePrepLine) && panelPreparationLine != null)
          tabPagePrepLineHeight = panelPreparationLine.PanelHeight;

        int tabPageScrewChannelHeight = 0;
        if (tabControl.Controls.Contains(tabPageScrewChannel) && panelInterfaceGeometry != null)
          tabPageScrewChannelHeight = panelInterfaceGeometry.PanelHeight;

        int tabPagePonticHeight = 0;
        if (tabControl.Controls.Contains(tabPagePontics) && panelPontic != null)
          tabPagePonticHeight = panelPontic.PanelHeight;

        int maxVal = Math.Max(tabPagePrepLineHeight, tabPageScrewChannelHeight);
        return Math.Max(maxVal, tabPagePonticHeight);
      }
    }
    #endregion

    #region Cache
    /// <summary>
    /// Each sub-panel is told whether its own tab is the selected one.
    /// </summary>
    public override void UpdateFromCachedContext()
    {
      if (panelPreparationLine != null)
      {
        panelPreparationLine.UpdateFromCachedContext(tabControl.SelectedTab == tabPagePrepLine);
      }
      if (panelPontic != null)
      {
        panelPontic.UpdateFromCachedContext(tabControl.SelectedTab == tabPagePontics);
      }
      if (panelInterfaceGeometry != null)
      {
        panelInterfaceGeometry.UpdateFromCachedContext(tabControl.SelectedTab == tabPageScrewChannel);
      }
    }
    #endregion

    #region Get focused objects
    /// <summary>
    /// Returns a single-item list holding the selected part.
    /// </summary>
    public override List<object> GetFocusedObjectsInOperation()
    {
      return new List<object>() { mSelectedPart };
    }
    #endregion

    /// <summary>
    /// Only the selected tab's current command is checked. If that command clears a selection, the
    /// method returns false; otherwise it returns true. For the preparation line tab, the automatic
    /// and manual commands count when ResetPartSelection(false) reports true.
    /// </summary>
    public override bool OnCloseDown()
    {
      if (tabControl.SelectedTab.Name == tabPagePrepLine.Name && CommandHandler.GetInstance() != null && CommandHandler.GetInstance().CurrentCommand != null)
      {
        FindPrepLine_Automatic findPrepLineCommandAutomatic = CommandHandler.GetInstance().CurrentCommand as FindPrepLine_Automatic;
        if (findPrepLineCommandAutomatic != null)
        {
          if (findPrepLineCommandAutomatic.ResetPartSelection(false))
            return false;
        }
        FindPrepLine_Manual findPrepLineCommandManual = CommandHandler.GetInstance().CurrentCommand as FindPrepLine_Manual;
        if (findPrepLineCommandManual != null)
        {
          if (findPrepLineCommandManual.ResetPartSelection(false))
            return false;
        }
      }

      if (tabControl.SelectedTab.Name == tabPagePontics.Name && CommandHandler.GetInstance() != null && CommandHandler.GetInstance().CurrentCommand != null)
        {
          ClickPontic findPonticCommand = CommandHandler.GetInstance().CurrentCommand as ClickPontic;
          if (findPonticCommand != null)
          {
            if (findPonticCommand.ResetPartSelection(false))
              return false;
          }
        }

        // For interface geometry, the first non-null selection among plane boundary, corner and
        // screw channel is cleared by selecting null.
        if (tabControl.SelectedTab.Name == tabPageScrewChannel.Name && CommandHandler.GetInstance() != null && CommandHandler.GetInstance().CurrentCommand != null)
        {
          FindInterfaceGeo_Plane findPlaneBoundaryCommand = CommandHandler.GetInstance().CurrentCommand as FindInterfaceGeo_Plane;
          if (findPlaneBoundaryCommand != null)
          {
            if (findPlaneBoundaryCommand.CurrentSelectedPlaneBoundary != null)
            {
              findPlaneBoundaryCommand.SelectPlaneBoundary(null);
              return false;
            }
          }
          FindInterfaceGeo_Corner findCornerCommand = CommandHandler.GetInstance().CurrentCommand as FindInterfaceGeo_Corner;
          if (findCornerCommand != null)
          {
            if (findCornerCommand.CurrentSelectedCorner != null)
            {
              findCornerCommand.SelectCorner(null);
              return false;
            }
          }
          FindInterfaceGeo findScrewChannelCommand = CommandHandler.GetInstance().CurrentCommand as FindInterfaceGeo;
          if (findScrewChannelCommand != null)
          {
            if (findScrewChannelCommand.CurrentSelectedScrewChannel != null)
            {
              findScrewChannelCommand.SelectScrewChannel(null);
              return false;
            }
          }
        }
      return true;
    }

    /// <summary>
    /// Clean Up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer components and each sub-panel, then drops the references to them and
      // to the part.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        if (panelPreparationLine != null)
        {
          panelPreparationLine.Dispose();
        }
        if (panelPontic != null)
        {
          panelPontic.Dispose();
        }
        if (panelInterfaceGeometry != null)
        {
          panelInterfaceGeometry.Dispose();
        }
        panelPreparationLine = null;
        panelPontic = null;
        panelInterfaceGeometry = null;
        mSelectedPart = null;
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperationFeatureDetectionPanel));
      this.tabControl = new System.Windows.Forms.CustomTabControl();
      this.tabPagePrepLine = new System.Windows.Forms.TabPage();
      this.tabPagePontics = new System.Windows.Forms.TabPage();
      this.tabPageScrewChannel = new System.Windows.Forms.TabPage();

      this.panelDerivedEditable.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.tabPagePrepLine.SuspendLayout();
      this.tabPagePontics.SuspendLayout();
      this.tabPageScrewChannel.SuspendLayout();

      this.SuspendLayout();
      // 
      // panelDerivedEditable
      // 
      this.panelDerivedEditable.Controls.Add(this.tabControl);
      // 
      // tabControl
      // 
      this.tabControl.Controls.Add(this.tabPagePrepLine);
      this.tabControl.Controls.Add(this.tabPagePontics);
      this.tabControl.Controls.Add(this.tabPageScrewChannel);
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.MinimumSize = new System.Drawing.Size(0, 0);
      this.tabControl.TabIndex = 0;
      this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Normal;
      this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
      // 
      // tabPagePrepLine
      // 
      this.tabPagePrepLine.Name = "tabPagePrepLine";
      this.tabPagePrepLine.Padding = new System.Windows.Forms.Padding(3);
      this.tabPagePrepLine.TabIndex = 0;
      this.tabPagePrepLine.Tag = "Dental_PreparationLines";
      this.tabPagePrepLine.Text = "Preperation lines";
      this.tabPagePrepLine.UseVisualStyleBackColor = true;
      // 
      // tabPagePontics
      // 
      this.tabPagePontics.Name = "tabPagePontics";
      this.tabPagePontics.Padding = new System.Windows.Forms.Padding(3);
      this.tabPagePontics.TabIndex = 1;
      this.tabPagePontics.Tag = "Dental_Pontics";
      this.tabPagePontics.Text = "Pontics";
      this.tabPagePontics.UseVisualStyleBackColor = true;
      // 
      // tabPageScrewChannel
      // 
      this.tabPageScrewChannel.Name = "tabPageScrewChannel";
      this.tabPageScrewChannel.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageScrewChannel.TabIndex = 2;
      this.tabPageScrewChannel.Tag = "Dental_InterfaceGeometry";
      this.tabPageScrewChannel.Text = "Interface geometry";
      this.tabPageScrewChannel.UseVisualStyleBackColor = true;

      InitializeTabPanels();

      //
      // OperationFeatureDetectionPanel
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "OperationFeatureDetectionPanel";
      this.Tag = "Form_Operation_FeatureDetect";
      this.Enter += new System.EventHandler(this.OperationFeatureDetectionPanel_Enter);

      this.panelDerivedEditable.ResumeLayout(false);
      this.tabControl.ResumeLayout(false);
      this.tabPagePrepLine.ResumeLayout(false);
      this.tabPagePontics.ResumeLayout(false);
      this.tabPageScrewChannel.ResumeLayout(false);

      this.ResumeLayout(false);
    }
    #endregion
  }
}

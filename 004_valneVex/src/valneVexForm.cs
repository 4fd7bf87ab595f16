/*
 * Main window base that hosts a docking panel inside a tool strip container, with a 3D model view
 * made on Load, an operation window, a property window and status strips that subclasses can fill
 * in. Assigning a new Model pushes it to the 3D view and the tool builder. While the operation
 * window is visible, focus-force mode is on, and WndProc greys the system menu Close entry after
 * every message. Closing runs FormClosing, then ClosingProcess, then an overridable confirmation,
 * then CloseAllContents; CloseFormImmediately skips the confirmation. Status text helpers send
 * text to the bottom strip, the top strip or both, depending on boolean settings read from
 * AppGlobals.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using Sylenix.Dental;
using WeifenLuo.WinFormsUI.Docking;
using landaRex;
using valneVex.Toolbars;
using valneVex.Components;
using valneVex.Graphics;
using valneVex.Commands;
using valneVex.AppLogic; 

namespace valneVex
{
  /// <summary>
  /// Base form whose virtual members (CommandExe, GetCommandContext, ShowFormClosingDialog, the
  /// operation window handlers) answer "not handled" or do nothing until a subclass overrides them.
  /// </summary>
  public class valneVexForm : Form
  {
    // For freezing main form Close button
    [DllImport( "user32" )] 
    private static extern IntPtr GetSystemMenu( IntPtr hWnd, bool bRevert );
    [DllImport( "user32" )] 
    private static extern int EnableMenuItem( IntPtr hMenu, int wIDEnableItem, int wEnable );
    
    /// <summary>
    /// MF_BYCOMMAND and MF_ENABLED are both zero, so OR-ing them only means "find the item by
    /// command id, enabled"; GRAYED|DISABLED gives 3.
    /// </summary>
    private const int MF_BYCOMMAND = 0x00000000;
    private const int MF_GRAYED = 0x00000001;
    private const int MF_ENABLED = 0x00000000;
    private const int MF_DISABLED = 0x00000002;
    
    /// <summary>
    /// Command id of the Close entry in the system menu; the same id is disabled together with the
    /// title-bar close button.
    /// </summary>
    private const int SC_CLOSE = 0xF060;
    
    protected UIToolBuilder uiToolBuilder;
    /// <summary>
    /// Returns the same field as UIBuilder below.
    /// </summary>
    public UIToolBuilder UIToolBuilder
  {
    get {  return uiToolBuilder; }
  }
    /// <summary>
    /// Created in valneVexForm_Load, so it is null until the form has loaded; Model assignments
    /// made before that are only stored.
    /// </summary>
    protected Graphics.ModelView3D mModelView3d;
    protected DomainModel mModel; 
    
    public DomainModel Model
    {
      get 
      { 
        return mModel;
      }
      // The value is passed on only when the reference changes, so assigning the same model again
      // does not refresh the views; a null value is passed on too.
      set
      {
        if( mModel != value )
        {
          mModel = value;
          
          //update all child views
          if( mModelView3d != null )
          {
            mModelView3d.SetModel( mModel );
          }
          
          if (uiToolBuilder != null)
          {
            uiToolBuilder.Model = mModel;
          }
        }
      }
    }
    
    public UIToolBuilder UIBuilder
    {
      get {  return uiToolBuilder; }
    }

    /// <summary>
    /// Unlike the Model setter, this ignores null and updates only the tool builder, leaving mModel
    /// and the 3D view as they are.
    /// </summary>
    public void SetUIToolBuilderModel( DomainModel model ) 
    {
      if (uiToolBuilder != null && model != null)
      {
        uiToolBuilder.Model = model;
      }
    }

    /// <summary>
    /// Shared with the 3D view on Load; its Changed event is subscribed in Load and removed in
    /// CloseAllContents.
    /// </summary>
    protected ObjectSelection mSelection = new ObjectSelection();
    /// <summary>
    /// Compared in OnResize to detect real WindowState transitions.
    /// </summary>
    protected FormWindowState mLastFormWindowState;
    /// <summary>
    /// Last state other than Minimized; ClosingProcess restores it so the form does not close from
    /// the minimized state.
    /// </summary>
    private FormWindowState mLastShownFormWindowState = FormWindowState.Normal;

    protected OperationWindow mOperationWindow;
    public OperationWindow OperationWindow
    {
      get { return mOperationWindow; }
    }
    
    protected PropertyWindow mPropertyWindow;

    /// <summary>
    /// Typed as object, so each use casts with "as"; an object of another type behaves as if the
    /// field were null.
    /// </summary>
    protected object mStatusStrip; // Either null, or a class like valneVex.Toolbars.InterfaceBaseStatusStrip.
    protected object mTopStatusStrip; // Either null, or a class like valneVex.Toolbars.InterfaceBaseTopStatusStrip.
    protected object mRightAlignTopToolStrip; // Either null, or a class like valneVex.Toolbars.InterfaceBaseRightAlignToolStrip.
    protected object mRightAlignTopToolbarToolStrip; // Either null, or a class like valneVex.Toolbars.InterfaceBaseRightAlignToolStrip.

    /// <summary>
    /// Set the first time the window leaves the minimized state.
    /// </summary>
    protected bool mFormWasShown;
    /// <summary>
    /// True while the operation window is visible; EnableMainFormMenuItems reads it to grey out
    /// Close.
    /// </summary>
    private bool mFocusForced;

    /// <summary>
    /// Set once closing is confirmed, which stops further system menu updates during teardown.
    /// </summary>
    private bool mClosing = false;
    protected bool mClosingImmediately = false;
    protected Size mBasisSize = new Size( 750, 350 );
    /// <summary>
    /// Holds the first non-identity scale factor seen by ScaleControl.
    /// </summary>
    private SizeF mCurrentScaleFactor = new SizeF( 1.0f, 1.0f );
    private IContainer components = null;
    /// <summary>
    /// Makes a second Dispose call return early.
    /// </summary>
    protected bool mHasBeenDisposed = false;

    protected ToolStripContainer toolStripContainerInterfaceBase;
    protected WeifenLuo.WinFormsUI.Docking.DockPanel mDockPanel;
    protected TransparentTextBoxControl mTextBoxBackground;

    /// <summary>
    /// Created with the components container, so it is disposed along with that container.
    /// </summary>
    protected NotifyIcon notifyIconHiddenApp;

    /// <summary>
    /// InitializeComponent must run first, because the status strip goes into
    /// toolStripContainerInterfaceBase, which is created there.
    /// </summary>
    public valneVexForm( )
    {
      InitializeComponent( );
      
      mOperationWindow = new OperationWindow();
      mOperationWindow.VisibleChanged += new EventHandler(OperationWindow_VisibleChanged);
      mPropertyWindow = new PropertyWindow();

      mStatusStrip = new InterfaceBaseStatusStrip();

      this.toolStripContainerInterfaceBase.BottomToolStripPanel.Controls.Add((mStatusStrip as InterfaceBaseStatusStrip).StatusStrip);

      // StatusProgressBar is only reachable once mStatusStrip is set on the line before.
      this.StatusProgressBar.Minimum = 0;
      this.StatusProgressBar.Maximum = 100;
      // Setting this to false also hides StatusLabel and resets the progress bar.
      this.ProgressBarVisibility = false;
      // ExecutablePath names the exe file, so the first ".." drops the file name and the second
      // goes up one folder: C:\app\bin\app.exe resolves to C:\app\config\Language\.
      MultiLanguageUtil.SetLanguage(Path.Combine(Application.ExecutablePath, @"..\..\config\Language\"), "language.loc");

      mOperationWindow.WindowHasClosedEvent += new OperationWindow.WindowHasClosed(OperationWindowHasClosed);
      mOperationWindow.DoDisableSelectEvent += new OperationWindow.DoDisableSelect(OperationWindowDisableSelect);
      mOperationWindow.DoDisablePartInfoEditEvent += new OperationWindow.DoDisablePartInfoEdit(OperationWindowDisablePartInfoEdit);
      
      // Seeds the comparison in OnResize so that only a later change counts as a transition.
      mLastFormWindowState = this.WindowState;
    }

    /// <summary>
    /// Hiding minimizes the window, removes it from the taskbar and makes it invisible and fully
    /// transparent; showing always maximizes instead of restoring the earlier state.
    /// </summary>
    public virtual void ShowWindow( bool show )
    {
      this.ShowInTaskbar = show;
      this.WindowState = show ? FormWindowState.Maximized : FormWindowState.Minimized;

      this.Visible = show;
      this.Opacity = show ? 1 : 0;	

      if (show)
        ResizeStatusbar();
    }

    /// <summary>
    /// "Hidden" means minimized only; a form that is invisible but in the Normal state does not
    /// count.
    /// </summary>
    public virtual bool IsHidden( )
    {
      return ( this.WindowState == FormWindowState.Minimized );
    }

    public virtual bool IsCurrentlyHidden()
    {
      return (this.WindowState == FormWindowState.Minimized);
    }

    public virtual bool CommandExe(Command command)
    {
      return false;
    } //CommandExe()

    public virtual CommandContext GetCommandContext()
    {
      return null;
    } //GetCommandContext()

    public Assembly GetAssembly()
    {
      return Assembly.GetExecutingAssembly();
    }

    /// <summary>
    /// Maps a persisted content string to a live window; only the PropertyWindow type name matches,
    /// and any other string gives null.
    /// </summary>
    protected virtual IDockContent GetContentFromPersistString(string persistString)
    {
      if (persistString == typeof(PropertyWindow).ToString())
        return mPropertyWindow;
      return null;
    }

    /// <summary>
    /// Estimates the dock panel's screen position from fixed offsets (8 px horizontally, 5 px
    /// vertically) plus margins, e.g. Left 100 with margins 2 and 0 gives X = 110. MainMenuStrip
    /// must be set before this is called.
    /// </summary>
    protected Point DockPanelScreenLocation( )
    {
      Point dockPanelLocation = new Point();
      dockPanelLocation.X = this.Left + 8 + this.toolStripContainerInterfaceBase.Margin.Left + this.mDockPanel.Margin.Left;
      dockPanelLocation.Y = this.Top + this.MainMenuStrip.Height + this.toolStripContainerInterfaceBase.TopToolStripPanel.Height + this.toolStripContainerInterfaceBase.Margin.Top + 5;

      return dockPanelLocation;
    }

    /// <summary>
    /// When the property window is docked left, the origin moves right by its width plus 4, e.g. a
    /// width of 200 adds 204.
    /// </summary>
    protected Point ModelViewScreenLocation()
    {
      Point modelViewScreenLocation = DockPanelScreenLocation();

      if (mPropertyWindow.DockState == DockState.DockLeft)
      {
        modelViewScreenLocation.X += mPropertyWindow.Width + 4;
      }

      return modelViewScreenLocation;
    }

    /// <summary>
    /// Reapplies the Close item state after every message; skipped once disposed, because reading
    /// Handle on a disposed form throws.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);
      if (!IsDisposed)
        EnableMainFormMenuItems();
    }

    private void EnableMainFormMenuItems()
    {
      if (mClosing)
        return;

      // The system menu belongs to Windows (user32), so other platforms are skipped.
      if (Environment.OSVersion.Platform != PlatformID.Win32NT)
        return; // the system menu is Windows' (user32)

      if (this.Handle == null)
        return;

      // Greyed while focus is forced, enabled otherwise; the state follows mFocusForced from the
      // next message on.
      if (mFocusForced)
        EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_BYCOMMAND | MF_GRAYED | MF_DISABLED);    
      else
        EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_BYCOMMAND | MF_ENABLED);    
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);

      // Records only non-minimized states, so restoring after a minimize has a target.
      if (this.WindowState != FormWindowState.Minimized)
        mLastShownFormWindowState = this.WindowState;

      // Fires only on a real change: Minimized to Maximized passes true, Maximized to Minimized
      // passes false, and Normal to Maximized also passes true.
      if (mLastFormWindowState != this.WindowState)
      {
        mLastFormWindowState = this.WindowState;
        WindowStateVisibilityChanged(this.WindowState != FormWindowState.Minimized);
      }
    }

    protected virtual void WindowStateVisibilityChanged(bool visible)
    {
      if (visible)
      {
        mFormWasShown = true;
      }
    }

    /// <summary>
    /// The base class only records the flag; WndProc applies it to the system menu.
    /// </summary>
    protected virtual void ForceFocus(bool activate)
    {
      mFocusForced = activate;
    } //ForceFocus()

    public bool InFocusForceMode()
    {
      return mFocusForced;
    } //InFocusForceMode()

    /// <summary>
    /// Goes through FormClosing, so the closing dialog can still cancel.
    /// </summary>
    public virtual void DoExitMainForm()
    {
      this.Close();
    } //DoExitMainForm()

    #region OperationWindow-Events

    /// <summary>
    /// The operation window's visibility turns focus-force mode on and off.
    /// </summary>
    protected virtual void OperationWindow_VisibleChanged(object sender, EventArgs e)
    {
      ForceFocus(mOperationWindow.Visible);
    } //OperationWindow_VisibleChanged()

    protected virtual void OperationWindowHasClosed(string panelNameParent)
    {
    } //OperationWindowHasClosed()

    /// <summary>
    /// Writes DisableChanges only when it differs, so an unchanged value does not reach the
    /// selection.
    /// </summary>
    protected virtual void OperationWindowDisableSelect(bool disable)
    {
      if (mSelection != null && mSelection.DisableChanges != disable)
        mSelection.DisableChanges = disable;
    } 

    protected virtual void OperationWindowDisablePartInfoEdit(bool disable)
    {
    } 

    #endregion

    #region Form-Events

    #region LoadEvent

    /// <summary>
    /// Builds the 3D view from the model and selection held at this point, sets up the background
    /// text overlay, shows the view in the dock panel, and only then subscribes to selection
    /// changes.
    /// </summary>
    protected virtual void valneVexForm_Load(object sender, EventArgs e)
    {
      mModelView3d = new valneVex.Graphics.ModelView3D(this.mModel, this.mSelection, mTextBoxBackground);
      mModelView3d.TabText = "3D View";
      mModelView3d.CloseButton = false;
      mModelView3d.TriggerSupportOpenGL();

      // now by user selection for output on background view:
      if(this.mTextBoxBackground != null)
      {
        // Defaults to 10 when the "foreGrTextsize" setting is missing or not an int.
        int textGrFontSize = 10;
        {
          object obTextGrFontSize = Sylenix.Dental.AppGlobals.Instance().GetValue("foreGrTextsize");
          if (obTextGrFontSize != null && obTextGrFontSize is int)
            textGrFontSize = (int)obTextGrFontSize;
        }
        // A positive size shows the overlay in that font size and 0 hides it; a negative size
        // changes neither the visibility nor the font.
        if(textGrFontSize > 0)
        {
          mTextBoxBackground.Show();
          mTextBoxBackground.Font = landaRex.ObjectCache.GetFont(mTextBoxBackground.Font.FontFamily, (float)textGrFontSize);
        }
        if(textGrFontSize == 0)
          mTextBoxBackground.Hide();

        // Anchors the overlay to the lower-left of the 3D view.
        mTextBoxBackground.AlignToMode = TransparentTextBoxControl.AlignMode.LowerLeft;
        mTextBoxBackground.AlignToControl = this.mModelView3d;     
      }

      if( this.mModelView3d != null )
      {
        mModelView3d.Show(mDockPanel);
      }

      ResizeStatusbar();

      if (this.mSelection != null)
      {
        this.mSelection.Changed += new ChangedHandler(Selection_Changed);
      }
    }


    protected virtual void valneVexForm_Resize(object sender, EventArgs e)
    {
      ResizeStatusbar();
    }

    /// <summary>
    /// Each strip is sized to the form width minus the frame border, e.g. 1000 - 4 = 996; the
    /// right-aligned strips also subtract what Globals.GetFixedToolStripRowWidth reports for the
    /// top panel.
    /// </summary>
    protected void ResizeStatusbar()
    {
      if (mStatusStrip != null)
      {
        InterfaceBaseStatusStrip bore = mStatusStrip as InterfaceBaseStatusStrip;
        if (bore != null)
          bore.OnResize(this.Width - SystemInformation.FrameBorderSize.Width);
      }

      if (mTopStatusStrip != null)
      {
        InterfaceBaseTopStatusStrip ibtsr = mTopStatusStrip as InterfaceBaseTopStatusStrip;
        if (ibtsr != null)
          ibtsr.OnResize(this.Width - SystemInformation.FrameBorderSize.Width);
      }

      if (mRightAlignTopToolStrip != null)
      {
        InterfaceBaseRightAlignToolStrip ibtsr = mRightAlignTopToolStrip as InterfaceBaseRightAlignToolStrip;
        if (ibtsr != null)
        {
          int leftMenuBarWidth = this.Width - SystemInformation.FrameBorderSize.Width - Globals.GetFixedToolStripRowWidth(this.toolStripContainerInterfaceBase.TopToolStripPanel, ibtsr);
          ibtsr.OnResize(leftMenuBarWidth);
        }
      }

      if (mRightAlignTopToolbarToolStrip != null)
      {
        InterfaceBaseRightAlignToolStrip ibtsr = mRightAlignTopToolbarToolStrip as InterfaceBaseRightAlignToolStrip;
        if (ibtsr != null)
        {
          int leftMenuBarWidth = this.Width - SystemInformation.FrameBorderSize.Width - Globals.GetFixedToolStripRowWidth(this.toolStripContainerInterfaceBase.TopToolStripPanel, ibtsr);
          ibtsr.OnResize(leftMenuBarWidth);
        }
      }
    }

    #endregion

    private void Selection_Changed(Object pSender)
    {
      // Clears the information text on a selection change only when no command is running;
      // GetInstance may return null, which skips the clearing.
      if (CommandHandler.GetInstance() != null && CommandHandler.GetInstance().CurrentCommand == null)
      {
        this.InsertInformationText_NoStack(string.Empty);
      }
    }

    #region ClosingEvent

    protected virtual void valneVexForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // An ApplicationExitCall close skips ClosingProcess, so the dialog is not shown again.
      if (e.CloseReason == CloseReason.ApplicationExitCall)
        return; // application is given to shut down (after user selected yes or no)

      if (!ClosingProcess())
        e.Cancel = true;
    }
    
    /// <summary>
    /// Returns true when the close goes ahead; the caller then lets the form close, and on false
    /// the close is cancelled.
    /// </summary>
    public bool ClosingProcess()
    {
      // Brings a minimized form back to its last shown state before confirmation and teardown run.
      if (this.WindowState == FormWindowState.Minimized)
        this.WindowState = mLastShownFormWindowState;

      if (mClosingImmediately || ShowFormClosingDialog())
      {
        // Set before CloseAllContents so the WndProc menu updates stop during teardown.
        mClosing = true;

        CloseAllContents();

        return true;
      } 
      
      return false;
    } 

    /// <summary>
    /// The base class confirms without asking; subclasses override this to show a dialog.
    /// </summary>
    protected virtual bool ShowFormClosingDialog()
    {
      return true;
    } 

    public virtual void CloseFormImmediately()
    {
      // The flag makes ClosingProcess skip the dialog, and it stays set afterwards.
      mClosingImmediately = true;   
      this.Close();
    } 

    /// <summary>
    /// Detaches the tool windows from the dock panel, tells the 3D view's handler about app closing
    /// before disposing the view, drops the selection handler, then closes the remaining documents.
    /// </summary>
    protected virtual void CloseAllContents()
    {
      this.mOperationWindow.DockPanel = null;
      this.mPropertyWindow.DockPanel = null;

      if (this.mModelView3d != null)
      {
        if (this.mModelView3d.Handler != null)
        {
          this.mModelView3d.Handler.OnAppClosing();
        }
        this.mModelView3d.Dispose();
      }

      if (this.mSelection != null)
      {
        // A new delegate with the same target and method equals the one added in Load, so this
        // removes it.
        this.mSelection.Changed -= new ChangedHandler(Selection_Changed);
      }

      if (this.mDockPanel != null)
      {
        // Works on an array copy, so closing documents does not change the collection being looped
        // over.
        IDockContent[] dockContents = this.mDockPanel.DocumentsToArray();
        if (dockContents != null)
        {
          foreach (IDockContent content in dockContents)
          {
            if (content != null && content.DockHandler != null)
            {
              content.DockHandler.Close();
            }
          }
        }
      }
    }   

    public virtual bool OperationWindowShowing()
    {
      if (this.mOperationWindow == null)
        return false;
      else
        return this.mOperationWindow.Visible;
    }

    #endregion

    public void UpdateUIBuilder()
    {
      if (this.uiToolBuilder != null)
      {
        this.uiToolBuilder.ForceUpdate();
      }
    }
    #endregion

    #region StatusBarHelper    
    /// <summary>
    /// These status properties return null when the strip is missing or has another type.
    /// </summary>
    public ToolStripStatusLabel StatusLabel
    {
      get
      {
        if (this.mStatusStrip == null)
          return null;
        InterfaceBaseStatusStrip ibss = this.mStatusStrip as InterfaceBaseStatusStrip;
        if (ibss != null)
          return ibss.StatusLabel;
        else
          return null;
      }
    }

    public IllusionToolStripProgressBar StatusProgressBar
    {
      get
      {
        if (this.mStatusStrip == null)
          return null;
        InterfaceBaseStatusStrip ibss = this.mStatusStrip as InterfaceBaseStatusStrip;
        if (ibss != null)
          return ibss.ProgressBar;
        else
          return null;
      }
    }

    public ToolStripStatusLabel InformationLabel
    {
      get
      {
        if (this.mStatusStrip == null)
          return null;
        InterfaceBaseStatusStrip ibss = this.mStatusStrip as InterfaceBaseStatusStrip;
        if (ibss != null)
        {
          return ibss.InformationLabel;
        }
        else
          return null;
      }
    }

    public ToolStripStatusLabel InformationLabelTop
    {
      get
      {
        if (this.mTopStatusStrip == null)
          return null;
        InterfaceBaseTopStatusStrip ibss = this.mTopStatusStrip as InterfaceBaseTopStatusStrip;
        if (ibss != null)
        {
          return ibss.InformationLabel;
        }
        else
          return null;
      }
    }

    public ToolStripStatusLabel InformationViewVectorLabel
    {
      get
      {
        if (this.mStatusStrip == null)
          return null;
        InterfaceBaseStatusStrip ibss = this.mStatusStrip as InterfaceBaseStatusStrip;
        if (ibss != null)
        {
          return ibss.InformationViewVector;
        }
        else
          return null;
      }
    }

    // helper procedures:

    public void InsertInformationText_NoStack(string text)
    {
      // The bottom strip is written when "showInfoBottomStatusBar" is true; the top strip when
      // both "statusTopStatusBarLayout" and "showHDmessagesInTopInfo" are true. A missing setting
      // counts as false, and both strips can be written.
      if( this.mStatusStrip != null && 
        Sylenix.Dental.AppGlobals.Instance().GetValue("showInfoBottomStatusBar") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("showInfoBottomStatusBar") )
      { 
        InterfaceBaseStatusStrip ibss = this.mStatusStrip as InterfaceBaseStatusStrip;
        if (ibss != null)
          ibss.InsertInformationText_NoStack(text);
      }

      if( this.mTopStatusStrip != null && 
        Sylenix.Dental.AppGlobals.Instance().GetValue("statusTopStatusBarLayout") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("statusTopStatusBarLayout") &&
        Sylenix.Dental.AppGlobals.Instance().GetValue("showHDmessagesInTopInfo") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("showHDmessagesInTopInfo") )
      { 
        InterfaceBaseTopStatusStrip ibss = this.mTopStatusStrip as InterfaceBaseTopStatusStrip;
        if (ibss != null)
          ibss.InsertInformationText_NoStack(text);
      }
    } // InsertInformationText_NoStack() 

    public int InsertInformationText(string text, bool updateImmediately)
    {
      // Returns right after the bottom strip takes the text, so the top strip gets it only when
      // the bottom one is not used. The result is whatever the strip returns, or 0 when neither
      // takes the text.
      if( this.mStatusStrip != null && 
        Sylenix.Dental.AppGlobals.Instance().GetValue("showInfoBottomStatusBar") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("showInfoBottomStatusBar") )
      { 
        InterfaceBaseStatusStrip ibss = this.mStatusStrip as InterfaceBaseStatusStrip;
        if (ibss != null)
          return ibss.InsertInformationText(text, updateImmediately);
      }

      if( this.mTopStatusStrip != null && 
        Sylenix.Dental.AppGlobals.Instance().GetValue("statusTopStatusBarLayout") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("statusTopStatusBarLayout") &&
        Sylenix.Dental.AppGlobals.Instance().GetValue("showHDmessagesInTopInfo") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("showHDmessagesInTopInfo") )
      { 
        InterfaceBaseTopStatusStrip ibss = this.mTopStatusStrip as InterfaceBaseTopStatusStrip;
        if (ibss != null)
          return ibss.InsertInformationText(text, updateImmediately);
      }           
      return 0;
    } // InsertInformationText() 

    public void RemoveLastInformationText(int markInfoStack, bool updateImmediately)
    {
      // Unlike InsertInformationText, this removal reaches both strips when both are enabled.
      if( this.mStatusStrip != null && 
        Sylenix.Dental.AppGlobals.Instance().GetValue("showInfoBottomStatusBar") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("showInfoBottomStatusBar") )
      { 
        InterfaceBaseStatusStrip ibss = this.mStatusStrip as InterfaceBaseStatusStrip;
        if (ibss != null)
          ibss.RemoveLastInformationText(markInfoStack, updateImmediately);
      }

      if( this.mTopStatusStrip != null && 
        Sylenix.Dental.AppGlobals.Instance().GetValue("statusTopStatusBarLayout") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("statusTopStatusBarLayout") &&
        Sylenix.Dental.AppGlobals.Instance().GetValue("showHDmessagesInTopInfo") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("showHDmessagesInTopInfo") )
      { 
        InterfaceBaseTopStatusStrip ibss = this.mTopStatusStrip as InterfaceBaseTopStatusStrip;
        if (ibss != null)
          ibss.RemoveLastInformationText(markInfoStack, updateImmediately);
      }
    } // RemoveLastInformationText() 

    public void RemoveLastInformationText()
    {
      if( this.mStatusStrip != null && 
        Sylenix.Dental.AppGlobals.Instance().GetValue("showInfoBottomStatusBar") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("showInfoBottomStatusBar") )
      { 
        InterfaceBaseStatusStrip ibss = this.mStatusStrip as InterfaceBaseStatusStrip;
        if (ibss != null)
          ibss.RemoveLastInformationText();
      }

      if( this.mTopStatusStrip != null && 
        Sylenix.Dental.AppGlobals.Instance().GetValue("statusTopStatusBarLayout") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("statusTopStatusBarLayout") &&
        Sylenix.Dental.AppGlobals.Instance().GetValue("showHDmessagesInTopInfo") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("showHDmessagesInTopInfo") )
      { 
        InterfaceBaseTopStatusStrip ibss = this.mTopStatusStrip as InterfaceBaseTopStatusStrip;
        if (ibss != null)
          ibss.RemoveLastInformationText();
      }
    } // RemoveLastInformationText() 

    public void UpdateInformationText()
    {
      if( this.mStatusStrip != null && 
        Sylenix.Dental.AppGlobals.Instance().GetValue("showInfoBottomStatusBar") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("showInfoBottomStatusBar") )
      { 
        InterfaceBaseStatusStrip ibss = this.mStatusStrip as InterfaceBaseStatusStrip;
        if (ibss != null)
          ibss.UpdateInformation();
      }

      if( this.mTopStatusStrip != null && 
        Sylenix.Dental.AppGlobals.Instance().GetValue("statusTopStatusBarLayout") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("statusTopStatusBarLayout") &&
        Sylenix.Dental.AppGlobals.Instance().GetValue("showHDmessagesInTopInfo") != null &&
        (bool)Sylenix.Dental.AppGlobals.Instance().GetValue("showHDmessagesInTopInfo") )
      { 
        InterfaceBaseTopStatusStrip ibss = this.mTopStatusStrip as InterfaceBaseTopStatusStrip;
        if (ibss != null)
          ibss.UpdateInformation();
      }
    } // UpdateInformationText() 

    public void SetUseInformationProgressBar(bool value)
   {
      if (this.mStatusStrip != null)
      {
        InterfaceBaseStatusStrip ibss = this.mStatusStrip as InterfaceBaseStatusStrip;
        if (ibss != null)
          ibss.UseInformationProgressBar = value;
      }
    } // SetUseInformationProgressBar()

    /// <summary>
    /// Reads 0, and ignores writes, when there is no bottom status strip.
    /// </summary>
    public int InformationProgressBarValue
    {
      get
      {
        InterfaceBaseStatusStrip ibss = this.mStatusStrip as InterfaceBaseStatusStrip;
        if (ibss != null)
          return ibss.InformationProgressBarValue;
        else
          return 0;
      }
      set
      {
        InterfaceBaseStatusStrip ibss = this.mStatusStrip as InterfaceBaseStatusStrip;
        if (ibss != null)
          ibss.InformationProgressBarValue = value;
      }
    }

    public bool ProgressBarVisibility
    {
      get
      {
        // True only when the bar exists and reports Visible.
        return (StatusProgressBar != null && StatusProgressBar.Visible );

      }
      set
      {
        // Hiding the bar also resets its progress, and the status label shares the same
        // visibility.
        if (StatusProgressBar != null)
        {
          StatusProgressBar.Visible = value;
          if (!StatusProgressBar.Visible)
          {
            StatusProgressBar.ProgressBar.ResetProgressBar();
          }
        }

        if (this.StatusLabel != null)
        {
          StatusLabel.Visible = value;
        }
      }
    }
    #endregion

    protected override void ScaleControl( SizeF factor, BoundsSpecified specified )
    {
      base.ScaleControl( factor, specified );

      // Keeps only the first non-identity factor: a first factor of 1.25 gives 1.25, and a later
      // 0.8 is ignored. A first factor of exactly 1.0 leaves the value open for the next one.
      if ( mCurrentScaleFactor.Width == 1.0f && mCurrentScaleFactor.Height == 1.0f )
      {
        mCurrentScaleFactor = new SizeF( mCurrentScaleFactor.Width * factor.Width, mCurrentScaleFactor.Height * factor.Height );
      }
    } 

    public SizeF CurrentScalingFactor
    {
      get 
      {
        return mCurrentScaleFactor;
      }
    } 

    protected override void Dispose( bool disposing )
    {
      // Repeat calls return here and skip base.Dispose as well.
      if (this.mHasBeenDisposed)
      {
          return;
      }

      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      // Set before base.Dispose, so a nested Dispose reached from base.Dispose returns early.
      this.mHasBeenDisposed = true;

      base.Dispose( disposing );
    }

    /// <summary>
    /// Builds the container, the overlay and the dock panel (plain theme, fixed-single float
    /// windows), and wires Load, Resize and FormClosing; the constructor depends on the container
    /// it creates.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(valneVexForm));
      this.toolStripContainerInterfaceBase = new System.Windows.Forms.ToolStripContainer();
      this.mTextBoxBackground = new valneVex.Components.TransparentTextBoxControl();
      this.mDockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
      this.mDockPanel.Theme = new DockPanelTheme.PlainDockPanelTheme();
      // The auto-hide strip spans the panel and shows only its tabs through its region, which
      // Mono does not apply: behind the docked windows it leaves them visible.
      foreach (Control control in this.mDockPanel.Controls)
        if (control is AutoHideStripBase)
          control.SendToBack();
      this.notifyIconHiddenApp = new System.Windows.Forms.NotifyIcon(this.components);
      this.toolStripContainerInterfaceBase.ContentPanel.SuspendLayout();
      this.toolStripContainerInterfaceBase.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStripContainerInterfaceBase
      // 
      this.toolStripContainerInterfaceBase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      // 
      // toolStripContainerInterfaceBase.ContentPanel
      // 
      this.toolStripContainerInterfaceBase.ContentPanel.Controls.Add(this.mDockPanel);
      this.toolStripContainerInterfaceBase.ContentPanel.Size = new System.Drawing.Size(675, 565);
      this.toolStripContainerInterfaceBase.LeftToolStripPanelVisible = false;
      this.toolStripContainerInterfaceBase.Location = new System.Drawing.Point(0, 27);
      this.toolStripContainerInterfaceBase.Margin = new System.Windows.Forms.Padding(2);
      this.toolStripContainerInterfaceBase.Name = "toolStripContainerInterfaceBase";
      this.toolStripContainerInterfaceBase.Size = new System.Drawing.Size(675, 590);
      this.toolStripContainerInterfaceBase.TabIndex = 1;
      // 
      // transparentTextBoxControlBackgroundText
      // 
      this.mTextBoxBackground.AlignToControl = null;
      this.mTextBoxBackground.AlignToMode = valneVex.Components.TransparentTextBoxControl.AlignMode.LowerLeft;
      this.mTextBoxBackground.BackColor = System.Drawing.Color.Black;
      this.mTextBoxBackground.Location = new System.Drawing.Point(459, 400);
      this.mTextBoxBackground.Name = "transparentTextBoxControlBackgroundText";
      this.mTextBoxBackground.Size = new System.Drawing.Size(1, 1);
      this.mTextBoxBackground.TabIndex = 6;
      this.mTextBoxBackground.TextBoxAlignControlDistance = 8;
      this.mTextBoxBackground.TextLineDistance = 3;
      this.mTextBoxBackground.TextLines = ((System.Collections.Generic.List<string>)(resources.GetObject("transparentTextBoxControlBackgroundText.TextLines")));
      // 
      // mDockPanel
      // 
      this.mDockPanel.ActiveAutoHideContent = null;
      this.mDockPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.mDockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mDockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
      this.mDockPanel.Location = new System.Drawing.Point(0, 0);
      this.mDockPanel.Name = "mDockPanel";
      this.mDockPanel.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.mDockPanel.RightToLeftLayout = true;
      this.mDockPanel.Size = new System.Drawing.Size(675, 565);
      this.mDockPanel.TabIndex = 0;
      this.mDockPanel.Theme.Extender.FloatWindowFactory = new valneVex.FixedSingleWindowFactory();
      // 
      // valneVexForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(675, 616);
      this.Controls.Add(this.toolStripContainerInterfaceBase);
      this.Name = "valneVexForm";
      this.Text = "InterfaceBaseForm";
      this.Load += new System.EventHandler(this.valneVexForm_Load);
      this.Resize += new System.EventHandler(this.valneVexForm_Resize);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.valneVexForm_FormClosing);
      this.toolStripContainerInterfaceBase.ContentPanel.ResumeLayout(false);
      this.toolStripContainerInterfaceBase.ResumeLayout(false);
      this.toolStripContainerInterfaceBase.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}

/*
 * Hosts a GRControl drawing surface in a dockable WinForms window and routes its paint, resize,
 * focus, mouse and key events to an OpenGLHandler built over the domain model and a selection.
 * Mouse-down and mouse-move reach the handler through a KeyboardMouseHandlerStack. Mouse-up,
 * wheel, paint and resize are subscribed on the control directly. Keys go first to the handler,
 * then to the current command, and Delete runs a DeleteSelection command. Files dropped on the
 * view are loaded as a Part, added to the model in an undo transaction and placed along the view
 * ray under the drop point. Dispose unhooks and releases the handler, the stack, the selection and
 * the control in that order.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Drawing.Imaging;
using System.ComponentModel;

using WeifenLuo.WinFormsUI.Docking;

using valneVex.Commands;
using valneVex.Components;
using valneVex.AppLogic;

using CPF.GRV10;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Utils;
using Sylenix.Graphics;

namespace valneVex.Graphics
{
  public class ModelView3D : DockContent
  {
    #region Variablen/Membervariablen
    /// <summary>
    /// Guards Dispose(bool) so its cleanup and base disposal run at most once, for example when an
    /// explicit Dispose is followed by another call.
    /// </summary>
    private System.Boolean mHasBeenDisposed;
    /// <summary>
    /// Refreshed by UpdateGlobals at each DragEnter and Drop; while true, both handlers return
    /// before looking at the dragged data.
    /// </summary>
    private System.Boolean mDisallowFreeModelFiles;

    /// <summary>
    /// Owns rendering, camera and input interpretation; the mouse/key binding properties below
    /// forward to it, so they need it non-null and cannot be used after Dispose has set it to null.
    /// </summary>
    private OpenGLHandler mHandler;
    /// <summary>
    /// Built over mGrControl before the handler, because the handler receives it.
    /// </summary>
    private KeyboardMouseHandlerStack mKbMHandlerStack;
    
    private System.ComponentModel.IContainer components;

    private CPF.GRV10.GRControl mGrControl;
    private Sylenix.Dental.DomainModel mModel;
    private Sylenix.Dental.ObjectSelection mSelection;
    /// <summary>
    /// Set only by the second constructor, which must assign it before InitializeComponent adds it
    /// to Controls; this view disposes it.
    /// </summary>
    private TransparentTextBoxControl mTextBoxBackground;
    #endregion

    #region Properties
    public OpenGLHandler Handler
    {
      get { return mHandler; }
    }

    public KeyboardMouseHandlerStack KbMHandlerStack
    {
      get { return mKbMHandlerStack; }
    }

    #endregion

    public delegate void ShowSelectionContextMenu(Control control, MouseEventArgs e);
    /// <summary>
    /// Raised from StartContextMenu, which the second constructor hooks to the handler's
    /// StartContextMenu event.
    /// </summary>
    public event ShowSelectionContextMenu ShowSelectionContextMenuEvent;
    public delegate void ObjectDropped(Sylenix.Dental.NestedPart npart);
    /// <summary>
    /// Raised after a drop has committed, with the part that was added to the model.
    /// </summary>
    public event ObjectDropped ObjectDroppedEvent;
    public delegate void SceneReadyEventHandler();
    /// <summary>
    /// Relayed from the handler's own SceneReadyEvent by mHandler_SceneReadyEvent.
    /// </summary>
    public event SceneReadyEventHandler SceneReadyEvent;

    #region cons/decs
    /// <summary>
    /// Builds the layout inline rather than through InitializeComponent and creates its own
    /// selection. Drag and drop is disabled, no key handlers are pushed, and double-click and
    /// context-menu events are not hooked. Only this constructor reads the mouse/key scheme from
    /// AppGlobals.
    /// </summary>
    public ModelView3D(Sylenix.Dental.DomainModel model)
    {
      this.AllowDrop = false;
      mSelection = new Sylenix.Dental.ObjectSelection();
      mSelection.DisableChanges = true;

      mModel = model;

      components = new System.ComponentModel.Container();
      mGrControl = new CPF.GRV10.GRControl();
      // SuspendLayout and ResumeLayout(false) batch the property changes; false means no layout
      // pass is forced at resume.
      this.SuspendLayout();
      // grControl1
      this.mGrControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mGrControl.Location = new System.Drawing.Point(0, 0);
      this.mGrControl.Size = new System.Drawing.Size(292, 266);
      // ModelView3D
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(292, 266);
      this.Controls.Add(this.mGrControl);
      this.ResumeLayout(false);

      mKbMHandlerStack = new KeyboardMouseHandlerStack(mGrControl);
      mHandler = new OpenGLHandler(mGrControl, mModel, mSelection, mKbMHandlerStack);
      mHandler.SceneReadyEvent += new OpenGLHandler.SceneReadyEventHandler(mHandler_SceneReadyEvent);
      mGrControl.OpenGLStarted += new GRControl.DelegateOpenGLStarted(mHandler.OpenGLStarted);
      // Pushed on the stack instead of subscribed directly, so the stack decides which mouse-down
      // handler receives the event.
      mKbMHandlerStack.PushMouseDownHandler(new MouseEventHandler(mHandler.MouseDown));
      mGrControl.MouseUp += new MouseEventHandler(mHandler.MouseUp);

      mKbMHandlerStack.PushMouseMoveHandler(new MouseEventHandler(mHandler.MouseMove));
      mGrControl.MouseWheel += new MouseEventHandler(mHandler.MouseWheel);

      mGrControl.Paint += new PaintEventHandler(mHandler.Paint);
      mGrControl.SizeChanged += new EventHandler(mHandler.Resize);
      mGrControl.MouseLeave += new EventHandler(mGrControl_MouseLeave);
      mGrControl.MouseEnter += new EventHandler(mGrControl_MouseEnter);
      mGrControl.LostFocus += new EventHandler(mGrControl_LostFocus);
      mGrControl.GotFocus += new EventHandler(mGrControl_GotFocus);
      mGrControl.Focus();


      Activated += new EventHandler(this.PrivateActivatedEventHandler);
      // Lets the form see key events before the focused child control does.
      KeyPreview = true;

      // Must come after mHandler is created, because the binding properties it sets forward to the
      // handler.
      InitializeMouseKeyScheme();
    }

    /// <summary>
    /// Shares the caller's selection and background text box. It enables file drag and drop on both
    /// the form and the GR control, pushes key-down/up handlers on the stack, and hooks
    /// double-click and the context menu. It leaves the mouse/key scheme at the handler's defaults.
    /// </summary>
    public ModelView3D(Sylenix.Dental.DomainModel model, 
                       Sylenix.Dental.ObjectSelection selection,
                       TransparentTextBoxControl textBoxBackground)
    {
      // Drag and drop
      this.AllowDrop = true;
      this.DragDrop += new DragEventHandler(Drop);
      this.DragEnter += new DragEventHandler(DrEnter);

      mSelection = selection;

      mModel = model;
      mTextBoxBackground = textBoxBackground;
      
      // Must run after mTextBoxBackground is assigned, since InitializeComponent adds it to
      // Controls only when it is non-null.
      InitializeComponent();

      // Give us the KbMHandler so it can be used as mouse/keystack
      mKbMHandlerStack = new KeyboardMouseHandlerStack(mGrControl);

      mHandler = new OpenGLHandler(mGrControl, mModel, selection, mKbMHandlerStack);
      mHandler.SceneReadyEvent += new OpenGLHandler.SceneReadyEventHandler(mHandler_SceneReadyEvent);
      mGrControl.OpenGLStarted += new GRControl.DelegateOpenGLStarted(mHandler.OpenGLStarted);
      mKbMHandlerStack.PushKeyDownHandler(new KeyEventHandler(mHandler.KeyDown));      
      mKbMHandlerStack.PushKeyUpHandler(new KeyEventHandler(mHandler.KeyUp));

      mKbMHandlerStack.PushMouseDownHandler(new MouseEventHandler(mHandler.MouseDown));
      mGrControl.MouseUp += new MouseEventHandler(mHandler.MouseUp);

      mKbMHandlerStack.PushMouseMoveHandler(new MouseEventHandler(mHandler.MouseMove));
      mGrControl.MouseWheel += new MouseEventHandler(mHandler.MouseWheel);
      // We need to hook up to the event handlers for the dbl clicked.
      mGrControl.MouseDoubleClick += new MouseEventHandler(mHandler.MouseDblClick);

      mGrControl.Paint += new PaintEventHandler(mHandler.Paint);
      mGrControl.SizeChanged += new EventHandler(mHandler.Resize);

      // Drag and drop
      mGrControl.AllowDrop = true;
      // The GR control fills the form and receives the drag events itself, so Drop and DrEnter are
      // hooked on it as well as on the form.
      mGrControl.DragDrop += new DragEventHandler(Drop);
      mGrControl.DragEnter += new DragEventHandler(DrEnter);

      mHandler.StartContextMenu += new OpenGLHandler.StartContextMenuHandler(StartContextMenu);
      mGrControl.MouseLeave += new EventHandler(mGrControl_MouseLeave);
      mGrControl.MouseEnter += new EventHandler(mGrControl_MouseEnter);
      mGrControl.LostFocus += new EventHandler(mGrControl_LostFocus);
      mGrControl.GotFocus += new EventHandler(mGrControl_GotFocus);
      mGrControl.Focus();

      Activated += new EventHandler(this.PrivateActivatedEventHandler);
      KeyPreview = true;
    }

    void InitializeMouseKeyScheme()
    {
      // Each setting is unboxed straight to int, so all three keys must be stored in AppGlobals as
      // boxed ints.
      int mouseKeySceme = (int)AppGlobals.Instance().GetValue("zoomMouseKeyBindings");
      // A zoom setting of 0 gives true; any other value, for example 2, gives false.
      MouseWheelForwardZoomOut = (mouseKeySceme == 0); // otherwise user-defined

      mouseKeySceme = (int)AppGlobals.Instance().GetValue("panMouseKeyBindings");
      // The stored integer is passed as is to the MouseKeyBinding constructor, and the same is
      // done for rotation below.
      this.PanMouseKeyBinding = new OpenGLHandler.MouseKeyBinding(mouseKeySceme);

      mouseKeySceme = (int)AppGlobals.Instance().GetValue("rotateMouseKeyBindings");
      this.RotateMouseKeyBinding = new OpenGLHandler.MouseKeyBinding(mouseKeySceme);
    }

    /// <summary>
    /// Dispose does not unsubscribe this handler or the three below, so the null check covers
    /// events that arrive after mHandler has been set to null.
    /// </summary>
    void mGrControl_GotFocus(object sender, EventArgs e)
    {
      if (Handler != null)
      {
        Handler.GotFocus(mGrControl, e);
      }
    }

    void mGrControl_LostFocus(object sender, EventArgs e)
    {
      if (Handler != null)
      {
        Handler.LostFocus(mGrControl, e);
      }
    }

    void mGrControl_MouseEnter(object sender, EventArgs e)
    {
      if (Handler != null)
      {
        Handler.MouseEnter(mGrControl, e);
      }
    }

    void mGrControl_MouseLeave(object sender, EventArgs e)
    {
      if (Handler != null)
      {
        Handler.MouseLeave(mGrControl, e);
      }
    }

    void mHandler_SceneReadyEvent()
    {
      if (SceneReadyEvent != null)
        SceneReadyEvent();
    }

    #region OpenGL Support
    /// <summary>
    /// Both OpenGL triggers simply do nothing once the control has been released by Dispose.
    /// </summary>
    public void TriggerSupportOpenGL()
    {
      if (mGrControl != null)
        mGrControl.TriggerSupportInitializeOpenGL();
    }

    public void TriggerOpenGLOnPaint()
    {
      if (mGrControl != null)
        mGrControl.TriggerOnPaint();
    }
    #endregion
    #endregion

    #region cleanup
    /// <summary>
    /// The finalizer passes false, so only base.Dispose(false) runs and none of the members are
    /// touched.
    /// </summary>
    ~ModelView3D()
    {
      Dispose(false);
    }
    /// <summary>
    /// Runs the full cleanup with disposing set to true, then suppresses the finalizer so
    /// Dispose(false) does not run later.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
    #endregion

    #region Properties

    public bool MouseWheelForwardZoomOut
    {
      get { return mHandler.MouseWheelForwardZoomOut; }
      set { mHandler.MouseWheelForwardZoomOut = value; }
    }
    public OpenGLHandler.MouseKeyBinding RotateMouseKeyBinding
    {
      get { return mHandler.RotateMouseKeyBinding; }
      set { mHandler.RotateMouseKeyBinding = value; }
    }
    public OpenGLHandler.MouseKeyBinding PanMouseKeyBinding
    {
      get { return mHandler.PanMouseKeyBinding; }
      set { mHandler.PanMouseKeyBinding = value; }
    }


    /// <summary>
    /// Calls Scene.Clear, which the original comment below describes as clearing only the
    /// part-based objects; ClearAll clears everything. Both are no-ops when the handler or scene is
    /// missing.
    /// </summary>
    public void Clear()
    {
      // Clear only part-based parts of the scene, so it performs better when changing model.
      if (mHandler != null && mHandler.Scene != null)
      {
        mHandler.Scene.Clear();
      }
    }

    public void ClearAll()
    {
      // Clear All Objects from the scene (regardless of model).
      if (mHandler != null && mHandler.Scene != null)
      {
        mHandler.Scene.ClearAll();
      }
    }

    #region EventHandler
    /// <summary>
    /// Passes the four colors unchanged and in the same order to the handler.
    /// </summary>
    public void SetBackgroundColors(Color llcol, 
                                    Color lrcol, 
                                    Color ulcol,
                                    Color urcol)
    {
      mHandler.SetBackgroundColors(llcol, lrcol, ulcol, urcol);
    }

    public void SetHighlightColors(Color selectedCol,
                                   Color editCol)
    {
      mHandler.SetHighlightColors(selectedCol, editCol);
    }

    /// <summary>
    /// The buffer is passed on by ref, so if the handler reassigns it, the caller's variable sees
    /// the change.
    /// </summary>
    public void SetBackgroundImageData(bool useBackgroundImage,
                                       double backgroundImageTrans,
                                       int backgroundImageSizing,
                                       int backgroundImageAlignment,
                                       ref byte[] backgroundImageBuffer,
                                       Int32 backgroundImageWidth,
                                       Int32 backgroundImageHeight)
    {
      mHandler.SetBackgroundImageData(useBackgroundImage, 
                                      backgroundImageTrans, 
                                      backgroundImageSizing, 
                                      backgroundImageAlignment,
                                      ref backgroundImageBuffer,
                                      backgroundImageWidth,
                                      backgroundImageHeight);
    }
    
    /// <summary>
    /// Clears the selection before swapping the model so that it holds nothing from the previous
    /// model.
    /// </summary>
    public void SetModel(DomainModel model)
    {
      mSelection.Clear();
      mModel = model;
      mHandler.Model = mModel;
      
      // Focus control to get key events
      mGrControl.Focus();
    }

    private void PrivateTimerTickEventHandler(object sender, EventArgs e)
    {
      if (this.DesignMode == false)
        mGrControl.Invalidate();
    }

    /// <summary>
    /// A null cursor resets the control to Cursors.Default.
    /// </summary>
    public void SetCursor(Cursor cur)
    {
      if (mGrControl == null)
        return;

      if (cur != null)
        mGrControl.Cursor = cur;
      else
        mGrControl.Cursor = Cursors.Default;
    }

    private void StartContextMenu(Control control, MouseEventArgs e)
    {
      if (ShowSelectionContextMenuEvent != null)
        ShowSelectionContextMenuEvent(control, e);
    }
    #endregion

    /// <summary>
    /// The keyup / key down events are aquired only if the control is focused.
    /// This event is a workaround for the problem. Otherwise the events are lost.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PrivateActivatedEventHandler(object sender, EventArgs e)
    {
      mGrControl.Focus();
    }

    #region Key/Mouse Event Handlers
    /// <summary>
    /// This is the central key event handler routine.
    /// The key is passed to the OpenGL handler and the current command; 
    /// the Delete key deletes the current selection.
    /// </summary>
    /// <param name="keyData"></param>
    /// <returns></returns>
    protected override bool ProcessDialogKey(Keys keyData)
    {
      // The KeyEventArgs is built from keyData, so modifier keys are part of what the handler
      // sees.
      KeyEventArgs keyargs = new KeyEventArgs(keyData);
      // The handler gets every dialog key, even one that the current command then consumes.
      mHandler.KeyDown(mGrControl, keyargs);

      // When the current command accepts the key, true is returned and base processing is skipped.
      if (CommandHandler.GetInstance() != null && 
         (CommandHandler.GetInstance().CurrentCommand != null) &&
        CommandHandler.GetInstance().CurrentCommand.KeyStroke(keyData))
        return true;

      // Delete is not consumed: after the delete command has run, the key still goes on to
      // base.ProcessDialogKey.
      if (keyData == Keys.Delete)
      {
        valneVex.Commands.DeleteSelection delcmd = new valneVex.Commands.DeleteSelection();
        if (CommandHandler.GetInstance() != null)
          CommandHandler.GetInstance().CommandExe(delcmd);
      }
      return base.ProcessDialogKey(keyData);
    }
    #endregion

    #region Drag and Drop
    // Loads a part from the given file and adds it to the model.
    public Sylenix.Dental.NestedPart LoadObject(string fileName)
    {
      UndoManager undoManager = mModel.GetUndoManager();
      if (undoManager != null)
        mModel.GetUndoManager().StartTransaction();
      try
      {
        // The wait cursor is released when the using block ends, whether by return or by
        // exception.
        using (WaitCursor w = WaitCursor.Show())
        {
          Part apart = new Part(fileName);
          if (apart != null)
          {
            NestedPart npart = mModel.AddPart(apart);
            if (undoManager != null)
              mModel.GetUndoManager().CommitTransaction();
            return npart;
          }
        }

        if (undoManager != null)
          mModel.GetUndoManager().RollbackTransaction();

        return null;
      }
      catch (Exception e)
      {
        if (undoManager != null)
          mModel.GetUndoManager().RollbackTransaction();

        LocString caption = new LocString("Msg_Title_Error", "Error");
        Globals.ShowMessageBox(e.Message, new Object[] { caption.GetString(), 
                                                         MessageBoxButtons.OK, 
                                                         MessageBoxIcon.Error });
      }
      return null;
    }//LoadObject

    /// <summary>
    /// Changes the flag only when the setting exists; otherwise the previous value stays, false at
    /// first.
    /// </summary>
    void UpdateGlobals()
    {
      AppGlobals appGlobals = AppGlobals.Instance();
      if (appGlobals != null)
      {
        if (appGlobals.GetValue("disallowFreeModelFiles") != null)
        {
          this.mDisallowFreeModelFiles = (bool)appGlobals.GetValue("disallowFreeModelFiles");
        }
      }
    }

    /// <summary>
    /// A running command blocks the drop unless it can be interrupted and cancels on interrupt; in
    /// that case it is cancelled and the drop goes on. Only the first dropped file is used.
    /// </summary>
    private void Drop(object sender, DragEventArgs e)
    {
      Command cmd = CommandHandler.GetInstance() != null ? CommandHandler.GetInstance().CurrentCommand : null;
      if (cmd != null)
      {
        if (cmd.CanBeInterrupted && cmd.CancelOnInterrupt)
          cmd.CancelCommand();
        else
          return;
      }

      UpdateGlobals();
      if (mDisallowFreeModelFiles == true)
      {
        return;
      }

      if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
      {
        String[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
        UndoManager undoManager = null;
        try
        {
          if (fileNames.Length > 0)
          {
            String filename = fileNames[0];

            PartStatusManager status = new PartStatusManager();
            if (status.PartTrackingEnabled)
            {
              Sylenix.Dental.PartFileStatus fileStatus = status.GetPartFileStatus(filename);
              // With part tracking on, a file whose status is not Empty triggers a warning that
              // lists its blank names, and anything but OK aborts the drop. A null list of names
              // skips the prompt.
              if (fileStatus != PartFileStatus.Empty)
              {

                string message = global::valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Dialog_DropPart_Nested", "File is already nested / machined in blank(s)");
                message += ":\n";
                string[] blankNames = status.GetPartNestingBlankNames(filename);
                if (blankNames != null)
                {
                  // Two names, A and B, give the message text followed by ":\n    - A\n    - B\n".
                  foreach (string bn in blankNames)
                    message = message + "    - " + bn + "\n";

                  InfoBox.InformationBoxResult dr = Globals.ShowMessageBox(message, new Object[] { global::valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Msg_Title_Warning", "Warning"),
                                                           InfoBox.InformationBoxButtons.OKCancel, 
                                                           InfoBox.InformationBoxIcon.Warning });
                  if (dr != InfoBox.InformationBoxResult.OK)
                  {
                    return;
                  }
                }
              }
            }

            using (WaitCursor w = WaitCursor.Show())
            {
              {
                undoManager = mModel.GetUndoManager();
                if (undoManager != null)
                  undoManager.StartTransaction();

                Part apart = new Part(filename);
                NestedPart npart = mModel.AddPart(apart);
                // Drag coordinates are in screen space, so they are converted to the control's
                // client space before the view ray is requested.
                Point pt = new Point(e.X, e.Y);
                pt = mGrControl.PointToClient(pt);
                UInt32 mouseScreenX = (UInt32)pt.X;
                UInt32 mouseScreenY = (UInt32)pt.Y;

                Point3d viewRayOrigin = null;
                Vector3d viewRayDirection = null;

                try
                {
                  // Makes this control's rendering context current on the thread before the scene
                  // computes the ray, so the query uses this view's context.
                  mHandler.GrControl.GetGR().wglMakeCurrent(mGrControl.GetHDC(), mGrControl.GetHGLRC());

                  mHandler.Scene.GetViewRayAt(mouseScreenX, mouseScreenY, out viewRayOrigin, out viewRayDirection);
                  npart.SetPositionFromViewRay(viewRayOrigin, viewRayDirection);
                }
                finally
                {
                  // The finally disposes the ray objects even when the ray query or the
                  // positioning throws.
                  if (viewRayOrigin != null)
                  {
                    viewRayOrigin.Dispose();
                    viewRayOrigin = null;
                  }
                  if (viewRayDirection != null)
                  {
                    viewRayDirection.Dispose();
                    viewRayDirection = null;
                  }
                }

                if (undoManager != null)
                  undoManager.CommitTransaction();
                // Cleared after commit so that an exception thrown by an ObjectDroppedEvent
                // subscriber does not reach the catch with a transaction to roll back.
                undoManager = null;

                if (npart != null && ObjectDroppedEvent != null)
                  ObjectDroppedEvent(npart);
              }
            }//Using
          }
        }
        catch (Exception generalEx)
        {
          // Rolls back only a transaction that was started and not yet committed; errors before
          // StartTransaction leave undoManager null.
          if (undoManager != null)
            undoManager.RollbackTransaction();
          LocString caption = new LocString("Msg_Title_Error", "Error");
          Globals.ShowMessageBox(generalEx.Message, new Object[] { caption.GetString(), 
                                                           MessageBoxButtons.OK, 
                                                           MessageBoxIcon.Error });
        }
      } //end if
    }

    /// <summary>
    /// Sets the Copy effect for file lists and None for any other data.
    /// </summary>
    private void DrEnter(object sender, DragEventArgs e)
    {
      UpdateGlobals();
      if (mDisallowFreeModelFiles == true)
      {
        return;
      }

      if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
      {
        String[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
        e.Effect = DragDropEffects.Copy;
      }

      else
        e.Effect = DragDropEffects.None;

    }
    #endregion

    /// <summary>
    /// Gets window coordinates from the scene and then replaces Y in the returned point: with a
    /// viewport height of 600 and a Y of -100, the result is 600 - (-100 × -1) = 500.
    /// </summary>
    public Point3d WorldToWinCoordInView(Point3d ptWorld)
    {
      Point3d ptWin = mHandler.Scene.WorldToWinCoordinates(ptWorld);
      ptWin.Y = mHandler.Scene.ViewportHeight() - ptWin.Y * (-1.0);

      return ptWin;
    }

    /// <summary>
    /// Managed cleanup runs only on the first call with disposing true. It clears the model's undo
    /// transactions but only drops the model reference. It disposes the selection and text box,
    /// including ones supplied by the caller. Handler events are unhooked before the handler is
    /// disposed, and the GR control is disposed last.
    /// </summary>
    protected override void Dispose(Boolean disposing)
    {
      if (mHasBeenDisposed == false)
      {
        if (disposing == true)
        {
          if (components != null)
            components.Dispose();

          if (ObjectDroppedEvent != null)
          {
            // Removes each subscriber from the event so that the view keeps no references to them.
            foreach (ObjectDropped del in ObjectDroppedEvent.GetInvocationList())
              ObjectDroppedEvent -= del;
          }

          // Deactivate Mouse Stack
          if( mKbMHandlerStack != null)
          {
            mKbMHandlerStack.Dispose();
            mKbMHandlerStack = null;
          }

          if (mModel != null)
          {
            if (mModel.GetUndoManager() != null)
              mModel.GetUndoManager().ClearTransactions();
            mModel = null;
          }

          if (mSelection != null)
          {
            mSelection.Dispose();
            mSelection = null;
          }
          
          if (mTextBoxBackground != null)
          {
            mTextBoxBackground.Dispose();
            mTextBoxBackground = null;
          }

          if (mHandler != null)
          {
            // Event Handler
            if (mGrControl != null)
            {
              // The removal works with a new delegate because delegates compare equal when target
              // and method match.
              mGrControl.OpenGLStarted -= new GRControl.DelegateOpenGLStarted(mHandler.OpenGLStarted);
              mGrControl.MouseUp -= new MouseEventHandler(mHandler.MouseUp);
              mGrControl.MouseWheel -= new MouseEventHandler(mHandler.MouseWheel);
              mGrControl.MouseDoubleClick -= new MouseEventHandler(mHandler.MouseDblClick);
              mGrControl.Paint -= new PaintEventHandler(mHandler.Paint);
              mGrControl.SizeChanged -= new EventHandler(mHandler.Resize);
              
              // Drag and drop
              mGrControl.DragDrop -= new DragEventHandler(Drop);
              mGrControl.DragEnter -= new DragEventHandler(DrEnter);

              mHandler.SceneReadyEvent -= new OpenGLHandler.SceneReadyEventHandler(mHandler_SceneReadyEvent);
            }
            mHandler.Dispose();
            mHandler = null;
          }

          if (mGrControl != null)
          {
            mGrControl.Dispose();
            mGrControl = null;
          }
        }
        // Inside the guard, so base disposal also happens at most once.
        base.Dispose(disposing);
      }
      mHasBeenDisposed = true;
    }
    #endregion

    #region Initialization
    /// <summary>
    /// Builds the second constructor's layout. The background text box is added before the GR
    /// control, so it comes first in Controls and sits in front of the filling control in z-order.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.mGrControl = new CPF.GRV10.GRControl();
      this.SuspendLayout();
      // grControl1
      this.mGrControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mGrControl.Location = new System.Drawing.Point(0, 0);
      this.mGrControl.Name = "mGrControl";
      this.mGrControl.Size = new System.Drawing.Size(292, 266);
      this.mGrControl.TabIndex = 0;
      this.mGrControl.Text = "grControl1";
      // ModelView3D
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(292, 266);
      if (mTextBoxBackground != null)
      {
        this.Controls.Add(mTextBoxBackground);
      }
      this.Controls.Add(this.mGrControl);
      this.Name = "ModelView3D";
      this.TabText = "ModelView3D";
      this.Text = "ModelView3D";
      this.ResumeLayout(false);
    }
    #endregion //cons/des

  }
}

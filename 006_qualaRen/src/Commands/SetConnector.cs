/*
 * Runs an interactive connector placement mode in the 3D scene. Execute does no work; PreExecute
 * pushes mouse and key handlers onto the context's handler stack and PostExecute pops them. A
 * ConnectorSetControl attached to the scene holds the connector parameters, gives hover feedback
 * and creates a connector on each left click-and-release over a processed part, inside an undo
 * transaction. Clicking an existing connector selects it and enters a select mode, where a double
 * click starts MoveConnector and Delete runs DeleteObject<Connector>. The parts selected at start
 * are put back into the selection when that mode ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Dental;
using qualaRen.Commands;
using valneVex.Commands;
using landaRex;
using valneVex;
using valneVex.AppLogic;
using Sylenix.Graphics;
using Sylenix.Geo;
using Sylenix.Utils;
using qualaRen.AppLogic;

namespace qualaRen.Commands
{
	public class SetConnector : Command
	{
		#region Internal member variables

		/// <summary>
		/// These handler delegates record which stack entries this command pushed, so PostExecute
		/// pops only those. Each field is set to null once its handler is popped.
		/// </summary>
		private KeyEventHandler mKeyDownHandler;
		private KeyEventHandler mKeyUpHandler;
		private MouseEventHandler mMouseMoveHandler;
		private MouseEventHandler mMouseLMouseDownHandler;
		private MouseEventHandler mMouseLMouseUpHandler;
		private MouseEventHandler mMouseDblClickHandler;
        private ConnectorSetControl mConnectorSetControl;
		/// <summary>
		/// Holds the free parts selected when the command started, and ResetPartSelection puts them
		/// back into the selection.
		/// </summary>
		List<NestedPart> mParts = new List<NestedPart>( );

		/// <summary>
		/// True while a connector rather than a part is selected. It changes how PreExecute, clicks
		/// and the Delete key behave.
		/// </summary>
		private bool mConSelectMode;
		/// <summary>
		/// Holds the selection's DisableChanges value at start, which PostExecute restores.
		/// </summary>
		private bool mSelectionChangesDisabled;
		#endregion


		private double mDiameter;
		private double mAngle;
		private double mDistToPrep;
		private double mMillingCutPercentage;
		private double mMillingCutObjectDist;
		
		/// <summary>
		/// Each parameter setter stores its value and forwards it to the control if the control
		/// exists. Before PreExecute only the field is set, and PreExecute then copies every field
		/// to the new control.
		/// </summary>
		public double Angle
		{
            set
            {
                mAngle = value;
                if (mConnectorSetControl != null)
                    mConnectorSetControl.Angle = mAngle;
            }
		}
		public double Diameter
		{
			set
			{
				mDiameter = value;
				if( mConnectorSetControl != null )
                    mConnectorSetControl.Diameter = mDiameter;
			}
		}
        
		public double MillingCutPercentage
		{
			set
			{
				mMillingCutPercentage = value;
				if( mConnectorSetControl != null )
                    mConnectorSetControl.MillingCutPercentage = mMillingCutPercentage;
			}
		}
		public double MillingCutObjectDist
		{
			set
			{
				mMillingCutObjectDist = value;
				if( mConnectorSetControl != null )
				    mConnectorSetControl.MillingCutObjectDist = mMillingCutObjectDist;
			}
		}
		/// <summary>
		/// DistToPrep only stores the value, which reaches the control solely through PreExecute.
		/// </summary>
		public double DistToPrep
		{
			set
			{
				mDistToPrep = value;
			}
		}
		/// <summary>
		/// Guards Dispose so cleanup runs once.
		/// </summary>
		private bool mHasBeenDisposed;

		#region Constructor / Destructor
		public SetConnector(
				bool commandEndOnReturn,
				double diameter,
				double angle,
				double distToPrep,
				double millingCutPercentage,
				double millingCutObjectDist
			)
			: base( )
		{
			// Whether the command ends on return is taken from the caller here, while the
			// parameterless constructor leaves the base default.
			mCommandEndOnReturn = commandEndOnReturn;

			this.Diameter = diameter;
			this.Angle = angle;
			this.DistToPrep = distToPrep;
			this.MillingCutPercentage = millingCutPercentage;
			this.MillingCutObjectDist = millingCutObjectDist;

			mCanBeInterrupted = true;
			mCancelOnInterrupt = false;
			mCanSelectionBeChanged = true;

			SetInformationMessages( );
		}

		public SetConnector( )
			: base( )
		{
			// The defaults are diameter 1.5, angle 2.0, distance to prep 1.0 and no milling cut.
			this.Diameter = 1.5;
			this.Angle = 2.0;
			this.DistToPrep = 1.0;
			this.MillingCutPercentage = 0.0;
			this.MillingCutObjectDist = 0.0;

			mCanBeInterrupted = true;
			mCancelOnInterrupt = false;
			mCanSelectionBeChanged = true;

			SetInformationMessages( );
		}

		private void SetInformationMessages( )
		{
			commandMessage.UpdateImmediately = true;
			commandMessage.UserInteractionMessage = MultiLanguageUtil.TranslateStringID( "Command_SetConnector_MainMessage", "Click on parts to create connector at this position. Double click on connector to activate moving mode." );
		}


		#endregion Constructor / Destructor

		/// <summary>
		/// Get the label the cmd will have in menus and tools.
		/// </summary>
		/// <returns></returns>
		public static string GetLabel( CommandContext cc )
		{
			return MultiLanguageUtil.TranslateStringID( "Form_Operation_SetConnectors", "Set connectors" );
		}

		/// <summary>
		/// MoveConnector and connector deletion stay valid while this command runs. The
		/// double-click and Delete paths depend on that.
		/// </summary>
		public override List<Type> GetValidCommandsInContext( CommandContext cc )
		{
			List<Type> commands = base.GetValidCommandsInContext( cc );

			commands.Add( typeof( MoveConnector ) );
			commands.Add( typeof( DeleteObject<Connector> ) );

			return commands;
		}

		public static bool CanBeExecuted( CommandContext cc )
		{
			if( cc == null )
				return false;

			return true;
		}

		public override bool PreExecute( CommandContext cc )
		{
			// When PreExecute runs again in connector select mode, it only restores the part
			// selection. The handlers and control already in place are kept, not pushed again.
			if( mConSelectMode )
			{
				ResetPartSelection( true );
				cc.Selection.EnableSelectionChangedEvent = false;
				return true;
			}

			if( cc.Scene == null )
				return false;

			// The result may be null or empty, and ResetPartSelection handles both.
			mParts = StatusUtil.AtLeastOneFreeObjectSelected<NestedPart>( cc );

			mCc = cc;

			//MouseMove-Handler
			mMouseMoveHandler = new MouseEventHandler( MouseMove );
			cc.KbMHandlerStack.PushMouseMoveHandler( mMouseMoveHandler );

			//MouseLDown-Handler
			mMouseLMouseDownHandler = new MouseEventHandler( LMouseDown );
			cc.KbMHandlerStack.PushMouseDownHandler( mMouseLMouseDownHandler );

			//Key-Handler
			mKeyDownHandler = new KeyEventHandler( KeyDown );
			cc.KbMHandlerStack.PushKeyDownHandler( mKeyDownHandler );


            mConnectorSetControl = new ConnectorSetControl( ( Scene )cc.Scene );
            mConnectorSetControl.Angle = mAngle;
            mConnectorSetControl.Diameter = mDiameter;
            mConnectorSetControl.MillingCutPercentage = mMillingCutPercentage;
            mConnectorSetControl.MillingCutObjectDist = mMillingCutObjectDist;
            mConnectorSetControl.DistToPrep = mDistToPrep;
            mConnectorSetControl.AttachToScene();

			// Selection changes are allowed with change events muted for the duration of the
			// command. The previous DisableChanges state is saved for PostExecute.
			mSelectionChangesDisabled = cc.Selection.DisableChanges;
			mCc.Selection.EnableSelectionChangedEvent = false;
			mCc.Selection.DisableChanges = false;

			return true;
		}

		/// <summary>
		/// Replaces the selection with the starting parts, with the changed event off during the
		/// edit, then locks the selection and turns events back on. Without force it does nothing
		/// unless a free connector is selected.
		/// </summary>
		private bool ResetPartSelection( bool force )
		{
			if( !StatusUtil.IsAtLeastOneFreeObjectSelected<Connector>( mCc ) && !force )
				return false;

			mCc.Selection.DisableChanges = false;
			mCc.Selection.EnableSelectionChangedEvent = false;

			mCc.Selection.Clear( );
			if( mParts != null && mParts.Count > 0 )
			{
				foreach( NestedPart p in mParts )
					mCc.Selection.Add( p );
			}
			mCc.Selection.DisableChanges = true;
			mCc.Selection.EnableSelectionChangedEvent = true;

			return true;
		}

		public override void PostExecute( CommandContext cc )
		{
			// The part selection is restored first. The saved DisableChanges value is then
			// applied, replacing the lock that ResetPartSelection sets.
			ResetPartSelection( true );

			mCc.Selection.DisableChanges = mSelectionChangesDisabled;
			mCc.Selection.EnableSelectionChangedEvent = true;

			//remove connector set control
            if (mConnectorSetControl != null)
            {
                mConnectorSetControl.DetachFromScene();
            }

			//MouseMove - Handler
			if( mMouseMoveHandler != null )
				cc.KbMHandlerStack.PopMouseMoveHandler( );
			mMouseMoveHandler = null;

			//MouseLDown - Handler
			if( mMouseLMouseDownHandler != null )
				cc.KbMHandlerStack.PopMouseDownHandler( );
			mMouseLMouseDownHandler = null;

			//MouseLMouseUp-Handler
			if( mMouseLMouseUpHandler != null )
				cc.KbMHandlerStack.PopMouseUpHandler( );
			mMouseLMouseUpHandler = null;

			//Key - Handler
			if( mKeyDownHandler != null )
				cc.KbMHandlerStack.PopKeyDownHandler( );
			mKeyDownHandler = null;

			//Key - Handler
			if( mKeyUpHandler != null )
				cc.KbMHandlerStack.PopKeyUpHandler( );
			mKeyUpHandler = null;

			//DoubleClick - Handler
			if( mMouseDblClickHandler != null )
				cc.KbMHandlerStack.PopMouseDoubleClickHandler( );
			mMouseDblClickHandler = null;
		}


		/// <summary>
		/// All work happens in the event handlers, so Execute does nothing and reports false.
		/// </summary>
		public override bool Execute( CommandContext cc )
		{
			return false;
		}


		#region Eventhandler

		/// <summary>
		/// MouseMove-Handler
		/// </summary>
		/// <param name="e"></param>
		public void MouseMove( object sender, MouseEventArgs e )
		{
            // hover connector set control only if no button is pressed (otherwise camera movement gets affected)
            if (mConnectorSetControl != null && e.Button == MouseButtons.None)
            {
                mConnectorSetControl.Hover( ( uint )e.X, ( uint )e.Y, 4u );

				// The picked object's exact type chooses the cursor. Because GetType is compared
				// for equality, subclasses fall through to the last branch.
				object pickedObject = ( ( Scene )mCc.Scene ).PickSelect( ( uint )e.X, ( uint )e.Y, 4u );

				if( pickedObject == null )
				{
					SetCursor( PathUtil.GetCursor( "..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\" ), e );
					return;
				}

				if( pickedObject.GetType( ) == typeof( NestedPart ) )
				{
					SetCursor( PathUtil.GetCursor( "..\\..\\config\\Cursors\\", "PointOutCursor.cur" ), e );
					return;
				}
				else if( pickedObject.GetType( ) == typeof( Connector ) )
				{
					SetCursor( PathUtil.GetCursor( "..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\" ), e );
					return;
				}

				SetCursor( PathUtil.GetCursor( "..\\..\\config\\Cursors\\", "..\\..\\config\\Cursors\\" ), e );
			}
		}


		/// <summary>
		/// LMouseDown-Handler
		/// </summary>
		/// <param name="e"></param>
		public void LMouseDown( object sender, MouseEventArgs e )
		{
			// Buttons other than left are forwarded to the context's handler.
			if( e.Button != MouseButtons.Left )
			{
				if( mCc.Handler != null )
					mCc.Handler.MouseDown( sender, e );
				return;
			}

			// A double click in connector select mode only installs the double-click handler. The
			// move starts when that event arrives.
			if( mConSelectMode && e.Clicks == 2 )
			{
				mMouseDblClickHandler = new MouseEventHandler( MouseDblClick );
				mCc.KbMHandlerStack.PushMouseDoubleClickHandler( mMouseDblClickHandler );
				return;
			}

			object pickedObject = ( ( Scene )mCc.Scene ).PickSelect( ( uint )e.X, ( uint )e.Y, 2u );

			if( pickedObject == null )
				return;

			// Clicking a connector whose part is processed and not deleted selects only that
			// connector and enters select mode; no connector is created.
			if( pickedObject.GetType( ) == typeof( Connector ) &&
				( ( Connector )pickedObject ).NestedPart.ProcessStatus != ProcessStatus.NOT_PROCESSED &&
				!( ( Connector )pickedObject ).NestedPart.IsDeleted( ) )
			{
				//select NestedPart only ( this should activate the move command )
				mCc.Selection.DisableChanges = false;
				mCc.Selection.EnableSelectionChangedEvent = false;
				mCc.Selection.Clear( );

				//select pickedObject
				mCc.Selection.Add( pickedObject );

				mCc.Selection.DisableChanges = true;
				mCc.Selection.EnableSelectionChangedEvent = true;

				mConSelectMode = true;

				return;
			}

			// Clicking a valid part while in select mode leaves that mode and restores the part
			// selection. The code then falls through to start a placement.
			if( mConSelectMode && pickedObject.GetType( ) == typeof( NestedPart ) &&
				( ( NestedPart )pickedObject ).ProcessStatus != ProcessStatus.NOT_PROCESSED &&
				!( ( NestedPart )pickedObject ).IsDeleted( ) )
			{
				ResetPartSelection( true );
				mConSelectMode = false;
			}

			// Placement waits for mouse-up: the handler is pushed here and pops itself in
			// LMouseUp.
			if( pickedObject.GetType( ) == typeof( NestedPart ) &&
				( ( NestedPart )pickedObject ).ProcessStatus != ProcessStatus.NOT_PROCESSED &&
				!( ( NestedPart )pickedObject ).IsDeleted( ) )
			{
				//launch MouseUp-Handler
				mMouseLMouseUpHandler = new MouseEventHandler( LMouseUp );
				mCc.KbMHandlerStack.PushMouseUpHandler( mMouseLMouseUpHandler );
			}
		}

		/// <summary>
		/// LMouseUp-Handler
		/// </summary>
		/// <param name="e"></param>
		public void LMouseUp( object sender, MouseEventArgs e )
		{
			if( e.Button != MouseButtons.Left )
			{
				if( mCc.Handler != null )
					mCc.Handler.MouseUp( sender, e );
				return;
			}

			//disable handler
			mCc.KbMHandlerStack.PopMouseUpHandler( );
			mMouseLMouseUpHandler = null;

			uint x = ( uint )e.X;
			uint y = ( uint )e.Y;

			// The release point is picked again, so a connector is created only if the button is
			// released over a processed, undeleted part.
			object pickedObject = ( ( Scene )mCc.Scene ).PickSelect( x, y, 2u );

			if( pickedObject != null && pickedObject.GetType( ).Equals( typeof( NestedPart ) ) )
			{
				NestedPart p = ( NestedPart )pickedObject;

				if( p.ProcessStatus != ProcessStatus.NOT_PROCESSED &&
					!p.IsDeleted( ) &&
					mConnectorSetControl != null )
				{
					// Creation runs inside an undo transaction. Any exception rolls it back and is
					// otherwise ignored.
					mCc.Model.GetUndoManager( ).StartTransaction( );
					try
					{
						mConnectorSetControl.CreateConnector( ( uint )e.X, ( uint )e.Y, 4u );
						mCc.Model.GetUndoManager( ).CommitTransaction( );
					}
					catch
					{
						mCc.Model.GetUndoManager( ).RollbackTransaction( );
					}
				}
			}
		}

		public void MouseDblClick( object sender, MouseEventArgs e )
		{
			// MouseButtons is a flags value, so only the left bit is tested.
			if( ( e.Button & MouseButtons.Left ) == MouseButtons.Left )
			{
				if( mCc != null && mCc.KbMHandlerStack != null )
				{
					// The handler pops itself, so it fires once for each double click set up in
					// LMouseDown.
					mCc.KbMHandlerStack.PopMouseDoubleClickHandler( );
					mMouseDblClickHandler = null;
				}

				if( CommandHandler.GetInstance( ) != null )
					CommandHandler.GetInstance( ).CommandExe( new MoveConnector( ) );
			}
		}

		public void KeyDown( object sender, KeyEventArgs e )
		{
			// Keys that KeyStroke does not consume are forwarded to the context's handler.
			if( !KeyStroke( e.KeyData ) )
			{
				//forward to next key handler
				if( mCc.Handler != null )
					mCc.Handler.KeyDown( sender, e );
			}
		}

		#endregion Eventhandler

		#region KeyStroke - handling

		public override bool KeyStroke( Keys keyData )
		{
			// Delete is always reported as handled, even outside select mode, so it is never
			// forwarded. Inside the mode, the mode is left and the part selection restored only if
			// the delete command could run and returned true.
			if( keyData == Keys.Delete )
			{
				if( mConSelectMode )
				{
					if( CommandHandler.GetInstance( ) != null &&
						DeleteObject<Connector>.CanBeExecuted( mCc )
                        && CommandHandler.GetInstance( ).CommandExe( new DeleteObject<Connector>( ) ) )
					{
						mConSelectMode = false;
						ResetPartSelection( true );
					}
				}
				return true;
			}

			return false;
		}

		#endregion

		#region Dispose Accumulation

		~SetConnector( )
		{
			Dispose( false );
		}

		/// <summary>
		/// new hides the base Dispose. The mHasBeenDisposed guard makes repeated calls return
		/// early.
		/// </summary>
		public new void Dispose( )
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		protected override void Dispose( bool disposing )
		{
			if( mHasBeenDisposed )
				return;

			// The control is disposed only on an explicit Dispose. From the finalizer, only the
			// flag and the base call run.
			if( disposing && mConnectorSetControl != null )
			{
				mConnectorSetControl.Dispose( );
				mConnectorSetControl = null;
			}
			mHasBeenDisposed = true;

			base.Dispose( disposing );
		}

		#endregion

	}


}

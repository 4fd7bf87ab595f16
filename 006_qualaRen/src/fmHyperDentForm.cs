/*
 * Runs the main application window. It reads command-line switches, builds the menus and tool
 * strips through a UIToolBuilder, and owns the current DomainModel, swapping it when a project is
 * created, opened or merged. It also passes settings changes on to the 3D view. Requests from
 * other processes arrive on pipe threads: each thread appends the request text and a RequestResult
 * to two parallel lists under SrvRequestsMtx, then blocks on that RequestResult. A 500 ms Forms
 * timer on the UI thread takes the head of the queue, either answers simple queries itself or
 * turns the request into a macro run or a model open, and pulses the waiting thread when done.
 * Startup follows a fixed order: the constructor suppresses painting and builds the UI, then the
 * Load handler runs InitializeAfterCreate, InitializeDocking and InitializeDrawing, and the last
 * of these turns painting back on and ends the splash screen.
 */
#region Using directives

using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic ;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WeifenLuo.WinFormsUI.Docking;

using Sylenix.Geo;
using Sylenix.Dental;
using Sylenix.Graphics;
using Sylenix.Utils;

using InfoBox;
using landaRex;
using valneVex;
using valneVex.AppLogic;
using valneVex.Graphics;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Toolbars;
using valneVex.Windows.Splash;

using qualaRen.API ;
using qualaRen.ToolBars ;
using qualaRen.Commands;
using qualaRen.AppLogic ;

using PipeManager = fmIPC.PipeServer.PipeManager ;
using fmIPC.PipeServer;

using Color = System.Drawing.Color;

#endregion

namespace qualaRen
{
	/// <summary>
	/// Main form built on valneVexForm. It reads inherited members such as mModel, mModelView3d,
	/// mSelection, mDockPanel and mOperationWindow, and overrides the base hooks for commands,
	/// focus, the operation window and closing.
	/// </summary>
	public class fmHyperDentForm : valneVexForm
	{
        #region global variables
		private Globals mGlobals = new Globals();
        /// <summary>
        /// UI-thread timer that calls macroTimer_Tick every 500 ms. Because it ticks on the UI
        /// thread, queued pipe requests are carried out there and not on the pipe threads that
        /// received them.
        /// </summary>
        private System.Windows.Forms.Timer mTimer;
        /// <summary>
        /// Source of the page and printer settings that AppPrintPageSettings and AppPrinterSettings
        /// return.
        /// </summary>
        private HDProjectPrintDocument mPrintDocument = new HDProjectPrintDocument();

        /// <summary>
        /// Backing field of mModelDatabase. It is null while the current model did not come from a
        /// project file; SetTitle shows its Filename when it is set.
        /// </summary>
        private ModelDatabase mpModelDatabase;
        /// <summary>
        /// Connector for a model opened from an .hforder file. While it is non-null, both LoadBlank
        /// overloads return false at once. On a model swap, and again when the form closes, it gets
        /// EndModel and Dispose for the model it started.
        /// </summary>
        public  HFConnector   hfconnector;
        
        /// <summary>
        /// Pending work for the timer. It holds either an existing file path (a macro or a project)
        /// or an XML command text starting with "&lt;". The timer sets it to null once it has
        /// handed the work on; an empty string means nothing to do.
        /// </summary>
        private string mLoadFile = "";
		/// <summary>
		/// Path the timer polls on each tick. When the file appears it becomes mLoadFile, and a
		/// macro run from exactly this path, ignoring case, is flagged for deletion after it runs.
		/// </summary>
		private string mCheckMacrofile = "";
		
		private ObjectPanel mObjectPanel;
		private PartStatusManager mPartManager;
        private LoadObjectWizard mLoadObjectWizard;

		/// <summary>
		/// When non-null, the Load handler and InitializeAfterCreate return at once. Its status
		/// events end the process through CancelHiddenCalcAndExit.
		/// </summary>
		private ModelCalculator mHiddenCalculator;
		/// <summary>
		/// Set from the -hidden switch. It hides the window in the constructor and again in
		/// OnShown, and makes IsHidden report true.
		/// </summary>
		private bool mHiddenMode;
		
        /// <summary>
        /// Sync object of the requester whose request is currently in mLoadFile. It is either
        /// passed to the macro interpreter or pulsed here, and then reset to null.
        /// </summary>
        private RequestResult mResultSync = null;
		/// <summary>
		/// Guards SrvRequests and SrvSyncs between the pipe threads and the UI thread. Every user
		/// waits at most 1000 ms for it and skips its work if it cannot get it.
		/// </summary>
		private System.Threading.Mutex   SrvRequestsMtx;
		/// <summary>
		/// Queue of raw request texts. Entry i belongs to entry i of SrvSyncs, so both lists are
		/// added to and removed from together, head first. The first pipe request creates both
		/// lists, so they are null until then.
		/// </summary>
		private System.Collections.Generic.List<string>			SrvRequests;
		private System.Collections.Generic.List<RequestResult>	SrvSyncs;

		/// <summary>
		/// Non-null while a macro is running. The timer then only resumes it and takes no new work;
		/// MacroEnded drops it once no commands are pending.
		/// </summary>
		private MacroInterpreter macroInterpreter;
		/// <summary>
		/// Last value passed on to base.ForceFocus. Together with mForceFocusActivateFirstCall it
		/// lets ForceFocus skip repeated calls that carry an unchanged value.
		/// </summary>
		private bool mForceFocusActivate;
		private bool mForceFocusActivateFirstCall = true;
		private System.ComponentModel.IContainer components;

		#endregion

		#region UI variables

        private MenuStrip HyperDentMainMenuStrip;
        private ToolStrip HyperDentMainToolStrip;
        private HyperDentOperationToolStrip  HyperDentOperationToolStrip;
        private HyperDentViewToolStrip HyperDentViewToolStrip;
        private ToolStrip HyperDentObjectToolBar;
        private ToolStrip HyperDentPartListToolBar;

        private ContextMenuStrip graphicContextMenu;
		private ContextMenuStrip partListContextMenu;
        private PipeManager _PipeManager;
        private DockContent mCalcDockContent = null;
        #endregion
        #region properties
        /// <summary>
        /// Win32 SendMessage, used here only with WM_SETREDRAW: wParam false stops a window from
        /// repainting, true lets it repaint again.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="SendMessage")]
		public static extern int SendMessage(IntPtr hWnd,int wMsg,bool wParam,int lParam);
		const int WM_SETREDRAW = 0xB;

		// Brings the window to the front, as user32's SetForegroundWindow does (also under Mono).
		private static bool SetForegroundWindow(IntPtr hWnd) { Form form = Control.FromHandle(hWnd) as Form; if (form != null) form.Activate(); return form != null; }

        /// <summary>
        /// Project database of the current model. The setter unlocks the previous database before
        /// replacing it and then locks the new one; assigning null only unlocks, and assigning the
        /// same instance again calls LockModel once more. Callers set this before Model, because
        /// the Model setter reads its Filename for the part manager.
        /// </summary>
        public ModelDatabase mModelDatabase
        {
            get
            {
                return this.mpModelDatabase;
            }
            set
            {
                if( this.mpModelDatabase!=value )
                {
                    if (this.mpModelDatabase != null)
                    {
                        this.mpModelDatabase.UnlockModel();
                    }
                    this.mpModelDatabase=value;
                    if (this.mpModelDatabase != null)
                    {
                        this.mpModelDatabase.LockModel();
                    }
                }
                else
                    if (this.mpModelDatabase != null)
                    {
                        this.mpModelDatabase.LockModel();
                    }
            }
        }


        public HDProjectPrintDocument PrintDocument
		{
			get
			{
				return this.mPrintDocument;
			}
		}

        public ObjectPanel ObjectPanel
        {
            get
            {
                return mObjectPanel;
            }
        }

        public System.Drawing.Printing.PageSettings AppPrintPageSettings
        {
            get
            {
                return mPrintDocument.DefaultPageSettings;
            }
        }

        public System.Drawing.Printing.PrinterSettings AppPrinterSettings
        {
            get
            {
                return mPrintDocument.PrinterSettings;
            }
        }

        /// <summary>
        /// Created on first use, which is the Model assignment in the constructor, so it exists
        /// before any UI is built.
        /// </summary>
        public PartStatusManager PartManager
        {
            get
            {
                if (null == mPartManager)
                    mPartManager = new PartStatusManager();

                return mPartManager;
            }
        }

        /// <summary>
        /// Builds the wizard and subscribes to its end event once. Every later read rebinds it to
        /// the current model, selection and view, so the wizard follows model swaps, and this
        /// getter never returns null.
        /// </summary>
        public LoadObjectWizard LoadObjectWizard
        {
            get
            {
                if (mLoadObjectWizard == null)
                {
                    mLoadObjectWizard = new LoadObjectWizard(base.mModel, base.mSelection, mModelView3d);
                    mLoadObjectWizard.LoadObjectWizardEndedEvent +=new LoadObjectWizard.LoadObjectWizardEndedHandler(LoadObjectWizardEndedEvent);
                }
                else
                {
                    mLoadObjectWizard.UpdateReferences(base.mModel, base.mSelection, mModelView3d);
                }
                return mLoadObjectWizard;
            }
        }

        /// <summary>
        /// Swaps the displayed model. For a different value it rolls back the part manager's open
        /// transaction and detaches it from the old model. It then gives the new model to the view,
        /// the tool builder, the status strips and the object panel, each only if it already
        /// exists. Finally it reconnects the part manager with the current database filename and
        /// starts a new transaction. Assigning the current model does nothing, and the old model is
        /// not disposed here; callers do that.
        /// </summary>
        public DomainModel Model
        {
            get
            {
                return mModel;
            }
            set
            {
                if (mModel != value)
                {
                    PartManager.RollbackTransaction();

                    //disconnect partmanager from model
                    PartManager.SetCurrentProjectfile(null, null);
                    PartManager.DisconnectFromModel(mModel);

                    this.mModel = value;
                    if (mModelView3d != null)
                        mModelView3d.SetModel(mModel);

                    if (uiToolBuilder != null)
                    {
                        uiToolBuilder.Model = mModel;
                    }

                    // This is an exact type test, so a subclass of HyperDentStatusStrip does not
                    // receive the model here.
                    if ((mStatusStrip != null) && (mStatusStrip.GetType() == typeof(HyperDentStatusStrip)))
                    {
                        (mStatusStrip as HyperDentStatusStrip).Model = mModel;
                    }

                    if ((mRightAlignTopToolStrip != null) && (mRightAlignTopToolStrip.GetType() == typeof(HyperDentRightAlignToolStrip)))
                    {
                        (mRightAlignTopToolStrip as HyperDentRightAlignToolStrip).Model = mModel;
                    }

                    if (mObjectPanel != null)
                        mObjectPanel.Model = mModel;

                    //connect to new model
                    PartManager.SetCurrentProjectfile((mModelDatabase != null) ? mModelDatabase.Filename : null, mModel);
                    PartManager.StartTransaction();
                    PartManager.ConnectToModel(mModel);

                }
            }
        }

        public DockPanel MainDockPanel
        {
            get
            {
                return mDockPanel;
            }
        }

        /// <summary>
        /// The form counts as hidden if the base form says so or if it was started with -hidden.
        /// </summary>
        public override bool IsHidden()
        {
            return base.IsHidden() || mHiddenMode;
        }

        public string CheckMacrofile
		{
			get
			{
				return mCheckMacrofile;
			}
			set
			{
				mCheckMacrofile = value;
			}
		}
        #endregion

        #region public members
        public HyperDentOperationToolStrip OperationToolBar()
        {
            return HyperDentOperationToolStrip;
        }
        public HyperDentViewToolStrip ViewToolBar()
        {
            return HyperDentViewToolStrip;
        }
        public ToolStrip PartToolBar()
        {
            return HyperDentPartListToolBar;
        }
        #endregion

        #region Public IPC Members

        public PipeManager PipeManager
        {
            get
            {
                return _PipeManager;
            }
        }

        #endregion

		#region Construction / Destruction

		/// <summary>
		/// Builds the form from the command-line arguments. Settings switches are parsed first, so
		/// their values are in place when the UI reads them. A failure anywhere ends the splash
		/// screen and rethrows to the caller.
		/// </summary>
		public fmHyperDentForm(String[] args)
		{
			Logger myLogger = new Logger("fmHyperDent.fmHyperDentForm.fmHyperDentForm") ;

			try
			{
				// set translation for all detached UIs
				TranslationHelper.TranslationEvent += new TranslationHelper.TranslationEventHandler(External_TranslationEvent);
				TranslationHelperInfoBox.TranslationInfoBoxEvent += new TranslationHelperInfoBox.TranslationInfoBoxEventHandler(External_TranslationEvent);

				// Set assemblies that have forms with translatable strings
				SetAssemblies();

				// Despite its name, noSplash is passed to InitializeUIComponent as showSplash.
				// True shows the splash screen; -hidden, -ns and -nosplash set it to false.
				bool minimized = false ;
				bool hidden = false ;
                bool noSplash = true;

				string errlogfile = null ;
				string usedConfigdbpath = null ;
                string usedTemppath = null ;
				string loadfilein = null ;
					
				if (AppGlobals.Instance() != null && AppGlobals.Instance().OverlayId() != null)
					LocString.SetOverlayId(AppGlobals.Instance().OverlayId());

            
				// Prefix switches match ignoring case and need at least one character after the
				// prefix. A bare "-errlog:" is exactly the prefix length, so it fails every test
				// and lands in the final else as a file name. That file does not exist, so the
				// command-line error code is set.
				if ( !( args == null ))
				{
					int errlogLength = "-errlog:".Length ;
					int configPathLength = "-configdbpath:".Length ;
					int tempPathLength = "-temppath:".Length ;
					int minLength = "-h".Length ;
					int minLongLength = "-minimized".Length ;
					int settingLength = "-s:".Length ;
					int hidLongLength = "-hidden".Length ;
					int noSplashLength = "-ns".Length ;
                    int noSplashLongLength = "-nosplash".Length;

					foreach (string arg in args)
					{
						myLogger.Log_Debug ( "fmHyperDentForm(...) - Arg: " + arg, "fmHyperDentForm.cs", 260, "fmHyperDent.fmHyperDentForm.fmHyperDentForm()" ) ;

						if  ( arg.Length > errlogLength && StringUtil.EqualsNonCaseSensitive(arg.Substring(0, errlogLength), "-errlog:"))
							errlogfile = arg.Substring(errlogLength) ;
						else 
							if  ( arg.Length > configPathLength && StringUtil.EqualsNonCaseSensitive(arg.Substring(0, configPathLength), "-configdbpath:"))
							usedConfigdbpath = arg.Substring(configPathLength) ;
							else 
							if  ( arg.Length > tempPathLength && StringUtil.EqualsNonCaseSensitive(arg.Substring(0, tempPathLength), "-temppath:"))
							usedTemppath = arg.Substring(tempPathLength) ;
							else if  ( arg.Length > settingLength && StringUtil.EqualsNonCaseSensitive(arg.Substring(0, settingLength), "-s:"))
						{
							// "-s:name:value" stores value under name. Pieces after the second
							// colon are joined back together, so values may contain colons:
							// "-s:temppath:C:\tmp" splits into "-s", "temppath", "C", "\tmp" and
							// stores "C:\tmp". "-s:name" alone has only two parts and sets the
							// command-line error code.
							char[] seperator = { ':' } ;
							string[] parts = arg.Split(seperator) ;
							if  ( parts.Length >= 3 )
							{
								if  ( parts.Length > 3 )
								{
									string part2 = parts[2] ;
									for ( int i=3 ; i<parts.Length ; i++ )
										part2 += ":" + parts[i] ;
									parts[2] = part2 ;
								}
								AppGlobals.Instance().SetValue(parts[1], parts[2]) ;
							}
							else
								ExitCode.LastErrorCode = ExitCode.EXC_CMDLINE() ;
						}
						else if  (( ( arg.Length == minLength && StringUtil.EqualsNonCaseSensitive(arg, "-h")) ||	( arg.Length == minLongLength && StringUtil.EqualsNonCaseSensitive(arg, "-minimized")) ) )
						{
							minimized = true ;
						}
						else if  ( ( arg.Length == hidLongLength && StringUtil.EqualsNonCaseSensitive(arg, "-hidden") ) )
						{
							hidden = true ;
							noSplash = false;
						}
						else if ((arg.Length == noSplashLength && StringUtil.EqualsNonCaseSensitive(arg, "-ns")) ||
                                 (arg.Length == noSplashLongLength && StringUtil.EqualsNonCaseSensitive(arg, "-nosplash")))
                        {
                            noSplash = false;
                        }
                        else
                        {
                            // Any other argument is taken as the thing to load, and the last one
                            // wins. It sets the error code only when it is neither an existing
                            // file nor text starting with "<"; parsing goes on in both cases.
                            loadfilein = arg;
                            if (!File.Exists(loadfilein) &&
								!loadfilein.StartsWith("<") )
								ExitCode.LastErrorCode = ExitCode.EXC_CMDLINE() ;
						}
					}
				}

				// Subscribed after the arguments: a -s: setting is read by the form as it is built
				// (its panels do not exist yet for the handler).
				((Sylenix.Dental.Properties) AppGlobals.Instance()).FieldChanged += new FieldChangedHandler(globals_FieldChanged);

                LocString launchError;
				// Without -hidden, construction stops with the localized message when hyperDENT.cl
				// returns true for "hyperDENT" and false for "hyperDENTGUI". The catch below then
				// closes the splash screen and rethrows.
				if ( !hidden && hyperDENT.cl( "hyperDENT" ) && !hyperDENT.cl( "hyperDENTGUI" ) )
				{
					launchError = new LocString ( "Msg_GUINotLicensed", "This version of hyperDENT can only be run in background mode - hyperDENT will be closed!" ) ;
					throw new Exception ( launchError.GetString() ) ;
				}

				// set some application settings values, passed at commandline
                if (AppGlobals.Instance() != null)
                {
                    // Paths given on the command line overwrite the stored settings for this run,
                    // and restartrequired is reset to false.
                    if (usedConfigdbpath != null)
                        AppGlobals.Instance().SetValue("configdbpath", usedConfigdbpath);
                    if (usedTemppath != null)
                        AppGlobals.Instance().SetValue("temppath", usedTemppath);
                    AppGlobals.Instance().SetValue("restartrequired", false);
                }

				// output most important values
				if ( errlogfile != null )
					valneVex.Globals.SetLogFile(errlogfile) ;

				// Only an argument naming an existing file becomes mLoadFile for the timer. An
				// argument starting with "<" passes the check above but is not stored here.
				if  ( loadfilein != null && File.Exists(loadfilein) )
					mLoadFile = loadfilein ;

				// Set language
				String langPath = System.IO.Path.Combine ( System.Windows.Forms.Application.ExecutablePath, @"..\..\config\Language\" ) ;
				MultiLanguageUtil.SetLanguage(langPath, "language.loc", AppGlobals.Instance().GetValue("language").ToString());
				
				// INITIALIZE FORM
				this.Model = new DomainModel(false);

				InitializeComponent();

				hyperDENT.ExternalInitialize() ;

				// The tool builder, menus and panels must exist before InitializeGraphicsEvents,
				// and before the timer started below can run any commands.
				InitializeUIComponent( noSplash ) ;
				InitializeGraphicsEvents();

				// initialize environment
				{
					// set pipe connection

					try
					{
						// Create and initialize IPC Server and client
						SrvRequestsMtx = new System.Threading.Mutex(true);
	                    
						int id = System.Diagnostics.Process.GetCurrentProcess().Id;
						String idstr = id.ToString();
	                    
						// The server name includes the process id, so several running instances
						// each get their own pipe. For example, id 4711 gives a name ending in
						// "4711_srv".
						_PipeManager = new PipeManager ( "hyperDENT" + idstr +"_srv" ) ;
						_PipeManager.Initialize () ;
						_PipeManager.HandleServerStringRequest += new PipeManager.HandleServerStringRequestDelegate(PipeManager_HandleServerStringRequest);
						_PipeManager.HandleServerXMLRequest += new PipeManager.HandleServerXMLRequestDelegate(PipeManager_HandleServerXMLRequest);
	                    
						SrvRequestsMtx.ReleaseMutex();
					}
					catch (Exception)
					{

					}

					// set timer for macrofile
					mTimer = new System.Windows.Forms.Timer();
					// The timer starts before the form is shown. A file already in mLoadFile is
					// picked up on a tick once the message loop runs.
					mTimer.Tick += new EventHandler(this.macroTimer_Tick);
					mTimer.Interval = 500;
					mTimer.Start();

					// hide it, if parameter is used
					mHiddenMode = hidden ;
					// In hidden mode the window is hidden at once. Otherwise it opens maximized,
					// or minimized with -h or -minimized, and mLastFormWindowState keeps the state
					// chosen here.
					if ( mHiddenMode )
						ShowWindow(!mHiddenMode) ;
					else
						WindowState = ( minimized ) ? FormWindowState.Minimized : FormWindowState.Maximized ;

					mLastFormWindowState = this.WindowState ;

					// clean up project folder
					hyperDENT.AutoCleanup() ;
				}
			}

			catch ( System.Exception exception )
			{
				// The splash screen is closed before rethrowing, so it does not stay on screen
				// after a failed start.
				myLogger.Log_Debug("fmHyperDentForm() - failure: " + exception.Message, "fmHyperDentForm.cs", 380, "fmHyperDent.fmHyperDentForm.fmHyperDentForm()") ;
				SplashScreen.EndSplashScreen(0, this) ;

				throw ;
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Override OnShown to hide main window before it is displayed, if required
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Hiding the form at startup (mHiddenMode), does not work correctly calling ShowWindow(!mHiddenMode)
		/// at the end of fmHyperDentForm_Load(...), so we move it here</remarks>
		protected override void OnShown(EventArgs e)
		{
			if (mHiddenMode)
				ShowWindow(!mHiddenMode);

			base.OnShown(e);
		}

		#endregion

		#region Message Handle

		/// <summary>
		/// Runs on a pipe thread. It queues the request's OuterXml, which starts with "&lt;", so
		/// the timer runs it as a command. It then blocks until the timer pulses this request's
		/// RequestResult and returns that result's String wrapped as "&lt;rv&gt;...&lt;/rv&gt;". If
		/// the mutex is not free within 1000 ms, nothing is queued and "0" is returned.
		/// </summary>
		private string PipeManager_HandleServerXMLRequest(System.Xml.XmlNode request)
		{
			Logger myLogger = new Logger ( "fmHyperDent.fmHyperDentForm.PipeManager_HandleServerXMLRequest") ;

        myLogger.Log_Trace("PipeManager_HandleServerRequest: request got: \"" + request.OuterXml + "\"", "fmHyperDentForm.cs", 398, "fmHyperDent.fmHyperDentForm.PipeManager_HandleServerXMLRequest()" ) ;

			if ( SrvRequestsMtx.WaitOne ( 1000 ) )
			{
			if ( SrvRequests == null )
			{
				SrvRequests = new System.Collections.Generic.List<string> (10) ;
				SrvSyncs = new System.Collections.Generic.List<RequestResult> (10) ;
			}

			SrvRequests.Add(request.OuterXml) ;
			RequestResult sync = new RequestResult() ;
			// The lock on sync is taken before the request becomes visible to the timer. The
			// timer's own Monitor.Enter must then wait until Monitor.Wait below releases the lock,
			// so the pulse cannot arrive before this thread is waiting.
			Monitor.Enter(sync) ;
			SrvSyncs.Add(sync) ;
				SrvRequestsMtx.ReleaseMutex();

			// There is no timeout here: the thread stays blocked until the UI thread pulses this
			// object.
			Monitor.Wait(sync);

			return ( "<rv>"+sync.String+"</rv>" ) ;
		}

			return ( "0" ) ;
		}

		/// <summary>
		/// String form of the same handshake as the XML handler. Texts such as
		/// "&lt;showwindow&gt;true" or "&lt;getappname&gt;" are answered directly by the timer; all
		/// others go down the macro path. It returns "0" when the mutex is not free within 1000 ms.
		/// </summary>
		private string PipeManager_HandleServerStringRequest(string request)
        {
			Logger myLogger = new Logger ( "fmHyperDent.fmHyperDentForm.PipeManager_HandleServerStringRequest") ;
            
			myLogger.Log_Trace ( "PipeManager_HandleServerRequest: request got: \"" + request + "\"", "fmHyperDentForm.cs", 425, "fmHyperDent.fmHyperDentForm.PipeManager_HandleServerStringRequest()" ) ;

            if ( SrvRequestsMtx.WaitOne ( 1000 ) )
            {
                if ( SrvRequests == null )
                {
                    SrvRequests = new System.Collections.Generic.List<string> (10) ;
                    SrvSyncs = new System.Collections.Generic.List<RequestResult> (10) ;
                }

                SrvRequests.Add(request) ;
                RequestResult sync = new RequestResult() ;
                Monitor.Enter(sync) ;
                SrvSyncs.Add(sync) ;
                SrvRequestsMtx.ReleaseMutex();

                Monitor.Wait(sync);

                return ( "<rv>"+sync.String+"</rv>" ) ;
            }

            return ( "0" ) ;
        }

        #endregion

        #region InitializeComponents

        /// <summary>
        /// Builds the visible UI. Painting of the form, the dock panel, the property window and the
        /// tool strip container is switched off here. InitializeDrawing switches it back on,
        /// together with the object panel, so nothing repaints between construction and the end of
        /// loading.
        /// </summary>
        private void InitializeUIComponent( bool showSplash )
		{
			SetTitle () ;

			Icon = Globals.imBmpAppIcon ; 
			
			// The compact splash image is used when hyperDENT.cl returns false for "hyperDENT".
			// The value 40 is passed on to StartSplashScreen unchanged.
			if  ( showSplash )
			{
				String splashImageFile = System.IO.Path.Combine ( System.Windows.Forms.Application.ExecutablePath, @"..\..\config\Images\" ) + valneVex.Globals.imageSplash ;
				if  ( !hyperDENT.cl( "hyperDENT" ) )
				{
					splashImageFile = System.IO.Path.Combine ( System.Windows.Forms.Application.ExecutablePath, @"..\..\config\Images\" ) + Globals.imageSplashCompact ;
				}
        		
				valneVex.Windows.Splash.SplashScreen.StartSplashScreen( splashImageFile, 40 ) ;
			}

			// prevent screen flickering!
			SendMessage(this.Handle, WM_SETREDRAW, false, 0);
			SendMessage(this.mDockPanel.Handle, WM_SETREDRAW, false, 0);
			SendMessage(this.mPropertyWindow.Handle, WM_SETREDRAW, false, 0);
			SendMessage(this.toolStripContainerInterfaceBase.Handle, WM_SETREDRAW, false, 0);

			Logger myLogger = new Logger ( "fmHyperDent.fmHyperDentForm.InitializeUIComponent" ) ;
			
			myLogger.Log_Trace ( "Create UIToolBuilder object - begin", "fmHyperDentForm.cs", 477, "fmHyperDent.fmHyperDentForm.InitializeUIComponent()" ) ;

			// Every menu, tool strip and context menu below is taken from this builder by name;
			// the builder reads the two settings files named here.
			uiToolBuilder = new UIToolBuilder("fmMenuSettings.xml", "fmShortcutSettings.xml");
		
			myLogger.Log_Trace ( "Create UIToolBuilder object - end", "fmHyperDentForm.cs", 479, "fmHyperDent.fmHyperDentForm.InitializeUIComponent()" ) ;

			// Create the ToolStrip that will host the main menu
			HyperDentMainMenuStrip = uiToolBuilder.GetMenuStrip ( "mainMenu" ) ;
			HyperDentMainMenuStrip.Name =   "InterfaceBaseMainToolStrip";
			MainMenuStrip = HyperDentMainMenuStrip ;

            // Check entries for license
            CheckMenuEntriesForLicence(HyperDentMainMenuStrip.Items);

			Controls.Add ( HyperDentMainMenuStrip ) ;

			// create viewing toolstrip
			HyperDentViewToolStrip = new HyperDentViewToolStrip(uiToolBuilder);
			HyperDentViewToolStrip.Name = "InterfaceBaseViewingToolStrip";
			toolStripContainerInterfaceBase.RightToolStripPanel.Controls.Add(HyperDentViewToolStrip);

			// create operation toolstrip
			HyperDentOperationToolStrip = new HyperDentOperationToolStrip(uiToolBuilder);
			HyperDentOperationToolStrip.Name = "HyperDentOperationToolStrip";
			toolStripContainerInterfaceBase.TopToolStripPanel.Controls.Add(HyperDentOperationToolStrip);
			
			// Create the ToolStrip that will host the part list toolbar  
			HyperDentPartListToolBar = uiToolBuilder.GetToolStrip ( "partListToolbar" ) ;
			HyperDentPartListToolBar.Name =   "PartListToolStrip";

			// Create the ObjectPanel which will host the part list toolbar	
            mObjectPanel = new ObjectPanel(this, Model, mDockPanel, toolStripContainerInterfaceBase.TopToolStripPanel);
			SendMessage(mObjectPanel.Handle, WM_SETREDRAW, false, 0);

            HyperDentObjectToolBar = uiToolBuilder.GetToolStrip ( "objectToolbar" ) ;
			HyperDentObjectToolBar.Name =   "ObjectToolStrip";
			toolStripContainerInterfaceBase.TopToolStripPanel.Controls.Add ( HyperDentObjectToolBar ) ;
			HyperDentObjectToolBar.AllowDrop = true;

			// Create the ToolStrip that will host the HyperDent mainToolbar  
			HyperDentMainToolStrip = uiToolBuilder.GetToolStrip ( "mainToolbar" ) ;
			HyperDentMainToolStrip.Name =   "InterfaceBaseMainToolStrip";
			toolStripContainerInterfaceBase.TopToolStripPanel.Controls.Add ( HyperDentMainToolStrip ) ;
			HyperDentMainToolStrip.AllowDrop = true;

			graphicContextMenu = uiToolBuilder.GetContextMenu ("graphicContextMenu") ;
			partListContextMenu = uiToolBuilder.GetContextMenu ("partListContextMenu") ;
			// The status strip is replaced only when either close-button setting is true; a
			// missing setting counts as false. The existing strip is removed from the bottom panel
			// and disposed before the new one is added.
			if ( (AppGlobals.Instance().GetValue("statusSaveAndCloseButtonVisible") != null && (bool)AppGlobals.Instance().GetValue("statusSaveAndCloseButtonVisible")) ||
				(AppGlobals.Instance().GetValue("statusCloseWithoutSaveButtonVisible") != null && (bool)AppGlobals.Instance().GetValue("statusCloseWithoutSaveButtonVisible")) )
			{
                if (mStatusStrip != null)
                {
                    toolStripContainerInterfaceBase.BottomToolStripPanel.Controls.Remove((mStatusStrip as InterfaceBaseStatusStrip).StatusStrip);
                    (mStatusStrip as InterfaceBaseStatusStrip).Dispose();
                }
                mStatusStrip = new HyperDentStatusStrip();
				toolStripContainerInterfaceBase.BottomToolStripPanel.Controls.Add((mStatusStrip as HyperDentStatusStrip).StatusStrip);
				(mStatusStrip as HyperDentStatusStrip).ProgressBar.Visible = false;
				(mStatusStrip as HyperDentStatusStrip).StatusLabel.Visible = false;
			}
			
			if (valneVex.Globals.imBmpTopToolbarBackground != null)
			{
				toolStripContainerInterfaceBase.TopToolStripPanel.BackgroundImage = valneVex.Globals.imBmpTopToolbarBackground;
				toolStripContainerInterfaceBase.TopToolStripPanel.BackgroundImageLayout = ImageLayout.Stretch;
			}
			
			// Add everything compatible to top status bar
			if (AppGlobals.Instance().GetValue("statusTopStatusBarLayout") != null && (bool)AppGlobals.Instance().GetValue("statusTopStatusBarLayout"))
			{
				mTopStatusStrip = new InterfaceBaseTopStatusStrip();
				toolStripContainerInterfaceBase.TopToolStripPanel.Controls.Add((mTopStatusStrip as InterfaceBaseTopStatusStrip).StatusStrip);
				mRightAlignTopToolStrip = new HyperDentRightAlignToolStrip();
				toolStripContainerInterfaceBase.TopToolStripPanel.Join(mRightAlignTopToolStrip as HyperDentRightAlignToolStrip, 1);
                ContextMenuStrip homeMenu = uiToolBuilder.GetContextMenu("homeMenu");
                if (homeMenu != null)
                {
                    (mTopStatusStrip as InterfaceBaseTopStatusStrip).AppHomeMenu = homeMenu;
                }
            }
			
			if (AppGlobals.Instance().GetValue("statusTopToolbarShowLogo") != null && (bool)AppGlobals.Instance().GetValue("statusTopToolbarShowLogo"))
			{
				mRightAlignTopToolbarToolStrip = new HyperDentRightAlignLogoToolStrip();
				toolStripContainerInterfaceBase.TopToolStripPanel.Join(mRightAlignTopToolbarToolStrip as HyperDentRightAlignLogoToolStrip, 1);
			}

			toolStripContainerInterfaceBase.Dock = DockStyle.Fill ;

            // Starting size for the normal window state; the constructor then maximizes or
            // minimizes the window.
            Size = new System.Drawing.Size (1500, 1000);
			StatusLabel.Text = MultiLanguageUtil.TranslateStringID ( "General_Status", "Status");

			mDockPanel.MinimumSize = new System.Drawing.Size(20, 20);
			mDockPanel.Dock = DockStyle.Fill ;

			mPropertyWindow.Controls.Add(mObjectPanel);
			mObjectPanel.Dock = DockStyle.Fill ;

			// The minimum size is derived from the parts. Width is the dock panel's minimum plus
			// 100, that is 20 + 100 = 120. Height adds the object panel's minimum, 6, both tool
			// strip panels, the menu and 33; for example 200 + 6 + 50 + 25 + 24 + 33 = 338 pixels.
			MinimumSize = new System.Drawing.Size(mDockPanel.MinimumSize.Width+100,
				mObjectPanel.MinimumSize.Height + 6 + toolStripContainerInterfaceBase.TopToolStripPanel.Height + toolStripContainerInterfaceBase.BottomToolStripPanel.Height +
				this.MainMenuStrip.Height + 33);
		}

		/// <summary>
		/// The title is the application name, plus a non-commercial note when hyperDENT.cl returns
		/// false for "hyperDENTCommercial", plus " - " and the project filename when a database is
		/// open. Each model swap calls this again.
		/// </summary>
		public void SetTitle()
		{
			string title = AppGlobals.Instance().AppName() ;

			// adding "non-commercial" info, if section is not licensed for commercial use
			if (!hyperDENT.cl( "hyperDENTCommercial" ) )
			{
				title += " " + MultiLanguageUtil.TranslateStringID("General_NoComm", "(Non commercial version)") ;
			}

			if  ( mModelDatabase != null && mModelDatabase.Filename != null )
				title = title + " - " + mModelDatabase.Filename ;

			this.Text = title ;
		}
        #endregion

        #region InitSettings

        /// <summary>
        /// Any command run through the form stops a running macro from continuing. CommandEnded
        /// sets ContinueExecution back once the command and the operation window are done. Returns
        /// false when no command handler exists.
        /// </summary>
        public override bool CommandExe ( Command command )
        {
            if ( this.macroInterpreter != null )
                macroInterpreter.ContinueExecution = false ;

            if (CommandHandler.GetInstance() == null)
                return (false);

            return CommandHandler.GetInstance().CommandExe(command);
        }

        /// <summary>
        /// Returns a new context wrapping the 3D view on every call.
        /// </summary>
        public override CommandContext GetCommandContext()
        {
            return new CommandContext(mModelView3d);
        }

        private string External_TranslationEvent(string stringID, string defaultText)
        {
            return MultiLanguageUtil.TranslateStringID (stringID, defaultText);
        }

        /// <summary>
        /// Registers this program's assembly and the base form's assembly as the places where
        /// translatable strings are looked up.
        /// </summary>
        private void SetAssemblies()
        {
            List<System.Reflection.Assembly> assemblies = new List<System.Reflection.Assembly>();
            
            //Assemblies containing strings only
            assemblies.Add(System.Reflection.Assembly.GetExecutingAssembly());
            assemblies.Add(((valneVexForm)this).GetAssembly());
            
            valneVex.Globals.ProjectAssemblies = assemblies;
        }

        /// <summary>
        /// Owner lookup for info boxes, hooked in InitializeDrawing. It returns the focused dock
        /// content; otherwise the first direct child of a content that has or contains focus;
        /// otherwise null. A deeper control is found only through the ContainsFocus of its
        /// direct-child ancestor.
        /// </summary>
        public Control GetControls()
        {
            if (MainDockPanel != null)
            {
                foreach (IDockContent cnt in MainDockPanel.Contents)
                {
                    DockContent docked = (DockContent)cnt;
                    if (docked != null)
                    {
                        if (docked.Focused)
                            return docked;
                        foreach (Control ctrl in ((DockContent)docked).Controls)
                        {
                            if (ctrl != null)
                                if (ctrl.Focused || ctrl.ContainsFocus)
                                    return ctrl;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Owner form for info boxes, hooked in InitializeDrawing.
        /// </summary>
        private Form GetParentForm()
        {
            return this;
        }

        /// <summary>
        /// When the window first becomes visible after a minimized start, InitializeDocking has not
        /// restored the tool strip layout, so it is restored here. mFormWasShown tells the two
        /// cases apart.
        /// </summary>
        protected override void WindowStateVisibilityChanged(bool visible)
        {
            if (visible && !mFormWasShown) //On start up, when main form is becoming visible the first time
                Globals.InitToolStripDocking(this.toolStripContainerInterfaceBase);

            base.WindowStateVisibilityChanged(visible);
        }

        /// <summary>
        /// After showing, the saved docking of the calculation output window is applied, if that
        /// window exists.
        /// </summary>
        public override void ShowWindow(bool show)
        {
            base.ShowWindow(show);

            if (show && mDockPanel != null && CalcDockContent != null)
                Globals.InitDockContentDocking("calculationOutputDockContent", CalcDockContent, mDockPanel);
        }

        public DockContent CalcDockContent
        {
            get
            {
                return mCalcDockContent;
            }
            set
            {
                mCalcDockContent = value;
            }
        }

		/// <summary>
		/// Each tick runs three steps. First, a simple query at the head of the pipe queue is
		/// answered. Otherwise a running macro is resumed. Otherwise the next request or pending
		/// file is started. Last comes the check for mCheckMacrofile. A simple query or a running
		/// macro returns early, which also skips the mCheckMacrofile check for that tick.
		/// </summary>
		private void macroTimer_Tick(object myObject, EventArgs myEventArgs)
		{
            // Check for request from external applications
            if (SrvRequestsMtx.WaitOne(1000))
            {
                try
                {
                    // Only the head of the queue is looked at. If it is not one of the queries
                    // below, it is left in place for the second step.
                    if (SrvRequests != null && SrvRequests.Count > 0)
                    {
                        string request = SrvRequests[0];
                        RequestResult resultSync = SrvSyncs[0];

                        // The text after "<showwindow>" is tested for a leading "true", ignoring
                        // case: "<showwindow>TRUE" shows the window and "<showwindow>no" hides it.
                        // When hyperDENT.cl returns false for "hyperDENTGUI", the window is left
                        // as it is and "false" is answered.
                        if (request.StartsWith("<showwindow>"))
                        {
                            SrvRequests.RemoveAt(0);
                            SrvSyncs.RemoveAt(0);

                            string param = request.Substring("<showwindow>".Length);

                            if (!hyperDENT.cl("hyperDENTGUI"))
                            {
                                resultSync.String = "false";
                            }
                            else
                            {
                                bool bVisible = param.ToLowerInvariant().StartsWith("true") ? true : false;
                                ShowWindow(bVisible);
                                resultSync.String = "true";
                            }

                            // Taking the lock first waits until the requester is inside
                            // Monitor.Wait. PulseAll then wakes it, and its handler returns the
                            // String set above. The same three calls end every reply in this
                            // method.
                            Monitor.Enter(resultSync);
                            Monitor.PulseAll(resultSync);
                            Monitor.Exit(resultSync);
                            return;
                        }
                        else if (request.StartsWith("<canshowwindow"))
                        {
                            SrvRequests.RemoveAt(0);
                            SrvSyncs.RemoveAt(0);

                            bool canShowUI = hyperDENT.cl("hyperDENTGUI");
                            resultSync.String = (canShowUI) ? "true" : "false";

                            Monitor.Enter(resultSync);
                            Monitor.PulseAll(resultSync);
                            Monitor.Exit(resultSync);
                            return;
                        }
                        else if (request.StartsWith("<setsystemlocked>"))
                        {
                            SrvRequests.RemoveAt(0);
                            SrvSyncs.RemoveAt(0);

                            // Same leading-"true" test as for showwindow; the reply is the result
                            // of SetSystemLock.
                            string param = request.Substring("<setsystemlocked>".Length);

                            bool bLocked = param.ToLowerInvariant().StartsWith("true") ? true : false;
                            resultSync.String = StatusUtil.SetSystemLock(bLocked) ? "true" : "false";

                            Monitor.Enter(resultSync);
                            Monitor.PulseAll(resultSync);
                            Monitor.Exit(resultSync);
                            return;
                        }
                        else if (request.StartsWith("<issystemlocked"))
                        {
                            SrvRequests.RemoveAt(0);
                            SrvSyncs.RemoveAt(0);

                            resultSync.String = StatusUtil.IsSystemLockPresent(valneVex.Globals.GetCommandContext()) ? "true" : "false";

                            Monitor.Enter(resultSync);
                            Monitor.PulseAll(resultSync);
                            Monitor.Exit(resultSync);
                            return;
                        }
                        else if (request.StartsWith("<getappname"))
                        {
                            SrvRequests.RemoveAt(0);
                            SrvSyncs.RemoveAt(0);
                            resultSync.String = AppGlobals.Instance().AppName();
                            Monitor.Enter(resultSync);
                            Monitor.PulseAll(resultSync);
                            Monitor.Exit(resultSync);
                            return;
                        }
                        else if (request.StartsWith("<getappversion"))
                        {
                            SrvRequests.RemoveAt(0);
                            SrvSyncs.RemoveAt(0);
                            resultSync.String = AppGlobals.Instance().AppVersion();
                            Monitor.Enter(resultSync);
                            Monitor.PulseAll(resultSync);
                            Monitor.Exit(resultSync);
                            return;
                        }

                    }
                }
                finally
                {
                    // The mutex is released in finally, so the early returns above also free it.
                    SrvRequestsMtx.ReleaseMutex();
                }
            }

			// check for active macro
			if (macroInterpreter != null)
			{
				// While a macro is running it is resumed, and no new request or file is taken;
				// queued requests wait for later ticks.
				macroInterpreter.ContinueExecution = true ;
				macroInterpreter.Resume() ;
				return;
			}
            // check for macrofile in command line or requests from external
            // this can be placed in "else-path" of above "check for resumed macros",
            // because if we have a macro we want to finish, we do not want to 
            // accept new macros. This is checked by macroInterpreter==null
			else 
			{
                // Check for calculation request from external applications
                // as second priority only macro requests are exercuted
                if (SrvRequestsMtx.WaitOne(1000))
                {
                    try
                    {
                        if (SrvRequests != null && SrvRequests.Count > 0)
                        {
                            // Any request still at the head is moved into mLoadFile, replacing
                            // whatever it held, and its sync object moves into mResultSync for the
                            // code below.
                            string request = SrvRequests[0];
                            RequestResult resultSync = SrvSyncs[0];

                            SrvRequests.RemoveAt(0);
                            SrvSyncs.RemoveAt(0);

                            mLoadFile = request;
                            mResultSync = resultSync;
                        }
                    }
                    finally
                    {
                        SrvRequestsMtx.ReleaseMutex();
                    }
                }

                // Note: If a request is answered synchronously (i.e. requester 
                // expects answer of executed command), synchonous termination
                // of command is required, i.e. command execution waits for termination of macro.
                // This is required because of different threading at Pipe communication
                // and "not thread save" programming in many places (form also contains commands
                // that are exceuted in pipe communication thread)
                // This means:
                // mResultSync must be set to "executed Macro" (done by MacroInterpreter object)
                // Programm-Flow must return to here, or at least to a point where
                // resultSync object is notified
                // Be careful! Command can also be an asynchronous call. If e.g. 
                // macro is only to execute shell scripts, than it must not be
                // macro but the commands in the shell scripts being the synchronous part of it.

                if (mLoadFile != null && mLoadFile.StartsWith("<"))
                {
                    // Command line request
                    System.Xml.XmlDocument document = null;
                    System.Xml.XmlNode request = null;

                    // Text starting with "<" is treated as an XML command. If it does not parse,
                    // an error message is broadcast through the pipe, request stays null, and
                    // request is still passed to SetCommand.
                    try
                    {
                        document = new System.Xml.XmlDocument();
                        document.Load(new StringReader(mLoadFile));
                        request = document.FirstChild;
                    }
                    catch (Exception e)
                    {
                        // This is not at the first place this parsing exception is
                        // related to external source (e.g. IPC from HyperVIEW)
    	                API.TextMessage msg = new API.TextMessage();
        	            msg.Text = "Invalid command \"" + mLoadFile + "\"\n" +
								   e.Message ;
            	        msg.Severity = API.MsgSeverity.msError ;
						if (PipeManager != null)
							PipeManager.SendBroadcastMessage(msg.ToXML());
                    }

                    macroInterpreter = new MacroInterpreter () ;
                    if  ( macroInterpreter != null )
                    {
						// Delete-after-run is set only when mLoadFile equals mCheckMacrofile,
						// ignoring case.
						macroInterpreter.DeleteMacrofileAfterExec = StringUtil.EqualsNonCaseSensitive(mLoadFile, mCheckMacrofile) ;
						// The interpreter takes over the requester's sync object, and the form
						// forgets it, so it is not pulsed a second time from here.
						macroInterpreter.ResultSync = mResultSync ;
                        
                        macroInterpreter.SetCommand(request, this);
						mResultSync = null ;
						mLoadFile = null ;
                    }
                }
				else if (mLoadFile != null && File.Exists(mLoadFile))
				{
					// Macrofile or project
					String file_extension = Path.GetExtension(mLoadFile);
					// An existing file ending in ".hdmacro" (any case) runs as a macro. Every
					// other existing file is opened as a model, and a waiting requester is pulsed
					// at once, because OpenModel has finished when it returns.
					if (StringUtil.EqualsNonCaseSensitive(file_extension, ".hdmacro"))
					{
						macroInterpreter = new MacroInterpreter () ;
						if  ( macroInterpreter != null )
						{
							macroInterpreter.DeleteMacrofileAfterExec = StringUtil.EqualsNonCaseSensitive(mLoadFile, mCheckMacrofile) ;
							macroInterpreter.ResultSync = mResultSync ;
                            
							macroInterpreter.Load(mLoadFile, this);
							mResultSync = null ;
							mLoadFile = null ;
						}
					}
					else
					{
						OpenModel(mLoadFile) ;
						if (mResultSync != null)
						{
							Monitor.Enter(mResultSync) ;
							Monitor.PulseAll(mResultSync) ;
							Monitor.Exit(mResultSync) ;
						}
					}
					
					mResultSync = null ;
					mLoadFile = null ;
				}
				else if (mResultSync != null)
                {
					// This branch covers a waiting requester whose text is neither XML nor an
					// existing file, for example "C:\missing.hdmacro". The requester is pulsed
					// without a result string set here, an "Invalid macro" message is broadcast,
					// and CommandEnded(null) re-enables the UI.
					string filestr = mLoadFile ;
					Monitor.Enter(mResultSync) ;
					Monitor.PulseAll(mResultSync) ;
					Monitor.Exit(mResultSync) ;
                    mResultSync = null ;
					mLoadFile = null ;
					API.TextMessage msg = new API.TextMessage() ;
					msg.Text = "Invalid macro \"" + filestr + "\"" ;
					msg.Severity = API.MsgSeverity.msError ;
					PipeManager.SendBroadcastMessage(msg.ToXML()) ;

					CommandEnded(null) ;
				}
            }

			// a macro file may be created after startup,
			// try to load and proceed it silently
			if (File.Exists(mCheckMacrofile))
			{
				// While the polled file exists it becomes mLoadFile and is started on the next
				// tick; otherwise the timer is enabled again.
				mLoadFile = mCheckMacrofile ;
			}
			else
				mTimer.Enabled = true ;
		}


		/// <summary>
		/// Ends the application from the hidden calculation. It stops listening to the calculator,
		/// cancels and disposes it, hides the tray icon and closes without the closing dialog.
		/// </summary>
		private void CancelHiddenCalcAndExit()
		{
			if (mHiddenCalculator != null)
			{
				mHiddenCalculator.CalculationStatusChanged -= new CalculationStatusChangedHandler(mHiddenCalculator_CalculationStatusChanged);
				mHiddenCalculator.CancelCalculations();
				mHiddenCalculator.Dispose();
			}

			notifyIconHiddenApp.Visible = false;

			CloseFormImmediately();
		}

        /// <summary>
        /// Finds the first dock content named after CalculationOutputAdministrationControl and
        /// cancels its calculations if it is calculating. In every case the form then closes
        /// without the closing dialog.
        /// </summary>
        public void CancelCalcAndExit()
        {
            foreach (IDockContent cnt in mDockPanel.Contents)
            {
                DockContent docked = (DockContent)cnt;
                if (docked is DockContent && ((Control)docked).Name == typeof(CalculationOutputAdministrationControl).ToString())
                {
                    CalculationOutputAdministrationControl calcOutputAdminControl = ControlUtil.GetFirstControlOfType((Control)docked, typeof(CalculationOutputAdministrationControl)) as CalculationOutputAdministrationControl;
                    if (!calcOutputAdminControl.IsCalculating())
                        break;
                    calcOutputAdminControl.CancelCalculationsAndClose();
                    break;
                }
            }
            CloseFormImmediately();
        }

        #endregion

        #region Events

        private void menuItemExit_Click(object obj, EventArgs e)
		{
			CancelHiddenCalcAndExit();
		}

		/// <summary>
		/// Acts only on Error or Ready. When AppGlobals is present, saving depends on savemodelauto
		/// &gt; 0; otherwise it defaults to true. A canceled run is not saved; it notifies
		/// hfconnector if one is set and shows the error box. A failed run with savemodelauto 1
		/// notifies hfconnector and is saved. Either status then ends the application.
		/// </summary>
		private void mHiddenCalculator_CalculationStatusChanged(object pSender, CalculationStatus cs)
		{
			if (cs == CalculationStatus.Error || cs == CalculationStatus.Ready)
			{
				bool saveModel = true ;
				if ( AppGlobals.Instance() != null )
					saveModel = (int)AppGlobals.Instance().GetValue("savemodelauto") > 0;

                if (mHiddenCalculator.Success != CalculationSuccess.Completed &&
                    hfconnector != null)
                {
                    hfconnector.ErrorCalculatingModel(Model);
                }
				
				if (saveModel && mHiddenCalculator.Success != CalculationSuccess.Canceled)
					DoSaveModel();

				if (mHiddenCalculator.Success != CalculationSuccess.Completed)
                    valneVex.Globals.ShowMessageBox("Calculation not completed (here will be more info)", MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);

				CancelHiddenCalcAndExit();
			}
		}

		/// <summary>
		/// Retranslates the form, the parts window, the object panel, and the part message and
		/// calculation output windows. It then rebuilds the background text, because its labels are
		/// translated too.
		/// </summary>
		private void TranslateAll()
		{
            MultiLanguageUtil.TranslateCtrl(this);
            MultiLanguageUtil.TranslateCtrl(mPropertyWindow);
			mObjectPanel.Translate() ;

			foreach( IDockContent cnt in mDockPanel.Contents )
			{
				DockContent docked = (DockContent) cnt ;
				if  ( docked.Name == typeof (PartMessageDataGridView).ToString() || docked.Name == typeof (CalculationOutputAdministrationControl).ToString() )
					MultiLanguageUtil.TranslateCtrl(docked);
			}

			UpdateBackgroundText();
		}

		/// <summary>
		/// Applies one changed setting from AppGlobals to the view. The checks are independent ifs,
		/// so each name is compared against every group. Most names are compared case-sensitively;
		/// the mouse binding names ignore case. Values are cast directly, so every setting named
		/// here must hold a value of the cast type when it changes.
		/// </summary>
		private void globals_FieldChanged(object sender, string name)
		{
			AppGlobals ag = sender as AppGlobals ;
			if  ( null == ag )
				return ;

			// background color & image
			if ( String.Compare(name, "bgllcolor") == 0 ||
				String.Compare(name, "bglrcolor") == 0 ||
				String.Compare(name, "bgulcolor") == 0 ||
				String.Compare(name, "bgurcolor") == 0 )
			{
				// A change to any one corner re-reads all four colours, so the view always
				// receives a full set.
				System.Drawing.Color bgllColor = (System.Drawing.Color)ag.GetValue("bgllcolor");
				System.Drawing.Color bgrlColor = (System.Drawing.Color)ag.GetValue("bglrcolor");
				System.Drawing.Color bgulColor = (System.Drawing.Color)ag.GetValue("bgulcolor");
				System.Drawing.Color bgurColor = (System.Drawing.Color)ag.GetValue("bgurcolor");
				mModelView3d.SetBackgroundColors(bgllColor, bgrlColor, bgulColor, bgurColor);
			}
			if  ( name == "foregrtextcolor" )
			{
				System.Drawing.Color fbcolor = (System.Drawing.Color)ag.GetValue("foregrtextcolor");
				if ( mTextBoxBackground != null )
					mTextBoxBackground.BackColor = fbcolor;
			}
            // A size above 0 shows the text with a font of that size, and 0 hides it. A negative
            // size leaves both visibility and font as they are. The text is rebuilt in every case.
            if (name == "foregrtextsize")
            {
                int size = (int)ag.GetValue("foregrtextsize");
                if (mTextBoxBackground != null)
                {
                    if (size > 0)
                    {
                        mTextBoxBackground.Show();
                        mTextBoxBackground.Font = ObjectCache.GetFont(mTextBoxBackground.Font.FontFamily, (float)size);
                    }
                    if (size == 0)
                    {
                        mTextBoxBackground.Hide();
                    }
                }
                UpdateBackgroundText();
            }
			if  ( name == "selobjcolor" || name == "editobjcolor" )
			{
				System.Drawing.Color selectcolor = (System.Drawing.Color)(ag.GetValue("selobjcolor"));
				System.Drawing.Color editcolor = (System.Drawing.Color)(ag.GetValue("editobjcolor"));

				mModelView3d.SetHighlightColors(selectcolor, editcolor);
			}
			if  ( name == "showforegroundtextinfo" || name == "showforegroundtextmachinename" ||
				name == "showforegroundtextfixturename" || name == "showforegroundtextblankname" ||
				name == "showforegroundtextblankextid" || name == "showforegroundtextblankcharge" || name == "showforegroundtextblankrotation" ||
				name == "showforegroundtextblanktype" || name == "showforegroundtextblankmaterial" || name == "showforegroundtextblankscaling")
				UpdateBackgroundText();
			// The image is dropped when neither file exists, and the alpha image is preferred when
			// it exists. The image is converted to 32-bit ARGB bytes and then disposed; without an
			// image the view gets null data and a 0 x 0 size.
			if ( name == "usebackgroundimage" ||
				name == "backgroundimagetransparency" || 
				name == "backgroundimagesizing" || 
				name == "backgroundimagealignment")
			{
				bool pUseBGImage = (bool)ag.GetValue("usebackgroundimage");
				string bgImagePathname = PathUtil.GetAbsolutePath(@"..\..\config\Images\", Globals.imageBackground);
				string bgAlphaImagePathname = PathUtil.GetAbsolutePath(@"..\..\config\Images\", Globals.imageBackgroundAlpha);
				if (pUseBGImage && !File.Exists(bgImagePathname) && !File.Exists(bgAlphaImagePathname))
				{
					pUseBGImage = false;
				}
				bool pUseBGAlphaImagePath = false;
				if (pUseBGImage && File.Exists(bgAlphaImagePathname))
				{
					pUseBGAlphaImagePath = true;
				}

				double pAlpha = (double)ag.GetValue("backgroundimagetransparency");
				int pps = (int)ag.GetValue("backgroundimagesizing");
				int pAlign  = (int)ag.GetValue("backgroundimagealignment");

				byte[] pData = null;
				Size mSize=new Size ();

				if (pUseBGImage)
				{
					using (Image image = (pUseBGAlphaImagePath ? Image.FromFile(bgAlphaImagePathname, true) : Image.FromFile(bgImagePathname, false)))
					{
                        ConverterUtil.ImageToData(image, PixelFormat.Format32bppArgb, true, out pData);
						mSize = image.Size;
					}
				}
    
				mModelView3d.SetBackgroundImageData (pUseBGImage, pAlpha, pps, pAlign, ref pData, mSize.Width, mSize.Height);
			}
			// Switches the default language and the dictionary, reapplies the overlay id, and then
			// retranslates everything shown.
			if ( name == "language" )
			{
				string language = ag.GetValue("language") as string;
				if ( language != null )
				{
					LocString.SetDefaultLanguage(language);	
					String langPath = System.IO.Path.Combine ( System.Windows.Forms.Application.ExecutablePath, @"..\..\config\Language\" ) ;
					MultiLanguageUtil.SetLanguage(langPath, "language.loc", language);
					
					if (AppGlobals.Instance() != null && AppGlobals.Instance().OverlayId() != null)
						LocString.SetOverlayId(AppGlobals.Instance().OverlayId());

					TranslateAll();
				}
			}
			if  ( name == "nrundosteps" )
			{
				int nrundosteps = (int)ag.GetValue("nrundosteps");
				if (Model != null)
				{
					UndoManager um = Model.GetUndoManager();
					if (um != null)
						um.MaxNumberOfUndoSteps = (uint)nrundosteps;
				}
			}
			// The value 0 makes a forward wheel turn zoom out; any other value clears that flag.
			if (StringUtil.EqualsNonCaseSensitive( name, "zoomMouseKeyBindings" ))
			{
				int zoom = (int)ag.GetValue("zoomMouseKeyBindings");
                if (zoom == 0) // case mousewheel up/down (= mousewheel left/right)
				{
					mModelView3d.MouseWheelForwardZoomOut = true;
				}
				else	// case mouse right (= mouse left)
				{
					mModelView3d.MouseWheelForwardZoomOut = false;
				}
			}
			// Rotate and pan may not share a binding. On a clash the message is shown and rotate
			// is set to 0, or to 1 when pan is 0. The view's binding is not changed in this pass.
			if (StringUtil.EqualsNonCaseSensitive( name, "rotateMouseKeyBindings" ))
			{
				int Newone = (int)ag.GetValue("rotateMouseKeyBindings");
				int other  = (int)ag.GetValue("panMouseKeyBindings");
				if (Newone == other)
				{
					valneVex.Globals.ShowMessageBox( MultiLanguageUtil.TranslateStringID("Setup_MouseKeyBindings_CannotSet", "Cannot set mouse/keyboard binding, because it is already in use"), MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
					if (other != 0) ag.SetValue("rotateMouseKeyBindings", 0);
					else if (other != 1) ag.SetValue("rotateMouseKeyBindings", 1);
					else if (other != 2) ag.SetValue("rotateMouseKeyBindings", 2);
					else if (other != 3) ag.SetValue("rotateMouseKeyBindings", 3);
					else ag.SetValue("rotateMouseKeyBindings", 4);
				}
				else
				{
                    mModelView3d.RotateMouseKeyBinding = new OpenGLHandler.MouseKeyBinding(Newone);
				}
			}
			// Mirror of the rotate case: a clash sets pan to 0, or to 1 when rotate is 0.
			if (StringUtil.EqualsNonCaseSensitive( name, "panMouseKeyBindings" ))
			{
				int Newone = (int)ag.GetValue("panMouseKeyBindings");
				int other  = (int)ag.GetValue("rotateMouseKeyBindings");
				if (Newone == other)
				{
					valneVex.Globals.ShowMessageBox( MultiLanguageUtil.TranslateStringID("Setup_MouseKeyBindings_CannotSet", "Cannot set mouse/keyboard binding, because it is already in use"), MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
					if (other != 0) ag.SetValue("panMouseKeyBindings", 0);
					else if (other != 1) ag.SetValue("panMouseKeyBindings", 1);
					else if (other != 2) ag.SetValue("panMouseKeyBindings", 2);
					else if (other != 3) ag.SetValue("panMouseKeyBindings", 3);
					else ag.SetValue("panMouseKeyBindings", 4);
				}
				else
				{
                    mModelView3d.PanMouseKeyBinding = new OpenGLHandler.MouseKeyBinding(Newone);
				}
			}
			// The new sample count is set first, and then the frame buffer is rebuilt so that the
			// count takes effect.
			if( name == "renderingmultisamples" )
			{
                mModelView3d.Handler.GrControl.MultisamplingValue =
					(int) ag.GetValue(name);
				mModelView3d.Handler.GrControl.RefreshFBOWithMultiSampling();
			}
			// Reuses the fixture-changed response, with the current fixture or null, to refresh
			// the development view.
			if( name == "usedevview" )
			{
				// triggered EventResponses to refresh of development view
				EventResponses.FixtureChanged((Model != null && Model.GetFixture() != null) ? Model.GetFixture() : null);
			}
		}

        #endregion

        #region mainevents
        /// <summary>
        /// Wires the view's context menu and drop events, the object panel's context menu, and a
        /// repaint hook that updates the view-vector label. Called once, from
        /// InitializeAfterCreate.
        /// </summary>
        private void InitializeExtOperationEvents()
		{
			if (mModelView3d != null)
			{
				mModelView3d.ShowSelectionContextMenuEvent += new ModelView3D.ShowSelectionContextMenu(ShowSelectionContextMenu);
				mModelView3d.ObjectDroppedEvent +=new ModelView3D.ObjectDropped(ObjectDropped);
			}

			if (mObjectPanel != null)
			{
				mObjectPanel.ShowPartListContextMenuEvent += new ObjectPanel.ShowPartListContextMenu(ShowPartListContextMenu);
			}

			if (valneVex.Globals.GetCommandContext().Handler != null && valneVex.Globals.GetCommandContext().Handler.GrControl != null)
				valneVex.Globals.GetCommandContext().Handler.GrControl.Paint += new PaintEventHandler( GrControl_Paint );

		}

		private void GrControl_Paint( object sender, PaintEventArgs e )
		{
			UpdateViewVectorInfo();
		}

		/// <summary>
		/// Casts a view ray at screen point (0, 0), turns its direction into insert-direction
		/// angles and shows them. This runs only when a scene exists and the label is visible.
		/// </summary>
		public void UpdateViewVectorInfo()
		{
			if ( valneVex.Globals.GetCommandContext().Scene != null && InformationViewVectorLabel != null && InformationViewVectorLabel.Visible)
			{
				Vector3d viewVector = null;
				Point3d  viewLoc    = null;
				valneVex.Globals.GetCommandContext().Scene.GetViewRayAt(0, 0, out viewLoc, out viewVector);

				// calc backward projection - from view vector to insert dir
				Vector3d  insertDir   = GeometricUtilities.CalculateInsertDirAnglesAroundAxis (viewVector);

				string infoText = GeometricUtilities.GetShortFormattedInsertDirAngleInfo(insertDir);

				InformationViewVectorLabel.Text = infoText ;
			}
		}

		/// <summary>
		/// Subscribes to the add and remove events of the current Model. It is called again after
		/// each model swap, so the new model is covered too.
		/// </summary>
		public void InitializeGraphicsEvents()
		{
			Model.ObjectRemoved +=new ObjectRemovedHandler(DomainModel_OnObjectRemoved);
			Model.ObjectAdded +=new ObjectAddedHandler(DomainModel_OnObjectAdded);
		}

		
		#endregion

		#region operation window

		/// <summary>
		/// Handler for the command handler's running event. Commands with DirectExec are ignored.
		/// Other commands take focus and disable the main menu. When no operation window is
		/// showing, selection and part info editing are also blocked if the command cannot change
		/// the selection.
		/// </summary>
		private void CommandStarted(Command cmd)
		{
			// Check, if cmd is null or executed directly
			if ( null == cmd || cmd.DirectExec )
				return ;

			ForceFocus( true ) ;

			if ( HyperDentMainMenuStrip != null && HyperDentMainMenuStrip.Enabled )
				HyperDentMainMenuStrip.Enabled = false;

			if ( !OperationWindowShowing() )
			{
				bool disableSelection = !( cmd.CanSelectionBeChanged ) ;

				OperationWindowDisableSelect(disableSelection);
				OperationWindowDisablePartInfoEdit(disableSelection);
				
				if (uiToolBuilder != null)
					uiToolBuilder.CommandStarted(cmd);
			}
		}

		/// <summary>
		/// Re-enables the UI as after a command. It drops the interpreter only when no commands are
		/// pending and it may continue; otherwise the timer keeps resuming it.
		/// </summary>
		public void MacroEnded()
		{
			CommandEnded ( null ) ;

			if ( macroInterpreter != null && !macroInterpreter.CommandsPending && macroInterpreter.ContinueExecution )
				macroInterpreter = null ;
		}

		/// <summary>
		/// Handler for the command idle event, also called directly with null. It acts only when
		/// the operation window is neither showing nor open and no command is current. It then
		/// releases focus, lets the model do idle work, re-enables the timer, lets a paused macro
		/// continue, enables the menu and selection, and informs the tool builder and the load
		/// wizard.
		/// </summary>
		private void CommandEnded(Command cmd)
		{
			if (!OperationWindowShowing() && mOperationWindow.IsClosed && CommandHandler.GetInstance() != null && CommandHandler.GetInstance().CurrentCommand == null)
			{
				ForceFocus( false ) ;
                Model.IdleProcessing();

				if (mTimer != null)
					mTimer.Enabled = true ;

				if ( macroInterpreter != null )
					macroInterpreter.ContinueExecution = true ;

				if (mOperationWindow.IsClosed || CommandHandler.GetInstance() == null || CommandHandler.GetInstance().CurrentCommand == null)
				{
					if ( HyperDentMainMenuStrip != null && !HyperDentMainMenuStrip.Enabled )
						HyperDentMainMenuStrip.Enabled = true;
				}

				if (mOperationWindow.IsClosed)
				{
					if (CommandHandler.GetInstance() == null || CommandHandler.GetInstance().CurrentCommand == null)
					{
						OperationWindowDisableSelect(false);
						OperationWindowDisablePartInfoEdit(false);
					}

					if (uiToolBuilder != null)
						uiToolBuilder.CommandEnded();
				}

				if ( LoadObjectWizard != null )
					LoadObjectWizard.CommandEnded(cmd, mOperationWindow.LastoperationPanelType);
			}
		}
		public override bool OperationWindowShowing()
		{
			return (mOperationWindow != null && mOperationWindow.Visible);
		}

		#endregion

		#region fmHyperDentForm_Load
		/// <summary>
		/// Load handler; nothing runs when a hidden calculator exists. The order matters:
		/// InitializeAfterCreate wires events and reads display settings, InitializeDocking
		/// restores layouts, and InitializeDrawing re-enables painting and ends the splash screen.
		/// After that, tooltips, the status bar and the wait cursor are set up, and double
		/// buffering is turned on last.
		/// </summary>
		private void fmHyperDentForm_Load(object sender, System.EventArgs e)
		{
			if  ( null != mHiddenCalculator )
				return ;

			Logger myLogger = new Logger("fmHyperDent.fmHyperDentForm.fmHyperDentForm_Load") ;
			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - Starting fmhyperDentForm_Load", "fmHyperDentForm.cs", 1490, "fmHyperDent.fmHyperDentForm.fmHyperDentForm_Load()" ) ;

			InitializeAfterCreate() ;				
			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - InitializeAfterCreate done", "fmHyperDentForm.cs", 1492, "fmHyperDent.fmHyperDentForm.fmHyperDentForm_Load()" ) ;
				
			InitializeDocking();				
			InitializeDrawing();

			if ( mModelView3d != null && mModelView3d.Handler != null )
			{
				mModelView3d.Handler.ToolTipHandler = new DentalToolTipHandler(mModelView3d.Handler.GrControl);
				UpdateViewVectorInfo();
			}

			ResizeStatusbar();

			// load wait cursor
			AutoWaitCursor.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// The wait cursor appears only after 600 ms of blocking.
			AutoWaitCursor.Delay = new TimeSpan(0, 0, 0, 0, 600);
			AutoWaitCursor.MainWindowHandle = Handle;
			AutoWaitCursor.Start();
				
			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - AutoWaitCursor handled", "fmHyperDentForm.cs", 1514, "fmHyperDent.fmHyperDentForm.fmHyperDentForm_Load()" ) ;

			// activate double buffering, but wait until mainForm is shown, because
			// the messageInfo dialog causes many errors, if form has been shown once
			this.DoubleBuffered = true;
			
			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - DoubleBuffered set to true", "fmHyperDentForm.cs", 1518, "fmHyperDent.fmHyperDentForm.fmHyperDentForm_Load()" ) ;
		}

		/// <summary>
		/// Hooks command and operation window events and applies the stored display settings to the
		/// view. Missing or wrongly typed colour and image values fall back to defaults here; the
		/// undo and mouse settings are cast directly. Any exception shows a message and closes the
		/// form at once.
		/// </summary>
		private void InitializeAfterCreate()
		{
			try
			{
				// Load displayed project data and set fixture
				if  ( null != mHiddenCalculator )
					return ;

				if ( CommandHandler.GetInstance() != null )
				{
					CommandHandler.GetInstance().CommandRunningEvent += new CommandHandler.CommandRunning(CommandStarted);
					CommandHandler.GetInstance().CommandIdleEvent += new CommandHandler.CommandIdle(CommandEnded);
				}

				InitializeExtOperationEvents() ;
				mObjectPanel.ModelView = mModelView3d;
				mObjectPanel.Selection = mSelection;
				
				ShowOperation.ShowOperationWindowEvent += new ShowOperation.ShowOperationWindowHandler(ShowOperationWindow);
				ShowOperation.ChangeOperationWindowEvent += new ShowOperation.ChangeOperationWindowHandler(ChangeOperationWindow);

				if ( mStatusStrip != null && mStatusStrip.GetType() == typeof(ToolBars.HyperDentStatusStrip) )
				{
					(mStatusStrip as ToolBars.HyperDentStatusStrip).Model = Model ;
				}

				if ( mRightAlignTopToolStrip != null && mRightAlignTopToolStrip.GetType() == typeof(ToolBars.HyperDentRightAlignToolStrip) )
				{
					(mRightAlignTopToolStrip as ToolBars.HyperDentRightAlignToolStrip).Model = Model ;
				}

				// The lower-left corner defaults to gray 140. The other three corners copy the
				// resolved lower-left colour, so storing only bgllcolor gives a uniform
				// background.
				Color bgllcolor = System.Drawing.Color.FromArgb(140, 140, 140);
				object val = AppGlobals.Instance().GetValue("bgllcolor");
				if (val is Color)
					bgllcolor = (Color)val;

				Color bgrlcolor = bgllcolor;
				val = AppGlobals.Instance().GetValue("bglrcolor");
				if (val is Color)
					bgrlcolor = (Color)val;

				Color bgurcolor = bgllcolor;
				val = AppGlobals.Instance().GetValue("bgurcolor");
				if (val is Color)
					bgurcolor = (Color)val;

				Color bgulcolor = bgllcolor;
				val = AppGlobals.Instance().GetValue("bgulcolor");
				if (val is Color)
					bgulcolor = (Color)val;

				mModelView3d.SetBackgroundColors(bgllcolor, bgrlcolor, bgulcolor, bgurcolor);
				string bgImagePathname = PathUtil.GetAbsolutePath(@"..\..\config\Images\", Globals.imageBackground);
				string bgAlphaImagePathname = PathUtil.GetAbsolutePath(@"..\..\config\Images\", Globals.imageBackgroundAlpha);
				bool pUseBGImage = false;
				if (AppGlobals.Instance().GetValue("usebackgroundimage") != null)
					pUseBGImage = (bool)AppGlobals.Instance().GetValue("usebackgroundimage");
				if (pUseBGImage && !File.Exists(bgImagePathname) && !File.Exists(bgAlphaImagePathname))
				{
					pUseBGImage = false;
				}
				bool pUseBGAlphaImagePath = false;
				if (pUseBGImage && File.Exists(bgAlphaImagePathname))
				{
					pUseBGAlphaImagePath = true;
				}
				double pAlpha = 0;
				if (AppGlobals.Instance().GetValue("backgroundimagetransparency") != null)
					pAlpha = (double)AppGlobals.Instance().GetValue("backgroundimagetransparency");
				int pps = 0;
				if (AppGlobals.Instance().GetValue("backgroundimagesizing") != null)
					pps = (int)AppGlobals.Instance().GetValue("backgroundimagesizing");
				int pAlign  = 0;
				if (AppGlobals.Instance().GetValue("backgroundimagealignment") != null)
					pAlign = (int)AppGlobals.Instance().GetValue("backgroundimagealignment");

				byte[] pData = null;
				Size mSize=new Size ();

				if (pUseBGImage)
				{
					using (Image image = (pUseBGAlphaImagePath ? Image.FromFile(bgAlphaImagePathname, true) : Image.FromFile(bgImagePathname, false)))
					{
						ConverterUtil.ImageToData(image, PixelFormat.Format32bppArgb, true, out pData);
                        mSize = image.Size;
                    }
				}

				mModelView3d.SetBackgroundImageData (pUseBGImage, pAlpha, pps, pAlign, ref pData, mSize.Width, mSize.Height);

				// Highlight colours used when the selobjcolor and editobjcolor settings are
				// missing or are not colours.
				Color selectColor = System.Drawing.Color.FromArgb(255, 255, 0);
				Color editColor = System.Drawing.Color.FromArgb(255, 220, 0);
				val = AppGlobals.Instance().GetValue("selobjcolor");
				if (val is Color)
					selectColor = (Color)val;
				val = AppGlobals.Instance().GetValue("editobjcolor");
				if (val is Color)
					editColor = (Color)val;

				mModelView3d.SetHighlightColors(selectColor, editColor);

				Color fontColor = System.Drawing.Color.FromArgb(0, 0, 0);
				val = AppGlobals.Instance().GetValue("foregrtextcolor");
				if (val != null && val is Color)
					fontColor = (Color)val;

				if ( mTextBoxBackground != null )
					mTextBoxBackground.BackColor = fontColor;

				// The undo limit is cast without a null check, unlike the colour values above.
				int nrundosteps = (int)AppGlobals.Instance().GetValue("nrundosteps");
				if (Model != null)
				{
					UndoManager um = Model.GetUndoManager();
					if (um != null)
						um.MaxNumberOfUndoSteps = (uint)nrundosteps;
				}

				int mouseoption = (int)AppGlobals.Instance().GetValue("zoomMouseKeyBindings");
				if (mouseoption == 0)
				{
					mModelView3d.MouseWheelForwardZoomOut = true;
				}
				else
				{
					mModelView3d.MouseWheelForwardZoomOut = false;
				}

				// Pan and rotate are applied here without the clash check that
				// globals_FieldChanged makes.
				mouseoption = (int)AppGlobals.Instance().GetValue("panMouseKeyBindings");
				mModelView3d.PanMouseKeyBinding = new OpenGLHandler.MouseKeyBinding(mouseoption);
				mouseoption = (int)AppGlobals.Instance().GetValue("rotateMouseKeyBindings");
				mModelView3d.RotateMouseKeyBinding = new OpenGLHandler.MouseKeyBinding(mouseoption);

				mPropertyWindow.TabText = MultiLanguageUtil.TranslateStringID("Milling_Parts", "Parts");
				mPropertyWindow.Tag = "Milling_Parts";
				
				valneVex.Globals.SetFormIcon(mPropertyWindow, "dock_PartBrowser.bmp");

				TranslateAll();
			}
			catch ( Exception exception )
			{
				// the language settings do not seem to be complete
				LocString title2 = new LocString ( "Form_HyperDent_Settings_Error", String.Format("An error occurred during system check: '{0}'", exception.Message) ) ;
				title2.InsertParameter ( "p1", exception.Message ) ;
				LocString errorString2 = new LocString ( "Msg_Title_Error", "Error" ) ;
				valneVex.Globals.ShowMessageBox ( title2.GetString (), errorString2.GetString (), InformationBoxButtons.OK, InformationBoxIcon.Error ) ;
				
				CloseFormImmediately() ;
			}			
		}

		/// <summary>
		/// The tool strip layout is restored only when the window is not minimized, and
		/// mFormWasShown records that this happened. The dock panel proportions and the parts
		/// window are restored in every case.
		/// </summary>
		private void InitializeDocking()
		{
			Logger myLogger = new Logger("fmHyperDent.fmHyperDentForm.InitializeDocking") ;
			
			if (WindowState != FormWindowState.Minimized)
			{
				mFormWasShown = true ;
				Globals.InitToolStripDocking(this.toolStripContainerInterfaceBase);
				
				myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - InitToolStripDocking done", "fmHyperDentForm.cs", 1669, "fmHyperDent.fmHyperDentForm.InitializeDocking()" ) ;
			}

			Globals.InitDockPanelDockingPortions(mDockPanel);
			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - InitDockPanelDockingPortions done", "fmHyperDentForm.cs", 1672, "fmHyperDent.fmHyperDentForm.InitializeDocking()" ) ;

			Globals.InitDockContentDocking("objectPanelDockContent", mPropertyWindow, mDockPanel);
			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - InitDockContentDocking done", "fmHyperDentForm.cs", 1674, "fmHyperDent.fmHyperDentForm.InitializeDocking()" ) ;
		}

		/// <summary>
		/// Final stage of loading, in this order: info box owners, the part message window, tool
		/// builder bindings, painting switched back on, refresh, splash end and activation, zoom to
		/// the fixture, and then the path, settings and license checks. Those checks may show
		/// message boxes over the now visible window.
		/// </summary>
		private void InitializeDrawing()
		{
            Logger myLogger = new Logger ( "fmHyperDent.fmHyperDentForm.InitializeDrawing" ) ;

            // prepare info messages - the owner of the dialog is this form
            ParentHelperInfoBox.ParentInfoBoxEvent += new ParentHelperInfoBox.ParentInfoBoxEventHandler(GetControls);
            ParentHelperInfoBox.ParentFormInfoBoxEvent += new ParentHelperInfoBox.ParentFormInfoBoxEventHandler(GetParentForm);

			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - ParentHelperInfoBox initialized", "fmHyperDentForm.cs", 1683, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;

			// Runs the ShowPartMessages command once through the command handler.
			if ( CommandHandler.GetInstance() != null )
			{
				ShowPartMessages	showPartMessages	 = new ShowPartMessages();
				if  ( showPartMessages != null )
					CommandHandler.GetInstance().CommandExe(showPartMessages);
					
				myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - ShowPartMessages done", "fmHyperDentForm.cs", 1688, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;
			}

			if (ObjectPanel != null)
				ObjectPanel.UpdateSelectedObjectInfo();

			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - ObjectPanel.UpdateSelectedObjectInfo done", "fmHyperDentForm.cs", 1692, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;
			
			if (uiToolBuilder != null && mSelection != null)
				uiToolBuilder.Selection = mSelection;

			if (uiToolBuilder != null && mModel != null)
				uiToolBuilder.Model = mModel;
			
			// Turn on the redrawing again
			SendMessage(this.Handle, WM_SETREDRAW, true, 0);
			// Painting suppressed in InitializeUIComponent is allowed again for the same windows,
			// and for the object panel as well.
			if (mDockPanel != null)
				SendMessage(this.mDockPanel.Handle, WM_SETREDRAW, true, 0);
			if (mObjectPanel != null)
				SendMessage(this.mObjectPanel.Handle, WM_SETREDRAW, true, 0);
			if (mPropertyWindow != null)
				SendMessage(this.mPropertyWindow.Handle, WM_SETREDRAW, true, 0);
			if (toolStripContainerInterfaceBase != null)
				SendMessage(this.toolStripContainerInterfaceBase.Handle, WM_SETREDRAW, true, 0);
			
			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - Redraw messages sent", "fmHyperDentForm.cs", 1710, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;

			// In a minimized start, the OpenGL handler is started by this call with the view's
			// graphics control.
			if (WindowState == FormWindowState.Minimized && mModelView3d != null && mModelView3d.Handler != null)
				mModelView3d.Handler.OpenGLStarted(mModelView3d.Handler.GrControl);

			this.Refresh();
			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - Refresh done", "fmHyperDentForm.cs", 1721, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;

			SplashScreen.EndSplashScreen( 0, this ) ;
			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - Splash ended", "fmHyperDentForm.cs", 1727, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;
			
			SetForegroundWindow ( this.Handle ) ;
			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - Foreground window set to this", "fmHyperDentForm.cs", 1729, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;

			Activate();
			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - Activate done", "fmHyperDentForm.cs", 1731, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;

			Fixture fix = ( Model != null ) ? Model.GetFixture() : null ;
            if ( mModelView3d == null )
				myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - mModelView3d==null", "fmHyperDentForm.cs", 1736, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;
			if ( mModelView3d.Handler == null )
				myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - mModelView3d.Handler==null", "fmHyperDentForm.cs", 1738, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;
			if ( mModelView3d.Handler.Scene == null )
				myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - mModelView3d.Handler.Scene==null", "fmHyperDentForm.cs", 1740, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;
                
			// The camera zooms to show everything only when the model has a fixture.
			if (fix != null && mModelView3d != null && mModelView3d.Handler != null && mModelView3d.Handler.Scene != null)
			{
				mModelView3d.Handler.Scene.ZoomAll();
			}

			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - Fixture handled", "fmHyperDentForm.cs", 1743, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;

			// Check, if all necessary directories exist. because system files
			// can be deleted by accident, check the availability of directories
			// every time this form is loaded, they have to be set in configuration.db
			CheckSystemPaths () ;

			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - CheckSystemPaths done", "fmHyperDentForm.cs", 1746, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;
			
			// Check all necessary, application wide settings. They are necessary for
			// proper working of the application and they have to be set before
			// users can work in it.
			CheckSystemSettings () ;

			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - CheckSystemSettings done", "fmHyperDentForm.cs", 1748, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;

			// Check for license warnings
			LocString  licenseWarningMessageBoxText = hyperDENT.clWarning();
			// A non-null LocString from hyperDENT.clWarning is shown as a warning box.
			if  ( licenseWarningMessageBoxText != null )
				valneVex.Globals.ShowMessageBox(licenseWarningMessageBoxText.GetString(), MultiLanguageUtil.TranslateStringID("Msg_Title_Warning", "Warning"), InformationBoxButtons.OK, InformationBoxIcon.Warning);


			if ( mStatusStrip != null && mStatusStrip.GetType().Equals(typeof(InterfaceBaseStatusStrip)) )
				(mStatusStrip as InterfaceBaseStatusStrip).StatusStrip.SendToBack () ;

			myLogger.Log_Trace ( "fmHyperDentForm_Load(...) - mStatusStrip handled", "fmHyperDentForm.cs", 1757, "fmHyperDent.fmHyperDentForm.InitializeDrawing()" ) ;
		}
		
		/// <summary>
		/// Tests five directory settings and lists each missing one on its own line in a single
		/// warning. A null setting passes null to Directory.Exists, which returns false, so it is
		/// listed with an empty path. An exception only shows a message, and the form stays open.
		/// </summary>
		private void CheckSystemPaths()
		{
			try
			{
				Sylenix.Dental.Properties ag = AppGlobals.Instance() ;

				if (ag != null)
				{
					string path;

					string notExisting = "" ;
					bool missing = false ;

					path = (string) ag.GetValue("configdbpath");
					if  ( !System.IO.Directory.Exists ( path ) )
					{
						notExisting += MultiLanguageUtil.TranslateStringID ( "Setup_dbpath", "Database directory" ) + ": " + path + "\n" ;
						missing = true ;
					}
					path = (string) ag.GetValue("fixturespath");
					if  ( !System.IO.Directory.Exists ( path ) )
					{
						notExisting += MultiLanguageUtil.TranslateStringID ( "Setup_fixturespath", "Fixtures directory" ) + ": " + path + "\n" ;
						missing = true ;
					}
					path = (string) ag.GetValue("cycledirectory");
					if  ( !System.IO.Directory.Exists ( path ) )
					{
						notExisting += MultiLanguageUtil.TranslateStringID ( "Setup_cycledir", "Cycle directory" ) + ": " + path + "\n" ;
						missing = true ;
					}
					path = (string) ag.GetValue("cyclelocalizationdirectory");
					if  ( !System.IO.Directory.Exists ( path ) )
					{
						notExisting += MultiLanguageUtil.TranslateStringID ( "Setup_cyclelocdir", "Cycle localization directory" ) + ": " + path + "\n" ;
						missing = true ;
					}
					path = (string) ag.GetValue("calculationpath");
					if  ( !System.IO.Directory.Exists ( path ) )
					{
						notExisting += MultiLanguageUtil.TranslateStringID ( "Setup_calcpath", "Calculation/Output directory" ) + ": " + path + "\n" ;
						missing = true ;
					}

					if  ( missing )
					{
						string errText ;
						errText = MultiLanguageUtil.TranslateStringID ( "Form_HyperDent_Paths_Missing1", "Some essential system paths are missing. These are:" ) + "\n\n" + notExisting ;
						errText += "\n" + MultiLanguageUtil.TranslateStringID("Form_HyperDent_Paths_Missing2", "Please contact support.") ;
                        
						valneVex.Globals.ShowMessageBox(errText, MultiLanguageUtil.TranslateStringID("Msg_Title_Warning", "Warning"), InformationBoxButtons.OK, InformationBoxIcon.Warning);
					}
				}
			}
			catch (Exception exception)
			{
				// the language settings do not seem to be complete
				LocString title2 = new LocString ( "Form_HyperDent_Settings_Error", String.Format("An error occurred during system check: '{0}'", exception.Message) ) ;
				title2.InsertParameter ( "p1", exception.Message ) ;
				LocString errorString2 = new LocString ( "Msg_Title_Error", "Error" ) ;
				valneVex.Globals.ShowMessageBox ( title2.GetString (), errorString2.GetString (), InformationBoxButtons.OK, InformationBoxIcon.Error ) ;
			}
		}

		/// <summary>
		/// Creates and saves a default colour set when none exists. It then lists missing
		/// materials, blank geometries, blank types, tool holders, tools and machines in one
		/// warning, skipping the model-based checks while mModel is null. Unlike CheckSystemPaths,
		/// an exception here closes the form.
		/// </summary>
		private void CheckSystemSettings()
		{
			try
			{
				// Colors
				ColorSet colors = new ColorSet();
				Sylenix.Dental.Color[] colColors = colors.GetAll(mModel);
				if ((colColors == null || colColors.Length == 0))
				{
					colors.CreateDefaultColorSet();
					try
					{
						colors.SaveAll();
					}
					catch (Exception dbe)
					{
						valneVex.Globals.ShowMessageBox(dbe.Message, MultiLanguageUtil.TranslateStringID("Msg_Title_Error", "Error"), InformationBoxButtons.OK, InformationBoxIcon.Error);
					}
				}

				// Material
				string errText;
				// One slot per missing item, using indices 0 to 5. Unused slots stay null and are
				// left out of the message.
				String[] notExisting = new String[7] ;
				bool missing = false ;

				MaterialSet materialSet = new MaterialSet();
				if ( materialSet.GetAll().Length == 0 )
				{
					notExisting[0] = "- " + MultiLanguageUtil.TranslateStringID ( "General_Material", "Material" ) ;
					missing = true ;
				}

				BlankGeometrySet geoSet = new BlankGeometrySet() ;
				if ( mModel != null && geoSet.GetAll(mModel).Length == 0 )
				{
					notExisting[1] = "- " + MultiLanguageUtil.TranslateStringID ( "Milling_BlankGeo", "Blank geometry" ) ;
					missing = true ;
				}

				BlankTypeSet typeSet = new BlankTypeSet() ;
				if ( mModel != null && typeSet.GetAll(mModel).Length == 0 )
				{
					notExisting[2] = "- " + MultiLanguageUtil.TranslateStringID ( "Milling_BlankType", "Blank type" ) ;
					missing = true ;
				}

				ToolHolderSet holderSet = new ToolHolderSet() ;
				if ( mModel != null && holderSet.GetAll(mModel).Length == 0 )
				{
					notExisting[3] = "- " + MultiLanguageUtil.TranslateStringID ( "Milling_ToolHolder", "Tool holder" ) ;
					missing = true ;
				}

				ToolSet toolSet = new ToolSet() ;
				if ( mModel != null && toolSet.GetAll(mModel).Length == 0 )
				{
					notExisting[4] = "- " + MultiLanguageUtil.TranslateStringID ( "Milling_Tool", "Tool" ) ;
					missing = true ;
				}
				
				if ( MachinetoolSet.GetMachinetools().Length == 0)
				{
					notExisting[5] = "- " + MultiLanguageUtil.TranslateStringID ( "Milling_Machine", "Machine" ) ;
					missing = true ;
				}

				// check, if decryption of DB (Mill Strategies) is required
				MillStrategyProfileSet.TryDecryptDatabase() ;

				if ( missing )
				{
					errText = MultiLanguageUtil.TranslateStringID ( "Form_HyperDent_Settings_Missing1", "Some essential system settings are missing. These are:" ) + "\n\n" ;
					foreach ( string nesting in notExisting ) 
						if ( "" != nesting && null != nesting)
							errText = errText + nesting + "\n" ;
					errText = errText + "\n" + MultiLanguageUtil.TranslateStringID("Form_HyperDent_Settings_Missing2", "Please add the missing settings under the Settings menu.") ;
					
					valneVex.Globals.ShowMessageBox(errText, MultiLanguageUtil.TranslateStringID("Msg_Title_Warning", "Warning"), InformationBoxButtons.OK, InformationBoxIcon.Warning);
				}
			}
			catch (Exception exception)
			{
				// the language settings do not seem to be complete
				LocString title2 = new LocString ( "Form_HyperDent_Settings_Error", String.Format("An error occurred during system check: '{0}'", exception.Message) ) ;
				title2.InsertParameter ( "p1", exception.Message ) ;
				LocString errorString2 = new LocString ( "Msg_Title_Error", "Error" ) ;
				valneVex.Globals.ShowMessageBox ( title2.GetString (), errorString2.GetString (), InformationBoxButtons.OK, InformationBoxIcon.Error ) ;

				CloseFormImmediately () ;
			}			
		}
		#endregion

		#region fmHyperDentForm_Background Text
		/// <summary>
		/// Builds the lines of the background text from the current model and the show... settings;
		/// a setting that is null counts as shown. " " entries mark blank separator lines and are
		/// thinned out at the end. With no model, the shown text is left unchanged.
		/// </summary>
		public void UpdateBackgroundText()
		{

			if (Model == null)
				return;

			List<string>  bgtexts = new List<string>();

			bool lsenabled;
            StringBuilder projectType;

			if ( ((Sylenix.Dental.Properties) AppGlobals.Instance()).GetValue("showforegroundtextinfo") == null ||
				(bool) AppGlobals.Instance().GetValue("showforegroundtextinfo") )
			{

				// A missing ls_laserSinteringEnabled setting counts as enabled.
				lsenabled=AppGlobals.Instance().GetValue("ls_laserSinteringEnabled")==null || 
                    (bool)AppGlobals.Instance().GetValue("ls_laserSinteringEnabled");

				if (lsenabled&&
					(AppGlobals.Instance().GetValue("showforegroundprojecttypeinfo") == null ||
					 (bool) AppGlobals.Instance().GetValue("showforegroundprojecttypeinfo") ))
				{
                    projectType=new StringBuilder();
                    projectType.Append(MultiLanguageUtil.TranslateStringID("General_ProjectType", "Project type"));
                    projectType.Append(": ");

					if (Model.GetProjectType() == ProjectType.ptHybrid)
                        projectType.Append(MultiLanguageUtil.TranslateStringID("General_Hybrid", "Hybrid"));
					else
						if (Model.GetProjectType() == ProjectType.ptLaserSintering)
                            projectType.Append(MultiLanguageUtil.TranslateStringID("General_LaserSintering", "Laser sintering"));
					else
                            projectType.Append(MultiLanguageUtil.TranslateStringID("General_Milling", "Milling"));

                    bgtexts.Add(projectType.ToString());
                    bgtexts.Add(" ");

					LSMachine lsm = Model.GetLSMachine();
					if  ( lsm != null )
					    bgtexts.Add(MultiLanguageUtil.TranslateStringID("LaserSintering_LSMachine", "Laser sintering machine")+": "+lsm.Name);
				}

				// Milling projects, and any project while laser sintering is disabled, get
				// machine, fixture and blank details. Other project types get material, machine
				// and fixture.
				if (!lsenabled || Model.GetProjectType() == ProjectType.ptMilling)
				{
					if (AppGlobals.Instance().GetValue("showforegroundtextmachinename") == null ||
						(bool) AppGlobals.Instance().GetValue("showforegroundtextmachinename") )
					{
						Machinetool m = Model.GetMachinetool();
						if  ( m != null )
							bgtexts.Add(MultiLanguageUtil.TranslateStringID("Milling_Machine", "Machine")+": "+m.Name);
					}
					if (AppGlobals.Instance().GetValue("showforegroundtextfixturename") == null ||
						(bool) AppGlobals.Instance().GetValue("showforegroundtextfixturename") )
					{
						Fixture f = Model.GetFixture();
						if  ( f != null )
							bgtexts.Add(MultiLanguageUtil.TranslateStringID("Milling_Fixture", "Fixture")+": "+f.PrintName);
					}

					Blank b = Model.GetBlank();
					if (b != null)
					{
						bgtexts.Add(" ");
						if (AppGlobals.Instance().GetValue("showforegroundtextblankname") == null ||
							(bool) AppGlobals.Instance().GetValue("showforegroundtextblankname") )
							bgtexts.Add(MultiLanguageUtil.TranslateStringID("Form_Settings_Blank_Name", "Blank name")+": "+b.Name);
						
						if (AppGlobals.Instance().GetValue("showforegroundtextblankextid") == null ||
							(bool) AppGlobals.Instance().GetValue("showforegroundtextblankextid") )
						{
							if (b.ExternalID != "")
								bgtexts.Add(MultiLanguageUtil.TranslateStringID("General_ExternalID", "External ID")+": "+b.ExternalID);
						}

						if (AppGlobals.Instance().GetValue("showforegroundtextblankcharge") == null ||
							(bool) AppGlobals.Instance().GetValue("showforegroundtextblankcharge") )
						{
							if (b.Charge != "")
								bgtexts.Add(MultiLanguageUtil.TranslateStringID("General_Charge", "Charge")+": "+b.Charge);
						}

						if (AppGlobals.Instance().GetValue("showforegroundtextblankrotation") == null ||
							(bool) AppGlobals.Instance().GetValue("showforegroundtextblankrotation") )
						{
							// Blank rotation is listed only when it is non-zero, followed by the
							// translated degree suffix.
							if (Model.BlankZRotation != 0)
								bgtexts.Add(MultiLanguageUtil.TranslateStringID("Form_Dialog_Print_BlankRot", "Blank rotation")+": "+Model.BlankZRotation.ToString()+ " "+MultiLanguageUtil.TranslateStringID("Math_Degrees_Short", "deg"));
						}

						if (AppGlobals.Instance().GetValue("showforegroundtextblanktype") == null ||
							(bool) AppGlobals.Instance().GetValue("showforegroundtextblanktype") )
							bgtexts.Add(MultiLanguageUtil.TranslateStringID("Form_Settings_Blank_Type", "Blank type")+": "+b.Type.Name);
						if (AppGlobals.Instance().GetValue("showforegroundtextblankmaterial") == null ||
							(bool) AppGlobals.Instance().GetValue("showforegroundtextblankmaterial") )
							bgtexts.Add(MultiLanguageUtil.TranslateStringID("General_Material", "Material")+": "+b.MaterialName);
						if ((AppGlobals.Instance().GetValue("showforegroundtextblankscaling") == null ||
							 (bool) AppGlobals.Instance().GetValue("showforegroundtextblankscaling") ) &&
							 b.Mat != null && b.Mat.ScalingRequired)
						{
							string xfactor = MultiLanguageUtil.FormatDecimalNumber (ScaleCodeManager.ScaleFactorToScaleCode(b.ScalingX), ScaleCodeManager.ScaleCodeDecimalPlaces());
							string yfactor = MultiLanguageUtil.FormatDecimalNumber (ScaleCodeManager.ScaleFactorToScaleCode(b.ScalingY), ScaleCodeManager.ScaleCodeDecimalPlaces());
							string zfactor = MultiLanguageUtil.FormatDecimalNumber (ScaleCodeManager.ScaleFactorToScaleCode(b.ScalingZ), ScaleCodeManager.ScaleCodeDecimalPlaces());
							// Only X and Z are compared. When they are equal a single code is
							// shown; for example X = Z = 1.02 shows one value even if Y is 1.05.
							// Otherwise all three codes are listed.
							if (b.ScalingX != b.ScalingZ)
								bgtexts.Add(MultiLanguageUtil.TranslateStringID("Math_Scaling", "Scaling") + ": x="+xfactor+", y="+yfactor+", z="+zfactor);
							else
								bgtexts.Add(MultiLanguageUtil.TranslateStringID("Math_Scaling", "Scaling") + ": "+xfactor);
						}
					}
				}
				else
				{
					Blank b = Model.GetBlank();
					if (b != null)
					{
						if (AppGlobals.Instance().GetValue("showforegroundtextblankmaterial") == null ||
							(bool) AppGlobals.Instance().GetValue("showforegroundtextblankmaterial") )
							bgtexts.Add(MultiLanguageUtil.TranslateStringID("General_Material", "Material")+": "+b.MaterialName);
					}

					bgtexts.Add(" ");

					if (AppGlobals.Instance().GetValue("showforegroundtextmachinename") == null ||
						(bool) AppGlobals.Instance().GetValue("showforegroundtextmachinename") )
					{
						Machinetool m = Model.GetMachinetool();
						if  ( m != null )
							bgtexts.Add(MultiLanguageUtil.TranslateStringID("Milling_Machine", "Machine")+": "+m.Name);
					}

					if (AppGlobals.Instance().GetValue("showforegroundtextfixturename") == null ||
						(bool) AppGlobals.Instance().GetValue("showforegroundtextfixturename") )
					{
						Fixture f = Model.GetFixture();
						if  ( f != null )
							bgtexts.Add(MultiLanguageUtil.TranslateStringID("Milling_Fixture", "Fixture")+": "+f.PrintName);
					}
				}
			}

			// remove duplicate blank lines
			List<string>  bgtexts2 = new List<string>();
			bool first = true;
			// Leading blanks are skipped through first; a blank at the end, or a blank followed by
			// another blank, is dropped. For example, "Type", " ", " ", "Machine", " " keeps
			// "Type", the second " " and "Machine".
			for ( int i=0; i<bgtexts.Count; i++ )
			{
				bool empty = bgtexts[i].Equals(" ");
				if(!(empty && first))
				{
					first = false;
					if(!(empty && (i == 0 || i == bgtexts.Count-1))) // no blank line at start or end
					{
						if(!(empty && (i != bgtexts.Count-1 && bgtexts[i+1].Equals(" ")))) // no double blank line
						{
							bgtexts2.Add(bgtexts[i]);
						}
					}
				}
			}
			bgtexts = bgtexts2;
			mTextBoxBackground.TextLines = bgtexts;
		}

		/// <summary>
		/// When the operation window hides, it is closed down. The menu is updated for the new
		/// state and then forced enabled, and the tool builder is refreshed.
		/// </summary>
		protected override void OperationWindow_VisibleChanged(object sender, System.EventArgs e)
		{
			base.OperationWindow_VisibleChanged (sender, e);
    
			if (mOperationWindow != null && !mOperationWindow.Visible)
			{
				mOperationWindow.CloseDown();
			}

			// enable main menu strip to avoid de-enabling hide feature
			uiToolBuilder.EnableMenuStrip(valneVex.Globals.GetCommandContext(), HyperDentMainMenuStrip, !mOperationWindow.Visible) ;
			if ( HyperDentMainMenuStrip != null && !HyperDentMainMenuStrip.Enabled )
				HyperDentMainMenuStrip.Enabled = true;

            base.UpdateUIBuilder();
		}
        #endregion

		#region override OperationWindowInformation methods
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// A closed modal dialog enables the form again: its active control takes the keyboard
			// back, which under Mono without a window manager nothing else does (the keys, the menu
			// shortcuts too, would reach no window).
			if (Enabled && ActiveControl != null && !ContainsFocus)
				ActiveControl.Focus();
		}

		/// <summary>
		/// Key priority: an open operation window takes every key first and consumes it. After
		/// that, Escape closes the form when no command is running, Ctrl+A selects all objects, the
		/// builder's shortcuts are tried, and finally the base form handles the key.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Overriding this method allows us to take control of the keyboard
			// messages that are sent to the whole form instead of only selected
			// controls we want to pay attention to.
		
			// if operation window is in idle mode, give chance to change operation parameters
			if (mOperationWindow.Visible && !mOperationWindow.IsClosed)
			{
				mOperationWindow.ExternalProcessCmdKey(ref msg, keyData);
				return true;
			}

			bool hasCommand = (CommandHandler.GetInstance() != null) && CommandHandler.GetInstance().CurrentCommand != null && (!CommandHandler.GetInstance().CurrentCommand.CommandHasEnded);
    
			// if no command active and scape pressed, close application
			if (!hasCommand && keyData == Keys.Escape)
			{
				this.Close();
				return true;
			}

			// ctrl+a = select everything
			if (keyData == (Keys.A | Keys.Control))
			{
				mObjectPanel.SelectAllObjects();
				return true;
			}

			// process key binding, if command is not processing
			if (uiToolBuilder != null && uiToolBuilder.CheckForShortcuts(keyData))
				return true ;

			// Otherwise, pass the message up to the base class
			return base.ProcessCmdKey(ref msg, keyData);

		}

		/// <summary>
		/// Ends all commands and informs the wizard. When a parent panel name is given and the
		/// cached panel of that name is a feature detection panel, that panel is shown again
		/// through ShowOperationFeatureDetection.
		/// </summary>
		protected override void OperationWindowHasClosed(  string panelNameParent )
		{
			base.OperationWindowHasClosed( panelNameParent );

			if (CommandHandler.GetInstance() != null)
				CommandHandler.GetInstance().EndAllCommands();

			if ( LoadObjectWizard != null )
				LoadObjectWizard.OperationWindowClosed(mOperationWindow.LastoperationPanelType);

			if  ( !String.IsNullOrEmpty (panelNameParent) )
			{
				// Find panel depending on used parent panel
				OperationBasePanel parentpanel = mOperationWindow.GetCachedOperationPanel ( panelNameParent ) ;
				if  ( null != parentpanel )
				{
					// Opened panel is relevant for this DialogClosed action
					OperationFeatureDetectionPanel fdoperationpanel = parentpanel as OperationFeatureDetectionPanel ;
					if  ( null != fdoperationpanel )
					{
						ShowOperationFeatureDetection cmd = new ShowOperationFeatureDetection (fdoperationpanel) ;
						if  ( null != cmd && CommandHandler.GetInstance() != null )
						 CommandHandler.GetInstance().CommandExe(cmd);
					}
				}
			}
		}

		/// <summary>
		/// In load wizard mode, selection stays blocked whatever value is passed in.
		/// </summary>
		protected override void OperationWindowDisableSelect(bool disable)
		{
			if ( LoadObjectWizard != null && LoadObjectWizard.IsInWizardMode )
			{
				base.OperationWindowDisableSelect(true);
				mObjectPanel.DisableSelect (true);
			}
			else
			{
				base.OperationWindowDisableSelect(disable);
				mObjectPanel.DisableSelect (disable);
			}
		}

		protected override void OperationWindowDisablePartInfoEdit(bool disable)
		{
			mObjectPanel.DisablePartInfoEdit(disable);
		}

		/// <summary>
		/// Puts a panel into the operation window. Builder updates are held off through
		/// ExposeUpdate, and the finally block resets it. Floating windows are closed first: the
		/// loop closes index 0 until none remain. If the panel cannot be inserted, all commands are
		/// ended.
		/// </summary>
		private void ShowOperationWindow(OperationBasePanel panel, bool saveRestoreView)
		{
            try
            {
                // suppress updating of uiToolBuilder while the operation window is set up
                if (uiToolBuilder != null)
                    uiToolBuilder.ExposeUpdate = true;
			
                // if a dialog has left windows floating, close them
                mOperationWindow.DockHandler.FloatPane = null;
                mOperationWindow.IsClosed = false;
    
                while (mDockPanel.FloatWindows.Count >= 1)
                {
                    mDockPanel.FloatWindows[0].Close();
                }
    
                if (mOperationWindow.InsertOperationPanel(panel, mDockPanel, mModelView3d, mSelection, saveRestoreView))
                {
                    mOperationWindow.Tag = panel.Tag;
                    mOperationWindow.TabText = panel.Text;
        
                    MultiLanguageUtil.TranslateCtrl(mOperationWindow);
                    if (mOperationWindow.TabText == null || mOperationWindow.TabText == String.Empty)
                        mOperationWindow.TabText = panel.WindowText;

                    // move operation window 30pixels south and east
                    // of current origin of model view - hard to get auto set
                    Point operationPoint = ModelViewScreenLocation();
                    // The window opens 30 pixels right of and below the view's screen origin; for
                    // example, (100, 80) gives (130, 110).
                    operationPoint.X += 30;
                    operationPoint.Y += 30;

                    // pop up the operation window in our dockpanel
                    mOperationWindow.ShowInDockPanel(operationPoint);
                }
                else if (CommandHandler.GetInstance() != null)
                    CommandHandler.GetInstance().EndAllCommands();
            }
            finally
            {
                if (uiToolBuilder != null)
                    uiToolBuilder.ExposeUpdate = false;
            }
		}

		/// <summary>
		/// Replaces the operation window's panel. A child panel keeps the window where it is; a
		/// parent panel is shown again at the 30-pixel offset. If insertion fails, all commands are
		/// ended.
		/// </summary>
		private void ChangeOperationWindow(OperationBasePanel panel, bool saveRestoreView, ShowOperation.OperPanelHierarchy panelHier)
		{
            if (uiToolBuilder != null)
                uiToolBuilder.ExposeUpdate = true;

			bool success = false ;
			if  ( panelHier == ShowOperation.OperPanelHierarchy.Child )
				success = mOperationWindow.InsertChildOperationPanel(panel, mDockPanel, mModelView3d, mSelection, saveRestoreView);
			else
				success = mOperationWindow.InsertParentOperationPanel(panel, mDockPanel, mModelView3d, mSelection, saveRestoreView);
			if (success)
			{
				mOperationWindow.Tag = panel.Tag;
				mOperationWindow.TabText = panel.Text;
	
				MultiLanguageUtil.TranslateCtrl(mOperationWindow);
				if (mOperationWindow.TabText == null || mOperationWindow.TabText == String.Empty)
					mOperationWindow.TabText = panel.WindowText;
	
				// move operation window 30pixels south and east
				// of current origin of model view - hard to get auto set
				if  ( panelHier == ShowOperation.OperPanelHierarchy.Child )
					mOperationWindow.ChangeInDockPanel();
				else
				{
					Point operationPoint = ModelViewScreenLocation();
					operationPoint.X += 30;
					operationPoint.Y += 30;
					mOperationWindow.ShowInDockPanel(operationPoint);
				}
			}
			else if (CommandHandler.GetInstance() != null)
				CommandHandler.GetInstance().EndAllCommands();


            if (uiToolBuilder != null)
                uiToolBuilder.ExposeUpdate = false;
		}

		/// <summary>
		/// After the wizard ends, selection changes are allowed again and the tool builder is
		/// forced to update.
		/// </summary>
		private void LoadObjectWizardEndedEvent()
		{
			if (mSelection != null)
				mSelection.DisableChanges = false;

			OperationWindowDisableSelect(false);
			uiToolBuilder.ForceUpdate();
		}

		#endregion

		#region Drawing Methods
		/// <summary>
		/// Passes a change on to the base only when the value differs from the last one, and the
		/// first call always passes. For example, the sequence true, true, false reaches the base
		/// twice. The status strip is enabled while focus is not forced.
		/// </summary>
		protected override void ForceFocus(bool activate)
		{
			if  ( mForceFocusActivateFirstCall )
			{
				mForceFocusActivate = activate;
				mForceFocusActivateFirstCall = false;
			}
			else if ( mForceFocusActivate == activate )
				return;
			else
				mForceFocusActivate = activate;

			base.ForceFocus(activate);

			HyperDentStatusStrip itb = mStatusStrip as HyperDentStatusStrip ;
			if  ( null != itb )
				itb.SetEnabled ( !activate ) ;
			
			HyperDentRightAlignToolStrip rats = mStatusStrip as HyperDentRightAlignToolStrip ;
			if  ( null != rats )
				rats.SetEnabled ( !activate ) ;
		}

		/// <summary>
		/// In wizard mode the wizard's items are added. The menu opens at the mouse position only
		/// when UpdateContextMenu returns true.
		/// </summary>
		private void ShowSelectionContextMenu(System.Windows.Forms.Control control, System.Windows.Forms.MouseEventArgs e)
		{
            if (graphicContextMenu != null)
            {
                List<ToolStripItem> extendedContextMenu = null;
                if (LoadObjectWizard != null && LoadObjectWizard.IsInWizardMode)
                    extendedContextMenu = BuildLoadWizardContextMenu();

                if (uiToolBuilder.UpdateContextMenu(valneVex.Globals.GetCommandContext(), graphicContextMenu, extendedContextMenu))
                {
                    graphicContextMenu.Show(control, new Point(e.X, e.Y));
                }
            }
		}


		private void ShowPartListContextMenu(System.Windows.Forms.Control control, System.Windows.Forms.MouseEventArgs e)
		{
			if (partListContextMenu != null)
			{
                if (uiToolBuilder.UpdateContextMenu(valneVex.Globals.GetCommandContext(), partListContextMenu, null))
				{
					partListContextMenu.Show(control, new Point ( e.X, e.Y ));
    			}
			}
		}

		/// <summary>
		/// Builds a bold, non-selectable title item followed by a cancel item wired to
		/// LoadWizardContextMenu_Cancel.
		/// </summary>
		private List<ToolStripItem> BuildLoadWizardContextMenu()
		{
			List<ToolStripItem> contextMenuItems = new List<ToolStripItem>();

			ToolStripItemEx titleenty = new ToolStripItemEx();
			titleenty.Text = MultiLanguageUtil.TranslateStringID("Setup_cat_loadwizard", "Load wizard");
			ControlUtil.SetControlFontToBold(titleenty);
			titleenty.SetCanSelect = false;
			contextMenuItems.Add(titleenty);

			ToolStripItemEx eveitem = new ToolStripItemEx();
			eveitem.Text = MultiLanguageUtil.TranslateStringID("Setup_cancelloadwizard", "Cancel load wizard");
			eveitem.Image = (Image)valneVex.Globals.GetOverlayBitmap(@"..\..\config\Images\", @"loadwizardcancel.png", true);
			eveitem.Click += new EventHandler(LoadWizardContextMenu_Cancel);
			contextMenuItems.Add(eveitem);

            return (contextMenuItems);
		}

		/// <summary>
		/// Acts only in wizard mode: it ends the wizard, closes a showing operation window, ends
		/// all commands and re-enables the main menu.
		/// </summary>
		private void LoadWizardContextMenu_Cancel(object sender, System.EventArgs e)
        {
			if (LoadObjectWizard != null && LoadObjectWizard.IsInWizardMode)
			{
				LoadObjectWizard.LoadObjectWizardEnd();
				if (mOperationWindow != null && OperationWindowShowing())
					mOperationWindow.CloseDown();
				if (CommandHandler.GetInstance() != null)
					CommandHandler.GetInstance().EndAllCommands();
				if (HyperDentMainMenuStrip != null && !HyperDentMainMenuStrip.Enabled)
					HyperDentMainMenuStrip.Enabled = true;
			}
		}
		#endregion

		#region Model Methods

		/// <summary>
		/// A single part goes through ObjectDropped without the type dialog. With several parts,
		/// each is selected, positioned and adjusted, and then the whole set is selected and nested
		/// if auto nesting applies. Selection and connector suggestions are then repeated, because
		/// nesting may have changed the selection, and finally the view zooms out.
		/// </summary>
		public void ObjectsDropped(List<NestedPart> nparts)
		{
			if ( nparts == null || nparts.Count == 0 || mModelView3d == null || mModelView3d.Handler == null )
				return;

			if ( nparts.Count == 1 )
				ObjectDropped(nparts[0], false);
			else
			{
				List<Object> selList = new List<Object> ();

				foreach  ( NestedPart npart in nparts )
				{
					if  ( null == npart )
						continue ;

					selList.Add(npart) ;

					mModelView3d.Handler.SelectObject(npart);
					npart.SetPositionFromModel(Model);
					hyperDENT.AutoAdjust(npart, Model);

					// for load wizard - had check
					if ( LoadObjectWizard != null && npart != null && LoadObjectWizard.SetConnectors == 1 && npart.CountConnectors() == 0 && npart.Part.CountPrepLines() > 0 )
					{
						LoadObjectWizard.LoadObjectWizardSuggestConnectorsStep();
					}
				}

				if ( CommandHandler.GetInstance() != null )
				{
					// First of all select all inserted parts by drag and drop
					mModelView3d.Handler.SelectObjects(selList) ;

					// now do autonesting, if autonesting is configured for drag and drop
					if ( NestPartsInBlank_Global.CanBeExecuted(valneVex.Globals.GetCommandContext()) && NestPartsInBlank_Global.UseAutoNest(valneVex.Globals.GetCommandContext()) )
					{
						NestPartsInBlank_Global nestPartsInBlank = new NestPartsInBlank_Global(true) ;
						nestPartsInBlank.FirstPlacement = true ;
						CommandHandler.GetInstance().CommandExe(nestPartsInBlank);
					}
				}

				// Now restore selection and connector checks. Auto nesting might have been
				// deleted selection.
				foreach  ( NestedPart npart in selList )
				{
					if  ( null == npart )
						continue ;

                    mModelView3d.Handler.SelectObject(npart);
                    if (LoadObjectWizard != null && npart != null && LoadObjectWizard.SetConnectors == 1 && npart.CountConnectors() == 0 && npart.Part.CountPrepLines() > 0)
                    {
                        LoadObjectWizard.LoadObjectWizardSuggestConnectorsStep();
                    }
                }

                mModelView3d.Handler.SelectObjects(selList);
                mModelView3d.Handler.Scene.ZoomOut();
            }
        }

		/// <summary>
		/// Handler for the view's drop event; it asks for the type dialog.
		/// </summary>
		private void ObjectDropped(NestedPart npart)
		{
			ObjectDropped ( npart, true ) ;
		}

		/// <summary>
		/// Selects and adjusts the part. In wizard mode, a part without prep lines may get the
		/// change-type dialog, and the wizard's state machine runs. Global auto nesting then runs
		/// unless the wizard has already done it.
		/// </summary>
		public void ObjectDropped(NestedPart npart, bool changeTypeRequired)
		{
			if ( npart == null || mModelView3d == null || mModelView3d.Handler == null )
				return;

			mModelView3d.Handler.SelectObject(npart);
			hyperDENT.AutoAdjust(npart, Model);

			// Flag to remember whether part could be loaded with consecutive loadPart functions
			bool pGeometryLoaded = false ;

			if ( LoadObjectWizard.LoadInWizardMode )
			{
				if  ( npart.Part.CountPrepLines() == 0 )
				{
					if  ( changeTypeRequired )
						ShowChangeObjectTypeDialog();
				}

				// Call state machine when inserting objects is used.
				// This state machine do nothing in normal mode.
				if ( LoadObjectWizard != null )
				{
					LoadObjectWizard.CallLoadObjectWizard();
					pGeometryLoaded = LoadObjectWizard.AutoNestingDone;
				}
			}

			if ( CommandHandler.GetInstance() != null )
			{
				if ( !pGeometryLoaded && NestPartsInBlank_Global.CanBeExecuted(valneVex.Globals.GetCommandContext()) && NestPartsInBlank_Global.UseAutoNest(valneVex.Globals.GetCommandContext()) )
				{
					NestPartsInBlank_Global nestPartsInBlank = new NestPartsInBlank_Global(true) ;
					nestPartsInBlank.FirstPlacement = true ;
					CommandHandler.GetInstance().CommandExe(nestPartsInBlank);
				}
			}
		}

        /// <summary>
        /// Called for nested parts whose Part is set; it listens to their field changes.
        /// </summary>
        public void AddObject(NestedPart nestedPart)
		{
			if ( nestedPart != null )
				nestedPart.FieldChanged +=new FieldChangedHandler(NestedPart_OnFieldChanged);
		}

		

		/// <summary>
		/// When a part is assigned to a nested part, the nested part is registered through
		/// AddObject.
		/// </summary>
		private void NestedPart_OnFieldChanged(object sender, string fn)
		{
			NestedPart npart = sender as NestedPart ;
			if  ( null != npart && String.Compare (fn, "part")==0 && npart.Part != null )
			{
				AddObject ( npart );
			}
		}

		private void Blank_OnFieldChanged(object sender, string changedProperty)
		{
			UpdateBackgroundText();
		}
		#endregion

		#region DomainModel Events
        /// <summary>
        /// Dispatches on exact type. Blanks are watched for background text changes, a fixture
        /// triggers the fixture response, and nested parts are subscribed. Errors in that step are
        /// ignored, and the tool builder updates for every non-null object.
        /// </summary>
        private void DomainModel_OnObjectAdded(object sender, object obj)
        {
			if  ( null == obj )
				return ;

			if  ( obj.GetType() == typeof(Blank) )
			{
				Blank blank = obj as Blank ;
				blank.FieldChanged += new FieldChangedHandler(Blank_OnFieldChanged);
			}
			else if  ( obj.GetType() == typeof(Fixture) )
			{
				EventResponses.FixtureChanged(obj as Fixture) ;
			}
			else
			{
				try
				{
					NestedPart npart = obj as NestedPart ;
					if  ( null != npart )
					{
						if  ( null != npart.Part )
						{
							AddObject(npart);
						}
						else
						{
							npart.FieldChanged += new FieldChangedHandler(NestedPart_OnFieldChanged);
						}
					}
				}
				catch
				{
				}
			}

            UpdateUIBuilder();
        }

		/// <summary>
		/// Undoes the subscriptions made in DomainModel_OnObjectAdded; a removed fixture is
		/// reported as null.
		/// </summary>
		private void DomainModel_OnObjectRemoved(object sender, object obj)
        {
			if  ( null == obj )
				return ;

			if  ( obj.GetType() == typeof(NestedPart) )
			{
				NestedPart npart = obj as NestedPart ;
				npart.FieldChanged -= new FieldChangedHandler(NestedPart_OnFieldChanged);
			}
			else if  ( obj.GetType() == typeof(Blank) )
			{
				Blank blank = obj as Blank ;
				blank.FieldChanged -= new FieldChangedHandler(Blank_OnFieldChanged);
			}
			else if  ( obj.GetType() == typeof(Fixture) )
			{
				EventResponses.FixtureChanged(null) ;
			}

            UpdateUIBuilder();
        }

		private void ShowChangeObjectTypeDialog()
		{
			if ( CommandHandler.GetInstance() != null )
    			CommandHandler.GetInstance().CommandExe(new ChangePartType(false));
		}
        #endregion

		#region Save/Load

		public void SaveModel()
		{
			DoSaveModel();
		}

		/// <summary>
		/// Returns false without running when SaveProject cannot run or no command handler exists.
		/// Otherwise it runs SaveProject and returns SaveProject.SaveResult.
		/// </summary>
		public bool DoSaveModel()
		{
			if ( SaveProject.CanBeExecuted(valneVex.Globals.GetCommandContext()) && CommandHandler.GetInstance() != null )
				CommandHandler.GetInstance().CommandExe ( new SaveProject () ) ;
			else
				return false ;

			return SaveProject.SaveResult () ;
		}

		/// <summary>
		/// For non-milling projects, the model's laser sintering machine is taken over. The undo
		/// history is cleared, so the type switch cannot be undone, and both tool strips are told
		/// the new type.
		/// </summary>
		private void ProjectTypeChanged( ProjectType type )
		{
			if  ( Model.GetProjectType() != ProjectType.ptMilling )
				EventResponses.CurrentLSMachine = Model.GetLSMachine() ;

			// Just now return value is not used here
			EventResponses.HandleProjectTypeView ( type, true ) ;

			UndoManager undoManager = Model.GetUndoManager();
			if (undoManager != null && undoManager.CanUndo())
			{
				undoManager.ClearTransactions();
			}

			if ( HyperDentOperationToolStrip != null )
				HyperDentOperationToolStrip.NewModel(type);

			if ( HyperDentViewToolStrip != null )
				HyperDentViewToolStrip.NewModel(type);

			UpdateUIBuilder();
		}

		/// <summary>
		/// Replaces the model with an empty one of the given type. On failure a message is shown
		/// and the follow-up steps are skipped.
		/// </summary>
		public void NewModel( ProjectType type )
		{
			// Create new project and initialize it
			try
			{
				if (valneVex.Globals.GetCommandContext() != null && valneVex.Globals.GetCommandContext().Handler != null)
					valneVex.Globals.GetCommandContext().Handler.SelectObject( null );

				DomainModel newModel = new DomainModel(false);
				newModel.SetProjectType(type);

				DomainModel oldmodel = Model ;
				HFConnector oldhfconnector = hfconnector ;
				
				// The database is cleared before Model is set, which unlocks the old file and
				// gives the part manager no filename. The old connector ends and is disposed
				// before the old model is.
				mModelDatabase = null ;
				Model = newModel ;				
				mObjectPanel.Model = newModel ;
				hfconnector = null ;
				
				if  ( null != oldmodel )
				{
					if  ( null != oldhfconnector )
					{
						oldhfconnector.EndModel ( oldmodel ) ;
						oldhfconnector.Dispose() ;
					}
					oldmodel.Dispose();
				}

				SetTitle() ;
			}
			catch (System.Exception ex)
			{
				LocString errorString2 = new LocString ( "Msg_Title_Error", "Error" ) ;
				valneVex.Globals.ShowMessageBox ( ex.Message, errorString2.GetString (), InformationBoxButtons.OK, InformationBoxIcon.Error);
				return;
			}

			InitializeGraphicsEvents();
			UpdateBackgroundText();

			EventResponses.FixtureChanged(null) ;

			ProjectTypeChanged( type ) ;
		}

		/// <summary>
		/// Opens a file by extension: .hdproj and .hdprojz through a ModelDatabase, .hdorder and
		/// .dentalprojectorder through ModelLoader, and .hforder through a new HFConnector. A new
		/// model replaces the old one, whose connector is ended and disposed. An unknown extension
		/// leaves the model as it is and still returns true. Any exception installs an empty model,
		/// ends the splash screen, shows the error and returns false.
		/// </summary>
		public bool OpenModel(string modelfile)
		{
			Cursor oldCursor = Cursor.Current;

			try
			{
				WaitCursor wait = WaitCursor.Show();
				try
				{
					if (valneVex.Globals.GetCommandContext() != null && valneVex.Globals.GetCommandContext().Handler != null)
						valneVex.Globals.GetCommandContext().Handler.SelectObject( null );

					HFConnector			newHFConnector = null ;
					String				ext			   = Path.GetExtension ( modelfile ) ;
					DomainModel			newModel	   = null ;
					
					if  ( StringUtil.EqualsNonCaseSensitive ( ext, ".hdproj" ) || StringUtil.EqualsNonCaseSensitive ( ext, ".hdprojz" ) )
					{
						// The database is assigned before loading, so it is already locked and its
						// Filename is in place when Model is set below.
						mModelDatabase = new ModelDatabase(Model, modelfile);
						if (mModelDatabase != null)
						{
							newModel = mModelDatabase.LoadModel();
						}
					}
					else if  ( StringUtil.EqualsNonCaseSensitive ( ext, ".hdorder" ) || StringUtil.EqualsNonCaseSensitive ( ext, ".dentalprojectorder" ) )
					{
						ModelLoader loader = new ModelLoader();
						if  ( loader != null )
						{
							newModel = loader.Load(modelfile);
							if  ( newModel != null )
								mModelDatabase = null ;
						}
					}
					else if  ( StringUtil.EqualsNonCaseSensitive ( ext, ".hforder" ) )
					{
						newHFConnector = new HFConnector();
						if  ( newHFConnector != null )
						{
							newModel = newHFConnector.Load(modelfile);
						}
						if (newModel != null && newHFConnector != null)
						{
							newHFConnector.StartModel(newModel);
							mModelDatabase = null ;
						}
					}
					
					if  ( newModel != null )
					{
						DomainModel oldmodel = Model ;
						HFConnector oldhfconnector = hfconnector ;
				
						Model = newModel ;
						mObjectPanel.Model = Model ;
						hfconnector = newHFConnector ;
				
						if  ( null != oldmodel )
						{
							if  ( null != oldhfconnector )
							{
								oldhfconnector.EndModel ( oldmodel ) ;
								oldhfconnector.Dispose() ;
							}
							oldmodel.Dispose();
						}

						SetTitle() ;
					}
				}
				finally
				{
					if (wait != null)
						wait.Dispose();
				}
			}
			catch (System.Exception ex)
			{
				Cursor.Current = oldCursor;

				mModelDatabase = null;

				DomainModel oldmodel = Model ;
				HFConnector oldhfconnector = hfconnector ;
				
				Model = new DomainModel ( false ) ;
				mObjectPanel.Model = Model ;
				hfconnector = null ;
				
				if  ( null != oldmodel )
				{
					if  ( null != oldhfconnector )
					{
						oldhfconnector.EndModel ( oldmodel ) ;
						oldhfconnector.Dispose() ;
					}
					oldmodel.Dispose();
				}

				SetTitle() ;

				// hide splashscreen
				SplashScreen.EndSplashScreen( 0, this );
				SetForegroundWindow ( this.Handle ) ;
				this.Activate();

				LocString errorString2 = new LocString ( "Msg_Title_Error", "Error" ) ;
				valneVex.Globals.ShowMessageBox(ex.Message, errorString2.GetString (), InformationBoxButtons.OK, InformationBoxIcon.Error);
				return false;
			}

			Cursor.Current = oldCursor;
			InitializeGraphicsEvents();

			// Parts of the loaded model are registered here so their field changes are followed.
			NestedPart[] parts = Model.GetParts();
			foreach (NestedPart npart in parts)
			{
				if( npart != null && npart.Part != null)
				{
					AddObject(npart);
				}
			}
			
			UpdateBackgroundText();

			// add Fixture-Check and send TriggerOperation to update dev view panel if available
			EventResponses.FixtureChanged((Model != null && Model.GetFixture() != null) ? Model.GetFixture() : null);
			ProjectTypeChanged( (Model != null) ? Model.GetProjectType() : ProjectType.ptMilling ) ;

			if ( mModelView3d != null && mModelView3d.Handler != null && mModelView3d.Handler.Scene != null )
			{
				mModelView3d.Handler.Scene.ZoomAll () ;
			}

			return true;
		}

		/// <summary>
		/// Moves the current model's non-persistent parts that have a Part, plus its machine and
		/// fixture, into fromModel, which becomes the model together with fromModelDatabase. Parts
		/// without a Part, or marked persistent, are left behind. When the current model has no
		/// machine, fix stays null, and the loaded model's machine and fixture are set to null as
		/// well.
		/// </summary>
		public bool LoadBlank(DomainModel fromModel, ModelDatabase fromModelDatabase)
		{
			// prevent command handling when an external connector is active
			if  ( hfconnector != null )
				return false ;
			
			try
			{
				if ( fromModel != null )
				{
					if (valneVex.Globals.GetCommandContext() != null && valneVex.Globals.GetCommandContext().Handler != null)
						valneVex.Globals.GetCommandContext().Handler.SelectObject( null );

					// Remove all empty model objects
					NestedPart[] parts = Model.GetParts() ;
					for ( int i=0; i<parts.Length; i++ )
					{
						if ( parts[i] != null && parts[i].Part != null && !parts[i].Persistent )
						{
							Model.UnlinkNestedPart(parts[i]);
						}
						else
							parts[i] = null ;
					}

					// Remember relevant stuff, but ignore unused fixture
					Machinetool mach = Model.GetMachinetool() ;
					Fixture fix = null ;
					if  ( null != mach )
					{
						Model.SetMachinetool(null) ;
						fix = Model.GetFixture() ;
						if  ( null != fix )
							Model.SetFixture(null);
					}

					DomainModel oldmodel = Model ;
					mModelDatabase = fromModelDatabase ;
					Model = fromModel ;
					
					for ( int i=0; i<parts.Length; i++ )
					{
						if ( parts[i] != null )
						{
							Model.AddNestedPart(parts[i]) ;
						}
					}

					Model.SetMachinetool(mach) ;
					Model.SetFixture(fix) ;

					mObjectPanel.Model = Model ;
				
					if  ( null != oldmodel )
					{
						oldmodel.Dispose();
					}

					SetTitle() ;
				}
			}
			catch (System.Exception ex)
			{
				mModelDatabase = null ;

				DomainModel oldmodel = Model ;	
				Model = new DomainModel ( false ) ;
				mObjectPanel.Model = Model ;
				if  ( null != oldmodel )
					oldmodel.Dispose();

				SetTitle() ;

				// hide splashscreen
				SplashScreen.EndSplashScreen( 0, this );
				SetForegroundWindow ( this.Handle ) ;
				this.Activate();

				LocString errorString2 = new LocString ( "Msg_Title_Error", "Error" ) ;
				valneVex.Globals.ShowMessageBox(ex.Message, errorString2.GetString (), InformationBoxButtons.OK, InformationBoxIcon.Error);
				return false;
			}

			InitializeGraphicsEvents();

			foreach (NestedPart npart in Model.GetParts())
			{
				if( npart != null && npart.Part != null)
				{
					AddObject(npart);
				}
			}
			
			UpdateBackgroundText();

			EventResponses.FixtureChanged((Model != null && Model.GetFixture() != null) ? Model.GetFixture() : null);
			ProjectTypeChanged( (Model != null) ? Model.GetProjectType() : ProjectType.ptMilling ) ;

			if ( mModelView3d != null && mModelView3d.Handler != null && mModelView3d.Handler.Scene != null )
				mModelView3d.Handler.Scene.ZoomOut () ;

			return true;
		}

		/// <summary>
		/// Loads only .hdproj and .hdprojz files and merges them through the other overload. Other
		/// extensions return true without any change. On an exception the current model is kept,
		/// unlike in the other overload.
		/// </summary>
		public bool LoadBlank(string modelfile)
		{
			// prevent command handling when an external connector is active
			if  ( hfconnector != null )
				return false ;
			
			try
			{
				if (valneVex.Globals.GetCommandContext() != null && valneVex.Globals.GetCommandContext().Handler != null)
					valneVex.Globals.GetCommandContext().Handler.SelectObject( null );

				String				ext			   = Path.GetExtension ( modelfile ) ;
				DomainModel			newModel	   = null ;
				ModelDatabase		newModeldb     = null ;
					
				if  ( StringUtil.EqualsNonCaseSensitive ( ext, ".hdproj" ) || StringUtil.EqualsNonCaseSensitive ( ext, ".hdprojz" ) )
				{
					newModeldb = new ModelDatabase(Model, modelfile);
					if (newModeldb != null)
					{
						newModel = newModeldb.LoadModel();
					}
				}
				if  ( null != newModel )
					return ( LoadBlank ( newModel, newModeldb ) ) ;
			}
			catch (System.Exception ex)
			{
				// hide splashscreen
				SplashScreen.EndSplashScreen( 0, this );
				SetForegroundWindow ( this.Handle ) ;
				this.Activate();

				LocString errorString2 = new LocString ( "Msg_Title_Error", "Error" ) ;
				valneVex.Globals.ShowMessageBox(ex.Message, errorString2.GetString (), InformationBoxButtons.OK, InformationBoxIcon.Error);
				return false;
			}

			return true;
		}


		/// <summary>
		/// Checks the entries of the main menu and its submenus against the given license.
		/// Entries for template editing and import settings are hidden and disabled
		/// if the corresponding license section is not available.
		/// </summary>
		/// <param name="itemCollection"></param>
		private void CheckMenuEntriesForLicence(ToolStripItemCollection itemCollection)
		{
            if (itemCollection == null)
                return;

			// Recurses into every menu item's drop-down, whether the item itself is hidden or not.
			foreach (Object obj in itemCollection)
            {
                if( obj != null && obj is ToolStripMenuItem )
                {
					ToolStripMenuItem item = obj as ToolStripMenuItem;
					if (item != null)
					{
						if (item.Tag != null)
						{
							CommandEntry cmdObject = item.Tag as CommandEntry;
							if (cmdObject != null && cmdObject.CmdType != null)
							{
								if (cmdObject.CmdType.Equals(typeof(ShowMillStrategySettingsDialog)) ||
									cmdObject.CmdType.Equals(typeof(ShowToolSettingsDialog)))
								{
									item.Visible = hyperDENT.cl("templateedit");
									item.Enabled = item.Visible;
								}
								else if (cmdObject.CmdType.Equals(typeof(ShowImportSettingsDialog)))
								{
									item.Visible = hyperDENT.cl("importsettings");
									item.Enabled = item.Visible;
								}
							}
						}

                        CheckMenuEntriesForLicence(item.DropDownItems);
                    }
                }
            }
		}

		/// <summary>
		/// Called by some OperationWindow derivates to decide whether a specified
		/// command should be registered as last command, so that it can be used
		/// for redo action
		/// </summary>
		/// <returns>True, if last execution of current operation window did calculations</returns>
		public bool CalculationsInProgress()
		{
			bool cancelOperation = false;

			// Only the first content named after CalculationOutputAdministrationControl is
			// checked.
			foreach( IDockContent cnt in mDockPanel.Contents )
			{
				DockContent docked = (DockContent) cnt ;
				if ( docked.Name == typeof (CalculationOutputAdministrationControl).ToString() )
				{
					CalculationOutputAdministrationControl calcOutputAdminControl = ControlUtil.GetFirstControlOfType(docked, typeof (CalculationOutputAdministrationControl)) as CalculationOutputAdministrationControl;
					if ( calcOutputAdminControl == null ||  !calcOutputAdminControl.IsCalculating() )
						break;

					cancelOperation = true ;
					break;
				}
			}

			return cancelOperation;
		}

		/// <summary>
		/// Returns true to let the form close. While a calculation is running, the user confirms
		/// cancel-and-exit; otherwise a plain exit confirmation is shown. With an HFConnector, the
		/// model is ended there and no save prompt follows. Otherwise the undo history decides:
		/// with a blank, Yes saves (a failed save keeps the form open), No closes, and Cancel keeps
		/// it open; without a blank, the user answers a continue prompt.
		/// </summary>
		protected override bool ShowFormClosingDialog()
		{
			InformationBoxResult result;

			bool cancelOperation = false;
			foreach( IDockContent cnt in mDockPanel.Contents )
			{
				DockContent docked = (DockContent) cnt ;
				if ( docked.Name == typeof (CalculationOutputAdministrationControl).ToString() )
				{
					CalculationOutputAdministrationControl calcOutputAdminControl = ControlUtil.GetFirstControlOfType(docked, typeof (CalculationOutputAdministrationControl)) as CalculationOutputAdministrationControl;
					if ( calcOutputAdminControl == null ||  !calcOutputAdminControl.IsCalculating() )
						break;

					cancelOperation = true ;
					result = valneVex.Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID ( "Form_HyperDent_Exit_Calculating", "Toolpath calculation in progress. Are you sure you want to cancel calculations and exit hyperDENT?" ), AppGlobals.Instance().AppName(), InformationBoxButtons.YesNo, InformationBoxIcon.Question);
					if (result != InformationBoxResult.Yes)
					{
						return false ;
					}
					else
					{
						calcOutputAdminControl.CancelCalculationsAndClose();
						break;
					}
				}
			}

			if ( !cancelOperation )
			{
				result = valneVex.Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID ( "Form_HyperDent_Exit", "Are you sure you want to exit hyperDENT?" ), AppGlobals.Instance().AppName(), InformationBoxButtons.YesNo, InformationBoxIcon.Question);
				if (result != InformationBoxResult.Yes)
				{
					return false;
				}
			}

			// A model from an external connector is handed back to the connector instead of being
			// saved.
			if  ( hfconnector != null )
			{
				hfconnector.EndModel(Model) ;
				hfconnector.Dispose();
				return true ;
			}

			UndoManager undoManager = Model.GetUndoManager();
			if (undoManager != null && undoManager.CanUndo())
			{
				if (Model.GetBlank() != null)
				{
					result = valneVex.Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID ( "Form_HyperDent_Project_NotSaved", "Current project has been modified. Save changes?" ), AppGlobals.Instance().AppName(), InformationBoxButtons.YesNoCancel, InformationBoxIcon.Question);
					if (result == InformationBoxResult.Yes)
					{
						if ( !DoSaveModel() )
							return false ;
					}
					else
						return (result == InformationBoxResult.No);
				}
				else
				{
					result = valneVex.Globals.ShowMessageBox(MultiLanguageUtil.TranslateStringID ( "Form_HyperDent_Project_NotSavedCont", "Current project has been modified. Continue?" ), AppGlobals.Instance().AppName(), InformationBoxButtons.YesNo, InformationBoxIcon.Question);
					if (result != InformationBoxResult.Yes)
					{
						return false;
					}
				}
				return true;
			}
			return true ;
		}

		/// <summary>
		/// Rolls back the part manager and ends the connector. Dock and tool strip layouts are
		/// saved only when InitializeDocking restored them, as recorded in mFormWasShown. After the
		/// base closes its contents, a "goodbye" status is broadcast and the pipe server is
		/// stopped.
		/// </summary>
		protected override void CloseAllContents()
		{
			PartManager.RollbackTransaction();

			if ( hfconnector != null )
			{
				hfconnector.EndModel(Model) ;
				hfconnector.Dispose();
			}

			if ( mFormWasShown )
			{
				Globals.SaveDockPanelDockingPortions(mDockPanel);

				foreach( IDockContent cnt in mDockPanel.Contents )
				{
					DockContent docked = (DockContent) cnt ;
					if (docked.GetType() == typeof(PropertyWindow))
					{
						Globals.SaveDockContentDocking_Standard("objectPanelDockContent", docked);
					}
					else if (docked.Name == typeof (CalculationOutputAdministrationControl).ToString())
					{
						Globals.SaveDockContentDocking_Standard("calculationOutputDockContent", docked);
					}
					else if (docked.Name == typeof (PartMessageDataGridView).ToString())
					{
						// The part messages window is stored relative to the ObjectPanel it is
						// split with.
						Globals.SaveDockContentDocking_SplitDockToPanel("partMessageDockContent", mDockPanel, docked, typeof (ObjectPanel));
					}
				}

				Globals.SaveToolStripDocking(this.toolStripContainerInterfaceBase);
			}

			base.CloseAllContents();

			hyperDENT.AutoCleanup() ;

			if  ( PipeManager != null )
			{
				StatusMessage goodbye = new StatusMessage("goodbye") ;
				PipeManager.SendBroadcastMessage(goodbye.ToXML()) ;
				PipeManager.Stop() ;
			}
		}

		#endregion

		#region static methods
		public static System.Reflection.Assembly GetAssemblyHD()
        {
            return System.Reflection.Assembly.GetExecutingAssembly();
        }
		#endregion

        #region component designer generated
        /// <summary>
        /// Runs once; later calls return at once. It removes this form from AppGlobals, the command
        /// handler and the operation window events.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if (mHasBeenDisposed)
				return;

			if( disposing )
			{
				if (components != null)
					components.Dispose();

                if (AppGlobals.Instance() != null)
                    ((Sylenix.Dental.Properties) AppGlobals.Instance()).FieldChanged -= new FieldChangedHandler(globals_FieldChanged);

				// The command handler and the operation events are shared by the process: a form
				// that is gone no longer answers them.
				CommandHandler.GetInstance().CommandRunningEvent -= new CommandHandler.CommandRunning(CommandStarted);
				CommandHandler.GetInstance().CommandIdleEvent -= new CommandHandler.CommandIdle(CommandEnded);
				ShowOperation.ShowOperationWindowEvent -= new ShowOperation.ShowOperationWindowHandler(ShowOperationWindow);
				ShowOperation.ChangeOperationWindowEvent -= new ShowOperation.ChangeOperationWindowHandler(ChangeOperationWindow);
			}
			base.Dispose( disposing );

			mHasBeenDisposed = true;
		}

		/// <summary>
		/// Sets the initial layout of the container and the docked windows and hooks the Load
		/// handler. The size set here is replaced in InitializeUIComponent.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolStripContainerInterfaceBase.SuspendLayout();
			this.SuspendLayout();
			//
			// toolStripContainerInterfaceBase
			//
			this.toolStripContainerInterfaceBase.BottomToolStripPanelVisible = true ;
			this.toolStripContainerInterfaceBase.ContentPanel.Size = new System.Drawing.Size(589, 371);
			this.toolStripContainerInterfaceBase.LeftToolStripPanelVisible = true ;
			this.toolStripContainerInterfaceBase.RightToolStripPanelVisible = true ;
			this.toolStripContainerInterfaceBase.TopToolStripPanelVisible = true ;

			//
			//mOperationWindow
			//
			mOperationWindow.Location = new System.Drawing.Point(22, 29);

			//
			//mPropertyWindow
			//
			mPropertyWindow.Location = new System.Drawing.Point(22, 29);
			// 
			// fmHyperDentForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(613, 469);
			this.Name = "fmHyperDentForm";
			this.Text = "hyperDent";
			this.Load += new System.EventHandler(this.fmHyperDentForm_Load);

			this.toolStripContainerInterfaceBase.ResumeLayout(false);
			this.toolStripContainerInterfaceBase.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}

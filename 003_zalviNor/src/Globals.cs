using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using zalviNor.Utilities;
using System.Reflection;

namespace zalviNor {
    /// <summary>A class that provides global functionality, e.g. loading an image resource.</summary>
    public class Globals {
        /// <summary>Path that holds all configuration files, e.g. language or skin.</summary>
        public const string ConfigPath = @"..\..\config\";
        
        /// <summary>Path that holds all cursor files.</summary>
        public const string CursorPath = @"..\..\config\Cursors\";

        /// <summary>Path that holds all image ressource files.</summary>
        public const string ImagesPath = @"..\..\config\Images\";

        /// <summary>Path that holds all language ressource files.</summary>
        public const string LanguageBasePath = @"..\..\config\Language\";

        /// <summary>Path that holds all language files.</summary>
        public const string LanguageDefaultFilePath = @"..\..\config\Language\English\";

        /// <summary>The filename of the language file, which holds key-value pairs for language translations.</summary>
        public const string LanguageFileName = "language.loc";

        /// <summary>Filename of the mouse cursor image used when rotating the camera.</summary>
        public const string CursorRotate = "RotCursor.cur";

        /// <summary>Filename of the mouse cursor image used when moving the camera.</summary>
        public const string CursorMove = "MoveCursor.cur";

        /// <summary>Filename of the mouse cursor image used when zooming the camera.</summary>
        public const string CursorZoom = "ZoomCursor.cur";

        /// <summary>Filename of the mouse cursor image used when pointing out positions.</summary>
        public const string CursorPointOut = "PointOutCursor.cur";

        /// <summary>Filename of the mouse cursor image used when moving objects in x/y.</summary>
        public const string CursorMoveXY = "ObjMoveXYCursor.cur";

        /// <summary>Filename of the mouse cursor image used when moving objects in z.</summary>
        public const string CursorMoveZ = "ObjMoveZCursor.cur";

        /// <summary>Filename of the mouse cursor image used when rotating objects in z.</summary>
        public const string CursorRotateZ = "ObjRotZCursor.cur";

        /// <summary>Filename of the mouse cursor image used when rotating objects in x/y/z.</summary>
        public const string CursorRotateFree = "ObjRotFreeCursor.cur";

        /// <summary>Collection of assemblies that are part of the current project
        /// (that have been loaded at runtime).</summary>
        protected static List<Assembly> projectAssemblies = null;

        #region delegates + events

        /// <summary>Delegate that can handle OnGlobalLanguageChanged events.</summary>
        public delegate void LanguageChangedHandler();

        /// <summary>Event that is fired whenever the language used is changed.</summary>
        public static event LanguageChangedHandler LanguageChangedEvent;
        #endregion

        #region properties

        /// <summary>The current copyright string.</summary>
        public static string Copyright {
            get {
                return "2008-2014 by Sample Vendor Ltd.";
            }
        }

        /// <summary>Returns the id of the work surface overlay that holds the selected 3D representations.</summary>
        public static string OverlayID {
            get {
                return "override";
            }
        }
        #endregion


        /// <summary>Triggers a language changed event, so that all UIElements that
        /// support it will refresh their visual language. The parameter is the language
        /// oid (e.g. "english").</summary>
        public static void LanguageChanged(string langVal) {
            // Path.Combine keeps the relative "..\..\config\Language\" as a suffix of the assembly
            // file location, so the result is resolved against that location, not against the
            // current directory.
            string pathUI = System.IO.Path.Combine(Assembly.GetExecutingAssembly().Location, LanguageBasePath);
            // A null language falls back to "english"; any other value is lowered so that lookups
            // do not depend on the caller's casing.
            MultiLanguageUtil.SetLanguage(pathUI, LanguageFileName, langVal != null ? langVal.ToLower() : "english");
            // Subscribers run only after the language has been set, so they read the new strings
            // when they refresh.
            if (LanguageChangedEvent != null) {
                LanguageChangedEvent();
            }
        }

        /// <summary>Returns the main application window.</summary>
        /// <returns>The main application window.</returns>
        public static System.Windows.Window GetMainAppWindow() {
            return Application.Current.MainWindow;
        }

        /// <summary>Checks if the user data of an application exists and creates it, if necessary.</summary>
        /// <param name="appName">The name of the application.</param>
        /// <returns>The path to the working directory of the application.</returns>
        public static string GetAppUserDataPath(string appName) {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The folder is always nested under a fixed "SyleNix" parent inside the roaming
            // application data folder, e.g. "...\AppData\Roaming\SyleNix\MyApp" for appName
            // "MyApp".
            root = Path.Combine(root, @"SyleNix\" + appName);

            //create path if not exists
            if (!Directory.Exists(root)) {
                // CreateDirectory also creates the missing "SyleNix" parent; a failure here
                // throws instead of reaching the message below.
                Directory.CreateDirectory(root);
            }

            //check access rights
            Sylenix.Utils.LocString msgTitleError = new Sylenix.Utils.LocString("Msg_Title_Error", "Error");

            //check if dir exists
            if (!Directory.Exists(root)) {
                // The [Dir] placeholder is filled by InsertParameter; string.Format has no {0}
                // here, so root is not inserted by it.
                Sylenix.Utils.LocString msgDirCreateError = new Sylenix.Utils.LocString("Msg_ECreateDir", string.Format("Error creating directory [Dir]!", root));
                msgDirCreateError.InsertParameter("Dir", root);
                InfoBox.CustomMessageBox.ShowMessageBox(msgDirCreateError.GetString(), msgTitleError.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
            } else {
                // Read access is checked before write access, so only one message is shown, and
                // the read failure takes precedence.
                if (!landaRex.PathUtil.HasFolderReadPermission(root)) {
                    Sylenix.Utils.LocString msgDirNoRead = new Sylenix.Utils.LocString("Msg_EDirNotReadable", string.Format("Directory [Dir] not readable!", root));
                    msgDirNoRead.InsertParameter("Dir", root);
                    InfoBox.CustomMessageBox.ShowMessageBox(msgDirNoRead.GetString(), msgTitleError.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                } else if (!landaRex.PathUtil.HasFolderWritePermission(root)) {
                    Sylenix.Utils.LocString msgDirNoWrite = new Sylenix.Utils.LocString("Msg_EDirNotWriteable", string.Format("Directory [Dir] not writeable!", root));
                    msgDirNoWrite.InsertParameter("Dir", root);
                    InfoBox.CustomMessageBox.ShowMessageBox(msgDirNoWrite.GetString(), msgTitleError.GetString(), InfoBox.InformationBoxButtons.OK, InfoBox.InformationBoxIcon.Error);
                }
            }

            // The path is returned even after an error message, so callers still get it and must
            // cope with a folder they cannot use.
            return root;
        }

        #region PROJECT ASSEMBLIES

        /// <summary>The current project assemblies.</summary>
        public static List<Assembly> ProjectAssemblies {
            get {
                // Null until a caller assigns the list; nothing here fills it.
                return projectAssemblies;
            }
            set {
                projectAssemblies = value;
            }
        }
        #endregion

        #region COMMANDLINE ARGS

        /// <summary>Returns the command-line args without the first element (executable path).</summary>
        public static List<string> CommandLineArgs {
            get {
                // The first element from GetCommandLineArgs is the program itself, which is why it
                // is dropped; with no further arguments the result is an empty list.
                List<string> args = Environment.GetCommandLineArgs().ToList();
                args.RemoveAt(0);
                return args;
            }
        }
        #endregion

        #region defaults
        /// <summary>The default black solid color brush.</summary>
        public static SolidColorBrush Color_Default {
            get {
                // Returns the shared frozen Brushes instance, so callers cannot change its colour.
                return Brushes.Black;
            }
        }

        /// <summary>The default info solid color brush.</summary>
        public static SolidColorBrush Color_Info {
            get {
                return Brushes.DarkBlue;
            }
        }

        /// <summary>The default success solid color brush.</summary>
        public static SolidColorBrush Color_Success {
            get {
                return Brushes.DarkGreen;
            }
        }

        /// <summary>The default warning solid color brush.</summary>
        public static SolidColorBrush Color_Warning {
            get {
                return Brushes.DarkOrange;
            }
        }

        /// <summary>The default error solid color brush.</summary>
        public static SolidColorBrush Color_Error {
            get {
                return Brushes.DarkRed;
            }
        }

        /// <summary>The height of dialog rows containing image buttons.</summary>
        public static double Size_ImageRowHeight {
            get {
                return 28.0;
            }
        }
        #endregion
    }
}

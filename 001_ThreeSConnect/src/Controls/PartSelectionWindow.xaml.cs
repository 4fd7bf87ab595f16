/*
 * Lists the given parts on a PartCollectionView page with three toolbar buttons. "ok" closes the
 * window, "openhd" passes the checked parts on through the view, and "about" opens the about
 * dialog. The view's check-count event drives the enabled state of "openhd", which starts
 * disabled. Window placement and list layout are restored once the native window exists and
 * released when the window is closing, where the settings subscription is also removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static landaRex.Data.Properties;
using zalviNor.Controls.UserControls;
using zalviNor.Converter;
using zalviNor.Settings;
using zalviNor.Window;
using Sylenix.Utils;
using ThreeSConnect.DataHandling;

namespace ThreeSConnect.Controls
{
    /// <summary>
    /// Interaction logic for PartSelectionWindow.xaml
    /// </summary>
    public partial class PartSelectionWindow : ExtendedWindow
    {
        /// <summary>
        /// Created in InitPageContent; it serves as the toolbar page, the check-count source and
        /// the target for layout recording.
        /// </summary>
        private PartCollectionView mPartCollectionView;

        public PartSelectionWindow(List<PartItem> parts)
        {
            InitializeComponent();

            // Builds the toolbar buttons and page first, since the later
            // GetToolbarButton("openhd") lookup needs them to exist.
            InitPageContent(parts);

            Closing += new CancelEventHandler(PartSelectionWindow_Closing);

            // init footer content control
            PartSelectionToolbarContentPanel.ToolbarPosition = AlignmentY.Bottom;
            PartSelectionToolbarContentPanel.ToolbarButtonClickEvent += new ToolbarContentPanel.ToolbarButtonClickHandler(PartSelectionToolbarContentPanel_ToolbarButtonClickEvent);

            // The view only counts when a listener exists, and none was attached while it filled
            // itself, so the initial state is set here: zero checked items disables "openhd".
            OnChecksChangedHandler(0);

            // set title
            Title = Globals.TranslatedAppName;
            Icon = ImageConverter.ConvertImage("appConnect_32px.bmp");
        }

        // destructor
        ~PartSelectionWindow()
        {
            // On finalization, detaches this window's handler from the view's event.
            if (mPartCollectionView != null)
            {
                mPartCollectionView.OnChecksChangedHandler -= OnChecksChangedHandler;
            }
        }

        /// <summary>
        /// Runs once the window's native handle exists and before the window is shown, which is
        /// when the stored placement is applied.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // place window
            InitUserActionRecordings();
        }

        private void InitCommonAppEnvironment()
        {
            AppSettings appSettings = AppSettings.Instance;
            if (appSettings != null)
            {
                // PartSelectionWindow_Closing removes this same handler from
                // AppSettings.PropertyChangedEvent.
                appSettings.PropertyChangedEvent += new PropertyChangedHandler(PropertyChanged);
            }
        }

        /// <summary>
        /// Receives settings changes as a field name and value; it takes no action.
        /// </summary>
        private void PropertyChanged(string field, string value)
        {
           
        }

        /// <summary>
        /// init content
        /// </summary>
        private void InitPageContent(List<PartItem> parts)
        {
            // The identifiers "ok", "openhd" and "about" are the strings compared in
            // PartSelectionToolbarContentPanel_ToolbarButtonClickEvent; changing one requires
            // changing the other.
            PartSelectionToolbarContentPanel.AddToolBarItem(ToolbarContentPanel.ToolbarSide.Left, "ok",
                new LocString("General_OK", "OK"), new LocString("General_OK", "OK"),
                new LocString("Connect_OK_Description", "Handle parts later and close 3SConnect."),
                "apply_24px.png", ToolbarContentPanel.InteractionType.Once, null);
            PartSelectionToolbarContentPanel.AddToolBarItem(ToolbarContentPanel.ToolbarSide.Left, "openhd",
                new LocString("Connect_LoadInHD", "Load into hyperDENT"), new LocString("Connect_LoadInHD", "Load into hyperDENT"),
                new LocString("Connect_LoadInHD_Description", "Load checked parts in hyperDENT now for further processing."),
                "sylenix_24px.png", ToolbarContentPanel.InteractionType.Once, null);
            PartSelectionToolbarContentPanel.AddToolBarItem(ToolbarContentPanel.ToolbarSide.Right, "about",
                new LocString("Form_Dialog_About", "About"), new LocString("Form_Dialog_About", "About"),
                new LocString("Connect_About_Description", "Informations for 3SConnect"),
                "info_24px.png", ToolbarContentPanel.InteractionType.Once, null);

            // part management
            mPartCollectionView = new PartCollectionView(parts);
            // Subscribed only after the view is constructed, so the view's initial fill does not
            // reach this window.
            mPartCollectionView.OnChecksChangedHandler += OnChecksChangedHandler;

            string description = "The parts were included to the hyperDENT part management. In order to process them in hyperDENT now, select individual parts or material groups and click on 'Load into hyperDENT'.";
            // The English description text is passed together with the "Connect_Page_Description"
            // key.
            PartSelectionToolbarContentPanel.AddStaticPage(new LocString("Connect_Page_Title", "Part collection"), new LocString("Connect_Page_Description", description), "connection_24px.png", mPartCollectionView);
        }

        private void OnChecksChangedHandler(int numCheckedItems)
        {
            // Returns null if "openhd" was not registered, in which case nothing changes.
            ShadowImageButton buttonOpenHD = PartSelectionToolbarContentPanel.GetToolbarButton("openhd");
            if (buttonOpenHD != null)
            {
                // Enabled exactly when at least one part is checked; IsEnabled is written only
                // when it differs from the current value.
                bool bEnabled = (numCheckedItems > 0);
                if (buttonOpenHD.IsEnabled != bEnabled)
                {
                    buttonOpenHD.IsEnabled = bEnabled;
                }
            }
        }

        private void PartSelectionToolbarContentPanel_ToolbarButtonClickEvent(string identifier)
        {
            if (identifier == null || identifier.Equals(string.Empty))
            {
                return;
            }

            if (identifier.Equals("about"))
            {
                AboutWindow aboutWindow = new AboutWindow(ImageConverter.ConvertImage("corpLogo.png"), Globals.Copyright);
                // ShowDialog(this) blocks this window until the about dialog closes.
                aboutWindow.ShowDialog(this);
            }
            else if (identifier.Equals("ok"))
            {
                // close window
                Close();
            }
            else if (identifier.Equals("openhd"))
            {   
                // The finally closes the window even if CallHyperDent throws; the exception still
                // propagates after Close.
                try
                {
                    // process checked parts 
                    if (mPartCollectionView != null)
                    {
                        mPartCollectionView.CallHyperDent();
                    }
                }
                finally
                {
                    // close window
                    Close();
                }
            }
        }

        private void PartSelectionWindow_Closing(object sender, CancelEventArgs e)
        {
            // tear down user action recordings
            Closing -= PartSelectionWindow_Closing;

            AppSettings appSettings = AppSettings.Instance;
            if (appSettings != null)
            {
                appSettings.PropertyChangedEvent -= PropertyChanged;
            }

            ReleaseUserActionRecordings();
        }

        private void InitUserActionRecordings()
        {
            // Uses the same "PartSelectionWindow" key as ReleaseWindowPlacement, then restores the
            // list view's state.
            zalviNor.Settings.UserActionRecordings.InitWindowPlacement("PartSelectionWindow", (System.Windows.Window)this);

            if (mPartCollectionView != null)
            {
                mPartCollectionView.InitUserActionRecordings();
            }
        }

        /// <summary>
        /// Mirrors InitUserActionRecordings with the same keys; PartSelectionWindow_Closing calls
        /// it.
        /// </summary>
        private void ReleaseUserActionRecordings()
        {
            zalviNor.Settings.UserActionRecordings.ReleaseWindowPlacement("PartSelectionWindow", (System.Windows.Window)this);

            if (mPartCollectionView != null)
            {
                mPartCollectionView.ReleaseUserActionRecordings();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;


using CodeMeterTools;

using InfoBox;

using Sylenix.Registration;

using zalviNor.Window;
using zalviNor.Converter;
using zalviNor.Settings;

using renveDor.DataHandling;
using renveDor.Controls;
using zalviNor.Controls.UserControls;
using Sylenix.Utils;

namespace renveDor
{
    /// <summary>
    /// Main form of the licence center.
    /// </summary>
    public partial class LicenseCenterWindow : ExtendedWindow
    {
        #region Members
        private DongleBar mDongleBar = null;
        private ContentPageAddTicket mPageAddTicket = null;
        private ContentPageLicenses mPageLicenseContent = null;
        private ContentPageAdvancedTools mPageAdvancedTools = null;
        #endregion

        #region Properties
            public DongleBar DongleBar
            {
                get
                {
                    return mDongleBar;
                }
            }
        #endregion

        #region Constructor, Destructor
        /// <summary>
        /// Constructor of the main form.
        /// </summary>
        public LicenseCenterWindow()
		{
            //
            // The InitializeComponent() call is required for designer support.
            //
            this.InitializeComponent();

            // set common settings
            InitCommonAppEnvironment();

            //
            // Set the toolbar to the bottom of the window
            LicCenterToolbarContentPanel.ToolbarPosition = AlignmentY.Bottom;
            
            // Initialize content and pages
            InitPageContent();

            // Add event handler for when toolbar button was clicked
            LicCenterToolbarContentPanel.ToolbarButtonClickEvent += new ToolbarContentPanel.ToolbarButtonClickHandler(LicCenterToolbarContentPanel_ToolbarButtonClickEvent);
            LicCenterToolbarContentPanel.ToolbarPageChangedEvent += new ToolbarContentPanel.ToolbarPageChangedHandler(LicCenterToolbarContentPanel_ToolbarPageChangedEvent);

            // Add event handler to do changes when dongle selection changed
            mDongleBar.DongleSelectionChangedEvent += new DongleBar.DongleSelectionChangedHandler(OnDongleSelectionChanged);
            
            // add an event handler to get informed about user registration completion
            ContentPageRegistration.RegistrationSuccessEvent += new ContentPageRegistration.RegistrationSuccessHandler(ContentPageRegistration_RegistrationSuccessEvent); 
            
            // first check of connect license button
            DongleInfo dongleInfo = null;
            // The dongle bar raises its event only on a change, so the registration button is set
            // once here for the initial selection, and a null selection hides it. This must run
            // after InitPageContent, which creates mDongleBar and adds the "registration" button.
            if (mDongleBar != null && mDongleBar.SelectedDongle != null)
                dongleInfo = mDongleBar.SelectedDongle;
            OnDongleSelectionChanged(dongleInfo);

            this.Title = "FM SelneFen";
        }
        #endregion

        /// <summary>
        /// Sets the common application environment.
        /// </summary>
        private void InitCommonAppEnvironment()
        {
            // The proxy settings are copied before the server check below, so that check already
            // uses them. The subscription added here is removed again in CloseAllContents.
            if (AppSettings.Instance != null)
            {
                // Load proxy settings and add event handler when changed
                AppSettings.Instance.PropertyChangedEvent += new landaRex.Data.Properties.PropertyChangedHandler(PropertyChanged);
                if (Sylenix.Registration.Globals.Instance() != null)
                {
                    string value;
                    value = AppSettings.Instance.Get("proxyused");
                    // Only the exact strings "true" and "1" enable the proxy. Any other stored
                    // value, including "True", disables it. A missing key (null) leaves the
                    // current value unchanged, as for the other three keys.
                    if (value != null)
                        Sylenix.Registration.Globals.Instance().ProxyUsed = (value == "true" || value == "1" ? 1 : 0) != 0;

                    value = AppSettings.Instance.Get("proxyurl");
                    if (value != null)
                        Sylenix.Registration.Globals.Instance().ProxyURL = value;

                    value = AppSettings.Instance.Get("proxyusername");
                    if (value != null)
                        Sylenix.Registration.Globals.Instance().ProxyUser = value;

                    value = AppSettings.Instance.Get("proxypassword");
                    if (value != null)
                        Sylenix.Registration.Globals.Instance().ProxyPass = value;
                }
            }

            // Get the IP Addr, necessary to use CmDongle
            string strIp, file;
            // A result of 0 means the address was read. It is handed to CMTools_ExternAPI and the
            // error dialog is skipped. Any other result falls through to the dialog below.
            if (RegAPICall.ReadIpAddress(out strIp, out file) == 0)
            {
                CMTools_ExternAPI.SetIpAddress(strIp);
                return;
            }

            // Cannot connect to server, print message
            LocString locString = new LocString("Msg_Title_Error", "Error");
            string title = locString.GetString();
            // The message is built as, for example, "Connection to server failed!", then "Url:
            // <BaseURL>", "Proxy url: <ProxyURL>", "User name: <ProxyUser>", a blank line, and the
            // continue question. Each AppendLine starts the next item on a new line.
            StringBuilder msg = new StringBuilder();

            locString = new LocString("Msg_EServerConnection", "Connection to server failed!");
            msg.Append(locString.GetString());
            if (Sylenix.Registration.Globals.Instance() != null)
            {
                if (Sylenix.Registration.Globals.Instance().BaseURL != null)
                {
                    msg.AppendLine();
                    msg.Append("Url: ");
                    msg.Append(Sylenix.Registration.Globals.Instance().BaseURL);
                }
                // Proxy lines appear only when the proxy is enabled and a URL is set. The user
                // name appears only within that case, and the password is never added.
                if (Sylenix.Registration.Globals.Instance().ProxyUsed && Sylenix.Registration.Globals.Instance().ProxyURL != null)
                {
                    msg.AppendLine();
                    LocString sname = new LocString("Msg_ServerUrl", "Proxy url");
                    msg.Append(sname.GetString());
                    msg.Append(": ");
                    msg.Append(Sylenix.Registration.Globals.Instance().ProxyURL);

                    if (Sylenix.Registration.Globals.Instance().ProxyUser != null)
                    {
                        msg.AppendLine();
                        LocString sso = new LocString("Msg_ServerUname", "User name");
                        msg.Append(sso.GetString());
                        msg.Append(": ");
                        msg.Append(Sylenix.Registration.Globals.Instance().ProxyUser);
                    }
                }
            }
            msg.AppendLine();
            msg.AppendLine();
            LocString localization = new LocString("LicCenter_Main_ContinueExe", "Continue execution of the application?");
            msg.Append(localization.GetString());


            InformationBoxResult selButBox = CustomMessageBox.ShowMessageBox(msg.ToString(),
                       new object[] {title, InformationBoxButtons.YesNo, InformationBoxIcon.Error });
            // Application.Shutdown does not end this call. The return only leaves this method, so
            // the constructor still builds the pages after No. With Yes, the window continues with
            // no IP address passed to CMTools_ExternAPI.
            if (selButBox == InformationBoxResult.No)
            {
                Application.Current.Shutdown(1);
                return;
            }
        }
        /// <summary>
        /// Every setting change is forwarded, not only the proxy keys.
        /// </summary>
        private void PropertyChanged(string field, string value)
        {
            // Centrally checking of different tasks while proxy settings are changed
            Globals.PropertyChanged(field, value);
        }
        /// <summary>
        /// Occurs when window is displayed for the first time
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            // Placement is restored here, where the window already has a native handle, not in the
            // constructor. The base call runs first.
            base.OnSourceInitialized(e);
            InitUserActionRecordings(true);
        }
        /// <summary>
        /// Initializes all pages of the dialog.
        /// </summary>
        private void InitPageContent()
        {
            // Top bar 
            mDongleBar = new DongleBar();
            // Do not use properties as the inittial toolbar position is set at the bottom
            // and is not correct in Designer.
            LicCenterToolbarContentPanel.AddCommonTopBar(mDongleBar);

            // Add page for enter ticket
            mPageAddTicket = new ContentPageAddTicket(mDongleBar);
            // The identifiers "add", "content", "registration", "settings", "about" and "close"
            // are also used by SetPage, AddContextMenuPage, ShowButton and the click handler. A
            // rename must change every use.
            LicCenterToolbarContentPanel.AddToolBarItem(ToolbarContentPanel.ToolbarSide.Left,
                "add",
                new LocString("General_Add", "Add"),
                new LocString("LicCenter_AddTicket_Caption", "Enter ticket"),
                new LocString("LicCenter_AddTicket_Description", "Enter a ticket id to display the connected license informations."),
                "add_24px.png",
                ToolbarContentPanel.InteractionType.Dynamic,
                mPageAddTicket
                );

            // Set event handler for successfully enterd ticket
            mPageAddTicket.ActivationSuccessEvent += new ContentPageAddTicket.ActivationSuccessHandler(mPageAddTicket_ActivationSuccessEvent);

            // Add page for ticket content
            mPageLicenseContent = new ContentPageLicenses(mDongleBar);
            LicCenterToolbarContentPanel.AddToolBarItem(ToolbarContentPanel.ToolbarSide.Left,
                "content",
                new LocString("General_Content", "Content"),
                new LocString("LicCenter_LicContent_Caption", "License content"),
                new LocString("LicCenter_LicContent_Description", "Available license content on current dongle."),
                "list_24px.png",
                ToolbarContentPanel.InteractionType.Dynamic,
                mPageLicenseContent
                );

            // Add page for advanced tools
            mPageAdvancedTools = new ContentPageAdvancedTools(mDongleBar);
            // The "content" argument refers to the item registered under that identifier above.
            LicCenterToolbarContentPanel.AddContextMenuPage(
                "advancedtools",
                new LocString("LicCenter_AdvancedTools_Caption", "Advanced tools"),
                new LocString("LicCenter_AdvancedTools_Caption", "Advanced tools"),
                new LocString("LicCenter_AdvancedTools_Description", "Further dongle related functionality"),
                "import_24px.png",
                "content",
                mPageAdvancedTools
                );

            // Add toolbar items for dialogs

            // Show user registration data
            LicCenterToolbarContentPanel.AddToolBarItem(ToolbarContentPanel.ToolbarSide.Right,
                "registration",
                new LocString("LicCenter_Registration_Short", "Registration"),
                new LocString("LicCenter_Registration_Short", "Registration"),
                new LocString("LicCenter_Registration_ShowUserReg", "Show user registration data"),
                "registration_24px.png",
                ToolbarContentPanel.InteractionType.DialogBox,
                null
                ); 

            // Show settings dialog
            LicCenterToolbarContentPanel.AddToolBarItem(ToolbarContentPanel.ToolbarSide.Right,
                "settings",
                new LocString("Menu_Settings", "Settings"),
                new LocString("Menu_Settings", "Settings"),
                new LocString("LicCenter_Settings_Description", "Edit user settings"),
                "settings_24px.png",
                ToolbarContentPanel.InteractionType.DialogBox,
                null
                );

            // Show about dialog
            LicCenterToolbarContentPanel.AddToolBarItem(ToolbarContentPanel.ToolbarSide.Right,
                "about",
                new LocString("Form_Dialog_About", "About"),
                new LocString("Form_Dialog_About", "About"),
                new LocString("LicCenter_About_Description", "Informations for SYLENIX! - SelneFen"),
                "info_24px.png",
                ToolbarContentPanel.InteractionType.DialogBox,
                null
                );

            // Click to Close window
            LicCenterToolbarContentPanel.AddToolBarItem(ToolbarContentPanel.ToolbarSide.Right,
                "close",
                new LocString("General_Close", "Close"),
                new LocString("General_Close", "Close"),
                new LocString("LicCenter_Main_Close", "Close SYLENIX! - SelneFen"),
                "exit_24px.png",
                ToolbarContentPanel.InteractionType.DialogBox,
                null
                );

            // Try to set start page

            // Check if ticket info exists
            List<TicketData> ticketDataList= mPageLicenseContent.CurrentTicketData;
            // The licence page is shown first when it already holds tickets. A null or empty list
            // opens the add ticket page.
            if (ticketDataList != null && ticketDataList.Count > 0)
            {
                // Show ticket info
                LicCenterToolbarContentPanel.SetPage("content");
            }
            else
            {
                // Show add ticket
                LicCenterToolbarContentPanel.SetPage("add");
            }
        }
        /// <summary>
        /// Displayed language changed
        /// </summary>
        protected override void OnLanguageChanged()
        {
            base.OnLanguageChanged();

            // The panel field is null until InitializeComponent has run.
            if (LicCenterToolbarContentPanel != null)
            {
                LicCenterToolbarContentPanel.OnLanguageChanged();
            }
        }
        /// <summary>
        /// Occurs when a toolbar button was clicked (for dialog buttons)
        /// to handle further tasks.
        /// </summary>
        /// <param name="identifier"></param>
        private void LicCenterToolbarContentPanel_ToolbarButtonClickEvent(string identifier)
        {
            // Null, empty and unknown identifiers are ignored.
            if (identifier == null || identifier.Equals(String.Empty))
                return;

            if (identifier.Equals("registration"))
            {
                string serialDongle = String.Empty;
                // Registration opens only for a selected dongle with a non-empty serial. Otherwise
                // the click does nothing.
                if (mDongleBar != null && mDongleBar.SelectedDongle != null)
                    serialDongle = mDongleBar.SelectedDongle.Serial;
                if (mDongleBar != null && !String.IsNullOrEmpty(serialDongle))
                    UserRegistration.ShowUserRegistration(serialDongle);
            }
            else if (identifier.Equals("settings"))
            {
                SettingsWindow sw = new SettingsWindow();
                sw.ShowDialog(this);
            }
            else if (identifier.Equals("about"))
            {
                AboutWindow aboutWindow = new AboutWindow(ImageConverter.ConvertImage("corpLogo.png"), Globals.Copyright);
                aboutWindow.ShowDialog(this);
            }
            else if (identifier.Equals("close"))
            {
                // Close dialog
                this.Close();
            }
        }
        /// <summary>
        /// Occurs when a toolbar page was changed.
        /// </summary>
        /// <param name="identifier"></param>
        private void LicCenterToolbarContentPanel_ToolbarPageChangedEvent(string identifier)
        {
        }
        /// <summary>
        /// Occurs when dongle selection changed to update connect license button
        /// and dongle infos.
        /// </summary>
        /// <param name="dInfo"></param>
        private void OnDongleSelectionChanged(DongleInfo dInfo)
        {
            CheckUserRegButton(dInfo);
        }
        /// <summary>
        /// Occurs when a product ticket was successfully activated,
        /// either by connecting or activating the serial number.
        /// </summary>
        /// <param name="ticketID"></param>
        private void mPageAddTicket_ActivationSuccessEvent(string ticketID)
        {
            if (LicCenterToolbarContentPanel != null)
            {
                // The content page is selected before the messages are assigned, so the update
                // runs on the page being shown.
                LicCenterToolbarContentPanel.SetPage("content");
                // Force update of dongle content and show activation msg
                if (mPageLicenseContent != null)
                {
                    // A fresh single-entry dictionary replaces any previous messages on the page.
                    // ticketID must not be null, because Dictionary.Add throws
                    // ArgumentNullException for a null key.
                    Dictionary<string, CMTools_ExternAPI.eTicketUpdate> ticketActMsgs = new Dictionary<string, CMTools_ExternAPI.eTicketUpdate>();
                    ticketActMsgs.Add(ticketID, CMTools_ExternAPI.eTicketUpdate.TUPD_ACC_CREDITED);
                    mPageLicenseContent.TicketActivationMsgs = ticketActMsgs;
                }
            }
        }
        /// <summary>
        /// Occurs when a registration was completed successful
        /// </summary>
        /// <param name="regData"></param>
        private void ContentPageRegistration_RegistrationSuccessEvent(DataHandling.RegistrationData regData)
        {
            // A null regData hides the button. Otherwise the button is evaluated for the
            // registered dongle number.
            CheckUserRegButton(regData != null ? new DongleInfo(regData.DongleNo, true) : null);
        }
        /// <summary>
        /// Modifies the user registration button (show info registration).
        /// </summary>
        /// <param name="dInfo"></param>
        private void CheckUserRegButton(DongleInfo dInfo)
        {
            // isSubscription and date are only required as out arguments and are not used.
            bool showInfoButton = false;
            bool isSubscription;
            string date;
            // A null or non-local dongle, or one without a serial, leaves the button hidden.
            if (dInfo != null && dInfo.IsLocal)
            {
                if (!String.IsNullOrEmpty(dInfo.Serial)
                       && UserRegistration.RegistrationRequest_RegistrationAvailable(dInfo.Serial, out isSubscription, out date))
                    showInfoButton = true;
            }
            // This runs on every selection change, so it hides the button again as well as showing
            // it.
            LicCenterToolbarContentPanel.ShowButton("registration", showInfoButton);
        }
        protected override void ExtendedWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape is consumed here and never reaches the base handler. All other keys are
            // passed on.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
            }
            else
            {
                base.ExtendedWindow_PreviewKeyDown(sender, e);
            }
        }
       /// <summary>
        /// Show a dialog when user clicks to close window. May be overridden to show 
        /// closing informations.
        /// </summary>
        /// <returns></returns>
        protected override bool ShowFormClosingDialog()
        {
            return true;
        }
        /// <summary>
        /// Catch event for closing all content
        /// </summary>
        protected override void CloseAllContents()
        {
            // IsClosing is set before any handler is removed.
            Globals.IsClosing = true;

            // Removing with a new delegate instance works because delegates compare equal by
            // target and method. This event is reached through the type, so it is static and keeps
            // this window referenced until it is removed here.
            ContentPageRegistration.RegistrationSuccessEvent -= new ContentPageRegistration.RegistrationSuccessHandler(ContentPageRegistration_RegistrationSuccessEvent);

            if (mDongleBar != null)
            {
                mDongleBar.DongleSelectionChangedEvent -= new DongleBar.DongleSelectionChangedHandler(OnDongleSelectionChanged);
            }
            if(mPageAddTicket != null)
            {
                mPageAddTicket.ActivationSuccessEvent -= new ContentPageAddTicket.ActivationSuccessHandler(mPageAddTicket_ActivationSuccessEvent);
            }
            if (AppSettings.Instance != null)
            {
                AppSettings.Instance.PropertyChangedEvent -= new landaRex.Data.Properties.PropertyChangedHandler(PropertyChanged);
            }

            // Save user settings
            ReleaseUserActionRecordings();
        }
        /// <summary>
        /// Initializes user action recordings
        /// </summary>
        /// <param name="firstInit"></param>
        private void InitUserActionRecordings(bool firstInit)
        {
            // Dialog Window
            if (firstInit)
                UserActionRecordings.InitWindowPlacement("LicenseCenterWindow", this);

            // Dialog Content
            if (mPageAddTicket != null)
                mPageAddTicket.InitUserActionRecordings(firstInit);
            // Only these two pages take part in the recordings. The advanced tools page does not.
            if (mPageLicenseContent != null)
                mPageLicenseContent.InitUserActionRecordings(firstInit);
        }
        /// <summary>
        /// Releases user action recordings
        /// </summary>
        private void ReleaseUserActionRecordings()
        {
            // The key "LicenseCenterWindow" must match the one passed to InitWindowPlacement.
            UserActionRecordings.ReleaseWindowPlacement("LicenseCenterWindow", this);
            
            // Dialog Content
            if (mPageAddTicket != null)
                mPageAddTicket.ReleaseUserActionRecordings();
            if (mPageLicenseContent != null)
                mPageLicenseContent.ReleaseUserActionRecordings();
        }
    }
}

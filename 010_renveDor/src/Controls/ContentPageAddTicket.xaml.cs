/*
 * Lets the user look up a ticket ID on the license server, list the licenses it would add, and
 * then activate it on the local dongle chosen in a shared dongle bar. Pressing Return or the
 * search button runs SearchRequest, which trims the input, resets the page with InitDefaults and
 * calls SearchTicket. SearchTicket queries CMTools_ExternAPI, drops canceled licenses, compares
 * the rest with licenses read from the dongle, and fills LicenseCollection and the status fields.
 * The Activate button is enabled only after a successful search against a local dongle.
 * ActivationProcess then checks the user registration, calls EnterTicket and raises
 * ActivationSuccessEvent. CurrentTicket carries the searched ID from search to activation, and
 * changing the dongle or the page visibility wipes it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using renveDor.DataHandling;
using zalviNor;
using zalviNor.Controls.UserControls;
using zalviNor.Settings;
using zalviNor.Utilities;
using Sylenix.Utils;
using CodeMeterTools;
using InfoBox;
using Globals = zalviNor.Globals;

namespace renveDor.Controls
{
    /// <summary>
    /// Interaction logic for ContentPageAddTicket.xaml
    /// </summary>
    public partial class ContentPageAddTicket : UserControl
    {
        #region MEMBERS
        // Custom buttons
        private ShadowImageButton mSearchButton;
        /// <summary>
        /// Its enabled state gates activation: InitDefaults disables it and only SearchRequest
        /// enables it, after a successful search against a local dongle.
        /// </summary>
        private ShadowImageButton mActivateButton;

        /// <summary>
        /// May be null; SelectedDongle then returns null, so the Activate button is never enabled
        /// and ActivationProcess returns at once.
        /// </summary>
        private DongleBar mDongleBar;

        /// <summary>
        /// Becomes true once sorting has been applied, so list state is registered only once; if
        /// sorting fails, the next Loaded event retries.
        /// </summary>
        private bool listViewInitSuccess;

        // Public collections for listviews
        /// <summary>
        /// List contains license informations in child model.
        /// </summary>
        public ObservableCollection<LicenseInfo> LicenseCollection
        {
            // There is no setter because this one instance is bound as ItemsSource and carries the
            // grouping, so it is cleared and refilled, never replaced.
            get { return _LicenseCollection; }
        }
        private ObservableCollection<LicenseInfo> _LicenseCollection = new ObservableCollection<LicenseInfo>();
        #endregion


        #region EVENTS
        /// <summary>
        /// Event is invoked after succesfull activation.
        /// </summary>
        public event ActivationSuccessHandler ActivationSuccessEvent;
        /// <summary>
        /// Receives the ticket ID that was just activated on the dongle.
        /// </summary>
        public delegate void ActivationSuccessHandler(string ticketID);
        #endregion


        #region CTOR
        /// <summary>
        /// The order of steps matters: InitDefaults touches XAML elements and mActivateButton, so
        /// it can only run after InitializeComponent and InitializeButtons.
        /// </summary>
        public ContentPageAddTicket(DongleBar dongleBar)
        {
            mDongleBar = dongleBar;

            if (mDongleBar != null)
            {
                // Any search result depends on the selected dongle, so a dongle change resets the
                // page through InitDefaults.
                mDongleBar.DongleSelectionChangedEvent += DongleSelectionChangedEvent;
            }

            // Init all XAML stuff
            InitializeComponent();

            // Init all custom buttons
            InitializeButtons();

            // Init source of listviews.
            ContentPageAddTicketLicenseListView.ItemsSource = LicenseCollection;

            // Init grouping
            PropertyGroupDescription licenseGroupDesc = new PropertyGroupDescription("TicketID");
            (CollectionViewSource.GetDefaultView(LicenseCollection) as CollectionView).GroupDescriptions.Add(licenseGroupDesc);

            // Init eventhandler
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(ContentPage_IsVisibleChanged);

            // Init event handler and first state.
            this.Loaded += new RoutedEventHandler(ContentPage_Loaded);

            // Init defaults
            InitDefaults();
        }
        #endregion


        #region BUTTON INIT
        /// <summary>
        /// Initializes all ContentPage buttons.
        /// </summary>
        private void InitializeButtons()
        {
            // --- Search button
            mSearchButton = new ShadowImageButton(new LocString("General_Search", "Search"), new LocString("General_Search", "Search"),
                                                    new LocString("LicCenter_AddTicket_SearchTicket", "Search ticket to get license informations from server."),
                                                    "search_24px.png", (Style)FindResource("ToolBarShadowButton"));
            // The search button shows only its icon, sized to the image row height.
            mSearchButton.ButtonTextVisible = false;
            mSearchButton.ImageDynamicSizing = true;
            mSearchButton.Height = Globals.Size_ImageRowHeight;
            mSearchButton.Click += new RoutedEventHandler(searchButton_Click);
            ContentPageAddTicketSearchGrid.Children.Add(mSearchButton);
            // Placed in column 2 of the search grid, beside the ticket text box.
            Grid.SetColumn(mSearchButton, 2);

            // --- Activate button
            mActivateButton = new ShadowImageButton(new LocString("General_Activate", "Activate"), new LocString("General_Activate", "Activate"),
                                                    new LocString("LicCenter_AddTicket_ActivateTicket", "Activate ticket now."),
                                                    "add_24px.png", (Style)FindResource("ToolBarShadowButton"));
            // The Activate button starts disabled through InitDefaults and is enabled only by
            // SearchRequest.
            mActivateButton.Click += new RoutedEventHandler(activateButton_Click);
            ContentPageAddTicketInteractionGrid.Children.Add(mActivateButton);
            Grid.SetColumn(mActivateButton, 0);
        }
        #endregion

        #region INIT METHODS
        /// <summary>
        /// Resets every search result: it empties the list, disables activation, blanks the
        /// indicators and status bar, and clears CurrentTicket. It runs on a dongle change, on any
        /// visibility change and before each search, so no result outlives any of these.
        /// </summary>
        private void InitDefaults()
        {
            LicenseCollection.Clear();
            mActivateButton.IsEnabled = false;

            ContentPageAddTicketCountLicensesTextBlock.Text = "-";
            ContentPageAddTicketIsActivatedCheckBox.IsChecked = false;
            ContentPageAddTicketValueDongleNoTextBlock.Text = "-";
            ContentPageAddTicketProductExistingCheckBox.IsChecked = false;
            ContentPageAddTicketStatusBar.InitDefaults();

            // With the ticket cleared, ActivationProcess reports an empty ticket until a new
            // search sets it again.
            CurrentTicket = string.Empty;
        }
        #endregion


        #region PROPERTIES
        /// <summary>
        /// Returns the selected dongle info.
        /// </summary>
        public DongleInfo SelectedDongle
        {
            get
            {
                // With no dongle bar there is no selection, and callers treat null as "no usable
                // dongle".
                if (mDongleBar != null)
                {
                    return mDongleBar.SelectedDongle;
                }
                return null;
            }
        }

        /// <summary>
        /// ID of currently added ticket.
        /// </summary>
        public string CurrentTicket { get; set; }
        #endregion


        #region EVENT HANDLING
        /// <summary>
        /// Is called when a other dongle is selected.
        /// </summary>
        private void DongleSelectionChangedEvent(DongleInfo dInfo)
        {
            // The new dongle has different local licenses, so the earlier comparison no longer
            // holds.
            InitDefaults();
        }

        /// <summary>
        /// Show content if visible.
        /// </summary>
        private void ContentPage_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This fires both when the page is shown and when it is hidden, so either one discards
            // the current search.
            InitDefaults();
        }

        /// <summary>
        /// Init sorting and state of the license list.
        /// </summary>
        private void ContentPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once; listViewInitSuccess keeps this setup to a single
            // successful run.
            InitUserActionRecordings(false);
        }
        #endregion


        #region DATA INIT
        /// <summary>
        /// Uses Codemeter tools to get all licenses of the selected dongle and creates a list of TicketData objects.
        /// </summary>
        public List<TicketData> CurrentTicketData
        {
            // The dongle is read again on every get, with no caching. The result is an empty list
            // when there is no dongle, the serial is empty, or the dongle is not local.
            get
            {
                List<TicketData> licInfos = new List<TicketData>();
                DongleInfo dInfo = SelectedDongle;
                if (dInfo != null && !string.IsNullOrEmpty(dInfo.Serial) && dInfo.IsLocal)
                {
                    try
                    {
                        List<UserLicenseInformation> uLicInfo;
                        // Reads the user license entries stored on the dongle for the firm code in
                        // CodeMeterTools.Globals.
                        CMTools_ExternAPI.ReadLicenseInfosFromDongle(dInfo.Serial, CodeMeterTools.Globals.FM_FirmCode, out uLicInfo);
                        if (uLicInfo != null)
                        {
                            foreach (UserLicenseInformation uInfo in uLicInfo)
                            {
                                if (uInfo != null)
                                {
                                    licInfos.Add(new TicketData(uInfo));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // After the error box, the list is returned with whatever entries were
                        // added before the exception, often none.
                        CustomMessageBox.ShowMessageBox(ex.Message, "renveDor", InformationBoxButtons.OK, InformationBoxIcon.Error);
                    }
                }
                return licInfos;
            }
        }
        #endregion


        #region SEARCH
        /// <summary>
        /// Is called when the TextBox contains a ticket and return was pressed.
        /// </summary>
        private void ContentPageAddTicketEnterTicketTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return starts a search; other keys go on into the text box as usual.
            if (e.Key == Key.Return)
            {
                SearchRequest();
            }
        }

        /// <summary>
        /// Is called when the TextBox contains a ticket and search button was clicked.
        /// </summary>
        private void searchButton_Click(object sender, RoutedEventArgs e)
        {
            SearchRequest();
        }

        /// <summary>
        /// Search request for licenses.
        /// </summary>
        private void SearchRequest()
        {
            if (ContentPageAddTicketEnterTicketTextBox != null)
            {
                // The trimmed text is written back, so the box shows exactly the ID that is
                // searched and stored in CurrentTicket.
                ContentPageAddTicketEnterTicketTextBox.Text = ContentPageAddTicketEnterTicketTextBox.Text.Trim();
            }
            // Resetting first stops licenses from a previous ticket from mixing into this result
            // and disables Activate until the new outcome is known.
            InitDefaults();
            // A missing text box results in an empty ID, which SearchTicket reports as empty
            // input.
            bool success = SearchTicket(ContentPageAddTicketEnterTicketTextBox != null ? ContentPageAddTicketEnterTicketTextBox.Text : string.Empty);
            // Only show "Activate" button if there are license informations and dongle is plugged.
            DongleInfo selectedDongle = SelectedDongle;
            // These are the same dongle checks that ActivationProcess and EnterTicket repeat, so
            // the button is only offered when activation can go ahead.
            if (success && selectedDongle != null && !string.IsNullOrEmpty(selectedDongle.Serial) && selectedDongle.IsLocal)
            {
                mActivateButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Searches the given ticket id for missing license informations.
        /// </summary>
        /// <param name="ticketID">Ticket id.</param>
        private bool SearchTicket(string ticketID)
        {
            // The method returns true only if the server listed licenses, none was last activated
            // onto a dongle, and no standard product in the ticket is already on the local dongle.
            bool requestSuccess = false;
            string serial = string.Empty;
            bool containsCurrentCodemeterStandards = false;
            // CurrentTicket is set even for an empty ID or a failed search; only an enabled
            // Activate button shows that it is usable.
            CurrentTicket = ticketID;

            if (!string.IsNullOrEmpty(ticketID))
            {
                try
                {
                    // The wait cursor is reset in the finally block, even if the server call
                    // throws.
                    Mouse.OverrideCursor = Cursors.Wait;
                    JsonGetTicketInformationResult jsonTicketInfo;
                    CommonMessage returnInfo = CMTools_ExternAPI.SearchTicket(ticketID, out jsonTicketInfo);
                    // Code 0 means the server answered; 1, 2 and 404 are specific failures, and
                    // any other code just resets the status bar.
                    switch (returnInfo.Code)
                    {
                        case 0: // Success
                            if (jsonTicketInfo != null)
                            {
                                // With an empty license array, requestSuccess stays false, yet the
                                // status still says the ticket was found and the count shows 0.
                                if (jsonTicketInfo.TicketLicense != null && jsonTicketInfo.TicketLicense.Length > 0)
                                {
                                    requestSuccess = true;
                                    // The dongle is read once here and reused for every
                                    // standard-product comparison below.
                                    List<TicketData> localLicenses = CurrentTicketData;
                                    // Starting at MinValue lets the first parsable activation date
                                    // win; unparsable dates also give MinValue and never replace
                                    // it.
                                    DateTime currentDate = DateTime.MinValue;

                                    // Fill
                                    List<JsonTicketLicense> licenses = new List<JsonTicketLicense>();
                                    foreach (JsonTicketLicense entry in jsonTicketInfo.TicketLicense)
                                    {
                                        if (entry != null) { licenses.Add(entry); }
                                    }
                                    // The order matters because a cancel entry can only remove a
                                    // license that was added to validLicenses earlier in this
                                    // sorted order.
                                    List<JsonTicketLicense> filteredLicenses = (from n in licenses orderby n.TicketLicenseId select n).ToList<JsonTicketLicense>();

                                    List<JsonTicketLicense> validLicenses = new List<JsonTicketLicense>();
                                    foreach (JsonTicketLicense entry in filteredLicenses)
                                    {
                                        if (entry != null)
                                        {
                                            // Negative day license is canceling the hole license.
                                            if (entry.ItemIdentification.StartsWith("#D") && entry.ItemIdentification.Length > 2)
                                            {
                                                foreach (JsonTicketLicense val in validLicenses)
                                                {
                                                    if (val != null && val.ProductCode == entry.ProductCode)
                                                    {
                                                        // The break after Remove is needed because changing
                                                        // validLicenses would make the next step of this
                                                        // foreach throw.
                                                        validLicenses.Remove(val);
                                                        break;
                                                    }
                                                }
                                                // A cancel entry whose product has no earlier
                                                // license does nothing at all.
                                                continue;
                                            }

                                            // A plain "#D" with no more characters is kept here
                                            // but is filtered out of the display below.
                                            validLicenses.Add(entry);

                                            // Take serial of last activation.
                                            if (entry.Activation != null && entry.Activation.Length > 0)
                                            {
                                                // The last element of the activation array is taken
                                                // as the latest record for this license.
                                                JsonActivation actInfo = entry.Activation[entry.Activation.Length - 1];
                                                if (actInfo != null)
                                                {
                                                    if (!string.IsNullOrEmpty(actInfo.ActivationDate))
                                                    {
                                                        DateTime actDate = ParseDateTime(actInfo.ActivationDate);

                                                        // The latest date across all valid licenses decides
                                                        // the serial. If that latest record is not of Kind
                                                        // "Activation", the serial is cleared, so an
                                                        // activation followed by a later record of another
                                                        // kind counts as not activated. A license removed
                                                        // later by a cancel entry still keeps any serial it
                                                        // set here.
                                                        if (actDate > currentDate)
                                                        {
                                                            currentDate = actDate;
                                                            serial = actInfo.Kind == "Activation" ? actInfo.CmBoxSerial : string.Empty;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    foreach (JsonTicketLicense license in validLicenses)
                                    {
                                        if (license != null)
                                        {
                                            // This excludes the bare "#D" entries that were kept
                                            // above.
                                            if (!license.ItemIdentification.StartsWith("#D"))
                                            {
                                                // Check if licenses already exists with same product code
                                                if (license.ItemIdentification.Contains("STD") &&
                                                    localLicenses != null && localLicenses.Count > 0 && !containsCurrentCodemeterStandards)
                                                {
                                                    // Get license for given product code.
                                                    foreach (TicketData localLicInfo in localLicenses)
                                                    {
                                                        // Once one standard product has been matched, the
                                                        // outer condition skips this scan for all later
                                                        // licenses.
                                                        if (localLicInfo != null)
                                                        {
                                                            // The comparison is on text, so a server code with
                                                            // leading zeros, such as "042", does not match a
                                                            // local code of 42.
                                                            if (license.ProductCode == localLicInfo.ProductCode.ToString())
                                                            {
                                                                containsCurrentCodemeterStandards = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }

                                                // Fill list of found licenses
                                                LicenseInfo licInfo = new LicenseInfo();

                                                long code;
                                                // A product code that is not numeric is shown as 0
                                                // rather than dropping the license.
                                                if (!long.TryParse(license.ProductCode, out code)) { code = 0; }
                                                licInfo.ProductCode = code;
                                                // The product text is preferred, and the license
                                                // name is used only when the text is null.
                                                licInfo.ProductName = license.ProductText != null ? license.ProductText : license.Name;
                                                licInfo.TicketID = ticketID;
                                                // The server data carries no expiry, so the column
                                                // stays blank.
                                                licInfo.ExpirationDate = string.Empty;

                                                LicenseCollection.Add(licInfo);
                                            }
                                        }
                                    }
                                }
                                // The count is of displayed entries, so canceled and "#D" entries
                                // are not counted.
                                ContentPageAddTicketCountLicensesTextBlock.Text = LicenseCollection.Count.ToString();
                                // This is checked when the latest activation record on the ticket
                                // named a dongle serial.
                                ContentPageAddTicketIsActivatedCheckBox.IsChecked = !string.IsNullOrEmpty(serial);
                                ContentPageAddTicketProductExistingCheckBox.IsChecked = containsCurrentCodemeterStandards;
                                // The fallback format string has no {0} placeholder, so it passes
                                // through unchanged; the [ticket] token is filled by
                                // InsertParameter.
                                LocString msg = new LocString("LicCenter_AddTicket_Search_Success", String.Format("Ticket '[ticket]' was found.", ticketID));
                                msg.InsertParameter("ticket", ticketID);
                                ContentPageAddTicketStatusBar.SetContent(msg.GetString(), Globals.Color_Success);
                            }
                            else
                            {
                                // A zero return code with no ticket data is treated as an unknown
                                // ticket.
                                LocString msg = new LocString("LicCenter_AddTicket_Search_TicketIDNotExist", String.Format("Ticket '[ticket]' does not exist.", ticketID));
                                msg.InsertParameter("ticket", ticketID);
                                ContentPageAddTicketStatusBar.SetContent(msg.GetString(), Globals.Color_Warning);
                            }
                            break;

                        case 1: // ticketID Pattern incorrect
                            LocString msgID = new LocString("LicCenter_AddTicket_Search_TicketIDInvalid", String.Format("Ticket id '[ticket]' is invalid.", ticketID));
                            msgID.InsertParameter("ticket", ticketID);
                            ContentPageAddTicketStatusBar.SetContent(msgID.GetString(), Globals.Color_Error);
                            break;

                        case 2: // Server Error
                            LocString msgServer = new LocString("LicCenter_AddTicket_Search_Error", String.Format("Error while getting ticket informations for '[ticket]'.", ticketID));
                            msgServer.InsertParameter("ticket", ticketID);
                            // The server's own message is added on a new line below the localized
                            // text.
                            ContentPageAddTicketStatusBar.SetContent(msgServer.GetString() + "\n" + returnInfo.Text, Globals.Color_Error);
                            break;

                        case 404: // No Connection
                            // For a connection failure, only the type and text returned by the API
                            // are shown, with no localized message.
                            ContentPageAddTicketStatusBar.SetContent(returnInfo.Type + ": " + returnInfo.Text, Globals.Color_Error);
                            break;

                        default:
                            // An unrecognized code clears the status bar, so nothing shows why the
                            // search produced no result.
                            ContentPageAddTicketStatusBar.InitDefaults();
                            break;
                    }
                }

                finally
                {
                    Mouse.OverrideCursor = null;
                }
            }
            else
            {
                // No server call is made, and requestSuccess stays false, so the method returns
                // false.
                ContentPageAddTicketStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("General_InputEmpty", "Input is empty."), Globals.Color_Error);
            }

            // Fill license informations
            {
                // Worked example: licenses found but the latest activation named serial X means
                // success = false. Licenses found, no serial and no matching STD code means
                // success = true.
                bool success = requestSuccess;
                if (!string.IsNullOrEmpty(serial)) { success = false; }
                if (containsCurrentCodemeterStandards) { success = false; }

                // The serial of the dongle that holds the last activation, or "-" when there is
                // none.
                ContentPageAddTicketValueDongleNoTextBlock.Text = !string.IsNullOrEmpty(serial) ? serial : "-";
                return success;
            }
        }
        #endregion


        #region UTILITY METHODS
        /// <summary>
        /// Tries to format given string to datetime.
        /// </summary>
        /// <param name="strDateTime">String datetime.</param>
        /// <returns>Datetime - On failure DateTime.MinValue</returns>
        private DateTime ParseDateTime(string strDateTime)
        {
            // Null or empty input gives MinValue without attempting a parse.
            if (string.IsNullOrEmpty(strDateTime))
            {
                return DateTime.MinValue;
            }
            try
            {
                // Only exactly this pattern parses, for example "2020-01-31T08:15:00"; fractional
                // seconds or a zone suffix fail and give MinValue.
                DateTime dValue = DateTime.ParseExact(strDateTime, "yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                return dValue;
            }
            catch
            {
                return DateTime.MinValue;
            }
        }
        #endregion


        #region ACTIVATION
        private void activateButton_Click(object sender, RoutedEventArgs e)
        {
            ActivationProcess();
        }

        private void ActivationProcess()
        {
            DongleInfo dongleInfo = SelectedDongle;
            // A missing or non-local dongle ends the process quietly, with no status message.
            if (dongleInfo == null || !dongleInfo.IsLocal) { return; }

            // Check serial
            if (string.IsNullOrEmpty(dongleInfo.Serial))
            {
                ContentPageAddTicketStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_Error_EmptyDongle", "Dongle serial is empty."), Globals.Color_Error);
                return;
            }
            // Check ticket
            if (string.IsNullOrEmpty(CurrentTicket))
            {
                ContentPageAddTicketStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_Error_EmptyTicket", "Ticket id is empty."), Globals.Color_Error);
                return;
            }

            // Check if user is already registered.
            string otherErrorMessage;
            // The server must confirm the user registration for this ticket and dongle before
            // activation; otherErrorMessage is used only for the error results.
            UserRegistration.RegRequestResult vResult = UserRegistration.RegistrationRequest_NewTicket(CurrentTicket, dongleInfo.Serial, out otherErrorMessage);
            switch (vResult)
            {
                case UserRegistration.RegRequestResult.NothingRequired: // Okay
                    // EnterTicket checks the dongle again and writes its own status message,
                    // whether or not activation succeeds.
                    bool success = EnterTicket(CurrentTicket);
                    if (success)
                    {
                        // Clear.
                        ContentPageAddTicketEnterTicketTextBox.Clear();
                        // The list is cleared while CurrentTicket is kept, so the event below
                        // still receives the activated ID.
                        LicenseCollection.Clear();

                        // Send up that all licenses are available now.
                        if (!(ActivationSuccessEvent == null))
                        {
                            // Listeners receive the ticket ID so they can react to the licenses
                            // that are now on the dongle.
                            ActivationSuccessEvent(CurrentTicket);
                        }
                    }
                    break;

                case UserRegistration.RegRequestResult.RegistrationNeeded:
                    ContentPageAddTicketStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_RegistrationProcess_RegNeeded", "User registration is missing - Activation of licenses is not possible."), Globals.Color_Error);
                    break;

                case UserRegistration.RegRequestResult.VerificationNeeded:
                    ContentPageAddTicketStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_RegistrationProcess_VerifyNeeded", "User registration is available but verification is missing - Activation of licenses is not possible."), Globals.Color_Error);
                    break;

                case UserRegistration.RegRequestResult.Error_Input:
                case UserRegistration.RegRequestResult.Error_Consistency:
                case UserRegistration.RegRequestResult.Error_Server:
                case UserRegistration.RegRequestResult.Error_XMLResult:
                case UserRegistration.RegRequestResult.Error_RemoteCall:
                case UserRegistration.RegRequestResult.Error_Unknown:
                    // Every error result shows the server-supplied message if there is one,
                    // otherwise a generic one.
                    ContentPageAddTicketStatusBar.SetContent(!string.IsNullOrEmpty(otherErrorMessage) ? otherErrorMessage : MultiLanguageUtil.TranslateStringID("LicCenter_RegistrationProcess_UnkownError", "Unknown error occurred."), Globals.Color_Error);
                    break;
            }
        }

        /// <summary>
        /// Activates the given ticket id on the selected dongle.
        /// </summary>
        /// <param name="ticketID">Ticket id.</param>
        private bool EnterTicket(string ticketID)
        {
            bool success = false;
            // The status is cleared first so that an unrecognized return code leaves it empty
            // instead of stale.
            ContentPageAddTicketStatusBar.InitDefaults();

            DongleInfo dongleInfo = SelectedDongle;
            // This check is repeated because the dongle selection may have changed since the
            // search.
            if (dongleInfo == null || !dongleInfo.IsLocal) { return success; }

            if (!string.IsNullOrEmpty(ticketID))
            {
                try
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    // This sends the ticket activation request for the dongle's serial.
                    CommonMessage returnInfo = CMTools_ExternAPI.EnterTicket(ticketID, dongleInfo.Serial);
                    switch (returnInfo.Code)
                    {
                        case 0: // Success
                            // Product mappings are rechecked only after a successful activation,
                            // when the dongle contents have changed.
                            FMProductItem.CheckBaseProductMapping();

                            LocString msg = new LocString("LicCenter_AddTicket_Activate_Success", String.Format("Activation for '[ticket]' was successful.", ticketID));
                            msg.InsertParameter("ticket", ticketID);
                            ContentPageAddTicketStatusBar.SetContent(msg.GetString(), Globals.Color_Success);
                            success = true;
                            break;

                        case 1: // error: dongle serialnumber is invalid
                            LocString emsgDongle = new LocString("LicCenter_AddTicket_Activate_DongleNoInvalid", String.Format("Dongle number '[dongle]' is invalid.", dongleInfo.Serial));
                            emsgDongle.InsertParameter("dongle", dongleInfo.Serial);
                            ContentPageAddTicketStatusBar.SetContent(emsgDongle.GetString(), Globals.Color_Error);
                            break;

                        case 2: // error: ticket id is invalid
                            LocString emsgID = new LocString("LicCenter_AddTicket_Search_TicketIDInvalid", String.Format("Ticket id '[ticket]' is invalid.", ticketID));
                            emsgID.InsertParameter("ticket", ticketID);
                            ContentPageAddTicketStatusBar.SetContent(emsgID.GetString(), Globals.Color_Error);
                            break;

                        case 3: // ContextContent is empty.
                            LocString emsgContext = new LocString("LicCenter_AddTicket_Activate_EmptyContext", String.Format("Current ContextContent for given firmcode ([firmcode]) is empty.", CodeMeterTools.Globals.FM_FirmCode));
                            // The firm code is turned into text before it is put into the message.
                            emsgContext.InsertParameter("firmcode", CodeMeterTools.Globals.FM_FirmCode.ToString());
                            ContentPageAddTicketStatusBar.SetContent(emsgContext.GetString(), Globals.Color_Error);
                            break;

                        case 4: // UpdateContextContent is empty
                            LocString emsgUpdateContext = new LocString("LicCenter_AddTicket_Activate_EmptyUpdateContext", String.Format("Update ContextContent for given Ticket-ID ([ticket])and firmcode ([firmcode]) is empty.", ticketID, CodeMeterTools.Globals.FM_FirmCode));
                            emsgUpdateContext.InsertParameter("ticket", ticketID);
                            emsgUpdateContext.InsertParameter("firmcode", CodeMeterTools.Globals.FM_FirmCode.ToString());
                            ContentPageAddTicketStatusBar.SetContent(emsgUpdateContext.GetString(), Globals.Color_Error);
                            break;

                        case 5: // error while CmActivation
                            LocString emsgError = new LocString("LicCenter_AddTicket_Activate_Error", String.Format("Failed to get ticket for ID '[ticket]'.", ticketID));
                            emsgError.InsertParameter("ticket", ticketID);
                            ContentPageAddTicketStatusBar.SetContent(emsgError.GetString(), Globals.Color_Error);
                            break;

                        case 404: // No Connection
                            ContentPageAddTicketStatusBar.SetContent(returnInfo.Type + ": " + returnInfo.Text, Globals.Color_Error);
                            break;

                        default:
                            ContentPageAddTicketStatusBar.InitDefaults();
                            break;
                    }
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }
            }
            else
            {
                ContentPageAddTicketStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("General_InputEmpty", "Input is empty."), Globals.Color_Error);
            }

            // True only for return code 0; every other path shows an error or clears the status
            // and returns false.
            return success;
        }
        #endregion


        #region USERACTIONRECORDINGS
        /// <summary>
        /// firstInit is not read here; the listViewInitSuccess flag alone decides whether setup
        /// runs.
        /// </summary>
        public void InitUserActionRecordings(bool firstInit)
        {
            if (!listViewInitSuccess)
            {
                // SetSorting sorts ascending by the column named "col_code" and returns false if
                // it cannot, in which case the next call retries.
                listViewInitSuccess = ContentPageAddTicketLicenseListView.SetSorting("col_code", ListSortDirection.Ascending);
                if (listViewInitSuccess)
                {
                    // The same key is used when releasing, so both calls address the same stored
                    // list state.
                    UserActionRecordings.InitListViewState("addticketlicenses", ContentPageAddTicketLicenseListView);
                }
            }
        }

        public void ReleaseUserActionRecordings()
        {
            // Release uses the "addticketlicenses" key, matching the one registered in
            // InitUserActionRecordings.
            UserActionRecordings.ReleaseListViewState("addticketlicenses", ContentPageAddTicketLicenseListView);
        }
        #endregion
    }
}

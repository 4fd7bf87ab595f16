/*
 * Shows the license tickets stored on the dongle selected in a DongleBar, in a checkable list
 * grouped by TicketGroup, and lets the user update the dongle from the server or return checked
 * tickets. Dongle selection changes, visibility changes, the refresh button and finished
 * operations all go through UpdateView, which empties LicenseCollection and refills it from
 * CurrentTicketData. CurrentTicketData reads the dongle again on every call and tags each ticket
 * with a status from mTicketUpdateMsgs or mTicketActivationMsgs. Those two dictionaries are the
 * shared state: UpdateDongle fills the first, the TicketActivationMsgs setter fills the second,
 * and UpdateView(true) drops both. Checking rows turns the return button on through
 * PropertyChanged handlers, which UpdateView attaches to each row and detaches again.
 */
#pragma warning disable 1591
#pragma warning disable 1592
#pragma warning disable 1574

namespace renveDor.Controls
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Reflection;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;

    using CodeMeterTools;

    using Sylenix.Utils;

    using renveDor.DataHandling;

    using zalviNor;
    using zalviNor.Controls.CustomControls;
    using zalviNor.Controls.UserControls;
    using zalviNor.DataBinding;
    using zalviNor.Settings;
    using zalviNor.Utilities;

    using InfoBox;

    #endregion

    public partial class ContentPageLicenses : UserControl
    {
        #region Member Declaration

        /// <summary>
        /// Ticket ID to update status, taken from CMTools_ExternAPI.UpdateDongle in UpdateDongle.
        /// CurrentTicketData reads it to tag rows. It stays set until the next UpdateDongle or the
        /// next UpdateView(true), so UpdateView(false) keeps showing the statuses of the last
        /// update.
        /// </summary>
        private Dictionary<string, CodeMeterTools.CMTools_ExternAPI.eTicketUpdate> mTicketUpdateMsgs;
        /// <summary>
        /// Ticket ID to activation status, set only through the TicketActivationMsgs setter. The
        /// setter nulls it again before it returns, so CurrentTicketData and
        /// SetListViewUpdateGroupStyle see it only during that one setter call.
        /// </summary>
        private Dictionary<string, CodeMeterTools.CMTools_ExternAPI.eTicketUpdate> mTicketActivationMsgs;

        private ShadowImageButton mUpdateButton;
        private ShadowImageButton mReturnButton;
        private ShadowImageButton mViewButton;

        private DongleBar mDongleBar;
        /// <summary>
        /// Bound as the list view's ItemsSource, and its default view is grouped in the
        /// constructor. Its contents are never edited row by row: UpdateView clears it and refills
        /// it as a whole.
        /// </summary>
        private ObservableCollection<TicketData> _LicenseCollection = new ObservableCollection<TicketData>();

        /// <summary>
        /// False until SetSorting on "col_code" succeeds. Until then each Loaded event tries the
        /// sorting again, and the list state is restored only on the call where sorting first
        /// succeeds.
        /// </summary>
        private Boolean listViewInitSuccess;

        #endregion

        #region Property Definitions

        public ObservableCollection<TicketData> LicenseCollection
        {
            get
            {
                return this._LicenseCollection;
            }
        }

        /// <summary>
        /// Exposes the activation messages only while the setter runs, because the setter ends by
        /// setting the field back to null.
        /// </summary>
        public Dictionary<string, CodeMeterTools.CMTools_ExternAPI.eTicketUpdate> TicketActivationMsgs
        {
            get
            {
                return this.mTicketActivationMsgs;
            }
            // The order matters. The view is rebuilt with UpdateView(false) so the new messages
            // are not wiped before CurrentTicketData tags the rows. Group styling then expands NEW
            // groups, and only after that is the dictionary dropped. Clear() acts on the instance
            // passed in, so the caller's dictionary comes back empty. If the page is not Visible,
            // UpdateView returns early and the messages are still discarded.
            set
            {
                this.mTicketActivationMsgs = value;

                this.UpdateView(false);
                this.SetListViewUpdateGroupStyle();

                if (this.mTicketActivationMsgs != null)
                {
                    this.mTicketActivationMsgs.Clear();
                }
                this.mTicketActivationMsgs = null;
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// A null dongleBar is accepted: SelectedDongle then stays null and the page shows no
        /// tickets.
        /// </summary>
        public ContentPageLicenses(DongleBar dongleBar)
        {
            this.mDongleBar = dongleBar;
            if (this.mDongleBar != null)
            {
                this.mDongleBar.DongleSelectionChangedEvent += this.DongleSelectionChangedEvent;
            }

            // DataContext is set before InitializeComponent so that bindings in the markup resolve
            // against this control as soon as they are created.
            this.DataContext = this;

            this.InitializeComponent();
            // Has to follow InitializeComponent, because the buttons are added to
            // ContentPageLicensesButtonGrid and use a style from FindResource. Both are only
            // available once the markup is loaded.
            this.InitializeButtons();

            this.ContentPageLicensesCheckableListView.AllowSingleChildChecking = false;

            this.ContentPageLicensesCheckableListView.ItemsSource = this.LicenseCollection;
            // The default view of LicenseCollection is the one the list view displays. Grouping it
            // by the TicketData property "TicketGroup" produces the GroupItem containers that
            // SetListViewLocalDependents and SetListViewUpdateGroupStyle walk.
            CollectionView groupedView = (CollectionView)CollectionViewSource.GetDefaultView(this.LicenseCollection);
            groupedView.GroupDescriptions.Add(new PropertyGroupDescription("TicketGroup"));

            this.ContentPageLicensesCheckableListView.CellEdit += this.ListView_CellEdit;

            this.IsVisibleChanged += this.ContentPage_IsVisibleChanged;
            this.Loaded += this.ContentPage_Loaded;

            // Runs last because it sets IsEnabled on the buttons that InitializeButtons creates.
            this.InitDefaults();
        }

        /// <summary>
        /// Resets the status bar and turns off update and return. Both are turned back on only by
        /// UpdateView, if the dongle is local with tickets, and by TicketData_PropertyChanged, once
        /// a row is checked. The refresh button needs only a selected dongle with a non-empty
        /// serial.
        /// </summary>
        private void InitDefaults()
        {
            this.ContentPageLicensesStatusBar.InitDefaults();

            String dongle = string.Empty;

            if (this.SelectedDongle != null)
            {
                dongle = this.SelectedDongle.Serial;
            }

            this.mUpdateButton.IsEnabled = false;
            this.mReturnButton.IsEnabled = false;
            this.mViewButton.IsEnabled = !String.IsNullOrEmpty(dongle);
        }

        #endregion

        #region Init Buttons

        /// <summary>
        /// Creates the three toolbar buttons in grid columns 0, 1 and 4, leaving columns 2 and 3
        /// free. FindResource throws if the ToolBarShadowButton style cannot be found.
        /// </summary>
        private void InitializeButtons()
        {
            this.mUpdateButton = new ShadowImageButton(new LocString("LicCenter_LicContent_DongleUpdate_Caption", "License update"),
                                                new LocString("LicCenter_LicContent_DongleUpdate_Caption", "License update"),
                                                new LocString("LicCenter_LicContent_DongleUpdate_Description", "Connect to the SYLENIX! - Server to get the latest license changes."),
                                                "update_24px.png",
                                                (Style)this.FindResource("ToolBarShadowButton"));
            this.mUpdateButton.Click += new RoutedEventHandler(this.updateButton_Click);
            this.ContentPageLicensesButtonGrid.Children.Add(this.mUpdateButton);
            Grid.SetColumn(this.mUpdateButton, 0);

            this.mReturnButton = new ShadowImageButton(new LocString("General_Return", "Return"),
                                                new LocString("General_Return", "Return"),
                                                new LocString("LicCenter_LicContent_ReturnTicket_Description", "Return the licenses of checked tickets to the SYLENIX! - Server."),
                                                "return_24px.png",
                                                (Style)this.FindResource("ToolBarShadowButton"));
            this.mReturnButton.Click += new RoutedEventHandler(this.returnButton_Click);
            this.ContentPageLicensesButtonGrid.Children.Add(this.mReturnButton);
            Grid.SetColumn(this.mReturnButton, 1);

            this.mViewButton = new ShadowImageButton(new LocString("General_Update", "Update"),
                                                new LocString("General_Update", "Update"),
                                                new LocString("LicCenter_LicContent_RefreshView_Description", "Refresh license list to view current content on dongle."),
                                                "refresh_24px.png",
                                                (Style)this.FindResource("ToolBarShadowButton"));
            this.mViewButton.Click += new RoutedEventHandler(this.viewButton_Click);
            this.ContentPageLicensesButtonGrid.Children.Add(this.mViewButton);
            Grid.SetColumn(this.mViewButton, 4);
        }

        /// <summary>
        /// UpdateView(false) is used here instead of true so that the mTicketUpdateMsgs just
        /// returned by UpdateDongle stay set. The rows then carry their update status, and
        /// SetListViewUpdateGroupStyle colors the groups from it.
        /// </summary>
        private void updateButton_Click(Object sender, RoutedEventArgs e)
        {
            this.UpdateProcess();
            this.UpdateView(false);
            this.SetListViewUpdateGroupStyle();
        }

        private void returnButton_Click(Object sender, RoutedEventArgs e)
        {
            this.ReturnTicket();
        }

        /// <summary>
        /// Passes true, so both message dictionaries are dropped and every row is rebuilt without
        /// an update or activation status.
        /// </summary>
        private void viewButton_Click(Object sender, RoutedEventArgs e)
        {
            this.UpdateView(true);
        }

        #endregion

        #region Util based Properties

        /// <summary>
        /// Null whenever the control was built without a DongleBar or the bar has nothing selected.
        /// </summary>
        public DongleInfo SelectedDongle
        {
            get
            {
                if (this.mDongleBar != null)
                {
                    return this.mDongleBar.SelectedDongle;
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the license information from the dongle on every get, so callers should read it
        /// once and keep the result. An empty serial gives an empty list without touching the
        /// dongle. If an exception occurs, it is shown in a message box and the rows built so far
        /// are returned.
        /// </summary>
        public List<TicketData> CurrentTicketData
        {
            get
            {
                String dongle = string.Empty;
                if (this.SelectedDongle != null)
                {
                    dongle = this.SelectedDongle.Serial;
                }

                List<TicketData> lTictketData = new List<TicketData>();
                if (!string.IsNullOrEmpty(dongle))
                {
                    try
                    {
                        Boolean isLocalDongle;
                        String onBoardIp;
                        renveDor.Globals.GetLanProperties(out isLocalDongle, out onBoardIp);

                        // If the selected dongle reports IsLocal, the flag passed to
                        // ReadLicenseInfosFromDongle is overridden to false. Otherwise the value
                        // from GetLanProperties is used, along with onBoardIp.
                        if ((this.SelectedDongle != null) && this.SelectedDongle.IsLocal)
                        {
                            isLocalDongle = false;
                        }

                        List<UserLicenseInformation> tData;
                        CMTools_ExternAPI.ReadLicenseInfosFromDongle(dongle, CodeMeterTools.Globals.FM_FirmCode, isLocalDongle, onBoardIp, out tData);
                        if (tData != null)
                        {
                            foreach (UserLicenseInformation activeTicket in tData)
                            {
                                if (activeTicket != null)
                                {
                                    bool ticketAssigned = false;

                                    // A ticket whose ID is a key in the update messages is wrapped
                                    // with that status. For example, with tickets A and B read and
                                    // update messages {A: UPDATED}, A becomes TicketData(A,
                                    // UPDATED).
                                    if ((this.mTicketUpdateMsgs != null) && (this.mTicketUpdateMsgs.Count > 0))
                                    {
                                        foreach (String updateActiveTicket in this.mTicketUpdateMsgs.Keys)
                                        {
                                            if ( !string.IsNullOrEmpty(updateActiveTicket) && (updateActiveTicket == activeTicket.TicketID) )
                                            {
                                                CodeMeterTools.CMTools_ExternAPI.eTicketUpdate updateMsg;
                                                if (!this.mTicketUpdateMsgs.TryGetValue(updateActiveTicket, out updateMsg))
                                                {
                                                    break;
                                                }

                                                lTictketData.Add( new TicketData(activeTicket, updateMsg) );
                                                ticketAssigned = true;
                                                break;
                                            }
                                        }
                                    }

                                    // The activation messages are matched in the same way. This
                                    // check runs whether or not the update loop already matched
                                    // the ticket.
                                    if ((this.mTicketActivationMsgs != null) && (this.mTicketActivationMsgs.Count > 0))
                                    {
                                        foreach (String activationActiveTicket in this.mTicketActivationMsgs.Keys)
                                        {
                                            if (!string.IsNullOrEmpty(activationActiveTicket) && (activationActiveTicket == activeTicket.TicketID))
                                            {
                                                CodeMeterTools.CMTools_ExternAPI.eTicketUpdate activationMsg;
                                                if (!this.mTicketActivationMsgs.TryGetValue(activationActiveTicket, out activationMsg))
                                                {
                                                    break;
                                                }

                                                lTictketData.Add( new TicketData(activeTicket, activationMsg));
                                                ticketAssigned = true;
                                                break;
                                            }
                                        }
                                    }

                                    // Only a ticket that matched neither dictionary is added
                                    // without a status. In the example above, B becomes
                                    // TicketData(B).
                                    if (!ticketAssigned)
                                    {
                                        lTictketData.Add(new TicketData(activeTicket));
                                    }
                                }
                            }
                        }
                    }
                    catch(Exception exc)
                    {
                        CustomMessageBox.ShowMessageBox(exc.Message, "renveDor", InformationBoxButtons.Ok, InformationBoxIcon.Error);
                    }
                }

                return lTictketData;
            }
        }

        /// <summary>
        /// Collects the distinct, non-empty ticket IDs from the rows shown, in first-seen order.
        /// Several rows can share one ID. For example, rows X, X, Y and "" give [X, Y]. This is
        /// based on the current list, not a fresh read of the dongle.
        /// </summary>
        public List<String> CurrentTickets
        {
            get
            {
                List<String> lTickets = new List<string>();

                try
                {
                    if ((this.LicenseCollection != null) && (this.LicenseCollection.Count > 0))
                    {
                        foreach (TicketData licCollEntry in this.LicenseCollection)
                        {
                            if (licCollEntry != null)
                            {
                                if (!lTickets.Contains(licCollEntry.TicketID) && !String.IsNullOrEmpty(licCollEntry.TicketID))
                                {
                                    lTickets.Add(licCollEntry.TicketID);
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    CustomMessageBox.ShowMessageBox(exc.Message, "renveDor", InformationBoxButtons.Ok, InformationBoxIcon.Error);
                }

                return lTickets;
            }
        }

        /// <summary>
        /// Works like CurrentTickets but keeps only rows whose Checked is true. An ID is included
        /// if any one of its rows is checked. ReturnTicket returns exactly these IDs, and
        /// TicketData_PropertyChanged uses the count to turn the return button on.
        /// </summary>
        private List<String> CurrentCheckedTickets
        {
            get
            {
                List<String> lTickets = new List<string>();

                try
                {
                    if ((this.LicenseCollection != null) && (this.LicenseCollection.Count > 0))
                    {
                        foreach (TicketData licCollEntry in this.LicenseCollection)
                        {
                            if (licCollEntry != null)
                            {
                                if (licCollEntry.Checked && !lTickets.Contains(licCollEntry.TicketID) && !String.IsNullOrEmpty(licCollEntry.TicketID))
                                {
                                    lTickets.Add(licCollEntry.TicketID);
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    CustomMessageBox.ShowMessageBox(exc.Message, "renveDor", InformationBoxButtons.Ok, InformationBoxIcon.Error);
                }

                return lTickets;
            }
        }

        #endregion

        /// <summary>
        /// InitDefaults resets the page for the old selection. The refresh button is then set from
        /// the dInfo passed with the event, and UpdateView(true) reloads the list and drops any old
        /// update or activation messages.
        /// </summary>
        private void DongleSelectionChangedEvent(DongleInfo dInfo)
        {
            this.InitDefaults();

            String dongle = dInfo != null ? dInfo.Serial : string.Empty;

            this.mViewButton.IsEnabled = !String.IsNullOrEmpty(dongle);
            this.UpdateView(true);
        }

        /// <summary>
        /// Fires both when the page is hidden and when it is shown. UpdateView itself returns early
        /// while the application is closing or while this control's Visibility is not Visible.
        /// </summary>
        private void ContentPage_IsVisibleChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            this.InitDefaults();
            this.UpdateView(true);
        }

        private void ContentPage_Loaded(Object sender, RoutedEventArgs e)
        {
            // Passes false, so the stored expiration-warning value is not reloaded on every Loaded
            // event. The sorting is still tried again until it succeeds.
            this.InitUserActionRecordings(false);
        }

        #region View handling

        /// <summary>
        /// Rebuilds the list from the dongle. With clearUpdateMessages true, both message
        /// dictionaries are dropped first, so the rows come back without any status. Leaving it
        /// false keeps the last update or activation results on the rows.
        /// </summary>
        private void UpdateView(Boolean clearUpdateMessages)
        {
            if (renveDor.Globals.IsClosing)
            {
                return;
            }
            if (this.Visibility != System.Windows.Visibility.Visible)
            {
                return;
            }

            try
            {
                // The wait cursor is reset in the finally block, so it is also cleared on the
                // early return for an empty serial and when an exception is thrown.
                Mouse.OverrideCursor = Cursors.Wait;

                if (clearUpdateMessages)
                {
                    if (this.mTicketUpdateMsgs != null)
                    {
                        this.mTicketUpdateMsgs.Clear();
                    }
                    this.mTicketUpdateMsgs = null;

                    if (this.mTicketActivationMsgs != null)
                    {
                        this.mTicketActivationMsgs.Clear();
                    }
                    this.mTicketActivationMsgs = null;
                }

                if ((this.LicenseCollection != null) && (this.LicenseCollection.Count > 0))
                {
                    foreach (TicketData licCollEntry in this.LicenseCollection)
                    {
                        if (licCollEntry != null)
                        {
                            // The handlers are detached before the clear so that removed
                            // TicketData objects no longer call into this page. Each new row gets
                            // its own handler below.
                            licCollEntry.PropertyChanged -= this.TicketData_PropertyChanged;
                        }
                    }
                    this.LicenseCollection.Clear();
                }

                String dongle = string.Empty;
                Boolean isLocalDongle = false;

                if (this.SelectedDongle != null)
                {
                    dongle = this.SelectedDongle.Serial;
                    isLocalDongle = this.SelectedDongle.IsLocal;
                }

                // Returns after the collection has already been cleared, so with no dongle
                // selected the list is left empty and the buttons keep their earlier state.
                if (string.IsNullOrEmpty(dongle))
                {
                    return;
                }

                List<TicketData> tData = this.CurrentTicketData;
                if ((tData != null) && (tData.Count > 0))
                {
                    foreach (TicketData activeTicket in tData)
                    {
                        if (activeTicket != null)
                        {
                            activeTicket.PropertyChanged += this.TicketData_PropertyChanged;
                            this.LicenseCollection.Add(activeTicket);
                        }
                    }
                }

                List<String> lTickets = this.CurrentTickets;
                // Update is offered only for a dongle that reports IsLocal and has at least one
                // ticket ID in the list. Return stays off until a row is checked, because the new
                // rows all start out unchecked.
                this.mUpdateButton.IsEnabled = isLocalDongle && (lTickets != null) && (lTickets.Count > 0);
                this.mReturnButton.IsEnabled = false;

                this.SetListViewLocalDependents();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Finds the first StackPanel under the list view and, for each GroupItem in it, gets the
        /// group's check box from inside its Expander. The check box is enabled only when the
        /// selected dongle is local, so group-wide checking is possible only there. A failure on
        /// one group is swallowed, and the remaining groups are still processed.
        /// </summary>
        private void SetListViewLocalDependents()
        {
            StackPanel panel = (StackPanel)zalviNor.Utilities.VisualUtil.GetDescendantByType(this.ContentPageLicensesCheckableListView, typeof(StackPanel));

            foreach (UIElement uiElem in panel.Children)
            {
                if (uiElem == null)
                    continue;

                try
                {
                    GroupItem groupItem = uiElem as GroupItem;
                    if (groupItem == null)
                    {
                        continue;
                    }
                    Expander expander = (Expander)zalviNor.Utilities.VisualUtil.GetDescendantByType(groupItem, typeof(Expander));
                    CheckBox groupItemCheckBox = (CheckBox)zalviNor.Utilities.VisualUtil.GetDescendantByType(expander, typeof(CheckBox));
                    if (groupItemCheckBox != null)
                    {
                        groupItemCheckBox.IsEnabled = (this.SelectedDongle != null) && this.SelectedDongle.IsLocal;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Collapses every group and then styles its header check box by the status of the group's
        /// seed item. When the ID of that seed item appears in the activation messages as NEW, the
        /// group is expanded again. Because the activation messages exist only during the
        /// TicketActivationMsgs setter, groups are expanded only by that path.
        /// </summary>
        private void SetListViewUpdateGroupStyle()
        {
            StackPanel panel = (StackPanel)zalviNor.Utilities.VisualUtil.GetDescendantByType(this.ContentPageLicensesCheckableListView, typeof(StackPanel));

            foreach (UIElement uiElem in panel.Children)
            {
                if (uiElem == null)
                    continue;

                try
                {
                    GroupItem groupItem = uiElem as GroupItem;
                    if(groupItem == null)
                    {
                        continue;
                    }
                    
                    Expander expander = (Expander) zalviNor.Utilities.VisualUtil.GetDescendantByType(groupItem, typeof(Expander));
                    // Collapsing happens before the other steps, so any exception later in this
                    // group's handling, caught below, still leaves the group collapsed with its
                    // header color unchanged.
                    expander.IsExpanded = false;
                    
                    CheckBox groupItemCheckBox =  (CheckBox ) zalviNor.Utilities.VisualUtil.GetDescendantByType(expander, typeof(CheckBox));
                    if(groupItemCheckBox != null)
                    {
                        TicketData ticketDataSeed = null;

                        if (groupItemCheckBox.DataContext != null)
                        {
                            Type t = groupItemCheckBox.DataContext.GetType();
                            // The group's DataContext has a non-public SeedItem property, read
                            // here by reflection and cast to TicketData. If that property is not
                            // found, info is null, the exception that follows is swallowed, and
                            // the group is left collapsed and uncolored.
                            PropertyInfo info = t.GetProperty("SeedItem", BindingFlags.NonPublic | BindingFlags.Instance);
                            ticketDataSeed = (TicketData)info.GetValue(groupItemCheckBox.DataContext, null);
                        }

                        if (ticketDataSeed != null)
                        {
                            if ((this.mTicketActivationMsgs != null) && (this.mTicketActivationMsgs.Count > 0))
                            {
                                foreach (String activationActiveTicket in this.mTicketActivationMsgs.Keys)
                                {
                                    if (!string.IsNullOrEmpty(activationActiveTicket))
                                    {
                                        CodeMeterTools.CMTools_ExternAPI.eTicketUpdate activationMsg;
                                        if (this.mTicketActivationMsgs.TryGetValue(activationActiveTicket, out activationMsg) && (activationActiveTicket == ticketDataSeed.TicketID))
                                        {
                                            switch (activationMsg)
                                            {
                                                case CodeMeterTools.CMTools_ExternAPI.eTicketUpdate.NEW:
                                                    {
                                                        expander.IsExpanded = true;
                                                    }
                                                    break;
                                                default:
                                                    {
                                                        break;
                                                    }
                                            }
                                        }
                                    }
                                }
                            }

                            // Maps the seed's status to a header color: UPDATED shows in the info
                            // color, NEW and TO_ADD in the success color, TO_DELETE in the error
                            // color, and any other status in the default color.
                            switch (ticketDataSeed.TicketUpdate)
                            {
                                case CodeMeterTools.CMTools_ExternAPI.eTicketUpdate.UPDATED:
                                    {
                                        groupItemCheckBox.Foreground = zalviNor.Globals.Color_Info;
                                    }
                                    break;
                                case CodeMeterTools.CMTools_ExternAPI.eTicketUpdate.NEW:
                                case CodeMeterTools.CMTools_ExternAPI.eTicketUpdate.TO_ADD:
                                    {
                                        groupItemCheckBox.Foreground = zalviNor.Globals.Color_Success;
                                    }
                                    break;
                                case CodeMeterTools.CMTools_ExternAPI.eTicketUpdate.TO_DELETE:
                                    {
                                        groupItemCheckBox.Foreground = zalviNor.Globals.Color_Error;
                                    }
                                    break;
                                default:
                                    {
                                        groupItemCheckBox.Foreground = zalviNor.Globals.Color_Default;
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch { }
            }
        }

        #endregion

        /// <summary>
        /// Every change to a row's Checked recomputes the checked IDs across the whole list. Return
        /// is enabled while at least one checked row has a non-empty ticket ID.
        /// </summary>
        private void TicketData_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Checked")
            {
                List<String> lTickets = this.CurrentCheckedTickets;
                this.mReturnButton.IsEnabled = (lTickets != null) && (lTickets.Count > 0);
            }
        }

        /// <summary>
        /// Opens a modal FeatureMapWindow, owned by the main window, when a FeatureMap or
        /// DisplayFeatureMap cell of a TicketData row is edited. Edits to other cells,
        /// non-TicketData objects and empty property names do nothing.
        /// </summary>
        private void ListView_CellEdit(Object modelObj, string propName)
        {
            if ( (modelObj != null) && !String.IsNullOrEmpty(propName) )
            {
                TicketData ticket = modelObj as TicketData;
                if(ticket != null)
                {
                    if( (propName == "FeatureMap") || (propName == "DisplayFeatureMap") )
                    {
                        FeatureMapWindow fmWindow = new FeatureMapWindow(ticket);
                        fmWindow.ShowDialog(zalviNor.Globals.GetMainAppWindow());
                    }
                }
            }
        }

        #region Update process

        /// <summary>
        /// InitDefaults runs first and turns update and return off; the UpdateView that follows in
        /// updateButton_Click turns them back on. The dongle is updated only when the registration
        /// check answers NothingRequired. Every other listed result writes an error to the status
        /// bar, and any result not listed leaves the status bar as InitDefaults reset it.
        /// </summary>
        private void UpdateProcess()
        {
            this.InitDefaults();

            string dongle = string.Empty;
            if (this.SelectedDongle != null)
            {
                dongle = this.SelectedDongle.Serial;
            }

            if (String.IsNullOrEmpty(dongle))
            {
                this.ContentPageLicensesStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_Error_EmptyDongle|Dongle serial is empty."), zalviNor.Globals.Color_Error);

                return;
            }

            String responseMessage;
            UserRegistration.RegRequestResult pResult = UserRegistration.RegistrationRequest_UpdateDongle(dongle, out responseMessage);
            switch (pResult)
            {
                case UserRegistration.RegRequestResult.NothingRequired:
                    this.UpdateDongle(dongle);
                    break;
                case UserRegistration.RegRequestResult.RegistrationNeeded:
                    this.ContentPageLicensesStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_RegistrationProcess_RegNeededUpdate", "User registration is missing - Update of licenses is not possible."), zalviNor.Globals.Color_Error);
                    break;
                case UserRegistration.RegRequestResult.VerificationNeeded:
                    this.ContentPageLicensesStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_RegistrationProcess_VerifyNeededUpdate", "User registration is available but verification is missing - Update of licenses is not possible."), zalviNor.Globals.Color_Error);
                    break;
                case UserRegistration.RegRequestResult.Error_Input:
                case UserRegistration.RegRequestResult.Error_Consistency:
                case UserRegistration.RegRequestResult.Error_Server:
                case UserRegistration.RegRequestResult.Error_XMLResult:
                case UserRegistration.RegRequestResult.Error_RemoteCall:
                case UserRegistration.RegRequestResult.Error_Unknown:
                    // For the error results the server's responseMessage is shown when it is
                    // non-empty. Otherwise the translated generic error text is shown.
                    this.ContentPageLicensesStatusBar.SetContent(!String.IsNullOrEmpty(responseMessage) ? responseMessage : MultiLanguageUtil.TranslateStringID("LicCenter_RegistrationProcess_UnkownError", "Unknown error occurred."), zalviNor.Globals.Color_Error);
                    break;
            }
        }

        /// <summary>
        /// Needs at least one ticket ID in the displayed list, not a fresh read of the dongle,
        /// before it contacts the update service.
        /// </summary>
        private void UpdateDongle(String dongle)
        {
            List<String> lTickets = this.CurrentTickets;
            if ((lTickets == null) || (lTickets.Count == 0))
            {
                this.ContentPageLicensesStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_DongleUpdateProcess_NoContent", "No content available for update."), zalviNor.Globals.Color_Error);

                return;
            }

            // The old messages are dropped before the call. If UpdateDongle throws, the field
            // stays null, the cursor is still reset in the finally block, and the exception
            // propagates to the caller.
            if (this.mTicketUpdateMsgs != null)
            {
                this.mTicketUpdateMsgs.Clear();
            }
            this.mTicketUpdateMsgs = null;

            CommonMessage dongleUpdated;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                Dictionary<string, CodeMeterTools.CMTools_ExternAPI.eTicketUpdate> tMessages = null;
                dongleUpdated = CMTools_ExternAPI.UpdateDongle(dongle, out tMessages);
                this.mTicketUpdateMsgs = tMessages;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            // The result code is compared against values from two different enums,
            // eUpdateDongleResult and CMToolsExtern_ResultCode, each cast to int. Any code not
            // listed resets the status bar to its defaults.
            switch (dongleUpdated.Code)
            {
                case (int)CodeMeterTools.CMTools_ExternAPI.eUpdateDongleResult.SUCCESS:
                    {
                        FMProductItem.CheckBaseProductMapping();
                        this.ContentPageLicensesStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_LicContent_UpdateDongle_Success","Update successful."), zalviNor.Globals.Color_Success); 
                    }
                    break;
                case (int)CodeMeterTools.CMTools_ExternAPI.eUpdateDongleResult.DONGLE_NO_INVALID:
                    {
                        // The default text contains no {0} format item, so string.Format returns
                        // it unchanged. The [dongle] placeholder is filled in by InsertParameter
                        // on the next line.
                        LocString locString = new LocString("LicCenter_AddTicket_Activate_DongleNoInvalid", string.Format("Dongle number '[dongle]' is invalid.", dongle));
                        locString.InsertParameter("dongle", dongle);
                        this.ContentPageLicensesStatusBar.SetContent(locString.GetString(), zalviNor.Globals.Color_Error); 
                    }
                    break;
                case (int)CodeMeterTools.CMTools_ExternAPI.eUpdateDongleResult.FAILED_READ_TICKETS:
                    {
                        this.ContentPageLicensesStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_LicContent_UpdateDongle_FailedReadTickets","Failed to read tickets from dongle."), zalviNor.Globals.Color_Error); 
                    }
                    break;
                case (int)CodeMeterTools.CMTools_ExternAPI.eUpdateDongleResult.FAILED_DONGLE_CONTEXT:
                    {
                        this.ContentPageLicensesStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_LicContent_UpdateDongle_FailedDongleContext","Failed to get dongle context."), zalviNor.Globals.Color_Error); 
                    }
                    break;
                case (int)CodeMeterToolsExtern.CMToolsExtern_ResultCode.FORCE_LEGACY:
                    {
                        // For FORCE_LEGACY, the message shown is the result's own Type and Text,
                        // joined by ": ".
                        this.ContentPageLicensesStatusBar.SetContent(dongleUpdated.Type + ": " + dongleUpdated.Text, zalviNor.Globals.Color_Error); 
                    }
                    break;
                default:
                    {
                        this.ContentPageLicensesStatusBar.InitDefaults();
                    }
                    break;
            }
        }

        #endregion

        #region Return Ticket

        /// <summary>
        /// Returns each checked ticket one at a time and builds one status message with a line per
        /// ticket. The status color is the one set by the last ticket processed, so an earlier
        /// error can be shown in the success color. UpdateView(true) at the end rebuilds the list
        /// and turns return off again.
        /// </summary>
        private void ReturnTicket()
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                this.ContentPageLicensesStatusBar.InitDefaults();

                List<String> lTickets = this.CurrentCheckedTickets;
                if ((lTickets != null) && (lTickets.Count > 0))
                {
                    String returnedDongle = string.Empty;
                    if (this.SelectedDongle != null)
                    {
                        returnedDongle = this.SelectedDongle.Serial;
                    }

                    StringBuilder sbMsg = new StringBuilder();
                    SolidColorBrush brColor = zalviNor.Globals.Color_Default;
                    Boolean breakReturn = false;

                    String responseMessage;
                    foreach (string ticketId in lTickets)
                    {
                        if (!String.IsNullOrEmpty(ticketId))
                        {
                            // The registration request for the return is sent before the
                            // dongle-side return, and its result is not inspected. When the
                            // dongle-side return gives a nonzero code, the dongle info for that
                            // ticket is sent to the registration service as well.
                            UserRegistration.RegistrationRequest_ReturnTicket(ticketId, out responseMessage);
                            CommonMessage returnedTicket = CMTools_ExternAPI.ReturnTicket(ticketId, returnedDongle);
                            if (returnedTicket.Code != 0)
                            {
                                UserRegistration.RegistrationRequest_SetDongleInfo(ticketId, returnedDongle, out responseMessage);
                            }

                            switch (returnedTicket.Code)
                            {
                                case (int)CodeMeterTools.CMTools_ExternAPI.eTicketReturnResult.SUCCESS:
                                    {
                                        FMProductItem.CheckBaseProductMapping();
                                        LocString locString = new LocString("LicCenter_LicContent_ReturnTicket_Success", string.Format("Return of ticket '[ticket]' was successful.", ticketId));
                                        locString.InsertParameter("ticket", ticketId);
                                        sbMsg.AppendLine(locString.GetString());
                                        brColor = zalviNor.Globals.Color_Success;
                                    }
                                    break;
                                case (int)CodeMeterTools.CMTools_ExternAPI.eTicketReturnResult.DONGLE_NO_INVALID:
                                    {
                                        LocString locString = new LocString("LicCenter_AddTicket_Activate_DongleNoInvalid", string.Format("Dongle number '[dongle]' is invalid.", returnedDongle));
                                        locString.InsertParameter("dongle", returnedDongle);
                                        sbMsg.AppendLine(locString.GetString());
                                        brColor = zalviNor.Globals.Color_Error;
                                    }
                                    break;
                                case (int)CodeMeterTools.CMTools_ExternAPI.eTicketReturnResult.TICKET_NO_INVALID:
                                    {
                                        LocString locString = new LocString("LicCenter_AddTicket_Search_TicketIDInvalid", string.Format("Ticket id '[ticket]' is invalid.", ticketId));
                                        locString.InsertParameter("ticket", ticketId);
                                        sbMsg.AppendLine(locString.GetString());
                                        brColor = zalviNor.Globals.Color_Error;
                                    }
                                    break;
                                case (int)CodeMeterTools.CMTools_ExternAPI.eTicketReturnResult.FAILED_UPDATE_CONTEXT:
                                    {
                                        LocString locString = new LocString("LicCenter_LicContent_ReturnTicket_FailedUpdateContext", string.Format("Could not retrieve update context for '[ticket]'.", ticketId));
                                        locString.InsertParameter("ticket", ticketId);
                                        sbMsg.AppendLine(locString.GetString());

                                        if (!String.IsNullOrEmpty(returnedTicket.Text))
                                        {
                                            sbMsg.AppendLine(returnedTicket.Text);
                                        }
                                        brColor = zalviNor.Globals.Color_Error;
                                    }
                                    break;
                                case (int)CodeMeterTools.CMTools_ExternAPI.eTicketReturnResult.FAILED_RETURN:
                                    {
                                        LocString locString = new LocString("LicCenter_LicContent_ReturnTicket_Error", string.Format("Failed to return ticket '[ticket]'.", ticketId));
                                        locString.InsertParameter("ticket", ticketId);
                                        sbMsg.AppendLine(locString.GetString());

                                        if (!String.IsNullOrEmpty(returnedTicket.Text))
                                        {
                                            sbMsg.AppendLine(returnedTicket.Text);
                                        }
                                        brColor = zalviNor.Globals.Color_Error;
                                    }
                                    break;
                                case (int)CodeMeterToolsExtern.CMToolsExtern_ResultCode.FORCE_LEGACY:
                                    {
                                        sbMsg.Append(returnedTicket.Type + ": " + returnedTicket.Text);
                                        brColor = zalviNor.Globals.Color_Error;
                                        // FORCE_LEGACY stops the loop, so the remaining checked
                                        // tickets are not returned. Its text is appended without a
                                        // trailing newline.
                                        breakReturn = true;
                                    }
                                    break;
                                default:
                                    {
                                        if (!String.IsNullOrEmpty(returnedTicket.Text))
                                        {
                                            sbMsg.AppendLine(returnedTicket.Text);
                                        }
                                        else
                                        {
                                            sbMsg.AppendLine("");
                                        }
                                        // An unknown code is reported in black, and an empty line
                                        // is appended when the result has no text.
                                        brColor = System.Windows.Media.Brushes.Black;
                                    }
                                    break;
                            }

                            if (breakReturn)
                            {
                                break;
                            }
                        }
                    }

                    // Every branch appends at least one character, and the list holds only
                    // non-empty IDs, so strMsg is never empty here and indexing its last character
                    // is in range. AppendLine ends lines with "\r\n", and the two checks remove
                    // one trailing pair. For example, "A ok\r\nB failed\r\n" becomes "A ok\r\nB
                    // failed".
                    string strMsg = sbMsg.ToString();
                    if (strMsg[strMsg.Length - 1] == '\n')
                    {
                        strMsg = strMsg.Remove(strMsg.Length - 1);
                    }
                    if (strMsg[strMsg.Length - 1] == '\r')
                    {
                        strMsg = strMsg.Remove(strMsg.Length - 1);
                    }
                    this.ContentPageLicensesStatusBar.SetContent(strMsg, brColor);
                }
                else
                {
                    this.ContentPageLicensesStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_Error_EmptyTicketSelection", "No tickets selected."), zalviNor.Globals.Color_Error); 
                }
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            this.UpdateView(true);
        }

        #endregion

        /// <summary>
        /// Saves the current expiration-warning value under "expWarnDays", cast to Int32.
        /// InitUserActionRecordings reads the same key back.
        /// </summary>
        private void ExpWarn_ValueChangedEvent()
        {
            if(this.ContentPageLicensesExpirationWarningUpDown != null)
            {
                UserActionRecordings.SetFromInt("expWarnDays", (Int32)this.ContentPageLicensesExpirationWarningUpDown.Value);
            }
        }
        
        #region User Recordings Reference Methods

        /// <summary>
        /// Only firstInit loads the stored expiration-warning days, defaulting to 14 when nothing
        /// is stored. Sorting by "col_code" is tried on every call until it succeeds, and the list
        /// state for "contticketlicenses" is set up only on that first successful call.
        /// </summary>
        public void InitUserActionRecordings(Boolean firstInit)
        {
            if (firstInit)
            {
                this.ContentPageLicensesExpirationWarningUpDown.Value = UserActionRecordings.GetAsInt("expWarnDays", 14);
            }

            if (!this.listViewInitSuccess)
            {
                this.listViewInitSuccess = this.ContentPageLicensesCheckableListView.SetSorting("col_code", ListSortDirection.Ascending);
                if (this.listViewInitSuccess)
                {
                    UserActionRecordings.InitListViewState("contticketlicenses", this.ContentPageLicensesCheckableListView);
                }
            }
        }

        /// <summary>
        /// Uses the same "contticketlicenses" key as InitUserActionRecordings, so the two stay
        /// paired for this list view.
        /// </summary>
        public void ReleaseUserActionRecordings()
        {
            UserActionRecordings.ReleaseListViewState("contticketlicenses", this.ContentPageLicensesCheckableListView);
        }

        #endregion
        /// <summary>
        /// Takes the TicketData from the DataContext of the element that was double-clicked and
        /// shows its ProductName. Clicks outside a row give no TicketData and do nothing.
        /// </summary>
        private void LicensesListView_MouseDoubleClick(Object sender,System.Windows.Input.MouseButtonEventArgs e)
        {
            TicketData newTicket = ((FrameworkElement)e.OriginalSource).DataContext as TicketData;
            if (newTicket != null)
            {
                MessageBox.Show(newTicket.ProductName);
            }
        }
    }
}

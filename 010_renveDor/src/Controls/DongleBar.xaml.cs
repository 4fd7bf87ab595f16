/*
 * Provides a toolbar with a combo box of dongle serials plus refresh and flash buttons.
 * InitializeSerialCB reads local and network serials through CMTools_ExternAPI using the LAN
 * settings from Globals, lists local serials before network ones and selects the first entry. The
 * flash button is enabled only while a local dongle is selected. Each selection change
 * re-evaluates that state and raises DongleSelectionChangedEvent with the selected DongleInfo or
 * null. Refresh and UpdateSerials both rebuild the list from scratch.
 */
using System.Windows;
using System.Windows.Controls;

using landaRex;
using zalviNor;
using zalviNor.Controls.UserControls;
using zalviNor.Converter;

using InfoBox;

using Sylenix.Registration;
using Sylenix.Utils;
using CodeMeterTools;
using renveDor.DataHandling;

namespace renveDor.Controls
{
    /// <summary>
    /// Interaction logic for DongleBar.xaml
    /// </summary>
    public partial class DongleBar : UserControl
    {
        public delegate void DongleSelectionChangedHandler(DongleInfo dInfo);
        /// <summary>
        /// A per-instance event whose argument is null when nothing is selected.
        /// </summary>
        public event DongleSelectionChangedHandler DongleSelectionChangedEvent;

        #region Members

        private ShadowImageButton mRefreshButton;
        private ShadowImageButton mBlinkButton;

        #endregion Members

        #region Constructors

        public DongleBar()
        {
            InitializeComponent();
            // The buttons are created first because InitializeSerialCB sets
            // mBlinkButton.IsEnabled.
            InitializeButtons();
            InitializeSerialCB();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Both buttons show only their image, sized to the shared image row height, and sit in
        /// grid columns 2 and 3.
        /// </summary>
        private void InitializeButtons()
        {
            mRefreshButton = new ShadowImageButton(
                new LocString("General_Update", "Update"),
                new LocString("General_Update", "Update"),
                new LocString("LicCenter_DongleBar_Refresh_Description", "Refresh dongle list."),
                "refresh_24px.png",
                (Style)this.FindResource("ToolBarShadowButton"));

            mRefreshButton.ButtonTextVisible = false;
            mRefreshButton.ImageDynamicSizing = true;
            mRefreshButton.Height = zalviNor.Globals.Size_ImageRowHeight;
            mRefreshButton.Click += new RoutedEventHandler(refreshButton_Click);
            DongleBarGrid.Children.Add(mRefreshButton);
            Grid.SetColumn(mRefreshButton, 2);

            mBlinkButton = new ShadowImageButton(
                new LocString("LicCenter_DongleBar_Flash_Caption", "Dongle flash"),
                new LocString("LicCenter_DongleBar_Flash_Caption", "Dongle flash"),
                new LocString("LicCenter_DongleBar_Flash_Description", "Perform flashing of selected dongle."),
                "blink_24px.png",
                (Style)this.FindResource("ToolBarShadowButton"));
            mBlinkButton.ButtonTextVisible = false;
            mBlinkButton.ImageDynamicSizing = true;
            mBlinkButton.Height = zalviNor.Globals.Size_ImageRowHeight;
            mBlinkButton.Click += new RoutedEventHandler(blinkButton_Click);
            DongleBarGrid.Children.Add(mBlinkButton);
            Grid.SetColumn(mBlinkButton, 3);
        }

        /// <summary>
        /// Clearing first makes repeated calls rebuild the list instead of appending to it. Each
        /// DongleInfo records whether its serial came from the local list (true) or the LAN list
        /// (false), and empty serials are skipped. For example, with two local serials and one LAN
        /// serial the box holds three items, and the first local one is selected.
        /// </summary>
        private void InitializeSerialCB()
        {
            DongleBarSerialComboBox.Items.Clear();

            // Read local dongles trough CodeMeter API
            bool lanMode;
            string lanHosts;
            Globals.GetLanProperties(out lanMode, out lanHosts);
            string[] localSerials;
            string[] lanSerials;
            CMTools_ExternAPI.ReadSerialsFromConnectedCmBoxes(lanMode, lanHosts, out localSerials, out lanSerials);
            if (localSerials != null && localSerials.Length > 0)
            {
                foreach (string serial in localSerials)
                {
                    if (!string.IsNullOrEmpty(serial))
                    {
                        DongleBarSerialComboBox.Items.Add(new DongleInfo(serial, true));
                    }
                }
            }

            // Read remote dongles trough CodeMeter API
            if (lanSerials != null && lanSerials.Length > 0)
            {
                foreach (string serial in lanSerials)
                {
                    if (!string.IsNullOrEmpty(serial))
                    {
                        DongleBarSerialComboBox.Items.Add(new DongleInfo(serial, false));
                    }
                }
            }

            // Select first index
            if (DongleBarSerialComboBox.Items.Count > 0)
            {
                DongleBarSerialComboBox.SelectedItem = DongleBarSerialComboBox.Items[0];
            }

            // The flash button state is also set here, so it ends up disabled when no dongle was
            // found.
            DongleInfo dInfo = this.SelectedDongle;
            mBlinkButton.IsEnabled = (dInfo != null) && dInfo.IsLocal;
        }

        /// <summary>
        /// Returns null while the combo box does not exist yet, when nothing is selected, or when
        /// the selected item is not a DongleInfo.
        /// </summary>
        public DongleInfo SelectedDongle
        {
            get
            {
                if (DongleBarSerialComboBox != null && DongleBarSerialComboBox.SelectedItem != null)
                {
                    DongleInfo dInfo = DongleBarSerialComboBox.SelectedItem as DongleInfo;
                    if (dInfo != null)
                    {
                        return dInfo;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Rescans the dongles, exactly as the refresh button does.
        /// </summary>
        public void UpdateSerials()
        {
            InitializeSerialCB();
        }

        private void refreshButton_Click(object sender, RoutedEventArgs e)
        {
            InitializeSerialCB();
        }

        private void blinkButton_Click(object sender, RoutedEventArgs e)
        {
            DongleInfo dInfo = this.SelectedDongle;
            // The local check is repeated even though the button is disabled for network dongles,
            // so a flash is requested only for a non-empty local serial.
            if (dInfo != null && !string.IsNullOrEmpty(dInfo.Serial) && dInfo.IsLocal)
            {
                CMTools_ExternAPI.PerformDongleBlink(dInfo.Serial);
            }
        }

        #endregion Methods

        /// <summary>
        /// Keeps the flash button in step with the selection, then notifies listeners; the event
        /// may carry null.
        /// </summary>
        private void DongleBarSerialComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DongleInfo dInfo = this.SelectedDongle;
            mBlinkButton.IsEnabled = (dInfo != null) && dInfo.IsLocal;

            if (DongleSelectionChangedEvent != null)
            {
                DongleSelectionChangedEvent(this.SelectedDongle);
            }
        }
    }
}

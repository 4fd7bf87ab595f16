/*
 * Settings page that loads the language, base product, proxy and LAN values from AppSettings into
 * its controls and writes them back. The constructor fills every control from stored values. It
 * listens for language changes only after the control is loaded, and writes each language change
 * at once; the other sections are written only when a caller invokes SaveSettings. Base products
 * are shown grouped by class. A shared guard flag lets checking one product uncheck the others in
 * its class without the handler reacting to its own changes or to the initial load.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.ComponentModel;

using zalviNor.Settings;
using zalviNor.Utilities;
using zalviNor.Controls.CustomControls;
using landaRex;

using renveDor.DataHandling;


namespace renveDor.Controls
{
    /// <summary>
    /// Interaction logic for ContentPageSettings.xaml
    /// </summary>
    public partial class ContentPageSettings : UserControl
    {
        /// <summary>
        /// The Initialize calls use the named controls, so they must run after InitializeComponent;
        /// each one reads its saved values immediately.
        /// </summary>
        public ContentPageSettings()
        {
            // Mandatory initialization
            InitializeComponent();
            InitializeLanguageList();
            InitializeBaseProductList();
            InitializeProxySettings();
            InitializeLANSettings();

            // Init by saved values
            InitDefaults();

            Loaded += new RoutedEventHandler(ContentPageSettings_Loaded);
        }

        /// <summary>
        /// Subscribing here rather than in the constructor keeps the preselection made by
        /// InitializeLanguageList from firing the handler and writing the language setting back.
        /// </summary>
        private void ContentPageSettings_Loaded(object sender, RoutedEventArgs e)
        {
            if (ContentPageLanguageCombobox != null)
            {
                ContentPageLanguageCombobox.SelectionChanged += new SelectionChangedEventHandler(ContentPageLanguageCombobox_SelectionChanged);
            }
        }


       private void InitDefaults()
        {
       }


        /// <summary>
        /// Writes the product, proxy and LAN sections; language is absent here because the
        /// selection handler stores it as soon as it changes.
        /// </summary>
        public void SaveSettings()
        {
            SaveBaseProductSelection();
            SaveProxySettings();
            SaveLANSettings();
        }



        #region Properties
        /// <summary>
        /// Built on first read and then reused, so the combobox and the selection loop in
        /// InitializeLanguageList see the same items; null languages are skipped, and a null
        /// supported list leaves the collection empty.
        /// </summary>
        private ObservableCollection<LanguageItem> _LanguageCollection = null;
        public ObservableCollection<LanguageItem> LanguageCollection
        {
            get
            {
                if (_LanguageCollection == null)
                {
                    _LanguageCollection = new ObservableCollection<LanguageItem>();
                    List<landaRex.CultureUtil.Language> supportedLanguages = MultiLanguageUtil.GetSupportedLanguages();
                    if (supportedLanguages != null)
                    {
                        landaRex.CultureUtil.Language curLanguage = landaRex.CultureUtil.CurrentLanguage;
                        foreach (landaRex.CultureUtil.Language lang in supportedLanguages)
                        {
                            if (lang != null)
                            {
                                _LanguageCollection.Add(new LanguageItem(lang));
                            }
                        }
                    }
                }
                return _LanguageCollection;
            }
        }

        /// <summary>
        /// Created with the field, so it is never null; InitializeBaseProductList fills it once and
        /// the list view binds to it.
        /// </summary>
        private ObservableCollection<FMProductItem> _ProductCollection = new ObservableCollection<FMProductItem>();
        public ObservableCollection<FMProductItem> ProductCollection
        {
            get
            {
                return _ProductCollection;
            }
        }
        #endregion

        #region Language
        /// <summary>
        /// Binds the combobox to the language items and preselects the one whose LanguageId matches
        /// Globals.Language; with no match or no current language nothing is selected.
        /// </summary>
        private void InitializeLanguageList()
        {
            ContentPageLanguageCombobox.DataContext = LanguageCollection;

            landaRex.CultureUtil.Language curLang = Globals.Language;
            if (curLang != null)
            {
                foreach (LanguageItem li in LanguageCollection)
                {
                    if ((li != null) && (li.LanguageId == curLang.LanguageId))
                    {
                        ContentPageLanguageCombobox.SelectedValue = li;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the chosen language's English name in lower case under "language"; a cleared
        /// selection or a value that is not a LanguageItem writes nothing.
        /// </summary>
        void ContentPageLanguageCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (AppSettings.Instance != null)
            {
                if (ContentPageLanguageCombobox.SelectedValue == null)
                {
                  return;
                }
          
                LanguageItem languageItem = ContentPageLanguageCombobox.SelectedValue as LanguageItem;
                if (languageItem == null)
                {
                  return;
                }
          
                AppSettings.Instance.Set("language", languageItem.EnglishName.ToLower());
            }
        }
        #endregion

        #region Base Products
        /// <summary>
        /// Guard shared by InitializeBaseProductList and FMProductItem_PropertyChanged: while it is
        /// true, Checked changes are ignored, so checking done by code neither triggers the
        /// per-class exclusion nor re-enters the handler.
        /// </summary>
        private bool mPItem_PropertyChanged = false;

        /// <summary>
        /// Subscribes to each product before restoring the saved selection, with the guard raised
        /// so the restored checks are applied as stored; the finally block lowers the guard even if
        /// loading throws.
        /// </summary>
        private void InitializeBaseProductList()
        {
            try
            {
                mPItem_PropertyChanged = true;
                List<FMProductItem> productList = FMProductItem.CurrentFMProducts;
                foreach (FMProductItem pItem in productList)
                {
                    pItem.PropertyChanged += new PropertyChangedEventHandler(FMProductItem_PropertyChanged);
                    ProductCollection.Add(pItem);
                }

                LoadBaseProductSelection();
            }
            finally
            {
                mPItem_PropertyChanged = false;
            }


            ContentPageSettingsProductsCheckableListView.AllowSingleChildChecking = false;
            ContentPageSettingsProductsCheckableListView.ItemsSource = ProductCollection;
            // Grouping the default view by ClassName places each class's products together,
            // matching the one-per-class selection rule.
            CollectionView viewBase = (CollectionView)CollectionViewSource.GetDefaultView(ProductCollection);
            viewBase.GroupDescriptions.Add(new PropertyGroupDescription("ClassName"));
        }


        /// <summary>
        /// Enforces one checked product per class: when an item's Checked changes, items of the
        /// same Class with the same Name are checked and all others in that class are unchecked.
        /// Unchecking an item therefore re-checks it, so a class keeps its selection until another
        /// item is chosen. Example: with A1 checked and the user checking A2, A2 stays checked and
        /// A1 is cleared.
        /// </summary>
        private void FMProductItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (mPItem_PropertyChanged)
            {
        return;
            }

            try
            {
                // Raised for the loop below, because setting Checked on the other items fires this
                // handler again.
                mPItem_PropertyChanged = true;
                if (e.PropertyName == "Checked")
                {
                    if (sender == null)
                    {
                        return;
                    }

                    FMProductItem pItem = sender as FMProductItem;
                    if (pItem == null)
                    {
                        return;
                    }

                    if (ProductCollection != null)
                    {
                        foreach (FMProductItem pItemInList in ProductCollection)
                        {
                            if ((pItemInList != null) && (pItemInList.Class == pItem.Class))
                            {
                                if (pItemInList.Name == pItem.Name)
                                {
                                    if (!pItemInList.Checked)
                                    {
                                        pItemInList.Checked = true;
                                    }
                                }
                                else
                                {
                                    pItemInList.Checked = false;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                mPItem_PropertyChanged = false;
            }
        }


        /// <summary>
        /// Reads "baseproduct" as a ';'-separated list of product IDs and checks the first item
        /// whose ProductID text equals each entry; unknown IDs and empty entries are ignored.
        /// Because the guard is raised during this call, several items of one class can end up
        /// checked, for example "3;4;" when both IDs belong to one class.
        /// </summary>
        private void LoadBaseProductSelection()
        {
            if (AppSettings.Instance != null)
            {
                string baseProductSettingValue = AppSettings.Instance.Get("baseproduct");

                if (baseProductSettingValue == null)
                {
                    return;
                }

                // And now check the the items in registry
                string[] baseProductList = StringUtil.SeperateString(baseProductSettingValue, ';');
                if ((baseProductList != null) && (ProductCollection != null))
                {
                    foreach (string strBaseProduct in baseProductList)
                    {
                        if (!string.IsNullOrEmpty(strBaseProduct))
                        {
                            foreach (FMProductItem item in ProductCollection)
                            {
                                if (item != null)
                                {
                                    if (item.ProductID.ToString() == strBaseProduct)
                                    {
                                        item.Checked = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only the first checked item per Class, in collection order, and writes the
        /// ProductIDs each followed by ';'. Example: IDs 3 and 7 from two classes give "3;7;" in
        /// the dictionary's enumeration order. With nothing checked, an empty string is stored.
        /// </summary>
        private void SaveBaseProductSelection()
        {
            if (AppSettings.Instance != null)
            {
                StringBuilder strBuilder = new StringBuilder();

                Dictionary<string, uint> selectedProducts = new Dictionary<string, uint>();
                if (ProductCollection != null)
                {
                    foreach (FMProductItem item in ProductCollection)
                    {
                        if ((item != null) && (item.Checked))
                        {
                            if (!selectedProducts.ContainsKey(item.Class.ToString()))
                            {
                                selectedProducts.Add(item.Class.ToString(), item.ProductID);
                            }
                        }
                    }
                }

                if (selectedProducts.Values != null)
                {
                    foreach (uint productId in selectedProducts.Values)
                    {
                        strBuilder.Append(productId);
                        strBuilder.Append(';');
                    }
                }

                AppSettings.Instance.Set("baseproduct", strBuilder.ToString());
            }
        }
        #endregion

        #region Proxy
        private void InitializeProxySettings()
        {
            LoadProxySettings();
        }

        /// <summary>
        /// Resets each control before applying the stored value, so a missing or empty setting
        /// shows as unchecked or blank; only "true" or "1" count as enabled.
        /// </summary>
        private void LoadProxySettings()
        {
            if (AppSettings.Instance != null)
            {
                string proxyUsed = AppSettings.Instance.Get("proxyused");
                checkBoxUseProxy.IsChecked = false;
                if (!string.IsNullOrEmpty(proxyUsed))
                {
                    if (proxyUsed == "true" || proxyUsed == "1")
                    {
                        checkBoxUseProxy.IsChecked = true;
                    }
                }

                string proxyURL = AppSettings.Instance.Get("proxyurl");
                ContentPageSettingsProxyURLTextBox.Text = string.Empty;
                if (!string.IsNullOrEmpty(proxyURL))
                {
                    ContentPageSettingsProxyURLTextBox.Text = proxyURL;
                }

                string proxyUsername = AppSettings.Instance.Get("proxyusername");
                ContentPageSettingsProxyUsernameTextBox.Text = string.Empty;
                if (!string.IsNullOrEmpty(proxyUsername))
                {
                    ContentPageSettingsProxyUsernameTextBox.Text = proxyUsername;
                }

                string proxyPassword = AppSettings.Instance.Get("proxypassword");
                ContentPageSettingsProxyPasswordTextBox.Password = string.Empty;
                if (!string.IsNullOrEmpty(proxyPassword))
                {
                    ContentPageSettingsProxyPasswordTextBox.Password = proxyPassword;
                }
            }
        }

        /// <summary>
        /// Writes the flag as "true" or "false", which LoadProxySettings reads back; an
        /// indeterminate checkbox (null IsChecked) is saved as false.
        /// </summary>
        private void SaveProxySettings()
        {
            if (AppSettings.Instance != null)
            {
                bool proxyUsed = checkBoxUseProxy.IsChecked != null ? checkBoxUseProxy.IsChecked.Value : false;
                AppSettings.Instance.Set("proxyused", proxyUsed ? "true" : "false");

                string proxyURL = ContentPageSettingsProxyURLTextBox.Text;
                AppSettings.Instance.Set("proxyurl", proxyURL);

                string proxyUsername = ContentPageSettingsProxyUsernameTextBox.Text;
                AppSettings.Instance.Set("proxyusername", proxyUsername);

                string proxyPassword = ContentPageSettingsProxyPasswordTextBox.Password;
                AppSettings.Instance.Set("proxypassword", proxyPassword);
            }
        }
        #endregion

        #region LAN
        private void InitializeLANSettings()
        {
            LoadLANSettings();

        }

        /// <summary>
        /// Same pattern as LoadProxySettings: controls are reset first, "accesslan" is on only for
        /// "true" or "1", and "lanname" fills the server box when present.
        /// </summary>
        private void LoadLANSettings()
        {
            if (AppSettings.Instance != null)
            {
                string accessLAN = AppSettings.Instance.Get("accesslan");
                checkBoxAccessLan.IsChecked = false;
                if (!string.IsNullOrEmpty(accessLAN))
                {
                    if (accessLAN == "true" || accessLAN == "1")
                    {
                        checkBoxAccessLan.IsChecked = true;
                    }
                }

                string lanServerName = AppSettings.Instance.Get("lanname");
                ContentPageSettingsLanServerNameTextBox.Text = string.Empty;
                if (!string.IsNullOrEmpty(lanServerName))
                {
                    ContentPageSettingsLanServerNameTextBox.Text = lanServerName;
                }
            }
        }

        /// <summary>
        /// Stores the LAN flag as "true" or "false" and the server name as typed, including an
        /// empty name.
        /// </summary>
        private void SaveLANSettings()
        {
            if (AppSettings.Instance != null)
            {
                bool accessLAN = checkBoxAccessLan.IsChecked != null ? checkBoxAccessLan.IsChecked.Value : false;
                AppSettings.Instance.Set("accesslan", accessLAN ? "true" : "false");

                string lanServerName = ContentPageSettingsLanServerNameTextBox.Text;
                AppSettings.Instance.Set("lanname", lanServerName);
            }
        }
        #endregion

        #region View state
        /// <summary>
        /// Sets the default sort by name, then hands the list view to UserActionRecordings under
        /// "contsettingsproducts"; ReleaseUserActionRecordings uses the same key, so the state is
        /// saved where it is read.
        /// </summary>
        public void InitUserActionRecordings()
        {
            ContentPageSettingsProductsCheckableListView.SetSorting("col_name", ListSortDirection.Ascending);
            UserActionRecordings.InitListViewState("contsettingsproducts", ContentPageSettingsProductsCheckableListView);
        }

        /// <summary>
        /// Counterpart of InitUserActionRecordings, to be called when the page is released.
        /// </summary>
        public void ReleaseUserActionRecordings()
        {
            // Save state data in registry
           UserActionRecordings.ReleaseListViewState("contsettingsproducts", ContentPageSettingsProductsCheckableListView);
        }
        #endregion
    }
}

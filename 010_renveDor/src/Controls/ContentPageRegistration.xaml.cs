/*
 * Shows a user-registration form for one dongle serial, bound to a RegistrationData built from CRM
 * data, and submits it through RegAPICall.EnterRegistrationForDongle. The constructor stores the
 * dongle, step and pending flag, then builds the buttons and combo boxes before
 * InitializeStepSpecificContent adjusts labels, visibility and editability for the Registration,
 * Verification or ShowData step. Edits to the bound data trigger ProofValidation for the changed
 * property, which writes the outcome to the status bar. Send validates, copies the combo box
 * selections back into the data, converts it to CRMData and calls the server. A successful send,
 * or a click on Verify, raises the static RegistrationSuccessEvent with the data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using landaRex;

using zalviNor;
using zalviNor.Controls.UserControls;
using zalviNor.Converter;

using renveDor.DataHandling;

using Sylenix.Registration;
using Sylenix.Utils;
using zalviNor.Utilities;

namespace renveDor.Controls
{
    /// <summary>
    /// Interaction logic for ContentPageRegistration.xaml
    /// </summary>
    public partial class ContentPageRegistration : UserControl
    {
        /// <summary>
        /// Listeners receive the RegistrationData object this page edits, either after a successful
        /// send or when Verify is clicked.
        /// </summary>
        public delegate void RegistrationSuccessHandler(RegistrationData regData);
        /// <summary>
        /// Static, so a handler attached once is raised by every instance of this page, and it
        /// stays attached until it is removed explicitly.
        /// </summary>
        public static event RegistrationSuccessHandler RegistrationSuccessEvent;

        #region Members

        /// <summary>
        /// Chosen by the caller and read only by InitializeStepSpecificContent, so changing it
        /// after construction does not change the layout.
        /// </summary>
        private RegistrationStep mRegistrationStep;

        /// <summary>
        /// Serial that the Send button passes to SendRegistration.
        /// </summary>
        private string mDongleNo;
        /// <summary>
        /// Consulted only in the ShowData step, where it decides whether the Verify button is
        /// shown.
        /// </summary>
        private bool mVerificationPending;

        /// <summary>
        /// Built from the CRM data in the constructor and used as the DataContext of the form grid;
        /// if the conversion yields null, ProofValidation returns false and no PropertyChanged
        /// handler is attached.
        /// </summary>
        private RegistrationData mRegistrationData;
        private ShadowImageButton mSendButton;
        private ShadowImageButton mVerifyButton;

        #endregion Members

        #region Properties

        /// <summary>
        /// Exposes the same object that the form binds to and that SendRegistration fills in before
        /// sending.
        /// </summary>
        public RegistrationData RegistrationData
        {
            get { return mRegistrationData; }
        }

        #endregion Properties

        #region Constructors

        public ContentPageRegistration(string dongle, CRMData crmData, RegistrationStep step, bool verificationPending)
        {
            // These fields are set before InitializeComponent and the list setup because
            // InitializeSalutationList and InitializeCountryList read RegistrationData to
            // preselect entries.
            mDongleNo = dongle;
            mRegistrationStep = step;
            mVerificationPending = verificationPending;
            mRegistrationData = RegistrationData.CRMDataToRegistrationData(crmData);

            InitializeComponent();
            // The buttons must exist before InitializeStepSpecificContent runs, because it
            // relabels mSendButton and toggles mVerifyButton.
            InitializeButtons();
            InitializeSalutationList();
            InitializeCountryList();
            InitDefaults();

            ContentPageDataContextGrid.DataContext = RegistrationData;

            ////////////////////////////////////
            // Work-around: changing the datacontext won't launch the propertychanged event!
            if (RegistrationData != null)
            {
                // Each change reported by the data object is validated for just that property name
                // in RegData_PropertyChanged.
                RegistrationData.PropertyChanged += new PropertyChangedEventHandler(RegData_PropertyChanged);
            }
            ////////////////////////////////////

            InitializeStepSpecificContent();

            // The hint text is bound by its string id, with the given English text as the default.
            ContentPanelRegistrationHintImage.Source = ImageConverter.ConvertImage("info_24px.png");
            LanguageConverter.SetLanguageBinding(ContentPanelRegistrationHintText,
                                       TextBlock.TextProperty,
                                       "LicCenter_Registration_Hint",
                                       "Please register with your complete and correct user data. This is a prerequisite that you benefit from the latest hyperDENT updates available. Even the best possible service and support, we can attend to you only if your data is complete and correct."
                                       );
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Builds Send and Verify in code and places them in columns 1 and 2 of the interaction
        /// grid; Verify starts visible and is hidden afterwards by the step-specific setup where it
        /// is not needed.
        /// </summary>
        private void InitializeButtons()
        {
            mSendButton = new ShadowImageButton(
                new LocString("General_Send", "Send"),
                new LocString("General_Send", "Send"),
                new LocString("LicCenter_Registration_Send_Description", "Transfer user registration data to server."),
                "send_24px.png",
                (Style)this.FindResource("ToolBarShadowButton"));
            mSendButton.Click += new RoutedEventHandler(sendButton_Click);
            ContentPageRegistrationInteractionGrid.Children.Add(mSendButton);
            Grid.SetColumn(mSendButton, 1);

            mVerifyButton = new ShadowImageButton(
                new LocString("General_Verify", "Verify"),
                new LocString("General_Verify", "Verify"),
                new LocString("LicCenter_Registration_MoveToVerifcationPage", "Move on directly to verification page."),
                "key_24px.png",
                (Style)this.FindResource("ToolBarShadowButton"));
            mVerifyButton.Click += new RoutedEventHandler(verifyButton_Click);
            ContentPageRegistrationInteractionGrid.Children.Add(mVerifyButton);
            Grid.SetColumn(mVerifyButton, 2);
        }

        /// <summary>
        /// Fills the salutation box from Globals.GetTranslatedSalutations and skips null entries.
        /// It preselects the entry whose ToString() equals the stored salutation. If none matches,
        /// it appends a new Salutation with Gender.Unspecified as an extra item. If nothing is
        /// stored, it selects the first list entry. With a null or empty list the box stays empty
        /// and nothing is selected.
        /// </summary>
        private void InitializeSalutationList()
        {
            ContentPageSalutationCombobox.Items.Clear();

            List<Salutation> salutationList = Globals.GetTranslatedSalutations();
            if (salutationList != null && salutationList.Count > 0)
            {
                foreach (Salutation salutation in salutationList)
                {
                    if (salutation != null)
                    {
                        ContentPageSalutationCombobox.Items.Add(salutation);
                    }
                }

                // use translated salutation from the crm or add it if not supported
                if (RegistrationData != null && !String.IsNullOrEmpty(RegistrationData.Salutation))
                {
                    bool found = false;
                    foreach (Salutation salutation in salutationList)
                    {
                        // Matching is an exact, case-sensitive string comparison on ToString(), so
                        // a stored "Mr" does not match an entry that prints as "Mr.".
                        if (salutation != null && salutation.ToString() == RegistrationData.Salutation)
                        {
                            ContentPageSalutationCombobox.SelectedValue = salutation;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // not available, add it as fallback
                        Salutation customSalutation = new Salutation(RegistrationData.Salutation, Gender.Unspecified);
                        ContentPageSalutationCombobox.Items.Add(customSalutation);
                        ContentPageSalutationCombobox.SelectedValue = customSalutation;
                    }
                }
                else
                {
                    ContentPageSalutationCombobox.SelectedValue = salutationList[0];
                }
            }
        }

        /// <summary>
        /// Adds every non-null country from CultureUtil.CountriesSorted and, if the data holds a
        /// country id, selects what CultureUtil.GetCountryByIsoId returns for it; Items are not
        /// cleared first, so a second call would append the list again.
        /// </summary>
        private void InitializeCountryList()
        {
            List<CultureUtil.Country> countryList = CultureUtil.CountriesSorted;
            if (countryList != null)
            {
                foreach (CultureUtil.Country country in countryList)
                {
                    if (country != null)
                    {
                        ContentPageCountryCombobox.Items.Add(country);
                    }
                }

                // use translated country from the crm
                if (RegistrationData != null && !String.IsNullOrEmpty(RegistrationData.Country))
                {
                    CultureUtil.Country countryIntern = CultureUtil.GetCountryByIsoId(RegistrationData.Country);
                    if (countryIntern != null)
                    {
                        // WPF only selects this object if it equals one of the added items;
                        // otherwise the selection stays empty and SendRegistration later stores
                        // String.Empty as the country.
                        ContentPageCountryCombobox.SelectedItem = countryIntern;
                    }
                }
            }
        }

        private void InitDefaults()
        {
            ContentPageRegistrationStatusBar.InitDefaults();
        }

        /// <summary>
        /// In Registration only Send is shown. In Verification, Send is relabelled "Send again",
        /// Verify is shown and every field set here except email is locked. In ShowData, Send is
        /// relabelled, Verify is shown only while a verification is pending, and the registration
        /// hint is hidden.
        /// </summary>
        private void InitializeStepSpecificContent()
        {
            if (mRegistrationStep == RegistrationStep.Registration)
            {
                mVerifyButton.Visibility = Visibility.Collapsed;
            }
            else if (mRegistrationStep == RegistrationStep.Verification)
            {
                mSendButton.SetLabelText(
                new LocString("General_SendAgain", "Send again"),
                new LocString("General_SendAgain", "Send again"),
                new LocString("LicCenter_Registration_SendAgain_Description", "Transfer user registration data to server again.")
                );

                mVerifyButton.Visibility = Visibility.Visible;

                // let only the mandatory fields open for editing
                ContentPageCompanyTextbox.IsEnabled = false;
                ContentPageSalutationCombobox.IsEnabled = false;
                ContentPageTitleTextbox.IsEnabled = false;
                ContentPageFirstNameTextbox.IsEnabled = false;
                ContentPageLastNameTextbox.IsEnabled = false;
                ContentPagePositionTextbox.IsEnabled = false;

                ContentPageAddress1Textbox.IsEnabled = false;
                ContentPageAddress2Textbox.IsEnabled = false;
                ContentPageAddress3Textbox.IsEnabled = false;
                ContentPageCityTextbox.IsEnabled = false;
                ContentPageRegionTextbox.IsEnabled = false;
                ContentPageZipCodeTextbox.IsEnabled = false;
                ContentPageCountryCombobox.IsEnabled = false;

                ContentPagePhoneTextbox.IsEnabled = false;
                // Email is the only one of these controls left editable in this step.
                ContentPageEmailTextbox.IsEnabled = true;
            }
            else if (mRegistrationStep == RegistrationStep.ShowData)
            {
                mSendButton.SetLabelText(
                new LocString("General_SendAgain", "Send again"),
                new LocString("General_SendAgain", "Send again"),
                new LocString("LicCenter_Registration_SendAgain_Description", "Transfer user registration data to server again.")
                );

                mVerifyButton.Visibility = (mVerificationPending) ? Visibility.Visible : Visibility.Collapsed;
                ContentPageRegistrationHint.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Validates only the property that changed, so the status bar reflects the field edited
        /// last.
        /// </summary>
        void RegData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ProofValidation(e.PropertyName);
        }

        /// <summary>
        /// Runs RegistrationData.Validate for the named property. On success it resets the status
        /// bar to its defaults; on failure it shows the validation message in the error colour. If
        /// mRegistrationData is null, the result is false and the message stays String.Empty.
        /// SendRegistration calls this with String.Empty before sending.
        /// </summary>
        public bool ProofValidation(string propName)
        {
            String validationResultMsg = String.Empty;
            bool isValid = mRegistrationData != null && mRegistrationData.Validate(propName, out validationResultMsg);
            if (isValid)
            {
                ContentPageRegistrationStatusBar.InitDefaults();
            }
            else
            {
                ContentPageRegistrationStatusBar.SetContent(validationResultMsg, zalviNor.Globals.Color_Error);
            }

            return isValid;
        }

        /// <summary>
        /// The event is raised only when SendRegistration returns true; on failure the status bar
        /// already holds the error text that SendRegistration set.
        /// </summary>
        private void sendButton_Click(object sender, RoutedEventArgs e)
        {
            // only continue at success case (not at successfully sent again!)
            if (SendRegistration(mDongleNo))
            {
                if (RegistrationSuccessEvent != null)
                {
                    RegistrationSuccessEvent(RegistrationData);
                }
            }
        }

        /// <summary>
        /// Hands the current data to the listeners without sending; Verify is visible only in the
        /// Verification step, or in ShowData while a verification is pending.
        /// </summary>
        private void verifyButton_Click(object sender, RoutedEventArgs e)
        {
            if (RegistrationSuccessEvent != null)
            {
                RegistrationSuccessEvent(RegistrationData);
            }
        }

        /// <summary>
        /// Returns true only when validation passes, the CRM conversion yields an object and the
        /// server call returns 0. Before converting, it copies the combo box selections, the UI
        /// language and Newsletter = true into RegistrationData, so the values sent come from the
        /// boxes. Every failure path writes a message to the status bar and returns false.
        /// </summary>
        public bool SendRegistration(string dongle)
        {
            if (this.ProofValidation(String.Empty))
            {
                // A null selection gives String.Empty; the salutation is stored as its display
                // string and the country as its CountryId.
                RegistrationData.Salutation = ContentPageSalutationCombobox.SelectedValue != null ? (ContentPageSalutationCombobox.SelectedValue as Salutation).ToString() : String.Empty;
                RegistrationData.Country = ContentPageCountryCombobox.SelectedItem != null ? (ContentPageCountryCombobox.SelectedItem as CultureUtil.Country).CountryId : String.Empty;
                // LangId is the lower-cased English language name, for example "german", or
                // String.Empty when there is no current language.
                RegistrationData.LangId = Globals.Language != null ? Globals.Language.EnglishName.ToLower() : String.Empty;
                RegistrationData.Newsletter = true;

                CRMData crmData = RegistrationData.RegistrationDataToCRMData(RegistrationData);
                if (crmData != null)
                {
                    bool success = false;
                    string errorMessage;

                    try
                    {
                        // The wait cursor is reset in finally, so it is cleared even if the call
                        // throws; such an exception still propagates to the caller.
                        Mouse.OverrideCursor = Cursors.Wait;

                        CultureUtil.Language lang = Globals.Language;
                        // The call counts as a success only when it returns 0, and any other value
                        // leads to the errorMessage display below; the language argument falls
                        // back to "english" when Globals.Language is null.
                        success = RegAPICall.EnterRegistrationForDongle(
                            dongle,
                            crmData,
                            (lang != null ? lang.EnglishName.ToLower() : "english"),
                            false,
                            out errorMessage) == 0;
                    }
                    finally
                    {
                        Mouse.OverrideCursor = null;
                    }

                    if (success)
                    {
                        ContentPageRegistrationStatusBar.SetContent(
                            MultiLanguageUtil.TranslateStringID("LicCenter_Registration_Success", "Registration was successful. Now enter activation code retrieved by email."), 
                            zalviNor.Globals.Color_Success
                            );
                        return true;
                    }
                    else
                    {
                        // The translated failure text and the server's message are joined with a
                        // newline.
                        ContentPageRegistrationStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_Registration_Failed", "Failed to send registration to server.") + "\n" + errorMessage, zalviNor.Globals.Color_Error);
                    }
                }
                else
                {
                    ContentPageRegistrationStatusBar.SetContent("Failed to convert CRMData object.", zalviNor.Globals.Color_Error);
                }
            }

            return false;
        }

        #endregion Methods

    }
}

/*
 * Second stage of a dongle's user registration. The user types the verification code sent to the
 * shown email address and submits it with the verify button or the Enter key. Both paths go
 * through ActivationRequest, which passes the dongle number captured at construction and the
 * trimmed code to SendActivation. SendActivation rejects empty input, calls the registration API
 * under a wait cursor, writes a localized result to the status bar and, on success, locks the
 * input. Only a successful verification raises the static ActivationSuccessEvent.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

using zalviNor;
using Sylenix.Utils;
using zalviNor.Controls.UserControls;
using zalviNor.Utilities;

namespace renveDor.Controls
{
    public partial class ContentPageRegActivation : System.Windows.Controls.UserControl
    {
        #region Construction

        /// <summary>
        /// The dongle number is kept for every later verification call; the email is only displayed
        /// as a hint on the page.
        /// </summary>
        public ContentPageRegActivation(string dongle, string email)
        {
            mDongleNo = dongle;
            InitializeComponent();
            // Must run after InitializeComponent, because the button is added into the interaction
            // grid that the XAML creates.
            InitializeButtons();
            InitDefaults();
            ContentPageActivationHintEmailTextBlock.Text = email;
        }

        private void InitializeButtons()
        {
            // Add verify button.
            mVerifyButton = new ShadowImageButton(new LocString("General_Verify", "Verify"), new LocString("General_Verify", "Verify"), new LocString("LicCenter_Verification_Send_Description", "Send verification of user registration to server."), "key_24px.png", (Style)FindResource("ToolBarShadowButton"));
            mVerifyButton.ButtonTextVisible = false;
            mVerifyButton.ImageDynamicSizing = true;
            mVerifyButton.Height = Globals.Size_ImageRowHeight;
            mVerifyButton.Click += new System.Windows.RoutedEventHandler(mVerifyButton_Click);
            ContentPageRegActivationInteractionGrid.Children.Add(mVerifyButton);
            // Places the button in the third column of the interaction grid.
            Grid.SetColumn(mVerifyButton, 2);
        }

        private void InitDefaults()
        {
            ContentPageRegActivationStatusBar.InitDefaults();
        }

        #endregion // Construction

        #region Events

        public delegate void ActivationSuccessHandler();
        /// <summary>
        /// Static, so a success on any instance of this page reaches every subscriber, and no
        /// sender or data is passed to them.
        /// </summary>
        static public event ActivationSuccessHandler ActivationSuccessEvent;

        private void mVerifyButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ActivationRequest();
        }

        private void ContentPageRegActivationEnterActivationTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the code box submits the code exactly as the verify button does.
            if (e.Key == Key.Return)
            {
                ActivationRequest();
            }
        }
        
        #endregion // Events

        #region Methods

        private void ActivationRequest()
        {
            // Trimming means a code of only spaces counts as empty and is rejected before any API
            // call is made.
            if (SendActivation(mDongleNo, ContentPageRegActivationEnterActivationTextBox.Text.Trim()))
            {
                // Raised only when SendActivation returned true; the null check covers the case
                // where nothing has subscribed.
                if (ActivationSuccessEvent != null)
                    ActivationSuccessEvent();
            }
        }

        private bool SendActivation(string dongle, string activationCode)
        {
            // The dongle is checked first, so when both values are empty only the dongle message
            // is shown.
            if (string.IsNullOrEmpty(dongle))
            {
                ContentPageRegActivationStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_Error_EmptyDongle", "Dongle serial is empty."),
                                                               Globals.Color_Error);
                return false;
            }
            else if (string.IsNullOrEmpty(activationCode))
            {
                ContentPageRegActivationStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_Error_EmptyVerificationCode", "Verification code is empty."),
                                                               Globals.Color_Error);
                return false;
            }
            else
            {
                bool verificationResult = false;
                string errMsg;
                try
                {
                    // The wait cursor covers the blocking API call, and the finally block restores
                    // the default cursor even if the call throws.
                    Mouse.OverrideCursor = Cursors.Wait;
                    // A return code of 0 counts as success; errMsg from the same call is appended
                    // to the failure message below.
                    verificationResult = Sylenix.Registration.RegAPICall.EnterVerificationCodeForDongle(dongle, activationCode, out errMsg) == 0;
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }
                if (verificationResult)
                {
                    ContentPageRegActivationStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_Verification_Success", "Verification was successful. User registration process is now completed."),
                                                                   Globals.Color_Success);
                    // Clearing and disabling both the box and the button after success stops the
                    // same code from being submitted again.
                    ContentPageRegActivationEnterActivationTextBox.Clear();
                    ContentPageRegActivationEnterActivationTextBox.IsEnabled = false;
                    mVerifyButton.IsEnabled = false;
                }
                else
                    ContentPageRegActivationStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("LicCenter_Verification_Failed", "Failed to verify registration.") + "\n" + errMsg,
                                                                   Globals.Color_Error);

                // This value decides whether ActivationRequest raises ActivationSuccessEvent.
                return verificationResult;
            }
        } 

        #endregion // Methods

        #region Fields

        string mDongleNo;
        ShadowImageButton mVerifyButton;

        #endregion // Fields
    }
}

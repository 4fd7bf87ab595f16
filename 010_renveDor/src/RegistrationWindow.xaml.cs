/*
 * Hosts the user registration flow for one dongle in a toolbar-content window. The constructor
 * stores the dongle, registration step and pending flag, then adds a close button and a
 * registration page built from the given CRMData, or an empty one when it is null, and picks the
 * title by step. When the registration page raises its static success event, a verification page
 * showing the registered email is added as a further static page. Closing removes that static
 * handler and releases the window placement that OnSourceInitialized set up.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.ComponentModel;

using Sylenix.Utils;
using zalviNor;
using zalviNor.Settings;
using zalviNor.Utilities;
using Sylenix.Registration;

namespace renveDor
{
    /// <summary>
    /// Interaction logic for the RegistrationWindow
    /// </summary>
    public partial class RegistrationWindow : zalviNor.Window.ExtendedWindow
    {
        #region Construction

        public RegistrationWindow(string dongle, CRMData crmData, RegistrationStep step, bool verificationPending)
        {
            mDongleNo = dongle;
            mRegistrationStep = step;
            mVerificationPending = verificationPending;

            InitializeComponent();

            RegistrationToolbarContentPanel.ToolbarPosition = AlignmentY.Bottom;

            // A null crmData is replaced by an empty CRMData, so the registration page always
            // receives an instance.
            InitPageContent(crmData != null ? crmData : new CRMData());
            RegistrationToolbarContentPanel.ToolbarButtonClickEvent += new zalviNor.Controls.UserControls.ToolbarContentPanel.ToolbarButtonClickHandler(LicCenterToolbarContentPanel_ToolbarButtonClickEvent);

            this.Closing += new CancelEventHandler(RegistrationWindow_Closing);
            // ShowData gets the title for viewing existing data; every other step gets the entry
            // title.
            if (mRegistrationStep == RegistrationStep.ShowData)
                this.Title = MultiLanguageUtil.TranslateStringID("LicCenter_Registration_UserRegData|Daten Anwenderregistrierung");
            else
                this.Title = MultiLanguageUtil.TranslateStringID("LicCenter_Registration_Title|Enter user registration");
        }

        protected override void OnSourceInitialized(System.EventArgs e)
        {
            base.OnSourceInitialized(e);
            // Placement is attached once the window source exists, after the base handling. The
            // matching release happens in the Closing handler under the same "RegistrationWindow"
            // key.
            InitUserActionRecordings();
        }

        private void InitPageContent(CRMData crmData)
        {
            // Add close tool button.
            RegistrationToolbarContentPanel.AddToolBarItem(zalviNor.Controls.UserControls.ToolbarContentPanel.ToolbarSide.Right, "close", new LocString("General_Close", "Close"), new LocString("General_Close", "Close"), (mRegistrationStep == RegistrationStep.ShowData ? new LocString("LicCenter_Registration_CloseUserRegData", "Close user registration data") : new LocString("LicCenter_Registration_Close", "Close registration procedure")), "exit_24px.png", zalviNor.Controls.UserControls.ToolbarContentPanel.InteractionType.Action, null);
            LocString descriptionLocString = new LocString();
            if (mRegistrationStep == RegistrationStep.ShowData)
                descriptionLocString = new LocString("LicCenter_Registration_DescriptionUserRegData", "Contact informations for dongle: [dongle]");
            else
                descriptionLocString = new LocString("LicCenter_Registration_Description", "Send contact informations for dongle: [dongle]");
            // Fills the [dongle] placeholder in whichever description was chosen above.
            descriptionLocString.InsertParameter("dongle", mDongleNo);

            // RegistrationPage
            mRegPage = new Controls.ContentPageRegistration(mDongleNo, crmData, mRegistrationStep, mVerificationPending);
            // The event is static, so the subscription is made on the class rather than on
            // mRegPage. It is removed in RegistrationWindow_Closing; otherwise the static event
            // would keep this window reachable and keep calling it.
            Controls.ContentPageRegistration.RegistrationSuccessEvent += new Controls.ContentPageRegistration.RegistrationSuccessHandler(RegistrationSuccessEvent);

            RegistrationToolbarContentPanel.AddStaticPage(new LocString("LicCenter_Registration_Caption", "SYLENIX! - User registration"), descriptionLocString, "registration_24px.png", mRegPage);
        }

        protected override void OnLanguageChanged()
        {
            base.OnLanguageChanged();
            // Forwarding is skipped while the panel is still null.
            if (RegistrationToolbarContentPanel != null)
                RegistrationToolbarContentPanel.OnLanguageChanged();
        }

        void RegistrationSuccessEvent(DataHandling.RegistrationData regData)
        {
            // A null regData gives an empty email hint instead of a null reference.
            mActPage = new Controls.ContentPageRegActivation(mDongleNo, regData != null ? regData.Email : string.Empty);
            LocString descriptionLocString = new LocString("LicCenter_Verification_Description", string.Format("Complete registration by verifying contact informations for dongle: [dongle]", mDongleNo));
            descriptionLocString.InsertParameter("dongle", mDongleNo);
            RegistrationToolbarContentPanel.AddStaticPage(new LocString("LicCenter_Verification_Caption", "SYLENIX! - Verification of user registration"), descriptionLocString, "key_24px.png", mActPage);
        }

        void LicCenterToolbarContentPanel_ToolbarButtonClickEvent(string identifier)
        {
            // Null or empty identifiers are ignored, and "close" is the only identifier acted on,
            // matching the button added in InitPageContent.
            if (identifier == null || identifier.Equals(string.Empty))
                return;
            else if (identifier.Equals("close"))
                Close();
        }

        void RegistrationWindow_Closing(object sender, CancelEventArgs e)
        {
            // A new delegate for the same instance method compares equal, so this removes the
            // handler added in InitPageContent.
            Controls.ContentPageRegistration.RegistrationSuccessEvent -= new Controls.ContentPageRegistration.RegistrationSuccessHandler(RegistrationSuccessEvent);
            ReleaseUserActionRecordings();
        }

        private void InitUserActionRecordings()
        {
            UserActionRecordings.InitWindowPlacement("RegistrationWindow", this);
        }

        private void ReleaseUserActionRecordings()
        {
            UserActionRecordings.ReleaseWindowPlacement("RegistrationWindow", this);
        }

        #endregion // Methods

        #region Fields

        Controls.ContentPageRegistration mRegPage;
        Controls.ContentPageRegActivation mActPage;
        string mDongleNo;
        RegistrationStep mRegistrationStep;
        bool mVerificationPending;

        #endregion // Fields
    }
}

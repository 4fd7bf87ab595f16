/*
 * Shows a modal about dialog. The constructor puts the toolbar at the bottom and registers a
 * single "close" button. It adds one static page holding a ContentPageAbout built from the given
 * image and text, then wires the click handler, a language-bound title and the window icon.
 * Clicking "close" closes the window, and language changes are passed on to the toolbar panel so
 * its localized captions refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using zalviNor.Controls.UserControls;
using zalviNor.Converter;
using zalviNor.Window;
using ThreeSConnect.Controls;
using Sylenix.Utils;

namespace ThreeSConnect
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : ExtendedWindow
    {
        /// <summary>
        /// The page shown inside the toolbar panel; InitPageContent creates it once and it lives as
        /// long as the window.
        /// </summary>
        private ContentPageAbout mAboutPage;

        public AboutWindow(ImageSource imgSource, String label)
        {
            InitializeComponent();

            // init footer content control
            AboutToolbarContentPanel.ToolbarPosition = AlignmentY.Bottom;

            // Must run after InitializeComponent, because it adds items to
            // AboutToolbarContentPanel, which the XAML creates.
            InitPageContent(imgSource, label);

            AboutToolbarContentPanel.ToolbarButtonClickEvent += new ToolbarContentPanel.ToolbarButtonClickHandler(AboutToolbarContentPanel_ToolbarButtonClickEvent);

            // The title follows the current language through the "Form_Dialog_About" key, with
            // "About" passed alongside it.
            LanguageConverter.SetLanguageBinding(this, TitleProperty, "Form_Dialog_About", "About");

            Icon = ImageConverter.ConvertImage("appConnect_32px.bmp");
        }

        /// <summary>
        /// init page content
        /// </summary>
        private void InitPageContent(ImageSource imgSource, string label)
        {
            // init buttons
            AboutToolbarContentPanel.AddToolBarItem(ToolbarContentPanel.ToolbarSide.Right, "close",
                new LocString("General_Close", "Close"), new LocString("General_Close", "Close"),
                new LocString("LicCenter_About_Close", "Close about dialog"),
                "exit_24px.png", ToolbarContentPanel.InteractionType.Once, null);

            // init content page control
            mAboutPage = new ContentPageAbout(imgSource, label);

            AboutToolbarContentPanel.AddStaticPage(new LocString("Form_Dialog_About", "About"), new LocString("Connect_About_Description", "Informations for 3SConnect"), "info_24px.png", mAboutPage);
        }

        /// <summary>
        /// language change event handler
        /// </summary>
        protected override void OnLanguageChanged()
        {
            base.OnLanguageChanged();

            // Skips the forward if the panel field is not assigned yet when the base class raises
            // a language change.
            if (AboutToolbarContentPanel != null)
            {
                AboutToolbarContentPanel.OnLanguageChanged();
            }
        }

        private void AboutToolbarContentPanel_ToolbarButtonClickEvent(string identifier)
        {
            // Null or empty identifiers are ignored; only "close", the identifier registered in
            // InitPageContent, leads to an action, and the comparison is case-sensitive.
            if (identifier == null || identifier.Equals(string.Empty))
            {
                return;
            }

            if (identifier.Equals("close"))
            {
                // close window
                Close();
            }
        }
    }
}

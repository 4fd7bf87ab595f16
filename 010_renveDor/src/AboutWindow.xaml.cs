using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using zalviNor.Window;
using zalviNor.Controls.UserControls;
using zalviNor.Converter;

using Sylenix.Utils;

using renveDor.Controls;

namespace renveDor
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : ExtendedWindow
    {
        #region Members
        /// <summary>
        /// Created in InitPageContent from the image and label passed to the constructor.
        /// </summary>
        private ContentPageAbout mAboutPage = null;
        #endregion

        #region Constructor, Destructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="imgSource"></param>
        /// <param name="label"></param>
        public AboutWindow(ImageSource imgSource, string label)
        {
            //
            // The InitializeComponent() call is required for designer support.
            //
            this.InitializeComponent();

            // Set the toolbar to the bottom of the window
            AboutToolbarContentPanel.ToolbarPosition = AlignmentY.Bottom;

            // Init all dialog pages
            InitPageContent(imgSource, label);

            // Add event handler
            AboutToolbarContentPanel.ToolbarButtonClickEvent += new ToolbarContentPanel.ToolbarButtonClickHandler(AboutToolbarContentPanel_ToolbarButtonClickEvent);

            // The title is bound by key rather than set once, so it follows language changes
            // without OnLanguageChanged updating it.
            LanguageConverter.SetLanguageBinding(
                this, 
                Window.TitleProperty, 
                "Form_Dialog_About",
                "About");
        }
        #endregion

        /// <summary>
        /// Initializes all dialog contents
        /// </summary>
        private void InitPageContent(ImageSource imgSource, string label)
        {
            ///
            /// Toolbar items at the right
            /// 

            // Click to Close window
            AboutToolbarContentPanel.AddToolBarItem(ToolbarContentPanel.ToolbarSide.Right,
                "close",
                new LocString("General_Close", "Close"),
                new LocString("General_Close", "Close"),
                new LocString("LicCenter_About_Close", "Close about dialog"),
                "exit_24px.png",
                ToolbarContentPanel.InteractionType.DialogBox,
                null
                );

            ///
            /// Pages with caption and image at the left side 
            /// 

            // Create the to show pages
            mAboutPage = new ContentPageAbout(imgSource, label);
            // The static page is registered without an identifier, so the click handler only ever
            // receives "close".
            AboutToolbarContentPanel.AddStaticPage(
                new LocString("Form_Dialog_About", "About"),
                new LocString("LicCenter_About_Description", "Informations for SYLENIX! - SelneFen"),
                "info_24px.png",
                mAboutPage);
        }
        /// <summary>
        /// Displayed language changed
        /// </summary>
        protected override void OnLanguageChanged()
        {
            base.OnLanguageChanged();

            // The panel field is null until InitializeComponent has run.
            if (AboutToolbarContentPanel != null)
            {
                AboutToolbarContentPanel.OnLanguageChanged();
            }
        }
        /// <summary>
        /// Occurs when a toolbar button was clicked (for dialog buttons)
        /// to handle further tasks.
        /// </summary>
        /// <param name="identifier"></param>
        private void AboutToolbarContentPanel_ToolbarButtonClickEvent(string identifier)
        {
            // Null, empty and any identifier other than "close" are ignored.
            if (identifier == null || identifier.Equals(String.Empty))
                return;

            if (identifier.Equals("close"))
            {
                // Close dialog
                this.Close();
            }
        }
    }
}

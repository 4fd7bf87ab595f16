/*
 * Builds a panel with a caption, description and image header, a content area and a top-bar slot,
 * plus optional sub-pages reached through a context menu. Hosted content is added collapsed and is
 * shown only between OnEnter and OnLeaving, which also swap the top-bar control.
 * AddContextMenuPage creates one separate ContentPanel per identifier and a matching menu item.
 * OnExternalButtonMouseDown opens that menu on a right click, and choosing an item looks the page
 * up with GetPage and hands it to ContextMenuPageChangedEvent subscribers.
 */
namespace zalviNor.Controls.UserControls
{
    using zalviNor.Converter;
    using zalviNor.Utilities;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    using Utils = Sylenix.Utils;

    /// <summary>
    /// Interaction logic for ContentPanel.xaml
    /// This control contains 3 parts:
    /// 1) ContentPanelBar - an area with a label, having a image on the left 
    /// 2) ContentPanelContents - the rest of the space not occupied by 1) and 3) is occupied by ContentPanelContents
    /// 3) TopBarGrid - an additional area on the top right of the control that can be used for custom content. It is null if nothing is set
    /// </summary>
    public partial class ContentPanel : UserControl
    {
        private string imageSrc;
        private ContentControl contentControl;

        private ContextMenu mContextMenu;
        /// <summary>
        /// Sub-pages keyed by the identifier given to AddContextMenuPage; the same identifier is
        /// stored on the menu item so a click can find its page.
        /// </summary>
        private Dictionary<string, ContentPanel> mPages = new Dictionary<string, ContentPanel>();

        public delegate void ContextMenuPageChangedHandler(ContentPanel contentPanel);
        /// <summary>
        /// Raised with the chosen sub-page when a context menu item is clicked; the panel does not
        /// switch pages itself, subscribers decide what to show.
        /// </summary>
        public event ContextMenuPageChangedHandler ContextMenuPageChangedEvent;

        public ContentPanel()
        {
            InitializeComponent();
            this.Loaded += ContentPanel_Loaded;
        }

        public ContentPanel(Utils.LocString text_caption, Utils.LocString text_description, string image_src, ContentControl cControl)
            : this()
        {
			SetLabelText(text_caption, text_description);
			this.ImageSrc = image_src;
			this.ContentControl = cControl;
		}

		public void SetLabelText(Utils.LocString text_caption, Utils.LocString text_description)
		{
			LanguageConverter.SetLanguageBinding(this.ContentPanelCaptionTextBlock, TextBlock.TextProperty, text_caption);
			LanguageConverter.SetLanguageBinding(this.ContentPanelDescriptionTextBlock, TextBlock.TextProperty, text_description);
		}

        public string ImageSrc
        {
            get
            {
                return this.imageSrc;
            }
            set
            {
                this.imageSrc = value;
                this.ContentPanelCaptionImage.Source = ImageConverter.ConvertImage(value);
            }
        }

        public ContentControl ContentControl
        {
            get
            {
                return this.contentControl;
            }
            set
            {
                this.contentControl = value;

                // Any previous content is removed, so the grid hosts at most one control;
                // assigning null leaves it empty.
                this.ContentPanelContentsGrid.Children.Clear();

                if (value != null)
                {
                    this.ContentPanelContentsGrid.Children.Add(value);
                    // New content starts collapsed and stays hidden until OnEnter makes it
                    // visible.
                    value.Visibility = Visibility.Collapsed;
                }
            }
        }

        protected void ContentPanel_Loaded(object sender, RoutedEventArgs e)
        {
            LanguageTranslator.TranslateAllControls(this);
        }

        /// <summary>
        /// Only the context menu and the sub-pages are retranslated here; the panel's own controls
        /// are translated once, in ContentPanel_Loaded.
        /// </summary>
        public void OnLanguageChanged()
        {
            // Check for Null
            if (mContextMenu != null)
            {
                // Translate the context menu
                LanguageTranslator.TranslateAllControls(mContextMenu);
            }

            // Check for Null
            if (mPages != null)
            {
                // Iterate through all the pages
                foreach (ContentPanel page in mPages.Values)
                {
                    // Check current page is not null
                    if (page != null)
                    {
                        // Translate all controls contained in the page
                        LanguageTranslator.TranslateAllControls(page);
                    }
                }
            }
        }

        public void OnEnter(UserControl topBar)
        {
            if (this.ContentControl != null)
            {
                this.ContentControl.Visibility = Visibility.Visible;
            }

            // The slot is cleared first so an earlier top bar never stays behind; passing null
            // leaves it empty.
            this.ContentPanelTopBarGrid.Children.Clear();

            if (topBar != null)
            {
                this.ContentPanelTopBarGrid.Children.Add(topBar);
            }
        }

        public void OnLeaving()
        {
            if (this.ContentControl != null)
            {
                this.ContentControl.Visibility = Visibility.Collapsed;
            }

            // Clearing on leave detaches the top-bar control, so the same control can later be
            // added to another panel's grid.
            this.ContentPanelTopBarGrid.Children.Clear();
        }

        public void AddContextMenuPage(string identifier, Utils.LocString buttonText, Utils.LocString tooltipCaption, Utils.LocString tooltipDescription, string imageSrc, ContentControl cControl)
        {
            if (this.mContextMenu == null)
            {
                this.mContextMenu = new ContextMenu();
            }

            if (mPages == null)
            {
                mPages = new Dictionary<string, ContentPanel>();
            }

            // The sub-page uses the tooltip caption and description as its header text.
            // Dictionary.Add throws ArgumentException on a duplicate identifier before the menu
            // item is created, so no menu entry is added without a page.
            this.mPages.Add(identifier, new ContentPanel(tooltipCaption, tooltipDescription, imageSrc, cControl));

            MenuItem menuItem = new MenuItem(); ;
            LanguageConverter.SetLanguageBinding(menuItem, MenuItem.HeaderProperty, buttonText.GetStringId(), buttonText.GetString());
            menuItem.Icon = new Image() { Source = ImageConverter.ConvertImage(imageSrc) };
            menuItem.Click += menuItem_Click;
            // Stores the identifier on the menu item; menuItem_Click reads it back to find the
            // page.
            PropertyUtil.SetTagProperty(menuItem, "identifier", identifier);
            this.mContextMenu.Items.Add(menuItem);
        }

        private void menuItem_Click(object sender, RoutedEventArgs e)
        {
            // Each guard returns silently: no source, a source that is not a MenuItem, an item
            // without an identifier, or an identifier with no page all mean no event is raised.
            if (e.Source == null)
            {
                return;
            }

            MenuItem menuItem = e.Source as MenuItem;
            if (menuItem == null)
            {
                return;
            }

            string identifier = PropertyUtil.GetTagProperty(menuItem, "identifier");
            if (string.IsNullOrEmpty(identifier))
            {
                return;
            }

            ContentPanel contentPanel = this.GetPage(identifier);
            if (contentPanel == null)
            {
                return;
            }

            if (ContextMenuPageChangedEvent != null)
            {
                ContextMenuPageChangedEvent(contentPanel);
            }
        }

        public ContentPanel GetPage(string identifier)
        {
            // Returns null for an empty dictionary, an unknown identifier, or a null identifier,
            // for which TryGetValue throws ArgumentNullException that is caught below.
            if (mPages == null || mPages.Count == 0)
            {
                return null;
            }

            ContentPanel contentPanel = null;
            try
            {
                mPages.TryGetValue(identifier, out contentPanel);
            }
            catch (System.Exception)
            {
                return null;
            }

            return contentPanel;
        }

        /// <summary>
        /// Handler for another element's mouse-down event; only a pressed right button opens the
        /// menu, and only once at least one page has been added.
        /// </summary>
        public void OnExternalButtonMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.RightButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                if (this.mContextMenu != null)
                {
                    OpenContextMenu(this.mContextMenu, sender as FrameworkElement);
                }
            }
        }

        private void OpenContextMenu(ContextMenu cMenu, FrameworkElement element)
        {
            if (cMenu != null)
            {
                // The menu is positioned relative to the clicked element; if the sender is not a
                // FrameworkElement the target is null.
                cMenu.PlacementTarget = element;
                cMenu.IsOpen = true;
            }
        }
    }
}

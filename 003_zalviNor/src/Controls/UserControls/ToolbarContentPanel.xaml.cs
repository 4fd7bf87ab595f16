using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Sylenix.Utils;

using zalviNor.Controls.CustomControls;

namespace zalviNor.Controls.UserControls
{
    /// <summary>
    /// Interaktionslogik für ToolbarContentPanel.xaml
    /// </summary>
    public partial class ToolbarContentPanel : UserControl
    {
        public enum InteractionType { EventButton, ContentPage, DropDownMenu, Action = EventButton, DialogBox = EventButton, NOTHING = EventButton, Once = EventButton, Dynamic = ContentPage };

        public delegate void ToolbarButtonClickHandler(string identifier);
        public event ToolbarButtonClickHandler ToolbarButtonClickEvent;

        public delegate void ToolbarPageChangedHandler(string identifier);
        public event ToolbarPageChangedHandler ToolbarPageChangedEvent;

        public enum ToolbarSide { Left, Right, RIGHT = Right };

        /// <summary>
        /// Maps a page identifier to its panel. Add throws on a duplicate identifier.
        /// </summary>
        private Dictionary<string, ContentPanel> mPages = new Dictionary<string, ContentPanel>();
        private AlignmentY mToolbarPosition;
        private ContentPanel mCurrentContentPanel;
        /// <summary>
        /// Passed to each panel's OnEnter. Panels entered before AddCommonTopBar is called receive
        /// null.
        /// </summary>
        private UserControl mTopBar = null;

        public ToolbarContentPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Define the global top position of the toolbar. Default is top
        /// </summary>
        public AlignmentY ToolbarPosition
        {
            get
            {
                return mToolbarPosition;
            }
            // Swaps the toolbar and content rows. Bottom gives the content row 0 with a star
            // height and puts the 54-pixel toolbar row at 1; any other value puts the toolbar on
            // top.
            set
            {
                // OK, lets get the ball rolling
                mToolbarPosition = value;

                // First, remove the border and the toolbar from the gridPanel
                if (ContentPanelContentGrid.Children.Contains(ContentPanelToolbarGrid))
                    ContentPanelContentGrid.Children.Remove(ContentPanelToolbarGrid);
                if (ContentPanelContentGrid.Children.Contains(ContentPanelBorder))
                    ContentPanelContentGrid.Children.Remove(ContentPanelBorder);

                // Change the row heights appropriate
                ContentPanelContentGrid.RowDefinitions[0].Height = (mToolbarPosition == AlignmentY.Bottom) ? new GridLength(100, GridUnitType.Star) : new GridLength(54, GridUnitType.Pixel);
                ContentPanelContentGrid.RowDefinitions[1].Height = (mToolbarPosition == AlignmentY.Bottom) ? new GridLength(54, GridUnitType.Pixel) : new GridLength(100, GridUnitType.Star);

                // Re-add the grid with the toolbar
                ContentPanelContentGrid.Children.Add(ContentPanelToolbarGrid);
                Grid.SetRow(ContentPanelToolbarGrid, (mToolbarPosition == AlignmentY.Bottom) ? 1 : 0);

                // Re-add the border
                ContentPanelContentGrid.Children.Add(ContentPanelBorder);
                Grid.SetRow(ContentPanelBorder, (mToolbarPosition == AlignmentY.Bottom) ? 0 : 1);


            }
        }

        /// <summary>
        /// Every page is told about the language change. Only pages that are not shown have their
        /// controls translated here; the current page is handled by its own display path.
        /// </summary>
        public void OnLanguageChanged()
        {
            if (mPages != null)
            {
                foreach (var cPanel in mPages.Values)
                {
                    if (cPanel != null)
                    {
                        cPanel.OnLanguageChanged();

                        // LocString in cPanel werden erledigt, wenn dort ohnehin was angezeigt wird. Das ist entweder OnEnter oder die Selektion oben hervorgehoben wird.
                        // Nur bei statischen Pages muss ich was machen.
                        if (cPanel != mCurrentContentPanel)
                            Utilities.LanguageTranslator.TranslateAllControls(cPanel);
                    }
                }
            }
        }

        /// <summary>
        /// Adds items to the top toolbar. This toolbar is visible all the time and buttons can activate and deactivate content panels
        /// </summary>
        /// <param name="side">Predefines the position in the toolbar</param>
        /// <param name="identifier">Unique identifier to identify this element</param>
        /// <param name="buttonText">Text of the element</param>
        /// <param name="tooltipCaption">Localised tooltip text</param>
        /// <param name="tooltipDescription">Localised description for the tooltip text</param>
        /// <param name="imageSrc">An additional image. Use only in conjunction with ButtonEvent</param>
        /// <param name="iType">Indicates the function of the element. EventButton does only emit the event ToolbarButtonClickEvent. ContentPage is
        /// a panel that overlays the main toolbar control. DropDownMenu is a button with an options-list</param>
        /// <param name="control">The control to insert. Only use in conjunction with ContentPage (can be empty) or DropDownMenu (should
        /// be a context menu</param>
        public void AddToolBarItem(ToolbarSide side, string identifier, LocString buttonText, LocString tooltipCaption, LocString tooltipDescription, string imageSrc, InteractionType iType, Control control)
        {
            // A ContentPage registers its panel and then falls through to AddButton, so it gets a
            // normal button whose click switches to the page by the same identifier.
            if (iType == InteractionType.ContentPage)
            {
                if (mPages == null)
                    mPages = new Dictionary<string, ContentPanel>();

                // A control that is not a ContentControl turns into null here, and the panel is
                // created with no content.
                var c = control as ContentControl;
                var cPanel = new ContentPanel(tooltipCaption, tooltipDescription, imageSrc, c);
                mPages.Add(identifier, cPanel);

                cPanel.ContextMenuPageChangedEvent += cPanel_ContextMenuPageChangedEvent;

                // The tag identifier is what ChangePanel uses to highlight the matching toolbar
                // button.
                Utilities.PropertyUtil.SetTagProperty(cPanel, "identifier", identifier);
            }
            if (iType == InteractionType.DropDownMenu)
            {
                var cMenu = control as ContextMenu;
                AddDropDownButton(side, identifier, buttonText, tooltipCaption, tooltipDescription, imageSrc, cMenu);

                // Drop-down buttons get no Click or MouseDown handlers, so they never raise
                // ToolbarButtonClickEvent.
                return;
            }

            AddButton(side, identifier, buttonText, tooltipCaption, tooltipDescription, imageSrc);
        }

        /// <summary>
        /// Adds a static page. No identifier can be accessed. No event is emitted. No animation applies.
        /// </summary>
        /// <param name="text_caption">The caption</param>
        /// <param name="text_description">The description of that content panel</param>
        /// <param name="image_src">Just like in buttons</param>
        /// <param name="control">The control to add</param>
        public void AddStaticPage(LocString text_caption, LocString text_description, string image_src, ContentControl control)
        {
            // The panel has no tag identifier, so showing it highlights no button. It is shown at
            // once, replacing the current page.
            var cPanel = new ContentPanel(text_caption, text_description, image_src, control);
            ChangePanel(cPanel);
        }

        public void AddContextMenuPage(string identifier, LocString buttonText, LocString tooltipCaption, LocString tooltipDescription, string imageSrc, string parentItemIdentifier, Control control)
        {
            if (mPages == null)
                mPages = new Dictionary<string, ContentPanel>();

            ContentPanel parentPanel = null;
            // If the parent identifier is not registered, the call silently does nothing. A null
            // identifier makes TryGetValue throw.
            if (mPages.TryGetValue(parentItemIdentifier, out parentPanel) && parentPanel != null)
            {
                var c = control as ContentControl;
                parentPanel.AddContextMenuPage(identifier, buttonText, tooltipCaption, tooltipDescription, imageSrc, c);
            }
        }

        public ContentPanel GetPage(string identifier)
        {
            if (mPages == null || mPages.Count == 0)
                return null;

            ContentPanel cPanel = null;
            try
            {
                // The catch covers a null identifier, which makes TryGetValue throw
                // ArgumentNullException. That case returns null like a missing page.
                mPages.TryGetValue(identifier, out cPanel);
            }
            catch (Exception)
            {
                return null;
            }
            return cPanel;
        }

        public List<ShadowImageButton> GetAllToolbarButtons()
        {
            var allToolbarButtons = new List<ShadowImageButton>();

            if (ContentPanelLeftToolbar != null && ContentPanelLeftToolbar.Items != null)
            {
                foreach (var anItem in ContentPanelLeftToolbar.Items)
                {
                    if (anItem == null)
                        continue;


                    ShadowImageButton button = anItem as ShadowImageButton;
                    if (button != null)
                        allToolbarButtons.Add(button);
                }
            }

            if (ContentPanelRightToolbar != null && ContentPanelRightToolbar.Items != null)
            {
                foreach (var anItem in ContentPanelRightToolbar.Items)
                {
                    if (anItem == null)
                        continue;


                    ShadowImageButton button = anItem as ShadowImageButton;
                    if (button != null)
                        allToolbarButtons.Add(button);
                }
            }

            return allToolbarButtons;
        }

        public ShadowImageButton GetToolbarButton(string identifier)
        {
            var allToolbarButtons = GetAllToolbarButtons();
            if (allToolbarButtons != null)
            {
                foreach (var anItem in allToolbarButtons)
                {
                    if (anItem == null)
                        continue;

                    // Returns the first match. Separators and other non-button items were already
                    // filtered out by GetAllToolbarButtons.
                    if (Utilities.PropertyUtil.GetTagProperty(anItem, "identifier") == identifier)
                        return anItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Clears every highlight before setting one. A null or unknown identifier leaves all
        /// buttons unhighlighted.
        /// </summary>
        private void HighlightButton(string identifier)
        {
            // Alle Buttons ohne Highlight
            var allToolbarButtons = GetAllToolbarButtons();
            if (allToolbarButtons != null)
            {
                foreach (var anItem in allToolbarButtons)
                {
                    if (anItem == null)
                        continue;


                    anItem.Highlighted = false;
                }
            }

            // Den Button, der gedrückt worden ist, in Highlight versetzen
            var selButton = GetToolbarButton(identifier);
            if (selButton != null)
                selButton.Highlighted = true;
        }

        public void AddCommonTopBar(UserControl topBar)
        {
            mTopBar = topBar;
        }

        public void AddToolbarSeparator(ToolbarSide side)
        {
            if (side == ToolbarSide.Left)
                ContentPanelLeftToolbar.Items.Add(new Separator());
            else if (side == ToolbarSide.Right)
                ContentPanelRightToolbar.Items.Add(new Separator());
        }

        public void AddAutoSizeSpace()
        {
        }


        private void AddButton(ToolbarSide side, string identifier, LocString buttonText, LocString tooltipCaption, LocString tooltipDescription, string imageSrc)
        {
            ShadowImageButton btn = new ShadowImageButton(buttonText, tooltipCaption, tooltipDescription, imageSrc, (Style)this.FindResource("ToolBarShadowButton"));
            Utilities.PropertyUtil.SetTagProperty(btn, "identifier", identifier);
            btn.Click += ToolbarButton_Click;
            btn.MouseDown += ToolbarButton_MouseDown;
            btn.CanBeHighlighted = true;

            if (side == ToolbarSide.Left)
                ContentPanelLeftToolbar.Items.Add(btn);
            else if (side == ToolbarSide.Right)
                ContentPanelRightToolbar.Items.Add(btn);
        }

        private void AddDropDownButton(ToolbarSide side, string identifier, LocString buttonText, LocString tooltipCaption, LocString tooltipDescription, string imageSrc, ContextMenu cMenu)
        {
            // Uses the same "ToolBarShadowButton" style resource as AddButton. FindResource throws
            // if the style cannot be found.
            var btn = new ShadowImageDropDownButton(buttonText, tooltipCaption, tooltipDescription, imageSrc, (Style)this.FindResource("ToolBarShadowButton"));
            btn.DropDown = cMenu;
            btn.CanBeHighlighted = true;
            Utilities.PropertyUtil.SetTagProperty(btn, "identifier", identifier);

            if (side == ToolbarSide.Left)
                ContentPanelLeftToolbar.Items.Add(btn);
            else if (side == ToolbarSide.Right)
                ContentPanelRightToolbar.Items.Add(btn);
        }

        public void SetPage(string pageID)
        {
            // Unknown or empty identifiers are ignored, and the current page stays.
            if (string.IsNullOrEmpty(pageID))
                return;

            var cPanel = GetPage(pageID);
            if (cPanel == null)
                return;

            ChangePanel(cPanel);
        }

        /// <summary>
        /// Hides or shows every button on both sides that has this identifier, not only the first
        /// one.
        /// </summary>
        public void ShowButton(string identifier, bool visible)
        {
            foreach (var anItem in ContentPanelLeftToolbar.Items)
            {
                if (anItem == null)
                    continue;


                ShadowImageButton myButton = anItem as ShadowImageButton;
                if (myButton != null && Utilities.PropertyUtil.GetTagProperty(myButton, "identifier") == identifier)
                    myButton.Visibility = (visible) ? Visibility.Visible : Visibility.Collapsed;
            }

            foreach (var anItem in ContentPanelRightToolbar.Items)
            {
                if (anItem == null)
                    continue;


                ShadowImageButton myButton = anItem as ShadowImageButton;
                if (myButton != null && Utilities.PropertyUtil.GetTagProperty(myButton, "identifier") == identifier)
                    myButton.Visibility = (visible) ? Visibility.Visible : Visibility.Collapsed;
            }
        }



        #region Events


        private void ToolbarButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == null || !(sender is Control))
                return;
            string identifier = Utilities.PropertyUtil.GetTagProperty(sender as Control, "identifier");
            if (string.IsNullOrEmpty(identifier))
                return;

            // The click event is raised for every button. The page switch that follows applies
            // only when the identifier is also a registered page.
            if (ToolbarButtonClickEvent != null)
                ToolbarButtonClickEvent(identifier);

            // Select appropriate panel
            var cPanel = GetPage(identifier);
            if (cPanel == null)
                return;

            ChangePanel(cPanel);
        }

        private void ToolbarButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (sender == null || !(sender is Control))
                return;
            string identifier = Utilities.PropertyUtil.GetTagProperty(sender as Control, "identifier");
            if (string.IsNullOrEmpty(identifier))
                return;

            var cPanel = GetPage(identifier);
            if (cPanel == null)
                return;

            // Passes the press to the panel so it can react before Click fires, for example to
            // open its own menu.
            cPanel.OnExternalButtonMouseDown(sender, e);
        }

        private void cPanel_ContextMenuPageChangedEvent(ContentPanel cPanel)
        {
            if (cPanel == null)
                return;
            // The panel is switched before the event is raised, so handlers already see the new
            // page.
            ChangePanel(cPanel);

            string identifier = Utilities.PropertyUtil.GetTagProperty(cPanel, "identifier");
            if (string.IsNullOrEmpty(identifier))
                return;

            if (ToolbarButtonClickEvent != null)
                ToolbarButtonClickEvent(identifier);
        }

        private void ChangePanel(ContentPanel newPanel)
        {
            // If null, do nonsense
            if (newPanel == null)
                return;

            // If the panel has not changed, do nonsense
            if (mCurrentContentPanel != null && mCurrentContentPanel == newPanel)
                return;

            // Notify the old panel that it is going to be replaced
            if (mCurrentContentPanel != null)
                mCurrentContentPanel.OnLeaving();

            // Clear the old panel
            ContentPanelGrid.Children.Clear();

            // Replace it with the new panel
            mCurrentContentPanel = newPanel;

            // Notify the new panel that it is going to be added
            newPanel.OnEnter(mTopBar);

            // And change it
            ContentPanelGrid.Children.Add(newPanel);

            // Change Buttons
            HighlightButton(Utilities.PropertyUtil.GetTagProperty(newPanel, "identifier"));

            // Event up
            if (ToolbarPageChangedEvent != null)
                ToolbarPageChangedEvent(Utilities.PropertyUtil.GetTagProperty(newPanel, "identifier"));
        }

        #endregion events
    }
}

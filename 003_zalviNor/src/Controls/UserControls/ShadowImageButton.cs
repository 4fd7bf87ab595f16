using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Sylenix.Utils;

using zalviNor.Converter;

namespace zalviNor.Controls.UserControls
{
    /// <summary>
    /// A toolbar button showing an image with a drop shadow above its label, with a tool tip made
    /// of a caption and a description. The texts follow language changes.
    /// </summary>
    public class ShadowImageButton : Button
    {
        /// <summary>Size of the images the buttons show (the *_24px images).</summary>
        private const double ImageSize = 24.0;

        private static readonly Brush HighlightBackground = new SolidColorBrush(Color.FromArgb(0x40, 0x33, 0x99, 0xFF));
        private static readonly Brush HighlightBorder = new SolidColorBrush(Color.FromArgb(0xA0, 0x33, 0x99, 0xFF));

        private ShadowImage mImage;
        private TextBlock mLabel;
        private TextBlock mToolTipCaption;
        private TextBlock mToolTipDescription;
        private bool mImageDynamicSizing;
        private bool mHighlighted;

        /// <param name="label">Text below the image.</param>
        /// <param name="toolTipCaption">Bold first line of the tool tip.</param>
        /// <param name="toolTipDescription">Rest of the tool tip.</param>
        /// <param name="image">Image file of the suite's image folder, e.g. "add_24px.png".</param>
        /// <param name="style">Button style, e.g. the "ToolBarShadowButton" resource; null keeps the default.</param>
        public ShadowImageButton(LocString label, LocString toolTipCaption, LocString toolTipDescription, string image, Style style)
        {
            if (style != null)
                Style = style;

            mImage = new ShadowImage();
            mImage.IsShadowEnabled = true;
            mImage.Source = ImageConverter.ConvertImage(image);
            mImage.Stretch = Stretch.Uniform;

            mLabel = new TextBlock();
            mLabel.HorizontalAlignment = HorizontalAlignment.Center;

            StackPanel content = new StackPanel();
            content.Orientation = Orientation.Vertical;
            content.Children.Add(mImage);
            content.Children.Add(mLabel);
            Content = content;

            mToolTipCaption = new TextBlock();
            mToolTipCaption.FontWeight = FontWeights.Bold;
            mToolTipDescription = new TextBlock();
            mToolTipDescription.TextWrapping = TextWrapping.Wrap;
            mToolTipDescription.MaxWidth = 300;
            StackPanel toolTip = new StackPanel();
            toolTip.Children.Add(mToolTipCaption);
            toolTip.Children.Add(mToolTipDescription);
            ToolTip = new ToolTip() { Content = toolTip };

            ImageDynamicSizing = false;
            SetLabelText(label, toolTipCaption, toolTipDescription);
        }

        /// <summary>
        /// Replaces the label and tool tip texts.
        /// </summary>
        public void SetLabelText(LocString label, LocString toolTipCaption, LocString toolTipDescription)
        {
            LanguageConverter.SetLanguageBinding(mLabel, TextBlock.TextProperty, label);
            LanguageConverter.SetLanguageBinding(mToolTipCaption, TextBlock.TextProperty, toolTipCaption);
            LanguageConverter.SetLanguageBinding(mToolTipDescription, TextBlock.TextProperty, toolTipDescription);
        }

        /// <summary>
        /// False shows the image alone (the tool tip still names the button).
        /// </summary>
        public bool ButtonTextVisible
        {
            get
            {
                return mLabel.Visibility == Visibility.Visible;
            }
            set
            {
                mLabel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// True lets the image grow and shrink with the button (e.g. a button as high as a row);
        /// false keeps it at 24 x 24.
        /// </summary>
        public bool ImageDynamicSizing
        {
            get
            {
                return mImageDynamicSizing;
            }
            set
            {
                mImageDynamicSizing = value;
                mImage.Width = value ? double.NaN : ImageSize;
                mImage.Height = value ? double.NaN : ImageSize;
            }
        }

        /// <summary>
        /// Whether Highlighted shows; toolbar buttons that stand for a page set it.
        /// </summary>
        public bool CanBeHighlighted { get; set; }

        /// <summary>
        /// Marks the button of the page shown; has no effect unless CanBeHighlighted.
        /// </summary>
        public bool Highlighted
        {
            get
            {
                return mHighlighted;
            }
            set
            {
                mHighlighted = value;
                if (mHighlighted && CanBeHighlighted)
                {
                    Background = HighlightBackground;
                    BorderBrush = HighlightBorder;
                }
                else
                {
                    ClearValue(BackgroundProperty);
                    ClearValue(BorderBrushProperty);
                }
            }
        }
    }
}

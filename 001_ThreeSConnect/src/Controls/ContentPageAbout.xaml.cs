/*
 * Lays out the about page. The given image, if any, replaces the XAML image, and the first column
 * and row are sized to the image control, using 400 by 200 when that control is null. The label
 * row's height is measured from the text.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ThreeSConnect.Controls
{
    /// <summary>
    /// Interaction logic for ContentPageAbout.xaml
    /// </summary>
    public partial class ContentPageAbout : UserControl
    {
        public ContentPageAbout(ImageSource imgSource, string label)
        {
            InitializeComponent();

            if (imgSource != null)
            {
                imageAbout.Source = imgSource;
            }
            gridAbout.ColumnDefinitions[0].Width = new GridLength(imageAbout != null ? imageAbout.Width : 400);
            gridAbout.RowDefinitions[0].Height = new GridLength(imageAbout != null ? imageAbout.Height : 200);

            FormattedText ft = new FormattedText(label, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface(labelAbout.FontFamily, labelAbout.FontStyle, labelAbout.FontWeight, labelAbout.FontStretch), labelAbout.FontSize, Brushes.Black);

            labelAbout.Content = label;
            double label_border = 12;
            gridAbout.RowDefinitions[2].Height = new GridLength(ft.Height + labelAbout.Margin.Top + labelAbout.Margin.Bottom + label_border);
        }
    }
}

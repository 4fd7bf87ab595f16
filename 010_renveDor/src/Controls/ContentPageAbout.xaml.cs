using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Globalization;

namespace renveDor.Controls
{
	// a user control for displaying an about page
	public partial class ContentPageAbout : UserControl
	{
		public ContentPageAbout(ImageSource imgSource, string label)
		{
			this.InitializeComponent();

			// set image (if given)
			if (imgSource != null)
			{
                imageAbout.Source = imgSource;
			}
			// imageAbout is a named XAML element and is set by InitializeComponent, so this takes
			// the image's fixed 400 x 200 size and fits the column and row to it, whether or not a
			// source was given.
			gridAbout.ColumnDefinitions[0].Width = new GridLength(imageAbout != null ? imageAbout.Width : 400);
			gridAbout.RowDefinitions[0].Height = new GridLength(imageAbout != null ? imageAbout.Height : 200);

			// create a formatted text object out of the string
			FormattedText t = new FormattedText(
				label,
				CultureInfo.CurrentUICulture,
				FlowDirection.LeftToRight,
				new Typeface(labelAbout.FontFamily, labelAbout.FontStyle, labelAbout.FontWeight, labelAbout.FontStretch),
				labelAbout.FontSize,
				Brushes.Black
				);
			// The text is measured above with the label's own font, so the row height below
			// matches what the label renders.
			labelAbout.Content = label;
			double kBorder = 12.0; // additional vertical offset of text or scrollbar
			// Example: a text height of 40 plus margins 6 and 6 plus 12 gives a row of 64.
			gridAbout.RowDefinitions[2].Height = new GridLength(t.Height + labelAbout.Margin.Top + labelAbout.Margin.Bottom + kBorder);
		}
	}
}

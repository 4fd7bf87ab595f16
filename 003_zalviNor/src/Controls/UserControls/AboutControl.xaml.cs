/*
 * Builds an about panel that shows an optional image above a text label. It sizes the grid's first
 * column and row to the image, and the second row to the measured height of the label text.
 * InfoControl is an empty UserControl base for AboutControl.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace zalviNor.Controls.UserControls {
    /// <summary>Base class for controls that show product related information.</summary>
    public class InfoControl : UserControl {
        public InfoControl() : base() { }
    }

    /// <summary>The AboutControl class is used to show some product related information like version, copyright, etc.</summary>
    public partial class AboutControl : InfoControl {
        public AboutControl(ImageSource imgSource, string label) : base() {
            InitializeComponent();

            if (imgSource != null) {
                imageAbout.Source = imgSource;
            }
            // The first column and row take the image's Width and Height, falling back to 400 by
            // 200 only when imageAbout is null.
            gridAbout.ColumnDefinitions[0].Width = new GridLength(imageAbout != null ? imageAbout.Width : 400.0);
            gridAbout.RowDefinitions[0].Height = new GridLength(imageAbout != null ? imageAbout.Height : 200.0);
            // Measures the label text in the label's own font so the second row can fit it.
            FormattedText txt = new FormattedText(
                label,
                System.Globalization.CultureInfo.CurrentUICulture,
                FlowDirection.LeftToRight,
                new Typeface(
                    labelAbout.FontFamily,
                    labelAbout.FontStyle,
                    labelAbout.FontWeight,
                    labelAbout.FontStretch),
                labelAbout.FontSize,
                Brushes.Black);
            labelAbout.Content = label;
            double gap = 12;
            // The row height is the text height plus the label's top and bottom margins plus a
            // 12-unit gap. For example, text 16 high with margins of 5 and 5 gives 16 + 5 + 5 + 12
            // = 38.
            gridAbout.RowDefinitions[1].Height = new GridLength(txt.Height + labelAbout.Margin.Top + labelAbout.Margin.Bottom + gap);
        }
    }

}

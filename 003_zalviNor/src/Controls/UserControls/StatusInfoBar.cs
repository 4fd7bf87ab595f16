using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace zalviNor.Controls.UserControls
{
    /// <summary>
    /// A line below a page that reports the outcome of the last action, coloured by its kind
    /// (Globals.Color_Success, Color_Error, ...).
    /// </summary>
    public class StatusInfoBar : UserControl
    {
        private TextBlock mText;

        public StatusInfoBar()
        {
            mText = new TextBlock();
            mText.TextWrapping = TextWrapping.Wrap;
            mText.Margin = new Thickness(5, 2, 5, 2);
            Content = mText;
            InitDefaults();
        }

        /// <summary>
        /// Shows the text in the given colour (the default colour for null).
        /// </summary>
        public void SetContent(string text, Brush color)
        {
            mText.Text = text ?? string.Empty;
            mText.Foreground = color ?? Globals.Color_Default;
        }

        /// <summary>
        /// Empties the bar.
        /// </summary>
        public void InitDefaults()
        {
            SetContent(string.Empty, Globals.Color_Default);
        }
    }
}

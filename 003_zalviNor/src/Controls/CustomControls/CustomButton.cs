using System.Windows;
using System.Windows.Controls;

namespace zalviNor.Controls.CustomControls
{
    /// <summary>
    /// The small step buttons of CustomNumericUpDown: a button that does not take the keyboard
    /// focus, so the text box being edited keeps it.
    /// </summary>
    public class CustomButton : Button
    {
        public CustomButton()
        {
            Focusable = false;
            Padding = new Thickness(0);
            MinWidth = 16;
        }
    }
}

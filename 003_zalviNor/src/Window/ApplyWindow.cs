/*
 * Turns the base dialog's OK and Cancel buttons into Apply and Close: both labels come from
 * MultiLanguageUtil, OK's click does nothing here, and Cancel closes the window.
 */
using System.Windows;

using zalviNor.Utilities;

namespace zalviNor.Window
{
    public class ApplyWindow : DataWindow
    {
        public ApplyWindow()
        {
            buttonOK.Content     = MultiLanguageUtil.TranslateStringID("General_Apply", "Apply");
            buttonCancel.Content = MultiLanguageUtil.TranslateStringID("General_Close", "Close");
        }

        protected override void buttonOK_Click(object sender, RoutedEventArgs e)
        {
        }

        protected override void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}

/*
 * A CustomTextBox, keeping all its session font and style settings, that selects its whole text
 * each time it gets focus.
 */
using System.Windows;

namespace GarlaRex.ControlFactory
{
    public class CustomTextBoxWithSelectAll : CustomTextBox
    {
        public CustomTextBoxWithSelectAll()
        {
            this.GotFocus += new RoutedEventHandler(CustomTextBoxWithSelectAll_GotFocus);
        }

        void CustomTextBoxWithSelectAll_GotFocus(object sender, RoutedEventArgs e)
        {
            this.SelectAll();
        }
    }
}

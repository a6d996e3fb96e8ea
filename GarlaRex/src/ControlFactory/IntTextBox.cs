/*
 * A right-aligned text box for whole numbers. It drops typed input whose first character is not
 * numeric, selects all text on focus, and writes "0" when focus leaves an empty box.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    public class IntTextBox : CustomTextBox
    {
        public IntTextBox()
        {
            Height = 25;
            PreviewTextInput += new TextCompositionEventHandler(IntTextBox_PreviewTextInput);
            LostFocus += new RoutedEventHandler(IntTextBox_LostFocus);
            GotFocus += new RoutedEventHandler(IntTextBox_GotFocus);
            TextAlignment = TextAlignment.Right;
        }
        void IntTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            SelectAll();
        }
        void IntTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if(string.IsNullOrEmpty(Text))
            {
                // Leaving the box empty would leave Text blank, so it is reset to "0".
                Text = "0";
            }
        }
        void IntTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true discards the input, so a true result here means "reject".
            e.Handled = AllAreValidNumericValues(e.Text);
        }
        /// <summary>
        /// Only the first character decides: not Char.IsNumber gives true, numeric gives false,
        /// empty text gives false. For "a1" it returns true; for "1a" it returns false.
        /// </summary>
        private bool AllAreValidNumericValues(string text)
        {
            foreach (char c in text)
            {
                if (!Char.IsNumber(c))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
    }
}

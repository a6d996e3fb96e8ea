/*
 * Rejects any typed input containing a character that fails Char.IsNumber, so letters, spaces,
 * signs and dots never reach the text.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    public class NumericTextBox : CustomTextBox
    {
        public NumericTextBox()
        {
            this.PreviewTextInput += new TextCompositionEventHandler(NumericTextBox_PreviewTextInput);
        }

        void NumericTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                // Char.IsNumber also accepts Unicode numerals beyond 0-9, such as '½'.
                if (!Char.IsNumber(c)) return false;
            }

            return true;
        }
    }
}

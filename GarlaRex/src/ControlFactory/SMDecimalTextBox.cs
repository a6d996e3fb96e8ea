/*
 * A right-aligned decimal text box that selects all its text on focus. Before each key press it
 * puts "0.00" into an empty box, and a dot key moves the caret past the existing dot. Top-row
 * digits and dot keys also rewrite the current value with six decimals. Typed text is accepted
 * only when its first character is non-numeric, and key-handling errors are shown through
 * MSGHelper.
 */
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace GarlaRex.ControlFactory
{
    public class SMDecimalTextBox : CustomTextBox
    {
        MSGHelper msh = new MSGHelper();

        public SMDecimalTextBox()
        {
            TextAlignment = TextAlignment.Right;
            this.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBox_PreviewTextInput);
            this.PreviewKeyDown += new KeyEventHandler(DecimalTextBox_PreviewKeyDown);
            this.GotFocus += new RoutedEventHandler(DecimalTextBox_GotFocus);
        }

        void DecimalTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            this.SelectAll();
        }
        void DecimalTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                decimal currentValue;
                if (string.IsNullOrEmpty(Text))
                {
                    Text = "0.00";
                    this.SelectAll();
                }
                else if (decimal.TryParse(Text, out currentValue) && currentValue == 0 && e.Key != Key.Left && e.Key != Key.Right)
                {
                    if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        // Assigning "0.01" first makes "0.00" a real change even when the text
                        // already reads "0.00". The caret then goes after the dot, at index 2.
                        Text = "0.01";
                        Text = "0.00";
                        if (Text.Contains("."))
                        {
                            int index = Text.IndexOf('.');
                            SelectionStart = index + 1;
                        }
                    }
                    else
                    {
                        // A key pressed with the caret before the dot resets the text and selects
                        // the whole "0.00", so the next character replaces it.
                        if (SelectionStart < Text.IndexOf('.'))
                        {
                            Text = "0.01";
                            Text = "0.00";
                            this.SelectAll();
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(Text))
                {                  
                    if ((e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.D2 || e.Key == Key.D3 || e.Key == Key.D4 || e.Key == Key.D5 || e.Key == Key.D6 || e.Key == Key.D7 || e.Key == Key.D8 || e.Key == Key.D9|| e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3|| e.Key == Key.NumPad4|| e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 || e.Key == Key.NumPad8 || e.Key == Key.NumPad9))
                    {
                        if (!string.IsNullOrEmpty(SelectedText))
                        {
                            if (SelectedText.Contains(".00"))
                            {
                                Text = "0.01";
                                Text = "0.00";
                                this.SelectAll();
                                Text = Text;

                            }
                        }
                    }

                    if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        if (Text.Contains("."))
                        {
                            // A dot typed with the caret at 0 first clears the text. IndexOf then
                            // returns -1, so the caret lands at 0.
                            if (SelectionStart == 0)
                            {
                                Clear();
                            }
                            int index = Text.IndexOf('.');
                            SelectionStart = index + 1;
                        }
                    }
                    // Top-row digit keys have virtual-key codes 0x30 to 0x39, which as characters
                    // are '0' to '9'. Numeric-pad digits fail this test, so only top-row digits
                    // and the two dot keys reach the rewrite.
                    if ((char.IsNumber((char)KeyInterop.VirtualKeyFromKey(e.Key)) || e.Key == Key.Decimal) || e.Key == Key.OemPeriod)
                    {
                        double amount;

                        bool isDouble = double.TryParse(Text, out amount);
                        int caret = SelectionStart;
                        int length = SelectionLength;
                        bool allSelected = length == Text.Length;
                        // A failed parse leaves amount at 0, so unparsable text becomes
                        // "0.000000", while "12.5" becomes "12.500000". The old caret and
                        // selection are then restored.
                        Text = amount.ToString("0.000000");
                        if (allSelected) SelectAll(); else Select(caret, length);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ERROR, ex.Message);
            }
        }

        void DecimalTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Handled blocks the input, and only the first character decides. For example, "a5" is
            // blocked, "5" is allowed, and empty text returns false and is allowed.
            e.Handled = AllAreValidNumericValues(e.Text);
            if (string.IsNullOrEmpty(Text))
            {
                Text = "0.00";
            }
        }
        private bool AllAreValidNumericValues(string text)
        {
            foreach (char c in text)
            {
                if (Char.IsNumber(c))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }
    }
}

/*
 * Right-aligned numeric text box that steers keyboard entry toward decimal values. Focus selects
 * all text. PreviewKeyDown runs before each key reaches the box: it resets empty or zero text to
 * "0.00", moves the caret past the decimal point on '.', and reformats the current value to six
 * decimal places. PreviewTextInput then lets through only text whose first character is a digit.
 * Because the key handler rewrites Text before the typed character arrives, that character lands
 * in the reformatted text at the restored caret or selection.
 */
using TalleTor;
using TalleTor.LandevelEnums;
using System;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    public class DependencyDecimalTextBox : CustomTextBox
    {
        /// <summary>
        /// Receives the message of any exception thrown in the key handler and shows it as an
        /// error.
        /// </summary>
        private MSGHelper msh = new MSGHelper();
        public DependencyDecimalTextBox()
        {
            this.TextAlignment = System.Windows.TextAlignment.Right;

            this.PreviewTextInput += DecimalTextBox_PreviewTextInput;
            this.PreviewKeyDown += DecimalTextBox_PreviewKeyDown;
            this.GotFocus += DecimalTextBox_GotFocus;
        }

        void DecimalTextBox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Selecting everything on focus lets the first digit typed replace the old value.
            this.SelectAll();
        }

        
        private void DecimalTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                decimal currentValue;
                // Empty text is filled with "0.00" and fully selected, so the key being pressed
                // replaces it.
                if (string.IsNullOrEmpty(this.Text))
                {
                    this.Text = "0.00";
                    this.SelectAll();
                }
                else if (decimal.TryParse(this.Text, out currentValue) && currentValue == 0M && e.Key != Key.Left && e.Key != Key.Right)
                {
                    if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        // On '.', the text becomes "0.00" and the caret goes just after the point
                        // (index 2), so the digits typed next fill the fraction.
                        this.Text = "0.00";
                        
                            if (this.Text.Contains("."))
                            {
                                int position = this.Text.IndexOf('.');
                                this.SelectionStart = position + 1;
                            }
                    }
                    else
                    {
                        // For other keys, the text is reset and selected only when the caret is
                        // left of the point. IndexOf returns -1 when there is no point (for
                        // example, text "0"), so nothing is reset then.
                        if (this.SelectionStart < this.Text.IndexOf('.'))
                        {
                            this.Text = "0.00";
                            this.SelectAll();
                        }
                       
                    }
                }
                else if (!string.IsNullOrEmpty(this.Text))
                {

                    if (e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.D2 || e.Key == Key.D3 || e.Key == Key.D4 || e.Key == Key.D5 || e.Key == Key.D6 || e.Key == Key.D7 || e.Key == Key.D8 || e.Key == Key.D9 || e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 || e.Key == Key.NumPad4 || e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 || e.Key == Key.NumPad8 || e.Key == Key.NumPad9)
                    {
                        if (!string.IsNullOrEmpty(this.SelectedText))
                        {
                            // A selection that covers ".00" is widened to the whole reset text
                            // "0.00", so the digit being typed replaces the entire value.
                            if (SelectedText.Contains(".00"))
                            {
                                this.Text = "0.00";
                                this.SelectAll();
                                this.Text = Text;
                            }
                        }

                       

                    }

                    if (e.Key == Key.Decimal|| e.Key == Key.OemPeriod)
                    {
                        if (this.Text.Contains(".") )
                        {
                            int position = this.Text.IndexOf('.');
                            this.SelectionStart = position + 1;
                        }
                    }

                    // Passes when the virtual-key code, cast to a char, is a number, or when the
                    // key is Decimal or OemPeriod. Top-row digit keys have codes 0x30–0x39, which
                    // cast to '0'–'9'. Numpad digit codes cast to non-digit characters and pass
                    // only through the Decimal test.
                    if (!(!char.IsNumber((char)KeyInterop.VirtualKeyFromKey(e.Key)) && (e.Key != Key.Decimal)) || e.Key == Key.OemPeriod)
                    {
                        double value;
                        bool isDouble = Double.TryParse(this.Text, out value);
                        int caret = this.SelectionStart;
                        int length = this.SelectionLength;
                        bool allSelected = length == this.Text.Length;

                        // Reformats to six decimals: "12.5" becomes "12.500000", and text that
                        // fails to parse leaves value at 0 and gives "0.000000". The caret and
                        // selection are then restored by index, so the typed character lands where
                        // the user put it.
                        this.Text = value.ToString("0.000000");
                        if (allSelected) this.SelectAll(); else this.Select(caret, length);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error,ex.Message);
            }
        }

        private void DecimalTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Handled set to true blocks the input. AllAreValidNumericValues returns true when the
            // first character is not a digit, so letters and symbols are dropped and digits get
            // through.
            e.Handled = AllAreValidNumericValues(e.Text);
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = "0.00";
            }
        }


        /// <summary>
        /// Only the first character decides the result, because both branches return on the first
        /// pass. "5" gives false and "a" gives true. Empty text gives false and is not blocked.
        /// </summary>
        private bool AllAreValidNumericValues(string text)
        {
            foreach (var c in text)
            {
                if (char.IsNumber(c))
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

/*
 * Right-aligned decimal text box, 120 wide, with the same key handling as
 * DependencyDecimalTextBox, plus Enter moving focus on. Focus selects all text. PreviewKeyDown
 * resets empty or zero text, jumps the caret past the decimal point and reformats to six decimals
 * before the typed character arrives. PreviewTextInput lets through only text whose first
 * character is a digit. Errors in the key handler are shown in a modal CustomMessageBox.
 */
using TalleTor;
using TalleTor.LandevelEnums;
using System;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    public class FDecimalTextBox : CustomTextBox
    {
        public FDecimalTextBox()
        {
            this.Width = 120;
            this.TextAlignment = System.Windows.TextAlignment.Right;

            this.PreviewTextInput += DecimalTextBox_PreviewTextInput;
            this.PreviewKeyDown += DecimalTextBox_PreviewKeyDown;
            this.GotFocus += DecimalTextBox_GotFocus;
            this.KeyDown += DecimalTextBox_KeyDown;
        }

        void DecimalTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return is handed to KeyDownEventsHelper.MoveToNextUIElement with the key event.
            if (e.Key == Key.Return)
            {
                GarlaRex.Helpers.KeyDownEventsHelper HelperKeyDown = new GarlaRex.Helpers.KeyDownEventsHelper();
                HelperKeyDown.MoveToNextUIElement(e);
            }
        }

        void DecimalTextBox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Selecting all on focus lets the first digit typed replace the old value.
            this.SelectAll();
        }

        
        private void DecimalTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                decimal currentValue;
                if (string.IsNullOrEmpty(this.Text))
                {
                    // Empty text becomes "0.00", fully selected, so the key being pressed replaces
                    // it.
                    this.Text = "0.00";
                    this.SelectAll();
                }
                else if (decimal.TryParse(this.Text, out currentValue) && currentValue == 0M && e.Key != Key.Left && e.Key != Key.Right)
                {
                    if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        // Assigning "0.01" first means Text really changes to "0.00" even when it
                        // already read "0.00", so change notifications fire for the reset.
                        this.Text = "0.01";
                        this.Text = "0.00";

                        if (this.Text.Contains("."))
                        {
                            int position = this.Text.IndexOf('.');
                            // The caret lands just after the point (index 2 in "0.00"), so
                            // following digits fill the fraction.
                            this.SelectionStart = position + 1;
                        }
                    }
                    else
                    {
                        // Only a caret left of the point resets the text. IndexOf gives -1 for
                        // text without a point (such as "0"), so such text is left alone.
                        if (this.SelectionStart < this.Text.IndexOf('.'))
                        {
                            this.Text = "0.01";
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
                            // A selection covering ".00" is widened to the whole reset text, so
                            // the typed digit replaces the entire value.
                            if (SelectedText.Contains(".00"))
                            {
                                this.Text = "0.01";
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

                    // True for keys whose virtual-key code casts to a numeric char (top-row
                    // digits, codes 0x30–0x39, cast to '0'–'9'), and for Decimal and OemPeriod.
                    // Numpad digits cast to non-digit characters and do not pass this way.
                    if (!(!char.IsNumber((char)KeyInterop.VirtualKeyFromKey(e.Key)) && (e.Key != Key.Decimal)) || e.Key == Key.OemPeriod)
                    {
                        double value;
                        bool isDouble = Double.TryParse(this.Text, out value);
                        int caret = this.SelectionStart;
                        int length = this.SelectionLength;
                        bool allSelected = length == this.Text.Length;

                        // "7" becomes "7.000000", and unparsable text yields "0.000000". The caret
                        // position and selection length are then restored by index.
                        this.Text = value.ToString("0.000000");
                        if (allSelected) this.SelectAll(); else this.Select(caret, length);
                    }
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(MessageType.Error,ex.Message).ShowDialog();
            }
        }

        private void DecimalTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // True blocks the input. AllAreValidNumericValues returns true when the first
            // character is not a digit, so only text starting with a digit is let through.
            e.Handled = AllAreValidNumericValues(e.Text);
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = "0.00";
            }
        }


        /// <summary>
        /// Both branches return on the first character, so later characters are never examined.
        /// Empty text returns false and is not blocked.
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

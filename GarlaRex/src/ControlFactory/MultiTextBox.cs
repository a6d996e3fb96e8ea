/*
 * A right-aligned text box whose input handling depends on BndMemDataTypeId: 2 accepts whole
 * numbers, 3, 4 and 5 accept decimals, and any other value leaves it an ordinary text box. On
 * Loaded, an empty box is filled with 0 or with a zero formatted to the session's decimal places.
 * PreviewTextInput blocks input whose first character isn't a digit, and PreviewKeyDown resets
 * zero values and moves the caret around the decimal point before each key lands. Focusing the box
 * selects all its text, so typing replaces the value. BndMemDataTypeId must be set before Loaded
 * for the initial fill to happen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.Constants;
using System;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using Constants = TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class MultiTextBox : CustomTextBox
    {
        MSGHelper msh = new MSGHelper();

        int bndMemDataTypeId = 0;
        int columnTypeId = 0;

        public MultiTextBox()
        {
            TextAlignment = TextAlignment.Right;
            PreviewTextInput += MultiTextBox_PreviewTextInput;
            PreviewKeyDown += MultiTextBox_PreviewKeyDown;
            GotFocus += MultiTextBox_GotFocus;
            Loaded += MultiTextBox_Loaded;
        }

        private void MultiTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox TB = (TextBox)sender;
            if (TB != null)
            {
                if (string.IsNullOrEmpty(TB.Text))
                {
                    // The type comes from this control, while the text is written through the
                    // sender cast to TextBox.
                    if (BndMemDataTypeId == 2)
                    {
                        TB.Text = "0";
                        TB.SelectAll();
                    }
                    else if (BndMemDataTypeId == 3 || BndMemDataTypeId == 4 || BndMemDataTypeId == 5)
                    {
                        TB.Text = "0.00";
                        decimal dcTxt = 0;
                        if (decimal.TryParse(TB.Text, out dcTxt))
                        {
                            // The format string is built from the session, for example 2 places
                            // gives "N2", which turns 0 into "0.00". The N format also adds group
                            // separators for the current culture.
                            TB.Text = dcTxt.ToString("N" + Constants.LoginUserSession._amountDecimalPlaces);
                            TB.SelectAll();
                        }
                    }
                }
            }
        }

        private void MultiTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            SelectAll();
        }

        private void MultiTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // For whole numbers, the decimal-point key only moves the caret one place right.
            // PreviewTextInput then blocks the '.' itself because it isn't a digit.
            if (BndMemDataTypeId == 2)// Number(Enabled for only numbers)
            {
                if (e.Key == Key.Decimal)
                    (sender as TextBox).SelectionStart = (sender as TextBox).SelectionStart + 1;
            }
            else if (BndMemDataTypeId == 3 || BndMemDataTypeId == 4 || BndMemDataTypeId == 5)
            {
                try
                {
                    decimal currentValue;
                    // Any key pressed in an empty decimal box first fills it with 0.00 and selects
                    // it all.
                    if (string.IsNullOrEmpty(this.Text))
                    {
                        this.Text = "0.00";
                        SelectAll();
                    }
                    else if (decimal.TryParse(this.Text, out currentValue) && currentValue == 0 && e.Key != Key.Left && e.Key != Key.Right)
                    {
                        if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                        {
                            
                           
                            // The text ends as 0.00. Going through 0.01 makes the final assignment
                            // a real change even when the text already reads 0.00.
                            this.Text = "0.01";
                            
                            this.Text = "0.00";

                            if (this.Text.Contains("."))
                            {
                                // After the decimal key, the caret lands just after the '.', so
                                // "0.00" puts it at position 2 and the digits typed next fill the
                                // fraction.
                                int IndxofDecimal = this.Text.IndexOf('.');
                                this.SelectionStart = IndxofDecimal + 1;
                            }
                        }
                        else
                        {
                            // A digit typed before the '.' resets the text and selects it all, so
                            // the digit replaces the whole zero. When there is no '.', IndexOf
                            // returns -1 and this step is skipped.
                            if (this.SelectionStart < this.Text.IndexOf('.'))
                            {
                                this.Text = "0.01";
                                this.Text = "0.00";
                                SelectAll();
                            }
                        }
                    
                    }
                    else if(!string.IsNullOrEmpty(this.Text))
                    {
                        if(e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.D2 || e.Key == Key.D3 || e.Key == Key.D4 || e.Key == Key.D5 || e.Key == Key.D6 || e.Key == Key.D7 || e.Key == Key.D8 || e.Key == Key.D9 || e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 || e.Key == Key.NumPad4 || e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 || e.Key == Key.NumPad8 || e.Key == Key.NumPad9)
                        {
                            // When a digit is pressed while the selection includes ".00" (for
                            // example, all of "12.00" selected), the value resets to 0.00 and is
                            // fully selected.
                            if (!string.IsNullOrEmpty(this.SelectedText))
                            {
                                if (this.SelectedText.Contains(".00"))
                                {
                                    this.Text = "0.01";
                                    this.Text = "0.00";
                                    SelectAll();
                                }
                            }
                               
                        }
                        
                        // A second decimal point is never inserted; the caret instead jumps past
                        // the existing one, so "12.00" moves it to position 3.
                        if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                        {
                            if (this.Text.Contains("."))
                            {
                                int IndxofDecimal = this.Text.IndexOf('.');
                                this.SelectionStart = IndxofDecimal + 1;
                            }
                        }
                       
                        // Top-row digit keys have virtual-key codes equal to the characters '0' to
                        // '9', so they pass this test; numpad digit codes are not digit
                        // characters.
                        if (Char.IsNumber((char)System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key)) || e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                        {
                            double doublevalue;
                            bool converted = double.TryParse(this.Text, out doublevalue);
                            int caret = this.SelectionStart;
                            int length = this.SelectionLength;
                            bool allSelected = length == this.Text.Length;
                            // Reformats to six decimals before the key lands, so "12.5" becomes
                            // "12.500000". A failed parse leaves 0 and gives "0.000000". The
                            // earlier caret and selection are then restored, or everything is
                            // selected again if it was before.
                            this.Text = doublevalue.ToString("0.000000");
                            if (allSelected) this.SelectAll(); else this.Select(caret, length);
                        }
                    }
                }
                catch(Exception exx)
                {
                    // Any exception in the key handling is shown to the user as a message instead
                    // of being thrown.
                    msh.MessageBox(MessageType.Memo, exx.Message);
                }
            }
        }

        private void MultiTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (BndMemDataTypeId == 2 || BndMemDataTypeId == 3 || BndMemDataTypeId == 4 || BndMemDataTypeId == 5)
            {
                // Setting Handled to true blocks the typed text from being inserted.
                e.Handled = AllAreValidNumericValues(e.Text);

                // This runs whether or not the input was blocked, so an empty box is filled with 0
                // or 0.00.
                if (string.IsNullOrEmpty(this.Text))
                {
                    if (BndMemDataTypeId == 2)
                    {
                        this.Text = "0";
                        SelectAll();
                    }
                    else
                        this.Text = "0.00";
                }
            }
        }

        /// <summary>
        /// Only the first character is checked. A digit returns false and the input is allowed;
        /// anything else returns true and the input is blocked. So "5a" passes, "." is blocked, and
        /// empty text returns false.
        /// </summary>
        private bool AllAreValidNumericValues(string text)
        {
            foreach (char c in text)
            {
                if (Char.IsNumber(c))
                return false;
                return true;
            }
            return false;   
        }

        public int BndMemDataTypeId
        {
            get
            {
                return this.bndMemDataTypeId;
            }
            set
            {
                this.bndMemDataTypeId = value;
            }
        }

        public int ColumnTypeId
        {
            get
            {
                return this.columnTypeId;
            }
            set
            {
                this.columnTypeId = value;
            }
        }
    }
}

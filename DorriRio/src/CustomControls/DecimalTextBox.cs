/*
 * A right-aligned text box for decimal amounts. PreviewKeyDown runs first for each key: it resets
 * empty or zero text to 0.00, moves the caret past the point for period keys, and rewrites the
 * text with six decimals before a digit or period is inserted. PreviewTextInput then lets through
 * only text whose first character is a digit. Errors in the key handler are shown in a message
 * box.
 */
using ControlFactory;
using System;
using System.Windows;
using System.Windows.Input;

namespace DorriRio.CustomControls
{
    public class DecimalTextBox : CustomTextBox
    {
        public DecimalTextBox()
        {
            this.TextAlignment = TextAlignment.Right;
            this.PreviewTextInput += DecimalTextBox_PreviewTextInput;
            this.PreviewKeyDown += DecimalTextBox_PreviewKeyDown;
            this.GotFocus += DecimalTextBox_GotFocus;
        }

        /// <summary>
        /// Selecting everything on focus means the first typed digit replaces the whole value
        /// instead of being appended.
        /// </summary>
        private void DecimalTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            this.SelectAll();
        }


        private void DecimalTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                decimal currentValue;
                // Empty text becomes 0.00 and is selected, so the pending key overwrites it.
                if (string.IsNullOrEmpty(this.Text))
                {
                    this.Text = "0.00";
                    this.SelectAll();
                }
                else if (decimal.TryParse(this.Text, out currentValue) && currentValue == (decimal)0 && e.Key != Key.Left && e.Key != Key.Right)
                {
                    // For a period key on a zero value, the caret goes just after the existing
                    // point, so for 0.00 it lands at index 2 and the following digits fill the
                    // fraction. The period itself is then rejected in PreviewTextInput.
                    if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        this.Text = "0.01";
                        this.Text = "0.00";
                        if (this.Text.Contains("."))
                        {
                            int firstIndex = this.Text.IndexOf('.');
                            this.SelectionStart = firstIndex + 1;
                        }
                    }
                    else
                    {
                        // For any other key with the caret before the point, the whole zero value
                        // is selected so the key replaces it. Left and Right are excluded above so
                        // the caret can still move.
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
                    if (((e.Key == Key.D0) || (e.Key == Key.D1) ||
                            (e.Key == Key.D2) || (e.Key == Key.D3) ||
                            (e.Key == Key.D4) || (e.Key == Key.D5) ||
                            (e.Key == Key.D6) || (e.Key == Key.D7) ||
                            (e.Key == Key.D8) || (e.Key == Key.D9) ||
                            (e.Key == Key.NumPad0) || (e.Key == Key.NumPad1) ||
                            (e.Key == Key.NumPad2) || (e.Key == Key.NumPad3) ||
                            (e.Key == Key.NumPad4) || (e.Key == Key.NumPad5) ||
                            (e.Key == Key.NumPad6) || (e.Key == Key.NumPad7) ||
                            (e.Key == Key.NumPad8) || (e.Key == Key.NumPad9))
                        )
                    {
                        // A digit typed over a selection containing .00 first resets the text to
                        // 0.00 and selects all of it.
                        if (!string.IsNullOrEmpty(this.SelectedText))
                        {
                            if (this.SelectedText.Contains(".00"))
                            {
                                this.Text = "0.01";
                                this.Text = "0.00";
                                this.SelectAll();
                                this.Text = this.Text;
                            }
                        }
                    }

                    if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        if (this.Text.Contains("."))
                        {
                            int firstIndex = this.Text.IndexOf('.');
                            this.SelectionStart = firstIndex + 1;
                        }
                    }

                    // Top-row digit keys have virtual-key codes equal to the characters 0 to 9, so
                    // this cast catches them. Numpad digits map to other codes, and only the
                    // period keys are added explicitly.
                    if (Char.IsNumber((char)KeyInterop.VirtualKeyFromKey(e.Key)) || e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        double d;
                        bool isNumeric = double.TryParse(this.Text, out d);
                        int caret = this.SelectionStart;
                        int length = this.SelectionLength;
                        bool allSelected = length == this.Text.Length;
                        // The text is rewritten with six decimals before the key is inserted, so
                        // 12.5 becomes 12.500000. Unparsable text leaves d at 0 and becomes
                        // 0.000000.
                        this.Text = d.ToString("0.000000");
                        // The previous selection is restored by position, or by selecting all of
                        // the new, longer text when everything had been selected.
                        if (allSelected) this.SelectAll(); else this.Select(caret, length);

                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox p = new CustomMessageBox(MessageType.Message, ex.Message);
                p.ShowDialog();
            }
        }

        private void DecimalTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Handled = true rejects the typed text.
            e.Handled = AllAreValidNumericValues(e.Text);
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = "0.00";
            }
        }

        /// <summary>
        /// Only the first character decides: a digit returns false (accept), anything else returns
        /// true (reject), and empty text returns false. For "5a" the result is false.
        /// </summary>
        private bool AllAreValidNumericValues(string text)
        {
            foreach (char c in text)
            {
                if (Char.IsNumber(c) == true)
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

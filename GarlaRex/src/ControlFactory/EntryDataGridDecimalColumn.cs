/*
 * Shows decimal values right-aligned and edits them in a TextBox whose input is steered around
 * zero. PreviewTextInput rejects any typed text that holds a non-digit, so a decimal point cannot
 * be typed. Instead, KeyDown, which runs before the character arrives, moves the caret past an
 * existing point when the period or numpad decimal key is pressed. KeyDown also turns empty text
 * into a selected "0.00", and it resets and selects a zero value so the next digit replaces it
 * instead of being added to it.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace GarlaRex.ControlFactory
{
    public class EntryDataGridDecimalColumn : EntryDataGridTextColumn
    {
        public EntryDataGridDecimalColumn()
        {
            Setter sAlign = new Setter();
            sAlign.Property = TextBlock.TextAlignmentProperty;
            sAlign.Value = TextAlignment.Right;


            Setter sPadding = new Setter();
            sPadding.Property = TextBlock.PaddingProperty;
            sPadding.Value = new Thickness(0, 2, 2, 0);

            // In display mode, padding of 2 at the top and right keeps right-aligned digits off
            // the cell border.
            Style stElementStyle = new Style(typeof(TextBlock));
            stElementStyle.Setters.Add(sAlign);
            stElementStyle.Setters.Add(sPadding);


            ElementStyle = stElementStyle;
            
          

        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // The cast requires the base column to return a TextBox, and throws otherwise;
            // handlers attach to each editing element as it is generated.
            TextBox textBox = (TextBox)base.GenerateEditingElement(cell, dataItem);
           
            textBox.TextAlignment = TextAlignment.Right;
            textBox.VerticalContentAlignment = VerticalAlignment.Stretch;
            textBox.VerticalAlignment = VerticalAlignment.Stretch;
            textBox.Padding = new Thickness(0, 2, 0, 0);
            textBox.PreviewTextInput += new TextCompositionEventHandler(textBox_PreviewTextInput);
            textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);

            return textBox;
        }
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb != null)
            {
                decimal currentValue;
                bool isNumber = Decimal.TryParse(tb.Text, out currentValue);
                // Empty text becomes a selected "0.00" while the key is still being processed, so
                // pressing 5 in an empty cell leaves "5".
                if (string.IsNullOrEmpty(tb.Text))
                {
                    tb.Text = "0.00";
                    tb.SelectAll();
                }

                else if (isNumber && currentValue == 0 && (e.Key != Key.Left && e.Key != Key.Right))
                {
                    if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        // Assigning "0.01" first makes the "0.00" assignment a real change even
                        // when the text already reads "0.00", so the text is replaced and
                        // TextChanged is raised.
                        tb.Text = "0.01";
                        tb.Text = "0.00";
                        if (tb.Text.Contains("."))
                        {
                            int indexofPoint = tb.Text.IndexOf('.');
                            // For "0.00" the point is at index 1, so the caret lands at index 2,
                            // before the first decimal digit.
                            tb.SelectionStart = indexofPoint + 1;
                        }
                    }
                    else
                    {
                        // With the caret before the point, which in "0.00" means index 0, the text
                        // is reset and selected so a typed 7 leaves "7". Text with no point gives
                        // an IndexOf of -1, which no caret position is below, so such text is
                        // never reset here.
                        if (tb.SelectionStart < tb.Text.IndexOf('.'))
                        {
                            tb.Text = "0.01";
                            tb.Text = "0.00";
                            tb.SelectAll();
                        }
                    }

                }
                else if (!string.IsNullOrEmpty(tb.Text) && isNumber && currentValue != 0)
                {
                    if (e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.D2 || e.Key == Key.D3 || e.Key == Key.D4 || e.Key == Key.D5 || e.Key == Key.D6 || e.Key == Key.D7 || e.Key == Key.D8 || e.Key == Key.D9 || e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 || e.Key == Key.NumPad4 || e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 || e.Key == Key.NumPad8 || e.Key == Key.NumPad9)
                    {
                        if (!string.IsNullOrEmpty(tb.SelectedText))
                        {
                            // A selection that covers ".00", such as all of "12.00", is reset to
                            // "0.00" and selected before the digit is applied.
                            if (tb.SelectedText.Contains(".00"))
                            {
                                tb.Text = "0.01";
                                tb.Text = "0.00";
                                tb.SelectAll();
                                tb.Text = tb.Text;
                            }
                        }
                    }
                   

                    // For a non-zero value such as "12.50", the caret moves to index 3. With no
                    // point, as in "125", nothing happens, and the typed point is still rejected.
                    if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        if (tb.Text.Contains("."))
                        {
                            int indexofPoint = tb.Text.IndexOf('.');
                            tb.SelectionStart = indexofPoint + 1;
                        }
                    }
                    
                }
                

            }
        }
        void textBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any composition with a character outside 0-9, such as ".", "-" or ",", is marked
            // handled and never reaches the text.
            Regex regex = new Regex("[^0-9]+");

            e.Handled = regex.IsMatch(e.Text);
        }
            

        /// <summary>
        /// The horizontal alignment of the shown values in their cells.
        /// </summary>
        public HorizontalAlignment CellHorizontalAlignment
        {
            get { return cellHorizontalAlignment; }
            set
            {
                cellHorizontalAlignment = value;
                // Each set appends another HorizontalAlignment setter to the display style, while
                // the field keeps the value the getter returns.
                ElementStyle.Setters.Add(new Setter(FrameworkElement.HorizontalAlignmentProperty, value));
            }
        }
        HorizontalAlignment cellHorizontalAlignment = HorizontalAlignment.Stretch;
    }
    
}

/*
 * Edits quantities in a right-aligned TextBox and sets the column's ColumnType to "Qty". Only
 * digits reach the text. KeyDown resets and selects a zero value so the next digit replaces it,
 * and moves the caret past the point when the decimal key is pressed. TextChanged normalises
 * "0.01" to "0.00", and the TextBox's Tag guards that step, because the handler's own Text
 * assignments raise TextChanged again.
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
    /// <summary>
    /// Right-aligned quantity column. Unlike the other number columns, it also resets text that
    /// is exactly "0.00" or "0.01" whenever the text changes.
    /// </summary>
    public class EntryDataGridDependencyQtyColumn : EntryDataGridTextColumn
    {
        public EntryDataGridDependencyQtyColumn()
        {
            Setter sAlign = new Setter();
            sAlign.Property = TextBlock.TextAlignmentProperty;
            sAlign.Value = TextAlignment.Right;


            Setter sPadding = new Setter();
            sPadding.Property = TextBlock.PaddingProperty;
            sPadding.Value = new Thickness(0, 2, 2, 0);

            Style stElementStyle = new Style(typeof(TextBlock));
            stElementStyle.Setters.Add(sAlign);
            stElementStyle.Setters.Add(sPadding);
         

            ElementStyle = stElementStyle;
            ColumnType = "Qty";
            
        }

        protected override System.Windows.FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            TextBox textBox = (TextBox)base.GenerateEditingElement(cell, dataItem);
            textBox.TextAlignment = TextAlignment.Right;
            textBox.VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
            textBox.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            textBox.Padding = new Thickness(0, 2, 0, 0);
            textBox.PreviewTextInput += new TextCompositionEventHandler(textBox_PreviewTextInput);
            textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
            // TextChanged is attached in addition to the two handlers that the decimal and amount
            // columns also use.
            textBox.TextChanged += new TextChangedEventHandler(textBox_TextChanged);

            return textBox;
        }

        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb != null)
            {
                // Only text that is exactly "0.00" or "0.01" matches and is replaced with "0.00";
                // a quantity such as "10.00" or "20.01" is kept.
                if ((tb.Text == "0.00" || tb.Text == "0.01") && tb.SelectedText == string.Empty && (tb.Tag == null))
                {
                    tb.Tag = new object();
                    tb.Text = "0.01";
                    tb.Text = "0.00";
                    tb.Tag = null;
                }
                else if ((tb.Text == "0.00" || tb.Text == "0.01") && tb.SelectedText != string.Empty && (tb.Tag == null))
                {
                    tb.Tag = new object();
                    tb.Text = "0.01";
                    tb.Text = "0.00";
                    tb.Tag = null;
                }

            }
        }
        private void textBox_KeyDown(object sender,KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb != null)
            {
                decimal currentValue;
                bool isNumber = Decimal.TryParse(tb.Text, out currentValue);
               
                       

                // Empty text becomes a selected "0.00" before the typed character arrives, so
                // pressing 4 in an empty cell leaves "4".
                if (string.IsNullOrEmpty(tb.Text))
                {
                    tb.Text = "0.00";
                    tb.SelectAll();
                }

                else if (isNumber && currentValue == 0 && (e.Key != Key.Left && e.Key != Key.Right))
                {
                    if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        tb.Text = "0.01";
                        tb.Text = "0.00";
                        if (tb.Text.Contains("."))
                        {
                            int indexofPoint = tb.Text.IndexOf('.');
                            tb.SelectionStart = indexofPoint + 1;
                        }
                    }
                    else
                    {
                        // Caret 0 is excluded, so no position in "0.00" passes this test, and a 5
                        // typed at the start gives "50.00", which TextChanged keeps. The reset
                        // applies only when there are more digits before the point, such as caret
                        // 1 in "00.00".
                        if (tb.SelectionStart < tb.Text.IndexOf('.') && tb.SelectionStart != 0)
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
                            // A digit typed over a selection that includes ".00", such as all of
                            // "8.00", first resets the text to a selected "0.00".
                            if (tb.SelectedText.Contains(".00"))
                            {
                                tb.Text = "0.01";
                                tb.Text = "0.00";
                                tb.SelectAll();
                                tb.Text = tb.Text;
                            }
                        }
                    }


                    // The point itself never enters the text, so the decimal key only moves the
                    // caret past an existing point, for example to index 2 in "3.50".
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
            // Rejects any composition with a character outside 0-9, including the point and a
            // minus sign.
            Regex regex = new Regex("[^0-9]+");

            e.Handled = regex.IsMatch(e.Text);
        }
    }
}

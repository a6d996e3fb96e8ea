/*
 * Edits amounts in a right-aligned TextBox and sets ColumnType to "Amount". Only digits reach the
 * text. KeyDown turns empty text into a selected "0.00" and resets a zero value when the caret
 * sits after the first character but before the point. It also moves the caret past the existing
 * point when the decimal key is pressed. Its key handling matches the quantity column, but it has
 * no TextChanged handler, so "0.01" stays as typed.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    public class EntryDataGridDependentAmountColumn : EntryDataGridTextColumn
    {

        public EntryDataGridDependentAmountColumn()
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
            

            ColumnType = "Amount";
        }

        protected override System.Windows.FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // The cast requires the base column to produce a TextBox.
            TextBox textBox = (TextBox)base.GenerateEditingElement(cell, dataItem);
            textBox.TextAlignment = TextAlignment.Right;
            textBox.VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
            textBox.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            textBox.Padding = new Thickness(0, 2, 0, 0);
            textBox.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(textBox_PreviewTextInput);
            textBox.KeyDown += new System.Windows.Input.KeyEventHandler(textBox_KeyDown);
            return textBox;
        }
        private void textBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb != null)
            {
                decimal currentValue;
                bool isNumber = Decimal.TryParse(tb.Text, out currentValue);



                // Empty text becomes a selected "0.00" before the key's character arrives, so
                // pressing 9 leaves "9".
                if (string.IsNullOrEmpty(tb.Text))
                {
                    tb.Text = "0.00";
                    tb.SelectAll();
                }

                else if (isNumber && currentValue == 0 && (e.Key != Key.Left && e.Key != Key.Right))
                {
                    if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                    {
                        // The "0.01" step makes the "0.00" assignment change the text even when it
                        // already reads "0.00".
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
                        // Caret 0 is excluded, so a 1 typed at the start of "0.00" gives "10.00".
                        // A reset needs a caret between the first character and the point, as at
                        // index 1 in "00.00".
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
                            // A digit typed over a selection that contains ".00", such as all of
                            // "25.00", first resets the text to a selected "0.00".
                            if (tb.SelectedText.Contains(".00"))
                            {
                                
                                tb.Text = "0.01";
                                tb.Text = "0.00";
                                tb.SelectAll();
                                tb.Text = tb.Text;
                            }
                        }
                    }


                    // Because PreviewTextInput drops the point, the decimal key's effect on a
                    // non-zero value is this caret move, for example to index 3 in "12.75".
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

        void textBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Handled is true whenever the composition holds any non-digit, so that input is
            // discarded.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = reg.IsMatch(e.Text);
        }
    }
}

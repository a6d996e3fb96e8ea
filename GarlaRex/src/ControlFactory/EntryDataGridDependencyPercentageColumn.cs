/*
 * Extends EntryDataGridDependentRateColumn with a PreviewKeyUp handler on its editing TextBox, so
 * after each key release a parsed value above 100 is replaced. All other editing behaviour comes
 * from the base column.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    public class EntryDataGridDependencyPercentageColumn : EntryDataGridDependentRateColumn
    {
        protected override System.Windows.FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // The cast requires the base column's editing element to be a TextBox.
            TextBox textBox = (TextBox)base.GenerateEditingElement(cell, dataItem);
            textBox.PreviewKeyUp += new KeyEventHandler(textBox_PreviewKeyUp);
            return textBox;
        }

        private void textBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            bool result = tb.Text.All(Char.IsNumber);
            string s = tb.Text;
            // Above 100, for example "150", the text resets to "0.00". Exactly 100 is kept.
            // Non-numeric text is left as it is.
            decimal value;
            if (!string.IsNullOrEmpty(s) && decimal.TryParse(s, out value) && value > 100)
            {
                tb.Text = "0.00";
            }
        }
           
       
    }
}

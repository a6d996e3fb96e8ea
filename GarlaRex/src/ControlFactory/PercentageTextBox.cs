using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Decimal box whose value is reset to "0.00" after any key release when it exceeds 100.
    /// </summary>
    public class PercentageTextBox : DecimalTextBox
    {
        public PercentageTextBox()
        {
            this.PreviewKeyUp += new KeyEventHandler(PercentageTextBox_PreviewKeyUp);
        }

        void PercentageTextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            TextBox ptb = (TextBox)sender;
            bool isOnlyDigits = ptb.Text.All(char.IsNumber);
            string s = ptb.Text;
            // Text that is not a number, or an empty string, is left as it is.
            decimal value;
            if (decimal.TryParse(s, out value) && value > 100)
            {
                ptb.Text = "0.00";
            }
        }
    }
}

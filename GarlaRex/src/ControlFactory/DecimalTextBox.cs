using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Decimal entry box of the screens: the right-aligned "0.00" box of DependencyDecimalTextBox.
    /// </summary>
    public class DecimalTextBox : DependencyDecimalTextBox
    {
        // Entry settings that the screens' markup gives the box.
        public string DataType { get; set; }
        public string MaxLengthEntryType { get; set; }
        public int Decimals { get; set; } = 2;
        public bool AllowZero { get; set; } = true;
        public bool AllowNegative { get; set; }
        public bool AllowWhiteSpace { get; set; }
        public bool AllowMinusAtFirstPostion { get; set; }
        public bool AllowOnlySingleDot { get; set; }
    }

    /// <summary>
    /// Amount entry box: a decimal box.
    /// </summary>
    public class CustomAmountTextBox : DecimalTextBox
    {
    }

    /// <summary>
    /// Decimal box whose value may go below zero (a round-off amount): typing '-' changes the
    /// sign, which the decimal box would otherwise refuse as a non-digit.
    /// </summary>
    public class DecimalTextBoxWithNegativeValue : DecimalTextBox
    {
        public DecimalTextBoxWithNegativeValue()
        {
            AddHandler(PreviewTextInputEvent, new TextCompositionEventHandler(NegativeValue_PreviewTextInput), true);
        }

        private void NegativeValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text != "-")
                return;
            Text = Text.StartsWith("-") ? Text.Substring(1) : "-" + Text;
            SelectionStart = Text.Length;
            e.Handled = true;
        }
    }
}

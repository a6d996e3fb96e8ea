namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Decimal entry box of the screens: the right-aligned "0.00" box of DependencyDecimalTextBox.
    /// </summary>
    public class DecimalTextBox : DependencyDecimalTextBox
    {
    }

    /// <summary>
    /// Amount entry box: a decimal box.
    /// </summary>
    public class CustomAmountTextBox : DecimalTextBox
    {
    }
}

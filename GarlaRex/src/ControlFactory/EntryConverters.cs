namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Shows quantities with the user's quantity decimal places.
    /// </summary>
    public class QtyConverter : ReportQtyConverter
    {
    }

    /// <summary>
    /// Shows amounts with the user's amount decimal places.
    /// </summary>
    public class AmountConverter : ReportAmountConverter
    {
    }
}

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// The unit box of a voucher grid row: a MyAutocompleteBox over the row product's units.
    /// </summary>
    public class SalesInvoicesMSTAutoCompleteBox : MyAutocompleteBox
    {
    }
}

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// A row of the barcode modification grid. The report grid offers its barcode menu only on
    /// such rows; the callers read no member of it.
    /// </summary>
    public class BarcodeModificationData
    {
    }
}

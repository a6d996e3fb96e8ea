namespace PrivoLia
{
    /// <summary>
    /// One row of the barcode history report.
    /// </summary>
    public class SMBarcodeHistoryData
    {
    }
}

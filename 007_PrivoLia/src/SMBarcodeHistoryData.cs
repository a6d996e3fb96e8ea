namespace PrivoLia
{
    /// <summary>
    /// One row of the barcode history report.
    /// The code names none of its members (its screen is not in the first commit).
    /// </summary>
    public class SMBarcodeHistoryData
    {
    }
}

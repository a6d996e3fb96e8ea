namespace ZensaTro.Transactions
{
    /// <summary>
    /// A product's IsSerialNoProduct value as the point-of-sale screens read it: the barcode
    /// queries (SMTransQuerysHelper) take PLU and EAN items as 2, 4 and 9; 0, the column's
    /// default, is the plain product whose barcode is its Barcodes column.
    /// </summary>
    public enum ProductBarcodeType
    {
        Barcodes = 0,
        SerialNos = 2,
        ProductSerailNos = 4,
        PluOnWeigh = 9,
    }

    /// <summary>
    /// A row's CodeGenType as the modify window checks it: serial barcodes and batch barcodes get
    /// their own quantity checks. The code gives no number, so they are numbered in order.
    /// </summary>
    public enum BarcodeTypeEnum
    {
        PeritemBarcodeMapToSerail = 1,
        PerQtyBarcodeMapToSerail,
        PeritemBarcodeMapToBatch,
        PerQtyBarcodeMapToBatch,
    }
}

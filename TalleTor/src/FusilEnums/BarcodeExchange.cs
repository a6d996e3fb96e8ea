namespace TalleTor.FusilEnums
{
    /// <summary>
    /// A sold line's IsReturnedorExchanged flag: 0 while none of its barcodes came back.
    /// </summary>
    public enum BarcodeExchange
    {
        None = 0,
        Exchanged = 1
    }
}

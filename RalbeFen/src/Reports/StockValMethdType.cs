namespace RalbeFen
{
    /// <summary>
    /// The company's stock valuation method (StkValuation of the balance sheet data): 2 is FIFO,
    /// the method for which the balance sheets compute the closing stock.
    /// </summary>
    public enum StockValMethdType
    {
        COM_STOCK_VALUATION_METHD_FIFO = 2
    }
}

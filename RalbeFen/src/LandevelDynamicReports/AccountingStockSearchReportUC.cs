namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// The accounting stock search report (menu item AccountingStockSearch), which the retail
    /// sales invoice opens beside the bill: the stock search report run with the menu item it is
    /// given.
    /// </summary>
    public class AccountingStockSearchReportUC : StockSearchReportUC
    {
        public AccountingStockSearchReportUC(LandevelMenuItemData fmData) : base(fmData)
        {
        }
    }
}

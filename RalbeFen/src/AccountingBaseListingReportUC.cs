using TalleTor.Constants;

namespace RalbeFen
{
    /// <summary>
    /// The accounting listing reports (sales invoices, sales MIS, monthly commission): the base
    /// listing report with the report's transaction menu item, stored procedure and transaction
    /// type and a column layout built from the menu item.
    /// </summary>
    public class AccountingBaseListingReportUC : BaseListingReportUC
    {
        public AccountingBaseListingReportUC(LandevelMenuItemData fmData, int transMenuItemId, string spName, string transType)
            : base(fmData, transMenuItemId, spName, transType, new PrivoLia.BaseReportHelper().GetColumnXElementList(fmData))
        {
        }
    }
}

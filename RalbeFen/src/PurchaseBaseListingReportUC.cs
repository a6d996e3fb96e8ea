using TalleTor.Constants;

namespace RalbeFen
{
    /// <summary>
    /// The purchase listing reports (indents and the like): the base listing report with the
    /// menu item's column layout, as the party receipts listing builds it; only the menu entry,
    /// stored procedure and transaction type differ per report.
    /// </summary>
    public class PurchaseBaseListingReportUC : BaseListingReportUC
    {
        public PurchaseBaseListingReportUC(LandevelMenuItemData fmData, int transMenuItemId, string spName, string transType)
            : base(fmData, transMenuItemId, spName, transType, new PrivoLia.BaseReportHelper().GetColumnXElementList(fmData))
        {
        }
    }
}

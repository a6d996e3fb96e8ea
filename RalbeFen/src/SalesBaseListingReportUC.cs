using TalleTor.Constants;

namespace RalbeFen
{
    /// <summary>
    /// The sales listing reports (sales orders, proforma, load sheet, root sales, replacements,
    /// cancellations): the base listing report with the report's transaction menu item, stored
    /// procedure and transaction type and a column layout built from the menu item.
    /// </summary>
    public class SalesBaseListingReportUC : BaseListingReportUC
    {
        public SalesBaseListingReportUC(LandevelMenuItemData fmData, int transMenuItemId, string spName, string transType)
            : base(fmData, transMenuItemId, spName, transType, new PrivoLia.BaseReportHelper().GetColumnXElementList(fmData))
        {
        }
    }
}

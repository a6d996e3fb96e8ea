/*
 * Fixes the base listing report to party receipts, supplying its menu item id, stored procedure
 * name, transaction type, and the column element built by BaseReportHelper from the menu data.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace RalbeFen
{
    public class BasePartyReceiptsListingReportUC : BaseListingReportUC
    {
        public BasePartyReceiptsListingReportUC(LandevelMenuItemData fmData)
            : base(fmData,
                   (int)MenuItemId.PartyReceiptsDetailsListing,
                   SPName.sp_getDownloadPartyReceiptsListingReport.ToString(),
                   TransType.PartyReceipt.ToString(),
                   new PrivoLia.BaseReportHelper().GetColumnXElementList(fmData))
        {
        }
    }
}

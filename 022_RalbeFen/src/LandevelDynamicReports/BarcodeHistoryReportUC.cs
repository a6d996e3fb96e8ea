using TalleTor.Constants;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// The barcode history the point-of-sale screens open beside the bill: the accounting listing
    /// report with the given menu item's layout. Its procedure (the point of sale's FGSP_ACC_POS)
    /// and transaction type are not shown by the first commit.
    /// </summary>
    public class BarcodeHistoryReportUC : AccountingBaseListingReportUC
    {
        public BarcodeHistoryReportUC(LandevelMenuItemData fmData)
            : base(fmData, fmData.MenuItemId, TalleTor.LandevelEnums.SPName.FGSP_ACC_POS.ToString(), TalleTor.LandevelEnums.TransType.GetBarcodeHistoryByBarcodeNumber.ToString())
        {
        }
    }
}

using TalleTor.Constants;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// The barcode history the point-of-sale screens open beside the bill: the accounting listing
    /// report with the given menu item's layout, over the point of sale's FGSP_ACC_POS with
    /// GetBarcodeHistoryByBarcodeNumber.
    /// </summary>
    public class BarcodeHistoryReportUC : AccountingBaseListingReportUC
    {
        public BarcodeHistoryReportUC(LandevelMenuItemData fmData)
            : base(fmData, fmData.MenuItemId, TalleTor.LandevelEnums.SPName.FGSP_ACC_POS.ToString(), TalleTor.LandevelEnums.TransType.GetBarcodeHistoryByBarcodeNumber.ToString())
        {
        }
    }
}

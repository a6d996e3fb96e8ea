using System;
using System.Globalization;
using TalleTor.LandevelEnums;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The bill schemes report of the schemes and offers screen: the base listing report of the bill schemes
    /// menu item over the schemes' procedure (SchemesGetDetails), for the caller's date range
    /// (month-day-year).
    /// </summary>
    public class BillSchemesAndOffersUC : BaseListingReportUC
    {
        public BillSchemesAndOffersUC(FusilMenuItemData fmData, string fromDate, string toDate)
            : base(fmData, Convert.ToInt32(MenuItemId.BillSchemes), SPName.SchemesGetDetails.ToString(), TransType.Select.ToString(), new PrivoLia.BaseReportHelper().GetColumnXElementList(fmData))
        {
            dpFromDate.SelectedDate = DateTime.ParseExact(fromDate, "MM-dd-yyyy", CultureInfo.InvariantCulture);
            dpToDate.SelectedDate = DateTime.ParseExact(toDate, "MM-dd-yyyy", CultureInfo.InvariantCulture);
        }
    }
}

using System;
using System.Globalization;
using TalleTor.LandevelEnums;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The normal schemes report of the schemes and offers screen: the base listing report of the normal schemes
    /// menu item over the schemes' procedure (SchemesGetDetails), for the caller's date range
    /// (month-day-year).
    /// </summary>
    public class SchemesAndOffersReportUC : BaseListingReportUC
    {
        public SchemesAndOffersReportUC(FusilMenuItemData fmData, string fromDate, string toDate)
            : base(fmData, Convert.ToInt32(MenuItemId.SchemesNOffers), SPName.SchemesGetDetails.ToString(), TransType.Select.ToString(), new PrivoLia.BaseReportHelper().GetColumnXElementList(fmData))
        {
            dpFromDate.SelectedDate = DateTime.ParseExact(fromDate, "MM-dd-yyyy", CultureInfo.InvariantCulture);
            dpToDate.SelectedDate = DateTime.ParseExact(toDate, "MM-dd-yyyy", CultureInfo.InvariantCulture);
        }
    }
}

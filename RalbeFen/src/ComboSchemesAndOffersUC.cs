using System;
using System.Globalization;
using TalleTor.LandevelEnums;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The combo schemes report of the schemes and offers screen: the base listing report of the combo schemes
    /// menu item over the schemes' procedure (SchemesGetDetails), for the caller's date range
    /// (month-day-year).
    /// </summary>
    public class ComboSchemesAndOffersUC : BaseListingReportUC
    {
        public ComboSchemesAndOffersUC(FusilMenuItemData fmData, string fromDate, string toDate)
            : base(fmData, Convert.ToInt32(MenuItemId.ComboSchemes), SPName.SchemesGetDetails.ToString(), TransType.Select.ToString(), new PrivoLia.BaseReportHelper().GetColumnXElementList(fmData))
        {
            dpFromDate.SelectedDate = DateTime.ParseExact(fromDate, "MM-dd-yyyy", CultureInfo.InvariantCulture);
            dpToDate.SelectedDate = DateTime.ParseExact(toDate, "MM-dd-yyyy", CultureInfo.InvariantCulture);
        }
    }
}

/*
 * Sales listing report that adds no members; its constructor passes the base class the menu data,
 * the number 2127, the bill-wise posted sales procedure name and the load-sheet transaction type.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using RalbeFen.FusilDynamicReports;
using RalbeFen.Helpers;
using System.Windows.Controls;

namespace RalbeFen
{
    public class LoadSheetReport : SalesBaseListingReportUC
    {
        public LoadSheetReport(FusilMenuItemData fmData)
            : base(fmData, 2127, TalleTor.LandevelEnums.SPName.SP_SEL_BillWisePostedSalesReport.ToString(), TalleTor.LandevelEnums.TransType.LoadSheetSalesProductwiseandProductGroupWise.ToString())
        {

        }
    }
}

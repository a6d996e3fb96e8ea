/*
 * Sales listing report with no members of its own; the constructor passes the base class the menu
 * data, the number 2138, the bill-wise posted sales procedure name and the proforma sales type.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using RalbeFen.FusilDynamicReports;
using RalbeFen.Helpers;
using System.Windows.Controls;

namespace RalbeFen
{
    public class RootSalesReport : SalesBaseListingReportUC
    {
        public RootSalesReport(FusilMenuItemData fmData)
            : base(fmData, 2138, TalleTor.LandevelEnums.SPName.SP_SEL_BillWisePostedSalesReport.ToString(), TalleTor.LandevelEnums.TransType.ProformaSales.ToString())
        {

        }
    }
}

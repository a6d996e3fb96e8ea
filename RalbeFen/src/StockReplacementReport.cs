/*
 * Sets up a sales listing screen on SalesBaseListingReportUC. It has the same procedure and
 * transaction type as SalesOrdersCancellationReport, so the menu item id is the only argument that
 * differs.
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
    /// <summary>
    /// Menu item 2156. It passes SP_SEL_BillWisePostedSalesReport with the ProformaSales
    /// transaction type.
    /// </summary>
    public class StockReplacementReport : SalesBaseListingReportUC
    {
        /// <summary>
        /// Both names reach the base as enum member names produced by ToString.
        /// </summary>
        public StockReplacementReport(FusilMenuItemData fmData)
            : base(fmData, 2156, TalleTor.LandevelEnums.SPName.SP_SEL_BillWisePostedSalesReport.ToString(), TalleTor.LandevelEnums.TransType.ProformaSales.ToString())
        {

        }
    }
}

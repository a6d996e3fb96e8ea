/*
 * Sets up a sales listing screen by passing a menu item id, a stored procedure name and a
 * transaction type to SalesBaseListingReportUC. The class adds no members, so all other behaviour
 * comes from that base class.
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
    /// Menu item 2132. It passes SP_SEL_BillWisePostedSalesReport with the ProformaSales
    /// transaction type.
    /// </summary>
    public class SalesOrdersCancellationReport : SalesBaseListingReportUC
    {
        /// <summary>
        /// ToString passes the enum member names as strings, not their numeric values.
        /// </summary>
        public SalesOrdersCancellationReport(FusilMenuItemData fmData)
            : base(fmData, 2132, TalleTor.LandevelEnums.SPName.SP_SEL_BillWisePostedSalesReport.ToString(), TalleTor.LandevelEnums.TransType.ProformaSales.ToString())
        {

        }
    }
}

/*
 * Sales listing report that adds no members; the constructor passes the base class the menu data,
 * the number 2126, the sales order details procedure name and the sales order transaction type.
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
    public class SalesOrdersReport : SalesBaseListingReportUC
    {
        public SalesOrdersReport(FusilMenuItemData fmData)
            : base(fmData, 2126, TalleTor.LandevelEnums.SPName.SP_SEL_SalesOrderDetails.ToString(), TalleTor.LandevelEnums.TransType.SalesOrder.ToString())
        {

        }
    }
}

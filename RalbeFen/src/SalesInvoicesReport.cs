using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using RalbeFen.FusilDynamicReports;
using RalbeFen.Helpers;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// Accounting listing report that adds no members; the constructor passes the base class the
    /// menu data, the number 2130, the bill-wise posted sales procedure name and the sales invoice
    /// type.
    /// </summary>
    public class SalesInvoicesReport : AccountingBaseListingReportUC
    {

        public SalesInvoicesReport(FusilMenuItemData fmData)
            : base(fmData, 2130, TalleTor.LandevelEnums.SPName.SP_SEL_BillWisePostedSalesReport.ToString(), TalleTor.LandevelEnums.TransType.SalesInvoice.ToString())
        {

        }
    }
}

using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using RalbeFen.FusilDynamicReports;
using RalbeFen.Helpers;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// Accounting listing report with no members of its own; the constructor passes the base class
    /// the menu data, the number 2126, and the sales MIS procedure name and transaction type.
    /// </summary>
    public class SalesMISReport : AccountingBaseListingReportUC
    {
        public SalesMISReport(FusilMenuItemData fmData)
            : base(fmData, 2126, TalleTor.LandevelEnums.SPName.SP_SEL_BillWiseSalesMISReport.ToString(), TalleTor.LandevelEnums.TransType.SalesMIS.ToString())
        {

        }
    }
}

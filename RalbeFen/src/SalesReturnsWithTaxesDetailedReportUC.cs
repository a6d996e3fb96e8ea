/*
 * Reuses SalesBookWithTaxesDetailedReportUC unchanged, forwarding the menu data to its constructor
 * and adding no members.
 */
using PrivoLia.ReportsModel;
using TalleTor.Constants;

namespace RalbeFen
{
    public class SalesReturnsWithTaxesDetailedReportUC : SalesBookWithTaxesDetailedReportUC
    {

        public SalesReturnsWithTaxesDetailedReportUC(FusilMenuItemData fmData) : base(fmData) { }
    }
}

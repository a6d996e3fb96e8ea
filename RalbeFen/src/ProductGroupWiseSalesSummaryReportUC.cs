/*
 * Reuses ProductWiseNetSalesSummaryReportUC unchanged; the empty parameterless constructor adds
 * nothing, so all behaviour comes from that base.
 */
using RalbeFen.FusilDynamicReports;

/// <summary>
/// Product Group wise SalesSummaryReport
/// </summary>
namespace RalbeFen
{
    public class ProductGroupWiseSalesSummaryReportUC : ProductWiseNetSalesSummaryReportUC
    {
        #region Constructors and Loaded Event
        public ProductGroupWiseSalesSummaryReportUC()
        {


        }
        #endregion

    }


}

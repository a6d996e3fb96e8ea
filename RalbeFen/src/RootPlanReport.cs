/*
 * Sales listing report that adds no members; the constructor passes the base class the menu data,
 * the number 2154, and the root plan procedure name and transaction type.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using RalbeFen.FusilDynamicReports;
using RalbeFen.Helpers;

namespace RalbeFen
{
    public class RootPlanReport : SalesBaseListingReportUC
    {
        public RootPlanReport(FusilMenuItemData fmData)
            : base(fmData, 2154, TalleTor.LandevelEnums.SPName.SP_SEL_RootPlanReport.ToString(), TalleTor.LandevelEnums.TransType.RootPlan.ToString())
        {

        }
    }
}

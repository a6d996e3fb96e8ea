/*
 * Accounting listing report with no members of its own; the constructor passes the base class the
 * menu data, the number 2161, the monthly commission structure procedure name and the matching
 * transaction type.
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
    public class MonthlyCommissionStructureReport :  AccountingBaseListingReportUC                                            
    {
        public MonthlyCommissionStructureReport(FusilMenuItemData fmData)
            : base(fmData, 2161, TalleTor.LandevelEnums.SPName.SP_SEL_MonthlyCommissionStructure.ToString(), TalleTor.LandevelEnums.TransType.MonthlyCommissionStructure.ToString())
        {

        }
    }
}

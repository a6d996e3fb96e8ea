/*
 * Accounting listing report that adds no members; its constructor hands the base class the menu
 * data, the number 2161, the monthly commission procedure name and its matching transaction type.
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
    public class MonthlyCommissionReport : AccountingBaseListingReportUC
    {
        public MonthlyCommissionReport(FusilMenuItemData fmData)
            : base(fmData, 2161, TalleTor.LandevelEnums.SPName.SP_SEL_MonthlyCommission.ToString(), TalleTor.LandevelEnums.TransType.MonthlyCommission.ToString())
        {

        }
    }
}

/*
 * Configures the shared report control for fee balances, using the form reports procedure with the
 * fee balances type.
 */
using TalleTor.Constants;
using System;
using TalleTor.LandevelEnums;

namespace RalbeFen
{
    public class ECMFeeBalancesReport : ECMBaseReportUC
    {
        public ECMFeeBalancesReport(LandevelMenuItemData fmData) :base( fmData, Convert.ToInt32(MenuItemId.ECMDocumentStatusReport),
                                SPName.Rpt_ECMFormReports.ToString(), TransType.FeeBalances.ToString())
        {
        }
    }
}

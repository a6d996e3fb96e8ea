/*
 * Cheque deposit slip listing report: it passes the same procedure and VCDS type as the cash slip
 * report, differing only in its own menu item id, plus this menu's columns.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using RalbeFen.Helpers;
using System;

namespace RalbeFen
{
    public class ChequeDepositSlipReport : BaseListingReportUC
    {
        #region Constructor

        public ChequeDepositSlipReport(LandevelMenuItemData fmData)
            : base(fmData, Convert.ToInt32(MenuItemId.ChequeDepositSlip),
                          SPName.SSP_GET_VOUCHER_BLANK_VOUCHER_REPORTS.ToString(),
                          TransType.VCDS.ToString(),
                          new PrivoLia.BaseReportHelper().GetColumnXElementList(fmData))
        {

        }
        #endregion
    }
}

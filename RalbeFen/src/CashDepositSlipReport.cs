/*
 * Cash deposit slip listing report with no logic of its own: it passes the base listing report
 * this menu's id, the shared blank-voucher procedure, the VCDS type and BaseReportHelper's
 * columns.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using RalbeFen.Helpers;
using System;

namespace RalbeFen
{
    public class CashDepositSlipReport : BaseListingReportUC
    {
        #region Constructor

        public CashDepositSlipReport(LandevelMenuItemData fmData)
            : base(fmData, Convert.ToInt32(MenuItemId.CashDepositSlip),
                          SPName.SSP_GET_VOUCHER_BLANK_VOUCHER_REPORTS.ToString(),
                          TransType.VCDS.ToString(),
                          new PrivoLia.BaseReportHelper().GetColumnXElementList(fmData))
        {

        }
        #endregion
    }
}

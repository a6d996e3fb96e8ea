/*
 * Configures the shared report control for fee collections, passing the payments type to the
 * general reports procedure.
 */
using System;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace RalbeFen
{

    public class ECMFeeCollectionReport : ECMBaseReportUC
    {
        public ECMFeeCollectionReport(LandevelMenuItemData fmData) :base(fmData, Convert.ToInt32(MenuItemId.ECMEnquiryFollowUpReport),
                                                SPName.Rpt_ECMReports.ToString(), TransType.Payments.ToString())
        {
        }
    }
}

/*
 * Configures the shared report control for enquiry follow-ups, reusing the form reports procedure
 * with the follow-up type.
 */
using TalleTor.Constants;
using System;
using TalleTor.LandevelEnums;

namespace RalbeFen
{
    public class ECMEnquiryFollowUpReport : ECMBaseReportUC
    {
        public ECMEnquiryFollowUpReport(LandevelMenuItemData fmData) : base(fmData, Convert.ToInt32(MenuItemId.ECMEnquiryFollowUpReport),
                                              SPName.Rpt_ECMFormReports.ToString(), TransType.FollowUpReports.ToString())
        {
        }
    }
}

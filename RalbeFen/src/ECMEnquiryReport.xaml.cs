/*
 * Configures the shared report control for enquiries, run through the general reports procedure
 * with the enquiry type.
 */
using TalleTor.Constants;
using System;
using TalleTor.LandevelEnums;

namespace RalbeFen
{
    public class ECMEnquiryReport : ECMBaseReportUC
    {
        public ECMEnquiryReport(LandevelMenuItemData fmData) : base(fmData, Convert.ToInt32(MenuItemId.ECMEnquiryReport),
                                            SPName.Rpt_ECMReports.ToString(), TransType.Enquiry.ToString())
        {
        }
    }
}

/*
 * Maps a menu item identifier to a fixed report column layout and returns it as a newly parsed XML
 * tree. Both public GetColumnXElementList overloads switch on the same two identifiers and call
 * one private builder per report. The overload that takes menu item data first decides which of
 * its two identifiers to use. Each builder holds its layout as one XML string literal, inserts
 * numeric type ids taken from MstTypeId, and parses it on every call. Any other identifier gives
 * null, and the class keeps no state between calls.
 */
#region Using

using System;
using TalleTor.Constants;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

#endregion

namespace RalbeFen
{
    //Starts HosMgmtReportHelper
    public class HosMgmtReportHelper
    {
        //Starts HosMgmtReportHelper

        #region GetColumnXElementList

        public XElement GetColumnXElementList(LandevelMenuItemData fmData)
        {
            // A non-zero BaseMenuItemId takes priority and MenuItemId is then ignored; MenuItemId
            // is used only when the base id is 0. For example, BaseMenuItemId 0 with MenuItemId
            // set to Appointments selects the Appointments layout.
            var menuItemId = fmData.BaseMenuItemId == 0 ? fmData.MenuItemId : fmData.BaseMenuItemId;
            // This switch must be kept in step with the one in the int overload, since both map
            // the same identifiers to the same builders.
            switch (menuItemId)
            {
                case (int)MnuItmId.Appointments: //5501
                    return Appointments2801();
                case (int)MnuItmId.InvestigationRegistration: //5561
                    return InvestigationRegistration2861();
            }
            // Any identifier without a case ends here, so callers must handle null before reading
            // columns from the result.
            return null;
        }

        /// <summary>
        /// Callers that already hold a resolved identifier use this overload, which skips the
        /// base-id check above.
        /// </summary>
        public XElement GetColumnXElementList(int menuItemId)
        {
            switch (menuItemId)
            {
                case (int)MnuItmId.Appointments: //5501
                    return Appointments2801();
                case (int)MnuItmId.InvestigationRegistration: //5561
                    return InvestigationRegistration2861();
            }
            // As in the other overload, null means no layout is defined for this identifier.
            return null;

        }


        #region 2801_Appointments

        /// <summary>
        /// Builds the Appointments layout with sixteen Column elements, RNo 0 through 15. The VS,
        /// VN, Time and TransactionStatus columns are marked hidden, and no column has any total
        /// flag set.
        /// </summary>
        private XElement Appointments2801()
        {
            // The string is parsed as XML, so any edit must keep it well formed. Attribute values
            // are quoted with single quotes, so a caption or name that contains an apostrophe
            // would make parsing fail. The Branch and Specialization columns get a TypeId
            // attribute, built by converting the MstTypeId enum value to its integer text. RNo
            // values run in sequence, so a column added in the middle means renumbering the ones
            // after it.
            string strXVE = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(MstTypeId.BRANCH).ToString() + @"' /><Column RNo='6' Binding='AppointmentDate' ColumnName='Appointment Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='7' Binding='AppointmentNo' ColumnName='Appointment No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='PatientName' ColumnName='Patient Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='9' Binding='DoctorName' ColumnName='Doctor Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='Specialization' ColumnName='Specialization' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.SPECIALIZATION).ToString() + @"' /><Column RNo='11' Binding='AppointmentTime' ColumnName='Appointment Time' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='12' Binding='OfficeNo' ColumnName='Tel No (O)' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='ResidenceNo' ColumnName='Tel No (R)' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='MobileNo' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='15' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> </StandardColumns></ReportConfigurationData>  ";
            // XElement.Parse builds a new tree on each call, so a caller can change the returned
            // element without affecting later calls. A malformed literal would throw here rather
            // than return null.
            return XElement.Parse(strXVE);
        }
        #endregion 2801_Appointments

        #region 2861_InvestigationRegistration

        /// <summary>
        /// Builds the Investigation Registration layout with twenty-seven Column elements, RNo 0
        /// through 26. Columns 0 through 5 match the first six Appointments columns, and only
        /// Branch gets a TypeId here.
        /// </summary>
        private XElement InvestigationRegistration2861()
        {
            // The Amount-typed columns are Total, Cash, Card, Balance and Amount. They set
            // Total='1' and TotalSum='1' and use PivotType 3, while every other column keeps
            // PivotType 2 with all total flags at 0. The same well-formedness and RNo sequence
            // rules apply as in the Appointments literal.
            string strXVE = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(MstTypeId.BRANCH).ToString() + @"' /><Column RNo='6' Binding='RegistrationNo' ColumnName='Registration No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='PatientName' ColumnName='Patient Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='MobileNo' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='Gender' ColumnName='Gender' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='11' Binding='Age' ColumnName='Age' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='12' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='ReferedBy' ColumnName='Refered By' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='15' Binding='DeliveryDate' ColumnName='Delivery Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='DeliveryTime' ColumnName='Delivery Time' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='17' Binding='Technician' ColumnName='Technician' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='19' Binding='Total' ColumnName='Total' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='20' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='21' Binding='Card' ColumnName='Card' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='22' Binding='Balance' ColumnName='Balance' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='23' Binding='Investigation' ColumnName='Investigation' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='24' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='25' Binding='LineInfo' ColumnName='LineInfo' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='26' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> </StandardColumns></ReportConfigurationData>  ";
            // Parsing happens on every call, just as in Appointments2801, so each caller gets its
            // own copy of the tree.
            return XElement.Parse(strXVE);
        }

        #endregion 2861_InvestigationRegistration

        #endregion GetColumnXElementList

        //Ends HosMgmtReportHelper
    }

    //Ends HosMgmtReportHelper
}

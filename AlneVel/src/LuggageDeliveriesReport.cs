using TalleTor.LandevelEnums;

namespace AlneVel
{
    /// <summary>
    /// The luggage deliveries between two dates (the delivery menu entry of the luggage screens).
    /// </summary>
    public class LuggageDeliveriesReport : LuggageHallListingReportUC
    {
        public LuggageDeliveriesReport(LandevelMenuItemData fmData)
            : base(fmData, SPName.CommonReportManagerProc.ToString(), TransType.GetLuggageDeliveriesReportData.ToString(), Columns, () => new PrivoLia.LuggageBookingsReportData())
        {
        }

        const string Columns =
                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='2' Binding='BookingVoucherNo' ColumnName='Booking Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='3' Binding='RackNo' ColumnName='Rack No' Caption='' DataType='Text' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='4' Binding='CustomerName' ColumnName='Customer Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='5' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='6' Binding='BookingDate' ColumnName='Booking Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='7' Binding='BookingTime' ColumnName='Booking Time' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='8' Binding='Duration' ColumnName='Duration' Caption='' DataType='Amount' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='9' Binding='Qty' ColumnName='Qty' Caption='' DataType='Amount' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='10' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='11' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>";
    }
}

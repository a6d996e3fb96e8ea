using TalleTor.LandevelEnums;

namespace AlneVel
{
    /// <summary>
    /// The settled luggage collections between two dates, beside LuggageUnsettlementReport.
    /// </summary>
    public class LuggageSettlementReport : LuggageHallListingReportUC
    {
        public LuggageSettlementReport(LandevelMenuItemData fmData)
            : base(fmData, SPName.RP_LuggageUnsettlementReport.ToString(), TransType.LuggageSettlementReport.ToString(), Columns, () => new PrivoLia.LuggageBookingsReportData())
        {
        }

        const string Columns =
                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='3' Binding='Shift' ColumnName='Shift' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='4' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='5' Binding='Settlement' ColumnName='Settlement' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='6' Binding='SettledDate' ColumnName='Settled Date' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='7' Binding='SettledAmount' ColumnName='Settled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='8' Binding='PendingAmount' ColumnName='Pending Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='9' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>";
    }
}

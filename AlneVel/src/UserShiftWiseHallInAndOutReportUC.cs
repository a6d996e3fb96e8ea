using TalleTor.LandevelEnums;

namespace AlneVel
{
    /// <summary>
    /// Hall persons in and out counted and the amounts summed by user and shift between two dates.
    /// </summary>
    public class UserShiftWiseHallInAndOutReportUC : LuggageHallListingReportUC
    {
        public UserShiftWiseHallInAndOutReportUC(LandevelMenuItemData fmData)
            : base(fmData, SPName.CommonReportManagerProc.ToString(), TransType.UserShiftWiseHallInAndOutReport.ToString(), Columns, () => new PrivoLia.HallReportData())
        {
        }

        const string Columns =
                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='1' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='2' Binding='Shift' ColumnName='Shift' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='3' Binding='PersonsInCount' ColumnName='Persons In' Caption='' DataType='Int' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='4' Binding='PersonsOutCount' ColumnName='Persons Out' Caption='' DataType='Int' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='5' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>";
    }
}

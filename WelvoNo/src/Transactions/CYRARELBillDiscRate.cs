/*
 * Builds the column definition for a hidden bill discount rate field. The field holds a double,
 * lives in the sales header table, and is placed at the caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.FusilEnums;

namespace WelvoNo.Transactions
{
    public struct CYRARELBillDiscRate
    {
        public TransColumnPropertiesData colData;

        public CYRARELBillDiscRate(int position, string address)
        {
            // This matches the bill discount column apart from its names and caption, so the rate
            // and the discount amount are kept as two separate header values.
            colData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.BillDiscRate.ToString(),
                DataType = FDataTypes.Double.ToString(),
                IsHidden = true,
                Caption = "Bill Disc Rate",
                TableName = CYRARELTables.CYRARELSalesHeader.ToString(),
                TableColumnName = CYRARELTableColumns.BillDiscRate.ToString(),
                Position = position,
                Address = address
            };
        }
    }
}

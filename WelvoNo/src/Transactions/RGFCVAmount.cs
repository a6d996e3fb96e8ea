/*
 * Builds the column definition for a double-valued CV amount in the sales header table. Its
 * visibility, read-only state and width are all chosen by the caller.
 */
using TalleTor.DataModel;
using TalleTor.FusilEnums;

namespace WelvoNo.Transactions
{
    public struct RGFCVAmount
    {
        public TransColumnPropertiesData colData;

        public RGFCVAmount(int position, string address, bool isReadonly, bool isHidden, double width)
        {
            // Every other column struct here fixes these settings; this one takes isHidden,
            // isReadonly and width as arguments, so the same field can be shown or hidden per
            // screen. The column name is CVAmount while the table column is CVAmt.
            colData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.CVAmount.ToString(),
                DataType = FDataTypes.Double.ToString(),
                TableName = CYRARELTables.CYRARELSalesHeader.ToString(),
                TableColumnName = CYRARELTableColumns.CVAmt.ToString(),
                IsHidden=isHidden,
                Caption = "CV Amount",
                Position = position,
                Address = address,
                IsReadOnly = isReadonly,
                Width = width
            };
        }
    }
}

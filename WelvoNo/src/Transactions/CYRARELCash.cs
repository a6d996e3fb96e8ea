/*
 * Builds the column definition for the cash amount on the sales header. It is a visible double
 * field at the caller's position and address, shown in bold at size 14.
 */
using TalleTor.DataModel;
using TalleTor.FusilEnums;

namespace WelvoNo.Transactions
{
    public struct CYRARELCash
    {
        public TransColumnPropertiesData colData;

        public CYRARELCash(int position, string address)
        {
            // This is set up the same way as the card amount, except for its names and caption.
            // Because no read-only category is set, the cash amount keeps whatever edit behaviour
            // the default gives it.
            colData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.CashAmt.ToString(),
                Caption = "Cash",
                DataType = FDataTypes.Double.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = CYRARELTables.CYRARELSalesHeader.ToString(),
                TableColumnName = CYRARELTableColumns.CashAmt.ToString()
            };
        }
    }
}

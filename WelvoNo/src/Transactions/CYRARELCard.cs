/*
 * Builds the column definition for the card amount on the sales header. It is a visible double
 * field at the caller's position and address, shown in bold at size 14.
 */
using TalleTor.DataModel;
using TalleTor.FusilEnums;

namespace WelvoNo.Transactions
{
    public struct CYRARELCard
    {
        public TransColumnPropertiesData colData;

        public CYRARELCard(int position, string address)
        {
            // The cash and UPI amounts use the same bold, size-14 styling. No read-only or hidden
            // setting is given here, so the card amount is left to the defaults.
            colData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.CardAmt.ToString(),
                Caption = "Card",
                DataType = FDataTypes.Double.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = CYRARELTables.CYRARELSalesHeader.ToString(),
                TableColumnName = CYRARELTableColumns.CardAmt.ToString()
            };
        }
    }
}

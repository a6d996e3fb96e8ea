/*
 * Builds the settings for a bold, size 14 decimal column named Cash and stored in
 * AccSalesHeader.CashAmt.
 */
using Landevel.QuaveNia.Transactions;

using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaCash
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaCash(int position, string address)
        {
            // Same styling and table as the Card and UPI amount columns; no caption is set, and
            // position and address are kept as given.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.Cash.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = QuaveNiaTables.AccSalesHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.CashAmt.ToString()
            };
        }
    }
}

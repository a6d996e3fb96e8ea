/*
 * Builds the settings for a bold, size 14 decimal column named after Card and stored in
 * AccSalesHeader.CardAmt.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaCard
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaCard(int position, string address)
        {
            // The column name Card and the table column CardAmt are different strings, so the grid
            // name and the stored name are not interchangeable; no caption is set.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.Card.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = QuaveNiaTables.AccSalesHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.CardAmt.ToString()
            };
        }
    }
}

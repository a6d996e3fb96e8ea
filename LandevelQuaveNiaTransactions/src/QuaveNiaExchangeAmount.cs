/*
 * Builds the settings for a read-only decimal column captioned "Exchange", stored in
 * AccSalesHeader.ExchangeAmt.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaExchangeAmount
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaExchangeAmount(int position, string address)
        {

            // The column name ExchangeAmount and the table column ExchangeAmt are different
            // strings, so the grid name and the stored name are not interchangeable; position and
            // address are kept as given.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.ExchangeAmount.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Exchange",
                IsReadOnly = true,
                TableName = QuaveNiaTables.AccSalesHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.ExchangeAmt.ToString()
            };
        }
    }
}

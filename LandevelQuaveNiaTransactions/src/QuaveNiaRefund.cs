/*
 * Builds the settings for a read-only decimal column named Refund and stored in
 * AccSalesHeader.Refund.
 */
using TalleTor.DataModel;
using Landevel.QuaveNia.Transactions;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaRefund
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaRefund(int position, string address)
        {
            // No caption, width or hidden flag is set, so those keep their defaults; position and
            // address are taken as passed.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.Refund.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                TableName = QuaveNiaTables.AccSalesHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.Refund.ToString()
            };
        }
    }
}

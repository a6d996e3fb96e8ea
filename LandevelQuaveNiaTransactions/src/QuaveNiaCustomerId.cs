/*
 * Builds the settings for a hidden, read-only Long column named CustomerId and stored in
 * AccSalesHeader.CustomerId.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaCustomerId
    {
        /// <summary>
        /// Set only by the constructor; a default instance leaves it at its default value.
        /// </summary>
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Typed Long, not String, unlike the other customer columns; no caption is set.
        /// </summary>
        public QuaveNiaCustomerId(int position, string address)
        {
            // Table names are fully qualified here; they resolve to the same QuaveNiaTables and
            // QuaveNiaTableColumns types used elsewhere.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CustomerId.ToString(),
                DataType = FDataTypes.Long.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                TableName = Landevel.QuaveNia.Transactions.QuaveNiaTables.AccSalesHeader.ToString(),
                TableColumnName = Landevel.QuaveNia.Transactions.QuaveNiaTableColumns.CustomerId.ToString()
            };
        }
    }
}

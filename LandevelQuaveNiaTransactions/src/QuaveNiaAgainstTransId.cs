/*
 * Builds the settings for the AgainstTransId column, typed as String rather than as a numeric
 * type.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaAgainstTransId
    {
        /// <summary>
        /// Set only by the constructor; a default struct leaves it at its default value.
        /// </summary>
        public TransColumnPropertiesData colData;

        /// <summary>
        /// position and address are stored as passed, with no checks.
        /// </summary>
        public QuaveNiaAgainstTransId(int position, string address)
        {
            // Stored in TBriroRen.AgainstTransId; it is filled by the program, never typed,
            // because the cell is read-only and hidden.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.AgainstTransId.ToString(),
                DataType = FDataTypes.String.ToString(),
                TableName = FTables.TBriroRen.ToString(),
                TableColumnName = FTableColumns.AgainstTransId.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
}

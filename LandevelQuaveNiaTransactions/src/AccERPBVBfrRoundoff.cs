/*
 * Builds the settings for a hidden, read-only decimal column captioned "BV Bfr Roundoff". It fills
 * them once, in the constructor, from the caller's position and address.
 */
using Landevel.QuaveNia.Transactions;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace Landevel.QuaveNia.Transactions
{
    public struct AccERPBVBfrRoundoff
    {
        /// <summary>
        /// Set only by the constructor; a default instance of the struct leaves it at its default
        /// value.
        /// </summary>
        public TransColumnPropertiesData colData;

        /// <summary>
        /// position and address are stored as given, with no range or null check.
        /// </summary>
        public AccERPBVBfrRoundoff(int position, string address)
        {
            // Stored in TPOHeaders.BVBfrRoundoff, using the FTables and FTableColumns names rather
            // than the QuaveNia ones.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.BVBfrRoundoff.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.TPOHeaders.ToString(),
                TableColumnName = FTableColumns.BVBfrRoundoff.ToString(),
                Position = position,
                Address = address,
                Caption = "BV Bfr Roundoff",
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
}

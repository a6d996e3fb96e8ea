/*
 * Builds the settings for a read-only integer column captioned "Diff Less", 100 wide, stored in
 * TTransLinkedProducts.DiffLess through the FTables and FTableColumns names.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct FDiffLess
    {
        public TransColumnPropertiesData colData;

        public FDiffLess(int position, string address)
        {
            // Same shape as FDiffAdd: integer, read-only, no Formula; only the column and table
            // column names differ.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.DiffLess.ToString(),
                DataType = FDataTypes.Int.ToString(),
                Position = position,
                Address = address,
                Caption = "Diff Less",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.TTransLinkedProducts.ToString(),
                TableColumnName = FTableColumns.DiffLess.ToString()
            };

        }
    }
}

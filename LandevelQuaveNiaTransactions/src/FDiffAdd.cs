/*
 * Builds the settings for a read-only integer column captioned "Diff Add", 100 wide, stored in
 * TTransLinkedProducts.DiffAdd using the FTables and FTableColumns names.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct FDiffAdd
    {
        public TransColumnPropertiesData colData;

        public FDiffAdd(int position, string address)
        {
            // Unlike FDiffQty, no Formula is set, so this column carries no expression of its own.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.DiffAdd.ToString(),
                DataType = FDataTypes.Int.ToString(),
                Position = position,
                Address = address,
                Caption = "Diff Add",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.TTransLinkedProducts.ToString(),
                TableColumnName = FTableColumns.DiffAdd.ToString()
            };

        }
    }
}

/*
 * Builds the settings for a read-only integer "Diff Qty" column, 100 wide, stored in
 * TTransLinkedProducts.DiffQty and carrying a formula over two other columns.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct FDiffQty
    {
        public TransColumnPropertiesData colData;

        public FDiffQty(int position, string address)
        {
            // Formula interpolates the enum name, so it reads "Qty-SystemQty": Qty is the column
            // FPhysicalQty declares and SystemQty the one FSystemQty declares. Renaming either
            // enum member changes this string too.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.DiffQty.ToString(),
                DataType = FDataTypes.Int.ToString(),
                Position = position,
                Address = address,
                Caption = "Diff Qty",
                Width = 100,
                Formula = $"Qty-{QuaveNiaColNames.SystemQty.ToString()}",
                IsReadOnly = true,
                TableName = FTables.TTransLinkedProducts.ToString(),
                TableColumnName = FTableColumns.DiffQty.ToString()
            };

        }
    }
}

/*
 * Builds the settings for a read-only "System Qty" integer column, 100 wide, named SystemQty and
 * stored in TTransLinkedProducts.SystemQty.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct FSystemQty
    {
        public TransColumnPropertiesData colData;

        public FSystemQty(int position, string address)
        {
            // The name built here is the one subtracted in FDiffQty's formula "Qty-SystemQty", so
            // the two must keep using the same enum member.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.SystemQty.ToString(),
                DataType = FDataTypes.Int.ToString(),
                TableName = FTables.TTransLinkedProducts.ToString(),
                TableColumnName = FTableColumns.SystemQty.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                Caption = "System Qty",
                Width = 100,
            };
        }
    }
}

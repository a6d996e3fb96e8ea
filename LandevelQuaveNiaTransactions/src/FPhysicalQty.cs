/*
 * Builds the settings for the "Physical Qty" integer column, 100 wide, named Qty and stored in
 * TTransLinkedProducts.Qty, editable under EditAlways.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct FPhysicalQty
    {
        public TransColumnPropertiesData colData;

        public FPhysicalQty(int position, string address)
        {
            // Its column name Qty is the left operand in FDiffQty's formula, so renaming it
            // affects that formula; unlike the system and difference columns it is not read-only.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.Qty.ToString(),
                DataType = FDataTypes.Int.ToString(),
                TableName = FTables.TTransLinkedProducts.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = position,
                Address = address,
                Caption = "Physical Qty",
                Width = 100,
                EditCatogery = EditCatogery.EditAlways.ToString()
            };
        }
    }
}

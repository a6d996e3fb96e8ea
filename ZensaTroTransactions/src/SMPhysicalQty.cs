/*
 * Describes the "Physical Qty" Decimal column, 100 wide, named from FCols.Qty and tagged with
 * table StockManagement and column PhysicalQty. Its EditCatogery is MustEnterContinuity, unlike
 * the read-only SMSystemQty and Diff columns that carry the same table tag.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZensaTro.Transactions
{
    public struct SMPhysicalQty
    {
        public TransColumnPropertiesData colData;
        public SMPhysicalQty(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Qty.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.StockManagement.ToString(),
                TableColumnName = FTableColumns.PhysicalQty.ToString(),
                Position = position,
                Address = address,
                Caption = "Physical Qty",
                Width = 100,
                EditCatogery = EditCatogery.MustEnterContinuity.ToString(),
            };
        }
    }

}

/*
 * Describes the read-only Decimal column "Diff Qty", 100 wide, which is the only column here that
 * sets a Formula. The formula text "Qty-SystemQty" names Qty and SystemQty; SMPhysicalQty and
 * SMSystemQty build columns from FCols.Qty and SMColsNames.SystemQty.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZensaTro.Transactions
{
    public struct SMDiffQty
    {
        public TransColumnPropertiesData colData;
        public SMDiffQty(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.DiffQty.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Diff Qty",
                Width = 100,
                Formula = "Qty-SystemQty",
                IsReadOnly = true,
                TableName = FTables.StockManagement.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
            };
        }
    }
}

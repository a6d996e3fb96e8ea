/*
 * Builds a read-only Decimal column "Diff Less", 100 wide, named from SMColsNames.DiffLess, with
 * TableName FTables.StockManagement and TableColumnName FTableColumns.QtyLess; only position and
 * address come from the caller.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZensaTro.Transactions
{
    public struct SMDiffLess
    {
        public TransColumnPropertiesData colData;
        public SMDiffLess(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.DiffLess.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Diff Less",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.StockManagement.ToString(),
                TableColumnName = FTableColumns.QtyLess.ToString()
            };
        }
    }

}

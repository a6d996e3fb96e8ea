/*
 * Declares a read-only Decimal column "Diff Add", 100 wide, tagged with TableName StockManagement
 * and TableColumnName QtyAdd; SMDiffLess and SMDiffQty follow the same shape for QtyLess and Qty.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZensaTro.Transactions
{
    public struct SMDiffAdd
    {
        public TransColumnPropertiesData colData;
        public SMDiffAdd(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.DiffAdd.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Diff Add",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.StockManagement.ToString(),
                TableColumnName = FTableColumns.QtyAdd.ToString(),
            };
        }

    }
}

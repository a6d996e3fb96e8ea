/*
 * Describes the read-only Decimal column "System Qty", 100 wide, named from SMColsNames.SystemQty
 * and tagged with table StockManagement and column SysytemQty, spelled as the FTableColumns member
 * is; the SMDiffQty formula names SystemQty.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZensaTro.Transactions
{
    public struct SMSystemQty
    {
        public TransColumnPropertiesData colData;
        public SMSystemQty(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.SystemQty.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.StockManagement.ToString(),
                TableColumnName = FTableColumns.SysytemQty.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                Caption = "System Qty",
                Width = 100,
            };
        }
    }
}

/*
 * Defines the required Decimal column "Total Qty", 100 wide, whose ColumnName comes from
 * SMColsNames.BCTotalQty; position and address come from the caller.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMTotalQty
    {
        public TransColumnPropertiesData colData;
        public SMTotalQty(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.BCTotalQty.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Total Qty",
                Width = 100,
                IsRequired = true,
            };
        }
    }

}

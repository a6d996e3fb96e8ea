/*
 * Builds the Decimal column "Qty To Fill", 100 wide, whose ColumnName comes from
 * SMColsNames.BCQtyToFill rather than from a member matching the struct's name; SMTotalQty does
 * the same with BCTotalQty.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMQtyToFill
    {
        public TransColumnPropertiesData colData;
        public SMQtyToFill(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.BCQtyToFill.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                Caption = "Qty To Fill"
            };
        }
    }
}

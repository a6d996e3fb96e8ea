/*
 * Defines the Number column "P Cost", 100 wide, named from SMColsNames.PCost; the read-only flag
 * comes from the caller, while IsHidden is written as false explicitly rather than left at the
 * type's default.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMPCost
    {
        public TransColumnPropertiesData colData;
        public SMPCost(int position, String address, bool isReadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.PCost.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "P Cost",
                Width = 100,
                IsReadOnly = isReadonly,
                IsHidden = false,
            };
        }
    }

}

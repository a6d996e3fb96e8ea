/*
 * Matches SMMRPDecBy except for ColumnName SMColsNames.MRPIncBy and caption "MRP Inc By": a Number
 * column 100 wide, with position and address from the caller.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMMRPIncBy
    {
        public TransColumnPropertiesData colData;
        public SMMRPIncBy(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.MRPIncBy.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "MRP Inc By",
                Width = 100,
            };
        }
    }
}

/*
 * Describes a Number column captioned "PRate Dec By", 100 wide, named from SMColsNames.PRateDecBy,
 * with position and address from the caller and no read-only or hidden flag set.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMPRateDecBy
    {
        public TransColumnPropertiesData colData;
        public SMPRateDecBy(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.PRateDecBy.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "PRate Dec By",
                Width = 100,
            };
        }
    }
}

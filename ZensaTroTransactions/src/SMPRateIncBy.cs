/*
 * Has the same shape as SMPRateDecBy, with ColumnName SMColsNames.PRateIncBy and caption "PRate
 * Inc By": a Number column 100 wide with no read-only or hidden flag set.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMPRateIncBy
    {
        public TransColumnPropertiesData colData;
        public SMPRateIncBy(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.PRateIncBy.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "PRate Inc By",
                Width = 100,
            };
        }
    }
}

/*
 * Describes a Number column captioned "RSP Dec By", 100 wide, named from SMColsNames.RSPDecBy,
 * with position and address supplied by the caller and no read-only or hidden flag set.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMSRateDecBy
    {
        public TransColumnPropertiesData colData;
        public SMSRateDecBy(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.RSPDecBy.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "RSP Dec By",
                Width = 100,
            };
        }
    }
}

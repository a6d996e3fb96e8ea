/*
 * Describes a Number column captioned "RSP Inc By", 100 wide, named from SMColsNames.RSPIncBy,
 * with position and address supplied by the caller and no read-only or hidden flag set.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMSRateIncBy
    {
        public TransColumnPropertiesData colData;
        public SMSRateIncBy(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.RSPIncBy.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "RSP Inc By",
                Width = 100,
            };
        }
    }
}

/*
 * Describes a Number column captioned "WSP Inc By", 100 wide, named from SMColsNames.WSPIncBy,
 * with position and address supplied by the caller and no read-only or hidden flag set.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMWSPIncBy
    {
        public TransColumnPropertiesData colData;
        public SMWSPIncBy(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.WSPIncBy.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption="WSP Inc By",
                Width=100,
            };
        }
    }
}

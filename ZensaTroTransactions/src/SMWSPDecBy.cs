/*
 * Describes a Number column captioned "WSP Dec By", 100 wide, named from SMColsNames.WSPDecBy,
 * with position and address supplied by the caller and no read-only or hidden flag set.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMWSPDecBy
    {
        public TransColumnPropertiesData colData;
        public SMWSPDecBy(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.WSPDecBy.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption= "WSP Dec By",
                Width = 100,
            };
        }
    }
}

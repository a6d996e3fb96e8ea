/*
 * Describes a Number column captioned "MRP Dec By", 100 wide, named from SMColsNames.MRPDecBy; it
 * sets no IsReadOnly or IsHidden, so those flags keep the type's defaults.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMMRPDecBy
    {
        public TransColumnPropertiesData colData;
        public SMMRPDecBy(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.MRPDecBy.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "MRP Dec By",
                Width = 100,
            };
        }
    }
}

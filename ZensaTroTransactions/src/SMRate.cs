/*
 * Describes the Number column named from FCols.Rate and captioned "Rate", 100 wide, with its
 * read-only flag chosen by the caller and its position and address passed in.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMRate
    {
        public TransColumnPropertiesData colData;
        public SMRate(int position, String address, bool isReadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Rate.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "Rate",
                Width = 100,
                IsReadOnly = isReadonly,
            };
        }
    }
}

/*
 * Builds a String column "Rate Conversion", 100 wide, that is always read-only and hidden; no
 * constructor argument can change those two flags.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMRateConversion
    {
        public TransColumnPropertiesData colData;
        public SMRateConversion(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.RateConversion.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Caption = "Rate Conversion",
                Width=100,
                IsReadOnly=true,
                IsHidden=true,
            };
        }
    }

}

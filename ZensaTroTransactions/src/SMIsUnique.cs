/*
 * Builds a minimal Bool column named from FCols.IsUnique and captioned "Is Unique"; width,
 * visibility and editing keep their defaults, in contrast to SMIsBarcodeUnique.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMIsUnique
    {
        public TransColumnPropertiesData colData;
        public SMIsUnique(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.IsUnique.ToString(),
                Caption = "Is Unique",
                DataType = FDataTypes.Bool.ToString(),
                Position = position,
                Address = address,
            };
        }
    }

}

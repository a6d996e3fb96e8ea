/*
 * Describes a read-only column named from FCols.Barcodes, 150 wide, typed as Text rather than
 * String; it is the only column here that uses FDataTypes.Text.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMStrBBarcode
    {
        public TransColumnPropertiesData colData;
        public SMStrBBarcode(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Barcodes.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsReadOnly = true,
            };
        }
    }
}

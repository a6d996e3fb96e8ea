/*
 * Describes a String column named from FCols.Barcodes, 120 wide, whose read-only and required
 * flags come from the caller; SMSAEBarcodes, SMStrBBarcode and SMStrBarcodes reuse the same column
 * name with other settings.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMBarcodes
    {
        public TransColumnPropertiesData colData;
        public SMBarcodes(int position, String address, bool isReadOnly, bool isrequired)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Barcodes.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Width = 120,
                IsReadOnly = isReadOnly,
                IsRequired = isrequired
            };
        }

    }
}

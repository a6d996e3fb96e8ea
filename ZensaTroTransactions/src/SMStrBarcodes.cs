/*
 * Builds a String column named from FCols.Barcodes but captioned "Serial No", 250 wide, with
 * DisableEnterKey set; no other column here sets DisableEnterKey.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMStrBarcodes
    {
        public TransColumnPropertiesData colData;
        public SMStrBarcodes(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Barcodes.ToString(),
                DataType = FDataTypes.String.ToString(),
                DisableEnterKey = true,
                Caption = "Serial No",
                Width = 250,
                Position = position,
                Address = address,
            };
        }
    }
}

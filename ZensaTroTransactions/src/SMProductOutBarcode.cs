/*
 * Defines a required, 190-wide text column captioned Barcode with Enter disabled, named from
 * FCols.fcRefBarcode. It is set up like the invoice number column in SMAgainstInvNo.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMProductOutBarcode
    {
        public TransColumnPropertiesData colData;

        public SMProductOutBarcode(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.fcRefBarcode.ToString(),
                DataType =FDataTypes.Text.ToString(),
                Caption = "Barcode",
                Position = position,
                Address = address,
                IsRequired=true,
                Width=190,
                DisableEnterKey=true
            };
        }
    }
}

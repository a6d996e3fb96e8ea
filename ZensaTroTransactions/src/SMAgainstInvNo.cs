/*
 * Defines a required text column captioned Invoice No, 190 wide with Enter disabled. Its name
 * comes from FCols rather than SMColsNames.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMAgainstInvNo
    {
        public TransColumnPropertiesData colData;

        public SMAgainstInvNo(int position, string address)
        {
            // SMProductOutBarcode uses the same type, width, required flag and Enter setting for
            // its barcode column.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.fcExternalDoc.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Caption = "Invoice No",
                Position = position,
                Address = address,
                IsRequired=true,
                Width=190,
                DisableEnterKey=true
            };
        }
    }
}

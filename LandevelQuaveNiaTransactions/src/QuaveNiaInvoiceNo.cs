/*
 * Builds the settings for an optional String column captioned "Inv No", 90 wide.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaInvoiceNo
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaInvoiceNo(int position, string address)
        {
            // IsRequired is set to false explicitly; no table mapping is given, and position and
            // address are kept unchanged.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.InvoiceNo.ToString(),
                Caption = "Inv No",
                DataType = FDataTypes.String.ToString(),
                IsRequired = false,
                Width = 90,
                Position = position,
                Address = address,
            };
        }
    }
}

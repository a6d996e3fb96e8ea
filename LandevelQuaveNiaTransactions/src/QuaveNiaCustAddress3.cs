/*
 * Builds the settings for a hidden String column captioned "Address3", named after CustAddress3.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaCustAddress3
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaCustAddress3(int position, string address)
        {
            // Not read-only and not mapped to a table; position and address are taken as given.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CustAddress3.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Address3",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }
}

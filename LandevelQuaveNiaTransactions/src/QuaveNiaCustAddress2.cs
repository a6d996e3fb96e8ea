/*
 * Builds the settings for a hidden String column captioned "Address2", named after CustAddress2.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaCustAddress2
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaCustAddress2(int position, string address)
        {
            // Hidden but not read-only, and with no table mapping; position and address are stored
            // as the caller passes them.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CustAddress2.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Address2",
                Position = position,
                Address = address,
                IsHidden = true,
            };
        }
    }
}

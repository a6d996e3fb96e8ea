/*
 * Builds the settings for a hidden String column captioned "Email", named after CustEmail.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaCustEmail
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaCustEmail(int position, string address)
        {
            // Like the address and GSTN columns, it is hidden but not read-only, with no table
            // mapping.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CustEmail.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Email",
                Position = position,
                Address = address,
                IsHidden = true,
            };
        }
    }
}

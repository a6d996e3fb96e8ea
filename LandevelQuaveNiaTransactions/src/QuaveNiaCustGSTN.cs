/*
 * Builds the settings for a hidden String column captioned "GSTN", named after CustGSTN.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaCustGSTN
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaCustGSTN(int position, string address)
        {
            // Not read-only and not mapped to a table; position and address are stored unchanged.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CustGSTN.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "GSTN",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }
}

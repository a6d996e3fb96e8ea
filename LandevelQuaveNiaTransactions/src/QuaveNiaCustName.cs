/*
 * Builds the settings for a read-only String column captioned "Customer", named after CustName.
 */
using Landevel.QuaveNia.Transactions;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaCustName
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaCustName(int position, string address)
        {
            // IsHidden is left unset, as on the mobile number column and unlike the hidden
            // customer fields; no table mapping is given.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CustName.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Customer",
                Position = position,
                Address = address,
                IsReadOnly = true,
            };
        }
    }
}

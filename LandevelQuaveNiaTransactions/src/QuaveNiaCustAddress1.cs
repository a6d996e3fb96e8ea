/*
 * Builds the settings for a hidden String column captioned "Address1", named after CustAddress1.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaCustAddress1
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaCustAddress1(int position, string address)
        {
            // No table mapping is set; the three address columns differ only in name and caption.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CustAddress1.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Address1",
                Position = position,
                Address = address,
                IsHidden = true,
            };
        }
    }
}

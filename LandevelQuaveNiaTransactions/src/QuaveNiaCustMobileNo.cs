/*
 * Builds the settings for a read-only String column captioned "Mobile No", named after
 * CustMobileNo.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaCustMobileNo
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaCustMobileNo(int position, string address)
        {
            // Unlike the customer address, email and GSTN columns, IsHidden is not set here; the
            // column is read-only instead.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CustMobileNo.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Mobile No",
                Position = position,
                Address = address,
                IsReadOnly = true,
            };
        }
    }
}

/*
 * Builds the settings for a hidden, read-only IGSTRate column, 110 wide, typed as Percent rather
 * than Decimal.
 */
using Landevel.QuaveNia.Transactions;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct EHAWOPIGSTRate
    {
        public TransColumnPropertiesData colData;

        public EHAWOPIGSTRate(int position, string address)
        {
            // No caption or table mapping is set; the caller supplies position and address, which
            // are kept unchanged.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.IGSTRate.ToString(),
                DataType = FDataTypes.Percent.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
}

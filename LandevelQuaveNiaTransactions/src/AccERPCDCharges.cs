/*
 * Builds the settings for a hidden, read-only decimal column captioned "Charges", keyed by the
 * CDCharges column name.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct AccERPCDCharges
    {
        public TransColumnPropertiesData colData;

        public AccERPCDCharges(int position, string address)
        {
            // No table or table column is set here, so those settings stay at their defaults;
            // position and address pass through unchanged.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CDCharges.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Charges",
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
}

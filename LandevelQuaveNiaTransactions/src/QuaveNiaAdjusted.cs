/*
 * Builds the settings for a hidden, read-only decimal column captioned "Adjusted", whose column
 * name comes from BAAdjustments rather than a name matching the caption.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaAdjusted
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaAdjusted(int position, string address)
        {
            // No table mapping is set.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.BAAdjustments.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Caption = "Adjusted",
                IsHidden = true,
                IsReadOnly = true,
                Position = position,
                Address = address
            };
        }
    }
}

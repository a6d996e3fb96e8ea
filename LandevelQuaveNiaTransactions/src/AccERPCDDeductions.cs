/*
 * Builds the settings for a hidden, read-only decimal column captioned "Deductions", named after
 * CDDeductions.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct AccERPCDDeductions
    {
        public TransColumnPropertiesData colData;

        public AccERPCDDeductions(int position, string address)
        {
            // Only name, type, place and display flags are set; no table mapping is given, and the
            // caller's position and address are kept as passed.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CDDeductions.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Deductions",
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
}

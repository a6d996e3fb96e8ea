/*
 * Builds the settings for a hidden, read-only decimal column captioned "Payments".
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaPayments
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaPayments(int position, string address)
        {
            // Same shape as the Charges and Deductions columns: hidden, read-only, no table
            // mapping; position and address are stored as given.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.Payments.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Payments",
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
}

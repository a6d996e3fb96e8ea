/*
 * Builds the settings for a hidden, read-only decimal column captioned "Total Charges", named
 * after CDTotalCharges.
 */
using Landevel.QuaveNia.Transactions;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct AccERPCDTotalCharges
    {
        /// <summary>
        /// Set once by the constructor; default(AccERPCDTotalCharges) leaves it unset.
        /// </summary>
        public TransColumnPropertiesData colData;

        public AccERPCDTotalCharges(int position, string address)
        {
            // As with the Charges and Deductions columns, no table mapping is set.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CDTotalCharges.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Total Charges",
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
}

/*
 * Builds the settings for a hidden Bool column captioned "Apply Total Bill Disc", named after
 * ApplyTotalBillDisc.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaApplyTotalBillDisc
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaApplyTotalBillDisc(int position, string address)
        {
            // Not read-only and not mapped to a table, unlike the hidden TotalBillDisc column,
            // which is read-only; position and address are kept as given.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.ApplyTotalBillDisc.ToString(),
                DataType = FDataTypes.Bool.ToString(),
                Caption = "Apply Total Bill Disc",
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }
}

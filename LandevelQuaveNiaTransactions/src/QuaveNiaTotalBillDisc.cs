/*
 * Builds the settings for a hidden, read-only decimal column captioned "Total Bill Disc".
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaTotalBillDisc
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaTotalBillDisc(int position, string address)
        {
            // Unlike the BillDisc and BillDiscRate columns it has no table mapping;
            // ApplyTotalBillDisc is the Bool column with the related name.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.TotalBillDisc.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Caption = "Total Bill Disc",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
            };
        }
    }
}

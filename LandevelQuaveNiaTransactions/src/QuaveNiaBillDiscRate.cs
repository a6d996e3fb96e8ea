/*
 * Builds the settings for a hidden "Bill Disc Rate" decimal column stored in
 * AccSalesHeader.BillDiscRate.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaBillDiscRate
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaBillDiscRate(int position, string address)
        {
            // Although it holds a rate, its type is Decimal rather than Percent, the type
            // EHAWOPIGSTRate uses; it is not read-only, and position and address pass through
            // unchanged.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.BillDiscRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsHidden = true,
                Caption = "Bill Disc Rate",
                TableName = QuaveNiaTables.AccSalesHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.BillDiscRate.ToString(),
                Position = position,
                Address = address

            };
        }
    }
}

/*
 * Builds the settings for a hidden "Bill Disc" decimal column stored in AccSalesHeader.BillDisc.
 */
using Landevel.QuaveNia.Transactions;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaBillDisc
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaBillDisc(int position, string address)
        {
            // Not marked read-only, unlike the hidden TotalBillDisc column; the BillDiscRate
            // column maps to AccSalesHeader.BillDiscRate in the same table.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.BillDisc.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsHidden = true,
                Caption = "Bill Disc",
                Position = position,
                Address = address,
                TableName = QuaveNiaTables.AccSalesHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.BillDisc.ToString()
            };
        }
    }
}

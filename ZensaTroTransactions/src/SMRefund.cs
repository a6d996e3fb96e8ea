/*
 * Defines a read-only decimal column with no caption, bound to Refund in SMSalesHeader. It is
 * built once from the position and address given to the constructor.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMRefund
    {
        public TransColumnPropertiesData colData;

        public SMRefund(int position, string address)
        {
           colData= new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.Refund.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.Refund.ToString()

            };
        }
    }
}

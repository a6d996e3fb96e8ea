/*
 * Defines a read-only decimal column with no caption, bound to ExchangeAmt in SMSalesHeader.
 * IsHidden is left unset.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMExchangeAmount
    {
        public TransColumnPropertiesData colData;

        public SMExchangeAmount(int position, string address)
        {
          colData= new TransColumnPropertiesData()
            {
                ColumnName=SMColsNames.ExchangeAmt.ToString(),
                DataType=FDataTypes.Decimal.ToString(),
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.ExchangeAmt.ToString(),
                Position = position,
                Address = address,
                IsReadOnly=true
            };
        }
    }
}

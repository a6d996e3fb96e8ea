/*
 * Defines a bold, size 14 decimal column captioned Cash, bound to CashAmt in SMSalesHeader. It
 * sets no required flag, while SMCashAccount is marked required.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMCash
    {
        public TransColumnPropertiesData colData;

        public SMCash(int position, string address)
        {
          colData= new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.CashAmt.ToString(),
                Caption = "Cash",
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.CashAmt.ToString()
               
            };
        }
    }
}

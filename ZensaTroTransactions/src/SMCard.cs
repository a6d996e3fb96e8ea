/*
 * Defines a bold, size 14 decimal column captioned Card, bound to CardAmt in SMSalesHeader. It is
 * styled the same way as SMCash and SMUPI.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMCard
    {
        public TransColumnPropertiesData colData;

        public SMCard(int position, string address)
        {
          // No IsRequired is set here, while the paired SMCardAccount column is marked required.
          colData= new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.CardAmt.ToString(),
                Caption = "Card",
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.CardAmt.ToString()
            };
        }
    }
}

/*
 * Defines a hidden Function-type column with the tooltip Amount Return and no caption, bound to a
 * column of the SMSalesHeader table. TableName and TableColumnName hold enum member names as text,
 * so they follow any rename of those members.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMAmountReturn
    {
        public TransColumnPropertiesData colData;

        public SMAmountReturn(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.AmountReturn.ToString(),
                DataType = FDataTypes.Function.ToString(),
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.CB.ToString(),
                Position = position,
                Address = address,
                IsHidden=true,
                ToolTip="Amount Return"
            };
        }
    }
}

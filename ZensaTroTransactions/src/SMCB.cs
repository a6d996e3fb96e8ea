/*
 * Defines a hidden Function-type column with no caption, keyed by SMColsNames.CB. It is bound to
 * the CB column of SMSalesHeader and marked with the Edit category.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMCB
    {
        public TransColumnPropertiesData colData;

        public SMCB(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.CB.ToString(),
                DataType = FDataTypes.Function.ToString(),
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.CB.ToString(),
                Position = position,
                Address = address,
                IsHidden=true,
                ToolTip="Credi Bill",
                EditCatogery=EditCatogery.Edit.ToString()
            };
        }
    }
}

/*
 * Defines a hidden decimal column captioned Bill Disc Rate, bound to the BillDiscRate column of
 * SMSalesHeader. Like SMBillDisc, it sets no required flag or edit category.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMBillDiscRate
    {
        public TransColumnPropertiesData colData;
        public SMBillDiscRate(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.BillDiscRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsHidden=true,
                Caption = "Bill Disc Rate",
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.BillDiscRate.ToString(),
                Position = position,
                Address = address,
            };
        }
    }
}

/*
 * Defines a bold, size 14 decimal column with no caption, bound to UPI in SMSalesHeader. It is
 * marked with the Edit category, which SMCash and SMCard do not set.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMUPI
    {
        public TransColumnPropertiesData colData;

        public SMUPI(int position, string address)
        {
          colData= new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.UPI.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                FontSize = 14,
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.UPI.ToString(),
                EditCatogery=EditCatogery.Edit.ToString()
            };
        }
    }
}

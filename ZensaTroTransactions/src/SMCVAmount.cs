/*
 * Defines a decimal column bound to CVAmt in SMSalesHeader. Its read-only flag, visibility and
 * width are optional constructor arguments.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMCVAmount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Omitted arguments give an editable, visible column with width 0. For example, new
        /// SMCVAmount(3, addr) sets IsReadOnly false, IsHidden false and Width 0.
        /// </summary>
        public SMCVAmount(int position, string address, bool isReadonly = false, bool isHidden = false, double width = 0)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.CVAmount.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.CVAmt.ToString(),
                IsHidden=isHidden,
                Caption = "CV Amount",
                Position = position,
                Address = address,
                 IsReadOnly=isReadonly,
                Width=width
            };
        }
    }
}

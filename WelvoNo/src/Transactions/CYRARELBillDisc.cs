/*
 * Builds the column definition for a hidden bill discount field. The field holds a double, is
 * stored in the sales header table, and sits at the position and address the caller passes in.
 */
using TalleTor.DataModel;
using TalleTor.FusilEnums;

namespace WelvoNo.Transactions
{
    public struct CYRARELBillDisc
    {
        public TransColumnPropertiesData colData;

        public CYRARELBillDisc(int position, string address)
        {
            // Hidden means the value travels with the header without being shown. Both the column
            // name and the table-column name come from enum names via ToString.
            colData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.BillDisc.ToString(),
                DataType = FDataTypes.Double.ToString(),
                IsHidden = true, 
                Caption = "Bill Disc",
                Position = position,
                Address = address,
                TableName = CYRARELTables.CYRARELSalesHeader.ToString(),
                TableColumnName = CYRARELTableColumns.BillDisc.ToString()
            };
        }
    }
}

/*
 * Builds the column definition for the bill discount account on the sales header. It is a required
 * combo that the user cannot edit, and its choices come from one master type group.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;

namespace WelvoNo.Transactions
{
    public struct CYRARELBillDiscAccount
    {
        public TransColumnPropertiesData colData;

        public CYRARELBillDiscAccount(int position, string address)
        {
            // Only the group Id is set on MstTypeGroup, whereas the card and UPI account columns
            // also set Name. The edit category is stored as the enum name text ReadOnly.
            colData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.BillDiscAccId.ToString(),
                DataType = FDataTypes.Combo.ToString(),
                Caption = "BillDisc A/C",
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = (int)(MstTypeGroups.CYRARELBillDisAccounts) },
                TableName = CYRARELTables.CYRARELSalesHeader.ToString(),
                TableColumnName = CYRARELTableColumns.BillDiscAccId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
}

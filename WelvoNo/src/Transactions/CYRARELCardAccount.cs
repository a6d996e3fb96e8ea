/*
 * Builds the column definition for the card account. It is a required combo stored on the sales
 * header, and its choices come from the bank master type group.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;

namespace WelvoNo.Transactions
{
    public struct CYRARELCardAccount
    {
        public TransColumnPropertiesData colData;

        public CYRARELCardAccount(int position, string address)
        {
            // The group Id and Name both come from the CYRARELBank enum member, so this combo
            // draws from the same group as the UPI account column. Unlike that column, it is not
            // marked read-only.
            colData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.CardAccId.ToString(),
                DataType = FDataTypes.Combo.ToString(),
                Caption = "Card A/C",
                MstTypeGroup = new MstType() { Id = (int)(MstTypeGroups.CYRARELBank), Name = (MstTypeGroups.CYRARELBank).ToString() },
                TableName = CYRARELTables.CYRARELSalesHeader.ToString(),
                TableColumnName = CYRARELTableColumns.CardAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired=true
            };
        }
    }
}

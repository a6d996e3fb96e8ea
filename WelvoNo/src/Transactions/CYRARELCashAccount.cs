/*
 * Builds the column definition for the cash account. It is a required combo stored on the sales
 * header, and its choices are tied to a cash-related master type group.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;

namespace WelvoNo.Transactions
{
    public struct CYRARELCashAccount
    {
        public TransColumnPropertiesData colData;

        public CYRARELCashAccount(int position, string address)
        {
            // IsRequired is set and no edit category is given, so unlike the bill discount and UPI
            // accounts this combo is not marked read-only. The group Id and Name are filled from
            // enum members of MstTypeGroups.
            colData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.CashAccId.ToString(),
                DataType = FDataTypes.Combo.ToString(),
                Caption = "Cash A/C",
                MstTypeGroup = new MstType() { Id = (int)(MstTypeGroups.CYRARELCashAccounts), Name = (MstTypeGroups.CYRARELCashBook).ToString() },
                TableName = CYRARELTables.CYRARELSalesHeader.ToString(),
                TableColumnName = CYRARELTableColumns.CashAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }
}

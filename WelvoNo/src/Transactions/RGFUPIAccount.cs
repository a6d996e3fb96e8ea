/*
 * Builds the column definition for the UPI account. It is a required combo stored on the sales
 * header, its choices come from the bank master type group, and it is marked read-only.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;

namespace WelvoNo.Transactions
{
    public struct RGFUPIAccount
    {
        public TransColumnPropertiesData colData;

        public RGFUPIAccount(int position, string address)
        {
            // The bank group Id and Name match those of the card account column, so both combos
            // draw from the same group. Unlike that column, this one is marked read-only, like the
            // bill discount account.
            colData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.UPIAccId.ToString(),
                DataType = FDataTypes.Combo.ToString(),
                IsRequired = true,
                Caption = "UPI A/C",
                MstTypeGroup = new MstType() { Id = (int)(MstTypeGroups.CYRARELBank), Name = (MstTypeGroups.CYRARELBank).ToString() },
                TableName = CYRARELTables.CYRARELSalesHeader.ToString(),
                TableColumnName = CYRARELTableColumns.UPIAccId.ToString(),
                Position = position,
                Address = address,
                EditCatogery =EditCatogery.ReadOnly.ToString()
            };
        }
    }
}

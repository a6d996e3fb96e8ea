/*
 * Defines a required numeric column captioned Cash A/C, bound to CashAccId in SMSalesHeader. Its
 * master type carries both an Id and a Name, built from the shown enum members.
 */
using System;

using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace ZensaTro.Transactions
{
    public struct SMCashAccount
    {
        public TransColumnPropertiesData colData;
        public SMCashAccount(int position, string address)
        {
            // Convert.ToInt64 yields the enum's underlying integer for Id, while Name holds an
            // enum member name as text.
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.CashAccId.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Caption = "Cash A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Cash), Name = MstTypeGroups.CashAccount.ToString() },
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.CashAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }
}

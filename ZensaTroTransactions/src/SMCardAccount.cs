/*
 * Defines a required numeric column captioned Card A/C, bound to CardAccId in SMSalesHeader. Its
 * master type takes both Id and Name from the BankAccount group.
 */
using System;

using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace ZensaTro.Transactions
{
    public struct SMCardAccount
    {
        public TransColumnPropertiesData colData;
        public SMCardAccount(int position, string address)
        {
            // Id is the enum's underlying number from Convert.ToInt64, and Name is its member name
            // as text, so both come from one enum value. SMUPIAccount uses the same group.
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.CardAccId.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Caption = "Card A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BankAccount), Name = MstTypeGroups.BankAccount.ToString() },
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.CardAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }
}

/*
 * Defines a required numeric column captioned UPI A/C, bound to UPIAccId in SMSalesHeader, with
 * Edit as its edit category.
 */
using System;

using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace ZensaTro.Transactions
{
    public struct SMUPIAccount
    {
        public TransColumnPropertiesData colData;
        public SMUPIAccount(int position, string address)
        {
            // The master type takes both Id and Name from MstTypeGroups.BankAccount, the same
            // group SMCardAccount uses, so both columns carry identical master type values.
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.UPIAccId.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                IsRequired=true,
                Caption = "UPI A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BankAccount), Name = MstTypeGroups.BankAccount.ToString() },
                TableName = SMTables.SMSalesHeader.ToString(),
                TableColumnName = SMTableColumns.UPIAccId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Edit.ToString()
            };
        }
    }
}

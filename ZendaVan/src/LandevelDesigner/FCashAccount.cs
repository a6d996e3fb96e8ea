/*
 * Describes a required ACCOUNT column captioned "Cash A/C", mapped to CashAccId in AccSalesHeader,
 * from fixed settings plus the caller's position and address.
 */
using System;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FCashAccount
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FCashAccount(int position, string address)
        {
            // As in FCardAccount, MstTypeGroup gets an Id converted from a MstTypeGroups member
            // with Convert.ToInt64 and a Name taken from a member's text.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CashAccount.ToString(),
                DataType = FDataTypes.ACCOUNT.ToString(),
                Caption = "Cash A/C",
                MstTypeGroup = new PrivoLia.MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.CASHACCOUNTSALES)
                    , Name = MstTypeGroups.CASHACCOUNTSALESRETURN.ToString()
                },                
                TableName = FTables.AccSalesHeader.ToString(),
                TableColumnName = FTableColumns.CashAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true            
            };
        }

        #endregion
    }
}

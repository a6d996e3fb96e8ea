/*
 * Builds the settings for an "Exchange A/C" combo column, of type DataGridComboText, listing the
 * SalesAccounts group.
 */
using TalleTor.DataModel;
using System;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaExSalesAccount
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaExSalesAccount(int position, string address)
        {
            // Id takes the numeric value of MstTypeGroups.SalesAccounts through Convert.ToInt64
            // and Name its enum name, "SalesAccounts"; the table column is ExchangeAccId, and the
            // column is not marked required.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.ExSalesAccount.ToString(),
                DataType = FDataTypes.DataGridComboText.ToString(),
                Caption = "Exchange A/C",
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.SalesAccounts),
                    Name = MstTypeGroups.SalesAccounts.ToString()
                },
                TableColumnName = QuaveNiaTableColumns.ExchangeAccId.ToString(),
                Position = position,
                Address = address
            };
        }
    }
}

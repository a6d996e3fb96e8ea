/*
 * Builds the settings for a "Sales A/C" combo column, of type DataGridComboText, listing the
 * SalesAccounts group and stored in AccHeader.ContraAccId.
 */
using TalleTor.DataModel;
using System;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaSalesAccount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// isRequired lets each caller choose whether the column must be filled. The table column
        /// is the same AccHeader.ContraAccId that QuaveNiaContraAccount uses, and only Id is set on
        /// the group.
        /// </summary>
        public QuaveNiaSalesAccount(int position, string address, bool isRequired)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.SalesAccount.ToString(),
                DataType = FDataTypes.DataGridComboText.ToString(),
                Caption = "Sales A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.SalesAccounts) },
                TableName = QuaveNiaTables.AccHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.ContraAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = isRequired
            };
        }
    }
}

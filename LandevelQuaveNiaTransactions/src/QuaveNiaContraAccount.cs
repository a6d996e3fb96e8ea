/*
 * Builds the settings for a "Contra A/C" combo column, of type DataGridComboText, listing the
 * Accounts group and stored in AccHeader.ContraAccId.
 */
using TalleTor.DataModel;
using System;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaContraAccount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// The caller decides through isRequired whether the column must be filled;
        /// QuaveNiaSalesAccount maps to the same AccHeader.ContraAccId column.
        /// </summary>
        public QuaveNiaContraAccount(int position, string address, bool isRequired)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.ContraAccount.ToString(),
                DataType = FDataTypes.DataGridComboText.ToString(),
                Caption = "Contra A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Accounts) },
                TableName = QuaveNiaTables.AccHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.ContraAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = isRequired
            };
        }
    }
}

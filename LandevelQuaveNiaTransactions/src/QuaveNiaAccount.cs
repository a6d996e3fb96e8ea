/*
 * Builds the settings for an "Account" combo column, of type DataGridComboText, listing the
 * Accounts master group and stored in FHeader.AccountId.
 */
using TalleTor.DataModel;
using System;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaAccount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// isRequired is the only setting the caller chooses besides position and address, which
        /// lets the same column be required in one layout and optional in another.
        /// </summary>
        public QuaveNiaAccount(int position, string address, bool isRequired)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.Account.ToString(),
                DataType = FDataTypes.DataGridComboText.ToString(),
                Caption = "Account",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Accounts) },
                TableName = QuaveNiaTables.FHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.AccountId.ToString(),
                Position = position,
                Address = address,
                IsRequired = isRequired
            };
        }
    }
}

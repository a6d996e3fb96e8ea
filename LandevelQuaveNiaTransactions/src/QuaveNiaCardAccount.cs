/*
 * Builds the settings for a required "Card A/C" combo column, of type DataGridComboText, stored in
 * AccSalesHeader.CardAccId.
 */
using TalleTor.DataModel;
using System;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaCardAccount
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaCardAccount(int position, string address)
        {
            // The list is keyed by the Cards group with both fields set: Id is the numeric value
            // from Convert.ToInt64 and Name is "Cards". This is the group the "UPI A/C" column
            // uses, but unlike that column no EditCatogery is set.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CardAccount.ToString(),
                DataType = FDataTypes.DataGridComboText.ToString(),
                Caption = "Card A/C",
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.Cards),
                    Name = MstTypeGroups.Cards.ToString()
                },
                TableName = QuaveNiaTables.AccSalesHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.CardAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }
}

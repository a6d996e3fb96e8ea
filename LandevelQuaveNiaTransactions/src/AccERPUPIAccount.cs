/*
 * Builds the settings for a required "UPI A/C" combo column, of type DataGridComboText, stored in
 * AccSalesHeader.UPIAccId and editable under EditVoucher.
 */
using TalleTor.DataModel;
using System;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public struct AccERPUPIAccount
    {
        public TransColumnPropertiesData colData;

        public AccERPUPIAccount(int position, string address)
        {
            // The account list uses the Cards group, the same group as the "Card A/C" column; Id
            // carries the group's numeric value through Convert.ToInt64 and Name its enum name,
            // "Cards". The column name comes from UPIAccId, not from UPI or UPIAccount.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.UPIAccId.ToString(),
                DataType = FDataTypes.DataGridComboText.ToString(),
                IsRequired = true,
                Caption = "UPI A/C",
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.Cards),
                    Name = MstTypeGroups.Cards.ToString()
                },
                TableName = QuaveNiaTables.AccSalesHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.UPIAccId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.EditVoucher.ToString(),
            };
        }
    }
}

using TalleTor.DataModel;
using System;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Required cash account column on the sales header, stored in AccSalesHeader.CashAccId.
    /// </summary>
    public struct QuaveNiaCashAccount
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaCashAccount(int position, string address)
        {
            // The list is filtered by the CashBank group; the Id and the Name both carry
            // the CashBank group, so the filter holds whichever the lookup reads.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.CashAccount.ToString(),
                DataType = FDataTypes.DataGridComboText.ToString(),
                Caption = "Cash A/C",
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.CashBank),
                    Name = MstTypeGroups.CashBank.ToString()
                },
                TableName = QuaveNiaTables.AccSalesHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.CashAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }
}

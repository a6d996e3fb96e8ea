/*
 * Defines an account column captioned "Roundoff A/C". It draws from the LedgerGroupExpense group,
 * maps to RoundoffAccId on FSecHeader and sits in the Common edit category.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct FRoundoffAccount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Unlike the tax account fields on the same table, it is not marked required.
        /// FBillDiscAccount uses the same expense group but targets AccSalesHeader.
        /// </summary>
        public FRoundoffAccount(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RoundoffAccount.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Roundoff A/C",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.LedgerGroupExpense) },
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffAccId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Common.ToString()
            };
        }
    }
}

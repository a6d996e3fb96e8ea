/*
 * Defines a required account column captioned "BillDisc A/C". Its lookup group is
 * LedgerGroupExpense, it maps to BillDiscAccId on the AccSalesHeader table, and it sits in the
 * Common edit category.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct FBillDiscAccount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Convert.ToInt64 turns the enum's underlying value into the Id of a new MstType. The
        /// EditCatogery value is the plain string "Common".
        /// </summary>
        public FBillDiscAccount(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BillDiscAccount.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "BillDisc A/C",
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.LedgerGroupExpense) },
                TableName = FTables.AccSalesHeader.ToString(),
                TableColumnName = FTableColumns.BillDiscAccId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Common.ToString()
            };
        }
    }
}

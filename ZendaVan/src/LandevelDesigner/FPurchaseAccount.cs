/*
 * Defines an account column captioned "Purchase A/C" that looks up values in the PurchaseAcc
 * group, sits in the Common edit category and maps to ContraAccId on AccHeader. The caller decides
 * whether it is required.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct FPurchaseAccount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// FContraAccount and FSalesAccount also name AccHeader.ContraAccId as their target column,
        /// so all three point at one table column.
        /// </summary>
        public FPurchaseAccount(int position, String address, bool isRequired)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PurchaseAccount.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Purchase A/C",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.PurchaseAcc) },
                TableName = FTables.AccHeader.ToString(),
                TableColumnName = FTableColumns.ContraAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = isRequired,
                EditCatogery = EditCatogery.Common.ToString()
            };
        }
    }
}

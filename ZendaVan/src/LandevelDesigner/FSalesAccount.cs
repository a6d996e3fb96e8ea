/*
 * Defines an account column captioned "Sales A/C" that looks up values in the SalesAcc group and
 * maps to ContraAccId on AccHeader, with the required flag set by the caller.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct FSalesAccount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Unlike FPurchaseAccount, it sets no edit category. FContraAccount and FPurchaseAccount
        /// name the same target column.
        /// </summary>
        public FSalesAccount(int position, String address, bool isRequired)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SalesAccount.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Sales A/C",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.SalesAcc) },
                TableName = FTables.AccHeader.ToString(),
                TableColumnName = FTableColumns.ContraAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = isRequired
            };
        }
    }
}

/*
 * Defines an account column captioned "Contra A/C" that looks up values in the ContraAcc group and
 * maps to ContraAccId on AccHeader. Unlike the tax account fields, it leaves the required flag to
 * the caller.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct FContraAccount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// isRequired goes straight into IsRequired. FPurchaseAccount and FSalesAccount also name
        /// AccHeader.ContraAccId as their target, each with its own lookup group.
        /// </summary>
        public FContraAccount(int position, String address, bool isRequired)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ContraAccount.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Contra A/C",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.ContraAcc) },
                TableName = FTables.AccHeader.ToString(),
                TableColumnName = FTableColumns.ContraAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = isRequired
            };
        }
    }
}

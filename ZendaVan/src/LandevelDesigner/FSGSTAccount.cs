/*
 * Defines a required account column captioned "SGST A/C". It draws from LedgerGroupTaxation, maps
 * to SGSTAccId on FSecHeader and sits in the Common edit category.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct FSGSTAccount
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// It is built like FCGSTAccount and FIGSTAccount, and since all three share one lookup
        /// group, only ColumnName and TableColumnName tell them apart.
        /// </summary>
        public FSGSTAccount(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SGSTAccount.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "SGST A/C",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.LedgerGroupTaxation) },
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.SGSTAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                EditCatogery = EditCatogery.Common.ToString()
            };
        }
    }
}

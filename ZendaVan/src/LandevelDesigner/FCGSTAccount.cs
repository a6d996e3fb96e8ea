/*
 * Defines a required account column captioned "CGST A/C". It draws from the LedgerGroupTaxation
 * group, maps to CGSTAccId on FSecHeader and sits in the Common edit category.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct FCGSTAccount
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// FIGSTAccount and FSGSTAccount are built the same way with the same group and table. They
        /// differ only in column name, caption and target column.
        /// </summary>
        public FCGSTAccount(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CGSTAccount.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "CGST A/C",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.LedgerGroupTaxation) },
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.CGSTAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                EditCatogery = EditCatogery.Common.ToString()
            };
        }
    }
}
